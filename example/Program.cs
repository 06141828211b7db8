// The example: starts the game in its first scene, as the engine would, then reads typed lines.
// A button's method name (or Type.Method), with an optional int argument, clicks it; the other
// lines (README) hand on what the engine or the device would: time, speed, steering, the joystick,
// the connection, what the camera sees and contacts. After each line it prints what the scene shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from the console. Main starts the game and prints the scene. It then echoes each
/// non-blank input line, runs it through Run and prints again, until input ends or the game quits.
/// Run handles the device and engine commands itself and passes any other first word to Click as a
/// button press; both let engine frames pass, so scripts react before Print reads the scene. A
/// failing command, even one failing inside an invoked game method, prints its message and the loop
/// goes on. Print keeps each sound's play count in played, so each report names only sounds started
/// since the previous one.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.StartGame();
        Print();
        string line;
        // hasQuit is checked before reading, so a quit caused by the previous command ends the
        // loop without waiting for more input.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            // Blank lines are dropped before the echo, so they print nothing and run no frame.
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line.Trim());
            // RemoveEmptyEntries keeps repeated spaces from making empty words, and a non-blank
            // line always yields words[0]. Methods that Click invokes by reflection throw wrapped
            // in TargetInvocationException, which is why the catch reports the inner exception's
            // message.
            try { Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            // The scene is printed even after an error, because a command may have changed it
            // before failing.
            Print();
        }
        if (Application.hasQuit) Console.WriteLine("the game quit");
    }

    /// <summary>
    /// Play count of each audio source at the last Print; a source not yet here counts as 0, so any
    /// play of a new source reports as started.
    /// </summary>
    static readonly Dictionary<AudioSource, int> played = new Dictionary<AudioSource, int>();

    static void Run(string[] words)
    {
        // Word i read as an invariant-culture float, so "1.5" parses the same everywhere; a
        // missing or unreadable word gives 0, so "speed" alone sets speed 0.
        float Number(int i) => words.Length > i && float.TryParse(words[i], System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out float n) ? n : 0;
        float number = Number(1);
        // Null outside the driving scenes, so car commands there throw and Main prints the error.
        GameObject car = Scenes.Car;
        switch (words[0])
        {
            // wait returns early because Engine.Run advances time itself, which skips the extra
            // frame at the end.
            case "wait": Engine.Run(number); return;
            // Input is km/h and velocity m/s: "speed 36" gives 10 m/s along the car's forward
            // axis, replacing any sideways motion.
            case "speed": car.GetComponent<Rigidbody>().velocity = car.transform.forward * (number / 3.6f); break;
            case "turn":
                // Velocity and body turn by the same angle about the car's up axis, so the car
                // keeps moving the way it now faces; positive degrees turn right (90 turns +z into
                // +x).
                car.GetComponent<Rigidbody>().velocity = Quaternion.AngleAxis(number, car.transform.up) * car.GetComponent<Rigidbody>().velocity;
                car.transform.Rotate(0, number, 0);
                break;
            // The knob's local x and y stand for the joystick's deflection: "stick 0.5 -1" puts it
            // at (0.5, -1, 0).
            case "stick": car.GetComponent<DriveMe>().JoyObject.localPosition = new Vector3(number, Number(2), 0); break;
            case "internet":
                // Only the word off cuts the connection; any other second word restores it, and a
                // missing one throws.
                Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            // The target needs a Renderer, or this line throws.
            case "see": Target(words[1]).GetComponent<Renderer>().isVisible = true; break;
            case "touch":
                // The rest of the line names the car part and may hold spaces, as in "touch CITY
                // Fan L"; with no part named, First takes the first collider found.
                string part = string.Join(" ", words.Skip(2));
                Contact(car.GetComponentsInChildren<Collider>().First(c => part == "" || c.name == part), words[1]);
                break;
            case "hit":
                // Only the player's shots match, since AI shots are named "AI Bullet(Clone)"; the
                // last one the engine lists is used.
                var shot = UnityEngine.Object.FindObjectsOfType<Transform>()
                    .LastOrDefault(t => t.name == "Bullet(Clone)" || t.name == "Missile(Clone)") ?? throw new ArgumentException("no shot in flight");
                Contact(shot.GetComponent<Collider>(), words[1]);
                break;
            // Any other word is a button; a second word becomes its int argument, truncated, so
            // "Name 3.9" passes 3 and an unreadable word passes 0.
            default: Click(words[0], words.Length > 1 ? (int?)number : null); break;
        }
        // One frame after every command lets scripts react before Print. A click therefore gets
        // two frames: Click's own and this one.
        Engine.Frame();
    }

    /// <summary>Calls the public method of that name on the first active script that has one.</summary>
    public static void Click(string name, int? argument = null)
    {
        string[] parts = name.Split('.');
        // When several scripts have the method, the engine's listing order decides which one is
        // pressed; Scenes makes the main camera first for this.
        foreach (var script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (parts.Length == 2 && script.GetType().Name != parts[0]) continue;
            // DeclaredOnly leaves out inherited members, so only methods written on the script's
            // own class count as buttons.
            MethodInfo m = script.GetType().GetMethod(parts.Last(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // The parameter count must fit the call: none without an argument, one with it. A
            // one-parameter method whose parameter is not an int still makes Invoke throw.
            if (m == null || m.GetParameters().Length != (argument == null ? 0 : 1)) continue;
            m.Invoke(script, argument == null ? null : new object[] { argument.Value });
            // A frame runs straight after the press, so the scene reacts even when Click is called
            // outside Run.
            Engine.Frame();
            return;
        }
        throw new ArgumentException("no button " + name + " in this scene");
    }

    /// <summary>The object with that tag or name.</summary>
    static GameObject Target(string name) =>
        GameObject.FindWithTag(name) ?? GameObject.Find(name) ?? throw new ArgumentException("no " + name + " in this scene");

    /// <summary>The collider (of the player car, or a shot) meets the target; both sides get the contact, while time runs.</summary>
    static void Contact(Collider own, string name)
    {
        // Once time scale is 0, as after GameOver, no contact is delivered.
        if (Time.timeScale == 0) throw new InvalidOperationException("time stands still: no contact");
        // self is the root of the collider's hierarchy, so touching with a fan or wheel still
        // reaches the car's own scripts.
        GameObject self = own.transform.root.gameObject, target = Target(name);
        Collider other = target.GetComponent<Collider>();
        // If either side is a trigger, both get OnTriggerEnter with the other's collider;
        // otherwise both get OnCollisionEnter. The toucher's side is told first.
        if (other.isTrigger || own.isTrigger)
        {
            self.SendMessage("OnTriggerEnter", other);
            target.SendMessage("OnTriggerEnter", own);
            return;
        }
        // Each side's Collision lists its own collider first; the contact point is the toucher's
        // position and the normal is always straight up.
        self.SendMessage("OnCollisionEnter", new Collision(own, other, own.transform.position, Vector3.up));
        target.SendMessage("OnCollisionEnter", new Collision(other, own, own.transform.position, Vector3.up));
    }

    static void Print()
    {
        // Names of every object, used below to count shots and wrecks.
        var names = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.name).ToList();
        Console.WriteLine($"scene {Application.loadedLevelName}, time scale {Time.timeScale}");
        Console.WriteLine("canvases: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Canvas>().Where(c => c.enabled).Select(c => c.name)));
        Console.WriteLine("labels: " + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != "").Select(t => t.name + ": " + t.text)));
        // Only the two truck-choice scenes list which truck names GameObject.Find returns.
        if (Application.loadedLevelName == "ChooseTruck" || Application.loadedLevelName == "choosecar 1")
            Console.WriteLine("truck shown: " + string.Join(", ", Scenes.Trucks.Where(n => GameObject.Find(n))));
        var sources = UnityEngine.Object.FindObjectsOfType<AudioSource>();
        // A sound counts as started when its play count rose since the last Print.
        Console.WriteLine("sounds started: " + string.Join(", ", sources.Where(a => a.plays > played.GetValueOrDefault(a)).Select(a => a.name)) +
            "; playing: " + string.Join(", ", sources.Where(a => a.isPlaying).Select(a => a.name)));
        // Counts are stored after the report, so the next Print compares against this one.
        foreach (var a in sources) played[a] = a.plays;
        if (AudioListener.volume != 1) Console.WriteLine("audio listener volume " + AudioListener.volume);
        var ads = UnityEngine.Object.FindObjectOfType<GoogleMobileAdsDemoScript>();
        // Ad requests here and opened links below are printed once and then cleared.
        if (ads && ads.asked.Count > 0) { Console.WriteLine("ads: " + string.Join(", ", ads.asked)); ads.asked.Clear(); }
        foreach (string url in Application.openedURLs) Console.WriteLine("opened " + url);
        Application.openedURLs.Clear();
        var score = UnityEngine.Object.FindObjectOfType<GameOver>();
        if (score && score.ScoreCanvas.enabled) Console.WriteLine("score panel stars: " + score.StarImg.texture.name);
        GameObject car = Scenes.Car;
        // Menus have no car. Everything below expects the objects that Scenes.Drive builds for
        // both driving scenes.
        if (!car) return;
        var rcc = car.GetComponent<RCC_CarControllerV3>();
        Console.WriteLine($"car {car.name} at {car.transform.position}, facing {car.transform.eulerAngles}, {rcc.speed:F0} km/h, flying {DriveMe.IsFlyCar}, " +
            $"ABS {rcc.ABS}, TCS {rcc.TCS}, drive {rcc._wheelTypeChoise}, torque {rcc.engineTorque}, max speed {rcc.maxspeed}");
        Console.WriteLine($"camera height {UnityEngine.Object.FindObjectOfType<RCC_Camera>().TPSHeight}, field of view " +
            $"{GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView:F1}, bullets {names.Count(n => n == "Bullet(Clone)")}, " +
            $"AI bullets {names.Count(n => n == "AI Bullet(Clone)")}, " +
            $"missiles {names.Count(n => n == "Missile(Clone)")}, burnt cars {names.Count(n => n == "Burnt Car(Clone)")}");
        Console.WriteLine($"engine pitch {BGSound.Instance.TruckEngine.pitch:F2}, camera heading " +
            $"{GameObject.Find("Main Camera").transform.eulerAngles.y:F0}, map tile at {GameObject.Find("Map").transform.position}");
        var ai = UnityEngine.Object.FindObjectOfType<AI_Car>();
        var agent = ai.GetComponent<UnityEngine.AI.NavMeshAgent>();
        Console.WriteLine($"AI car at {ai.transform.position}, life {ai.LifeAI}, " + (agent.enabled ? $"chasing toward {agent.destination}" : "not chasing") +
            $", steer {ai.FrontLeftWheel.steerAngle:F0}");
        // Each walker prints the first of walk, C1 and death that it is playing, or nothing when
        // it plays none of them.
        foreach (var walker in new[] { "Man", "Girl" }.Select(GameObject.Find))
            Console.WriteLine($"{walker.name} at {walker.transform.position}, plays " +
                new[] { "walk", "C1", "death" }.FirstOrDefault(walker.GetComponent<Animation>().IsPlaying));
        // The last missile script the engine lists, or none.
        var missile = UnityEngine.Object.FindObjectsOfType<MissileShoot>().LastOrDefault();
        Console.WriteLine("newest missile: " + (missile ? $"at {missile.transform.position}, homing on " +
            (missile.Target_AI ? missile.Target_AI.name : "nothing") : "none"));
    }
}
