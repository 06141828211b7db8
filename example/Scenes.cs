// The host's part of the engine: builds each scene that the game loads by name, with the objects
// that its scripts look up or hold, blank placeholders for art and no level geometry.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds each scene when the engine asks for it by name through Application.buildScene, which
/// StartGame hooks before loading Splash. Make creates named, optionally tagged objects with their
/// components. Fill gives a script's still-null public UI fields blank objects, so scripts find
/// what they look up by name or tag and what they hold in fields. The two driving scenes share one
/// Drive build: templates under an inactive Prefabs object, three tagged trucks, an AI car, two
/// walkers, and a camera carrying the mode's script. Fields that need particular values are set
/// before Fill runs, because Fill leaves non-null fields alone.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Order matters: Drive builds the trucks in this order, so the UserCar pref's index picks from
    /// it.
    /// </summary>
    public static readonly string[] Trucks = { "Truck1", "Truck2", "Truck3" };
    /// <summary>
    /// Each career level's group gets Targets[level - 1] trigger objects for each of these six
    /// tags: level 1 has 6 × 5 = 30, level 28 has 6 × 50 = 300.
    /// </summary>
    static readonly string[] CheckPointTags =
        { "CheckPoint", "RedCheckPoint", "GreenCheckPoint", "YellowCheckPoint", "BlueCheckPoint", "PinkCheckPoint" };
    /// <summary>Each career level's target (CareerMode.Levels): its group holds that many checkpoints of each colour.</summary>
    static readonly int[] Targets = { 5, 7, 9, 12, 15, 5, 7, 9, 12, 5, 5, 5, 7, 7, 10, 9, 8, 15, 15, 20, 25, 30, 30, 30, 40, 35, 35, 50, 35, 40 };

    /// <summary>A fresh start of the game: the engine cleared and the first scene, "Splash", loaded.</summary>
    public static void StartGame()
    {
        // The reset comes first, so nothing from an earlier run remains. The language is set again
        // because LanguageManager is a static singleton that keeps the last choice.
        Engine.Reset();
        SmartLocalization.LanguageManager.Instance.ChangeLanguage("en-GB");
        // The builder is hooked before the first load, so Splash is built by Build like every
        // later scene.
        Application.buildScene = Build;
        Application.LoadLevel("Splash");
        Engine.Frame();
    }

    /// <summary>Starts the game and opens the named scene as its button would.</summary>
    public static void Open(string scene)
    {
        // Every opened scene starts from a fresh game, so objects that Splash keeps across loads,
        // such as the ads object, exist there too.
        StartGame();
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>
    /// All three trucks of a driving scene carry this tag; menus have none, so this is null there.
    /// </summary>
    public static GameObject Car => GameObject.FindWithTag("UserCar");

    static void Build(string scene)
    {
        // A scene name not listed here loads empty.
        switch (scene)
        {
            case "Splash": Splash(); break;
            case "ChooseTruck":
                // The choice screen gets the trucks in Trucks order, each one turning with
                // CarRotation.
                var trucks = Trucks.Select(n => Make(n, null, null, typeof(CarRotation))).ToArray();
                var choose = Make("ChooseTruck", null, null, typeof(ChooseTruck), typeof(ChooseTruckLanguage));
                choose.GetComponent<ChooseTruck>().UserTrucks = trucks;
                Fill(choose.GetComponent<ChooseTruckLanguage>());
                break;
            case "Mode": Fill(Make("Mode", null, null, typeof(Mode), typeof(ModeLanguage)).GetComponent<ModeLanguage>()); break;
            case "Loading": Fill(Make("Loading", null, null, typeof(Loading)).GetComponent<Loading>()); break;
            case "choosecar 1":
                // Plain truck objects without scripts make up the car selection's list.
                Make("SelectCar", null, null, typeof(SelectCar)).GetComponent<SelectCar>().GOList =
                    Trucks.Select(n => Make(n)).ToArray();
                break;
            case "Main": case "CareerMode": Drive(scene == "CareerMode"); break;
        }
    }

    static void Splash()
    {
        // Made only when no ads object exists yet, and kept across loads, so returning to Splash
        // adds no second one.
        if (!GameObject.Find("Add"))
            UnityEngine.Object.DontDestroyOnLoad(Make("Add", null, null, typeof(GoogleMobileAdsDemoScript)));
        // A second copy of the sound manager destroys itself in its Awake.
        var sound = Make("forSound", null, null, typeof(AudioListener), typeof(BGSound));
        // Filled only when this copy survived; its placeholders go under it instead of under a new
        // root object.
        if (sound) Fill(sound.GetComponent<BGSound>(), sound.transform);

        var menu = Make("Menu", null, null, typeof(Splash), typeof(LanguageHandler), typeof(S_Controller));
        var splash = menu.GetComponent<Splash>();
        Fill(splash);
        Fill(menu.GetComponent<LanguageHandler>());
        // Fill(splash) must run before this line, because it creates the control object that
        // S_Controller now shares.
        menu.GetComponent<S_Controller>().ControllerCanvas = splash.control;
    }

    /// <summary>"Main" (free drive) or "CareerMode": the same cars and world, each with its own HUD.</summary>
    static void Drive(bool career)
    {
        // Made first, so that its buttons come before the cars' own.
        var camera = Make("Main Camera", null, "MainCamera", typeof(Camera), typeof(CamHandle));
        // Inactive, so the templates under it stay out of play.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var bullet = Make("Bullet", prefabs.transform, "Bullet", typeof(Collider), typeof(Rigidbody));
        var muzzle = Make("Muzzle", prefabs.transform);
        // The wreck template sits at the root, inactive, and becomes the missile's Car_Prefab.
        var wreck = Make("Burnt Car", null, null, typeof(Expoed_Car));
        wreck.SetActive(false);
        var missile = Make("Missile", prefabs.transform, "Missile_Tag", typeof(Collider), typeof(MissileShoot)).GetComponent<MissileShoot>();
        missile.Explose = Make("Explosion", prefabs.transform);
        missile.Car_Prefab = wreck;
        var brokenWing = Make("Broken Wing", prefabs.transform);

        // The ground, tagged CITY, lies 9 below the origin; its collider is not a trigger, so
        // touching it gives collisions.
        Make("City", null, "CITY", typeof(Collider)).transform.position = new Vector3(0, -9, 0);
        var resetPoints = Make("ResetPoints", null, null, typeof(Resetpoints)).transform;
        // Three reset points along x: ResetPoint1 at 0, ResetPoint2 at 100, ResetPoint3 at 200.
        for (int i = 0; i < 3; i++) Make("ResetPoint" + (i + 1), resetPoints).transform.position = new Vector3(100 * i, 0, 0);
        var joystick = Make("Joystick");
        var knob = Make("Knob", joystick.transform).transform;

        var cars = Trucks.Select(name =>
        {
            var car = Make(name, null, "UserCar", typeof(Collider), typeof(Rigidbody), typeof(RCC_CarControllerV3), typeof(DriveMe), typeof(CarDamage2));
            var drive = car.GetComponent<DriveMe>();
            var wheels = new[] { "FL", "FR", "RL", "RR" }.Select(w =>
            {
                var wheel = Make("Wheel " + w, car.transform, null, typeof(WheelCollider)).GetComponent<WheelCollider>();
                // Each mesh child points at its own collider, keeping wheel and mesh paired.
                Make("Wheel " + w + " Mesh", wheel.transform, null, typeof(WheelAlignment)).GetComponent<WheelAlignment>().correspondingCollider = wheel;
                return wheel;
            }).ToArray();
            // Wheels come back in the order of the name list, so index 0 is FL and 3 is RR.
            drive.FrontLeftWheel = wheels[0]; drive.FrontRightWheel = wheels[1];
            drive.RearLeftWheel = wheels[2]; drive.RearRightWheel = wheels[3];
            drive.ResetPoint = resetPoints;
            drive.JoyStick = joystick;
            drive.JoyObject = knob;
            drive.Flying = car.AddComponent<Animation>();
            // Fill runs after the fields above are set and hangs its placeholders on the truck
            // itself.
            Fill(drive, car.transform);

            var gun = Make("Weapons", car.transform, null, typeof(weapons)).GetComponent<weapons>();
            gun.GunEnd_position = new[] { Make("Gun End L", gun.transform).transform, Make("Gun End R", gun.transform).transform };
            gun.Missile_End_Position = new[] { Make("Missile End L", gun.transform).transform, Make("Missile End R", gun.transform).transform };
            // The bullet template serves as the truck's Missile and the missile template as
            // Missile_Object; both use the same muzzle.
            gun.Missile = bullet.transform;
            gun.Muzzle = muzzle;
            gun.Missile_Object = missile.transform;
            gun.Missile_Muzzle = muzzle;
            drive.Fire = gun;

            car.GetComponent<CarDamage2>().Wings = new[] { "Fan L", "Fan R", "Main Fan" }.Select(f =>
            {
                var fan = Make(f, car.transform, "FAN", typeof(Collider), typeof(Fan));
                fan.GetComponent<Fan>().Wings = brokenWing;
                // Imain is 1 only for the main fan and 0 for the two side fans.
                fan.GetComponent<Fan>().Imain = f == "Main Fan" ? 1 : 0;
                return fan;
            }).ToArray();
            return car;
        }).ToArray();

        Make("RCC Camera", null, null, typeof(Camera), typeof(RCC_Camera));
        Make("RCC Mobile Buttons", null, null, typeof(RCC_MobileButtons));
        // The UserCar pref picks the followed truck, capped at the last: a stored 5 gives index 2.
        var chosen = cars[Math.Min(PlayerPrefs.GetInt("UserCar"), cars.Length - 1)];
        var follow = Make("Follow Camera", null, null, typeof(FolowCam)).GetComponent<FolowCam>();
        follow.car = chosen.transform;
        follow.distance = new Vector3(0, 3, -8);
        follow.positiondamping = follow.rotationdamping = 5;
        Make("Map", null, null, typeof(MapSet)).GetComponent<MapSet>().CAR = chosen;
        var screen = Make("Screen", null, null, typeof(RectTransform)).GetComponent<RectTransform>();
        // A 1920 by 1080 reference screen; BTScale gets it as parent size, with a 100 by 100 real
        // size for the fire button.
        screen.sizeDelta = new Vector2(1920, 1080);
        var scale = Make("Fire Button", screen, null, typeof(RectTransform), typeof(BTScale)).GetComponent<BTScale>();
        scale.parentsize = screen; scale.realwidth = 100; scale.realheight = 100;

        // The AI car's bullets are their own prefab, so that its shots and the player's can be told apart.
        AiCar(Make("AI Bullet", prefabs.transform, "Bullet", typeof(Collider), typeof(Rigidbody)).transform, muzzle);
        // The walkers start 30 apart from the origin on either side of x.
        Pedestrian<CharacterWalking>("Man", new Vector3(30, 0, 0));
        Pedestrian<CharacterWalkinggirl>("Girl", new Vector3(-30, 0, 0));

        // CamHandle holds all three trucks, not just the chosen one.
        camera.GetComponent<CamHandle>().UserCar = cars;
        if (career)
        {
            // CareerMode, GameOver and CareerModeLanguage share the camera object, since GameOver
            // finds CareerMode with GetComponent on its own object.
            var mode = camera.AddComponent<CareerMode>();
            mode.UserCar = cars;
            mode.Joystick = joystick;
            mode.time = Make("time", Make("TimerPanel").transform, null, typeof(Text)).GetComponent<Text>();
            mode.LevelCheckPoints = Make("LevelCheckPoints").transform;
            // Thirty groups, Level1 to Level30, each filled as Targets gives.
            for (int level = 1; level <= 30; level++)
            {
                var group = Make("Level" + level, mode.LevelCheckPoints).transform;
                foreach (string tag in CheckPointTags)
                    for (int i = 0; i < Targets[level - 1]; i++)
                        Make(tag + i, group, tag, typeof(Collider)).GetComponent<Collider>().isTrigger = true;
            }
            // Fill comes after UserCar, Joystick, time and LevelCheckPoints are set, since it
            // fills only fields that are still null.
            Fill(mode);
            // BoosterImg and BoosterT exist only after Fill, which gives BoosterT four textures,
            // so index 0 is there.
            mode.BoosterImg.texture = mode.BoosterT[0];
            Fill(camera.AddComponent<GameOver>());
            Fill(camera.AddComponent<CareerModeLanguage>());
        }
        else
        {
            var area = camera.AddComponent<playarea>();
            area.Joystick = joystick;
            area.TimeS = 120;
            Fill(area);
            area.BoosterImg.texture = area.BoosterT[0];
            Fill(camera.AddComponent<FreeModeLanguage>());
        }
    }

    static void AiCar(Transform bullet, GameObject muzzle)
    {
        var path = Make("AI Path").transform;
        // Four path points: i % 2 picks x and i / 2 picks z, giving (200,0,0), (220,0,0),
        // (200,0,20) and (220,0,20).
        for (int i = 0; i < 4; i++) Make("AI Point" + i, path).transform.position = new Vector3(200 + 20 * (i % 2), 0, 20 * (i / 2));
        var car = Make("AI Car", null, "AICar", typeof(Collider), typeof(Rigidbody), typeof(NavMeshAgent), typeof(AI_Car));
        var ai = car.GetComponent<AI_Car>();
        var wheels = new[] { "FL", "FR", "RL", "RR" }.Select(w => Make("AI Wheel " + w, car.transform, null, typeof(WheelCollider)).GetComponent<WheelCollider>()).ToArray();
        ai.FrontLeftWheel = wheels[0]; ai.FrontRightWheel = wheels[1];
        ai.RearLeftWheel = wheels[2]; ai.RearRightWheel = wheels[3];
        ai.MyCarRB = car.GetComponent<Rigidbody>();
        ai.pathGroup = path;
        ai.distance = 3;
        ai.Bullet = bullet;
        ai.Muzzle = muzzle;
        ai.Gun_EndPosition = Make("AI Gun End", car.transform).transform;
        ai.LookPlayer = Make("AI Turret", car.transform, null, typeof(LookPlayer)).GetComponent<LookPlayer>();
        ai.Body = Make("AI Body", car.transform, "AI_R", typeof(MeshRenderer), typeof(Body)).GetComponent<MeshRenderer>();
        // Placed once its parts are on, so that they move with it.
        car.transform.position = new Vector3(200, 0, 0);
    }

    static void Pedestrian<T>(string name, Vector3 at) where T : MonoBehaviour
    {
        var path = Make(name + " Path").transform;
        // Three points from the start: at, at + (10,0,5) and at + (20,0,0).
        for (int i = 0; i < 3; i++) Make(name + " Point" + i, path).transform.position = at + new Vector3(10 * i, 0, 5 * (i % 2));
        var walker = Make(name, null, null, typeof(Collider), typeof(Animation), typeof(T));
        // The walker's collider is a trigger, so a truck touching it gets OnTriggerEnter instead
        // of a collision.
        walker.GetComponent<Collider>().isTrigger = true;
        walker.GetComponent<Animation>().Play("C1");
        walker.transform.position = at;
        // dynamic because the two walking scripts share these field names but no common type here;
        // a missing field would fail only when this runs.
        dynamic script = walker.GetComponent<T>();
        script.pathGroup = path;
        script.distance = 1f;
    }

    static GameObject Make(string name, Transform parent = null, string tag = null, params Type[] components)
    {
        // A RectTransform, when asked for, goes to the constructor so it serves as the object's
        // transform. The other components are added after parent and tag are set, in the order
        // given.
        var go = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
        go.transform.parent = parent;
        if (tag != null) go.tag = tag;
        foreach (Type t in components.Where(t => t != typeof(RectTransform))) go.AddComponent(t);
        return go;
    }

    /// <summary>Fills a script's empty public fields of engine types with blank placeholders; canvases start hidden.</summary>
    static void Fill(Component script, Transform holder = null)
    {
        // Without a holder, placeholders go under a new root object named after the script's type
        // plus " UI".
        holder = holder ?? Make(script.GetType().Name + " UI").transform;
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields already set are left alone, so callers assign their own values before calling
            // Fill.
            if (f.GetValue(script) != null) continue;
            Type t = f.FieldType;
            object value = null;
            // A Texture gets one named after the field, and a Texture[] gets four (name0 to
            // name3). A RawImage[] gets thirty child images (name1 to name30), a GameObject[] two
            // children (name1, name2); the names show up in Print.
            if (t == typeof(Texture)) value = new Texture { name = f.Name };
            else if (t == typeof(Texture[])) value = Enumerable.Range(0, 4).Select(i => new Texture { name = f.Name + i }).ToArray();
            else if (t == typeof(RawImage[])) value = Enumerable.Range(1, 30).Select(i => Make(f.Name + i, holder, null, typeof(RawImage)).GetComponent<RawImage>()).ToArray();
            else if (t == typeof(GameObject[])) value = new[] { Make(f.Name + "1", holder), Make(f.Name + "2", holder) };
            else if (typeof(Behaviour).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
            {
                // Other UnityEngine behaviours such as Text or Canvas get a child named after the
                // field. The game's own scripts, non-behaviour types and value types keep what
                // they had.
                var c = Make(f.Name, holder).AddComponent(t);
                // A Button gets an Image as its graphic.
                if (c is Button b) b.image = b.gameObject.AddComponent<Image>();
                if (c is Canvas canvas) canvas.enabled = false;
                value = c;
            }
            if (value != null) f.SetValue(script, value);
        }
    }
}
