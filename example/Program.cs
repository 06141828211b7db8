// The example: starts the game in its first scene, as the engine would, then reads typed lines.
// A button's method name (or Type.Method), with an optional int argument, clicks it; `wait S` runs S
// seconds; `speed K` sets the player car's speed to K km/h; `touch TAG` lets the player car enter a
// trigger or hit an object with that tag. After each line it prints what the scene shows.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.StartGame();
        Print();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line.Trim());
            try { Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            Print();
        }
        if (Application.hasQuit) Console.WriteLine("the game quit");
    }

    static void Run(string[] words)
    {
        float number = words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out float n) ? n : 0;
        switch (words[0])
        {
            case "wait": Engine.Run(number); return;
            case "speed": Scenes.Car.GetComponent<Rigidbody>().velocity = Scenes.Car.transform.forward * (number / 3.6f); break;
            case "touch": Touch(words[1]); break;
            default: Click(words[0], words.Length > 1 ? (int?)number : null); break;
        }
        Engine.Frame();
    }

    /// <summary>Calls the public method of that name on the first active script that has one.</summary>
    public static void Click(string name, int? argument = null)
    {
        string[] parts = name.Split('.');
        foreach (var script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (parts.Length == 2 && script.GetType().Name != parts[0]) continue;
            MethodInfo m = script.GetType().GetMethod(parts.Last(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null || m.GetParameters().Length != (argument == null ? 0 : 1)) continue;
            m.Invoke(script, argument == null ? null : new object[] { argument.Value });
            Engine.Frame();
            return;
        }
        throw new ArgumentException("no button " + name + " in this scene");
    }

    /// <summary>The player car enters a trigger, or hits an object, with that tag.</summary>
    public static void Touch(string tag)
    {
        GameObject car = Scenes.Car, target = GameObject.FindWithTag(tag);
        if (!target) throw new ArgumentException("nothing tagged " + tag + " in this scene");
        Collider other = target.GetComponent<Collider>(), own = car.GetComponent<Collider>();
        if (other.isTrigger) car.SendMessage("OnTriggerEnter", other);
        else car.SendMessage("OnCollisionEnter", new Collision(own, other, car.transform.position, Vector3.up));
    }

    static void Print()
    {
        var names = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.name).ToList();
        Console.WriteLine($"scene {Application.loadedLevelName}, time scale {Time.timeScale}");
        Console.WriteLine("canvases: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Canvas>().Where(c => c.enabled).Select(c => c.name)));
        Console.WriteLine("labels: " + string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != "").Select(t => t.name + ": " + t.text)));
        Console.WriteLine("sounds: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.name)));
        var ads = UnityEngine.Object.FindObjectOfType<GoogleMobileAdsDemoScript>();
        if (ads && ads.asked.Count > 0) { Console.WriteLine("ads: " + string.Join(", ", ads.asked)); ads.asked.Clear(); }
        foreach (string url in Application.openedURLs) Console.WriteLine("opened " + url);
        Application.openedURLs.Clear();
        var score = UnityEngine.Object.FindObjectOfType<GameOver>();
        if (score && score.ScoreCanvas.enabled) Console.WriteLine("score panel stars: " + score.StarImg.texture.name);
        GameObject car = Scenes.Car;
        if (!car) return;
        var rcc = car.GetComponent<RCC_CarControllerV3>();
        Console.WriteLine($"car {car.name} at {car.transform.position}, {rcc.speed:F0} km/h, flying {DriveMe.IsFlyCar}, " +
            $"ABS {rcc.ABS}, TCS {rcc.TCS}, drive {rcc._wheelTypeChoise}, torque {rcc.engineTorque}, max speed {rcc.maxspeed}");
        Console.WriteLine($"camera height {UnityEngine.Object.FindObjectOfType<RCC_Camera>().TPSHeight}, field of view " +
            $"{GameObject.Find("Main Camera").GetComponent<Camera>().fieldOfView:F1}, bullets {names.Count(n => n == "Bullet(Clone)")}, " +
            $"missiles {names.Count(n => n == "Missile(Clone)")}");
    }
}
