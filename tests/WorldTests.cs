using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// Counts every Transform in the scene whose name matches exactly, so spawned prefab copies are
    /// found by their "(Clone)" names.
    /// </summary>
    static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    /// <summary>
    /// The City collider serves in several tests as the ground a wheel touches or as the object a
    /// collision is made against.
    /// </summary>
    static Collider City => GameObject.Find("City").GetComponent<Collider>();

    [Fact]
    public void Flying()
    {
        Open("Main", ("UserCar", 1));
        var area = Find<playarea>();
        var car = Scenes.Car;
        var drive = car.GetComponent<DriveMe>();
        var body = car.GetComponent<Rigidbody>();
        // The speed of this animation state shows which way the wings move: the test expects 1
        // while they open and -1 while they close.
        var wings = drive.Flying["Take 001"];
        // Dividing by 3.6 turns 39 km/h into about 10.8 m/s, which the asserts below expect to be
        // too slow to fly: the wings open but IsFlyCar stays false.
        body.velocity = car.transform.forward * (39 / 3.6f);
        area.PlaneClick();
        Engine.Run(1);
        Assert.True(drive.Flying.IsPlaying("Take 001"));
        Assert.Equal(1, wings.speed);
        Assert.False(DriveMe.IsFlyCar);
        // A second click before take-off reverses the wing animation instead of starting flight.
        area.PlaneClick();
        Assert.Equal(-1, wings.speed);

        // The third click opens the wings again, and at 45 km/h (12.5 m/s) a single frame is
        // enough to become airborne with gravity switched off.
        area.PlaneClick();
        body.velocity = car.transform.forward * (45 / 3.6f);
        Engine.Frame();
        Assert.True(DriveMe.IsFlyCar);
        Assert.False(body.useGravity);
        // While flying, SettingGearDisable hides both the settings and the gear images; the same
        // call after landing shows them again.
        area.SettingGearDisable();
        Assert.False(area.setting123.image.enabled);
        Assert.False(area.gearing123.image.enabled);

        float z = car.transform.position.z;
        // A stick offset of 10 on x should, after one frame, yaw the car 5 degrees and bank it to
        // 355 (that is, -5) while it still moves along +z.
        drive.JoyObject.localPosition = new Vector3(10, 0, 0);
        Engine.Frame();
        Assert.Equal(5, car.transform.eulerAngles.y, 1);
        Assert.Equal(355, car.transform.eulerAngles.z, 1);
        Assert.True(car.transform.position.z > z);
        Assert.True(drive.JoyStick.activeSelf);
        drive.JoyObject.localPosition = Vector3.zero;
        // With the stick centred and the car placed at height 45, four seconds should settle it at
        // exactly 40 (to three decimals) and bring the bank back within a degree of level.
        car.transform.position = new Vector3(0, 45, 0);
        Engine.Run(4);
        Assert.Equal(40, car.transform.position.y, 3);
        Assert.True(car.transform.eulerAngles.z > 359);

        // A wheel touching City counts as landing: flight ends, the wings close, gravity returns
        // and the joystick is hidden.
        drive.FrontLeftWheel.ground = City;
        Engine.Frame();
        Assert.False(DriveMe.IsFlyCar);
        Assert.Equal(-1, wings.speed);
        Assert.True(body.useGravity);
        Assert.False(drive.JoyStick.activeSelf);
        area.SettingGearDisable();
        Assert.True(area.setting123.image.enabled);
        Assert.True(area.gearing123.image.enabled);

        drive.FrontLeftWheel.ground = null;
        // With the wheel cleared, one click and 1.6 s are enough to fly again. A collision with
        // City then ends flight as landing on a wheel does.
        area.PlaneClick();
        Engine.Run(1.6f);
        Assert.True(DriveMe.IsFlyCar);
        car.SendMessage("OnCollisionEnter", new Collision(car.GetComponent<Collider>(), City, car.transform.position, Vector3.up));
        Assert.False(DriveMe.IsFlyCar);
        Assert.Equal(-1, wings.speed);

        area.PlaneClick();
        Engine.Run(1.6f);
        // Ground that is the AI car's collider does not end flight, while City under a different
        // wheel, the rear right, does.
        drive.FrontLeftWheel.ground = GameObject.Find("AI Car").GetComponent<Collider>();
        Engine.Frame();
        Assert.True(DriveMe.IsFlyCar);
        drive.FrontLeftWheel.ground = null;
        drive.RearRightWheel.ground = City;
        Engine.Frame();
        Assert.False(DriveMe.IsFlyCar);
    }

    [Fact]
    public void Fans()
    {
        // UserCar 2 selects the car whose CarDamage2 carries the Wings objects used below.
        Open("Main", ("UserCar", 2));
        var area = Find<playarea>();
        var car = Scenes.Car;
        var drive = car.GetComponent<DriveMe>();
        var fans = car.GetComponent<CarDamage2>().Wings;
        // Builds a collision between a single fan's collider and City and sends it to the car, so
        // damage is routed by which part was hit.
        void Hit(GameObject fan) =>
            car.SendMessage("OnCollisionEnter", new Collision(fan.GetComponent<Collider>(), City, fan.transform.position, Vector3.up));

        area.PlaneClick();
        Engine.Run(2.9f);
        // A hit 2.9 s after the click leaves fan 0 in place.
        Hit(fans[0]);
        Assert.True(fans[0].activeSelf);
        Engine.Run(0.2f);
        // A second hit 0.2 s later, followed by ItsMe, disables fan 0 and spawns exactly one
        // Broken Wing clone. Fan 1 stays up and IsMainFan stays false.
        Hit(fans[0]);
        fans[0].GetComponent<Fan>().ItsMe();
        Assert.False(fans[0].activeSelf);
        Assert.True(fans[1].activeSelf);
        Assert.Equal(1, Count("Broken Wing(Clone)"));
        Assert.False(drive.IsMainFan);

        car.GetComponent<Rigidbody>().velocity = car.transform.forward * (45 / 3.6f);
        Engine.Frame();
        Assert.True(DriveMe.IsFlyCar);
        // Losing fan 2 sets IsMainFan and grounds the car at once. The click and short run that
        // follow show it cannot take off again.
        Hit(fans[2]);
        Assert.False(fans[2].activeSelf);
        Assert.True(drive.IsMainFan);
        Assert.False(DriveMe.IsFlyCar);
        area.PlaneClick();
        Engine.Run(0.1f);
        Assert.False(DriveMe.IsFlyCar);

        // Repair reactivates every fan, resets each Check to 0, clears IsMainFan and stores 1
        // under "plane". The velocity set earlier is still in place, so the next frame flies
        // again.
        area.RepairClick();
        Assert.All(fans, f => Assert.True(f.activeSelf));
        Assert.All(fans, f => Assert.Equal(0, f.GetComponent<Fan>().Check));
        Assert.False(drive.IsMainFan);
        Assert.Equal(1, PlayerPrefs.GetInt("plane"));
        Engine.Frame();
        Assert.True(DriveMe.IsFlyCar);
    }

    [Fact]
    public void Guns()
    {
        Open("Main", ("UserCar", 1));
        var area = Find<playarea>();
        // Turning the car to yaw 90 points its guns along +x, which the velocity and position
        // checks below depend on.
        Scenes.Car.transform.rotation = Quaternion.Euler(0, 90, 0);
        area.Fire_On();
        Engine.Frame();
        // The first frame fires a pair of bullets with a muzzle flash each. No new pair appears by
        // 0.1 s, but a second pair does by 0.3 s.
        Assert.Equal(2, Count("Bullet(Clone)"));
        Assert.Equal(2, Count("Muzzle(Clone)"));
        Engine.Run(0.1f);
        Assert.Equal(2, Count("Bullet(Clone)"));
        Engine.Run(0.2f);
        Assert.Equal(4, Count("Bullet(Clone)"));
        Assert.All(UnityEngine.Object.FindObjectsOfType<Rigidbody>().Where(b => b.name == "Bullet(Clone)"),
            b => Assert.True(b.velocity.x > 100 && b.transform.position.x > 0));
        // After Fire_off no more bullets spawn. The four existing ones are still there at 1 s and
        // gone by 3 s.
        area.Fire_off();
        Engine.Run(1);
        Assert.Equal(4, Count("Bullet(Clone)"));
        Engine.Run(2);
        Assert.Equal(0, Count("Bullet(Clone)"));

        // Firing does not depend on the AI car existing: with it destroyed, 0.4 s still yields
        // four bullets.
        UnityEngine.Object.Destroy(GameObject.Find("AI Car"));
        area.Fire_On();
        Engine.Run(0.4f);
        Assert.Equal(4, Count("Bullet(Clone)"));
    }

    [Fact]
    public void Missiles()
    {
        Open("Main", ("UserCar", 1));
        var area = Find<playarea>();
        var car = Scenes.Car;
        var aiCar = GameObject.Find("AI Car");
        // A local function rather than a stored array, because missiles spawn and are destroyed
        // between calls.
        MissileShoot[] Missiles() => UnityEngine.Object.FindObjectsOfType<MissileShoot>();
        area.Missile_Fire();
        area.Missile_Fire();
        Engine.Frame();
        Assert.Equal(2, Missiles().Length);
        // With the AI body not visible, both missiles have no target and fly straight along +z
        // faster than 50.
        Assert.All(Missiles(), m => Assert.True(m.Target_AI == null && m.GetComponent<Rigidbody>().velocity.z > 50));
        Engine.Run(1.2f);
        // A third fire 1.2 s later leaves the count at 2.
        area.Missile_Fire();
        Assert.Equal(2, Missiles().Length);

        // Marking the AI body's renderer visible lets the next missiles lock on. Homing ones carry
        // a Target_AI and have no Rigidbody.
        GameObject.Find("AI Body").GetComponent<MeshRenderer>().isVisible = true;
        Engine.Run(0.2f);
        area.Missile_Fire();
        Engine.Frame();
        var homing = Missiles().Where(m => m.Target_AI).ToArray();
        Assert.Equal(2, homing.Length);
        Assert.All(homing, m => Assert.True(m.Target_AI.name == "AI Body" && !m.GetComponent<Rigidbody>()));
        float far = Vector3.Distance(homing[0].transform.position, aiCar.transform.position);
        Engine.Run(1);
        // Within one second the first homing missile must close more than 25 units on the AI car.
        Assert.True(Vector3.Distance(homing[0].transform.position, aiCar.transform.position) < far - 25);

        var missile = homing[0].gameObject;
        // Hitting the player's own car leaves the missile alive. Hitting the AI car destroys it
        // and leaves a Burnt Car at the AI car's position.
        missile.SendMessage("OnCollisionEnter", new Collision(missile.GetComponent<Collider>(), car.GetComponent<Collider>(), car.transform.position, Vector3.up));
        Assert.True(missile);
        // The player is placed 10 units along +x from the AI car so the blast should push it along
        // +x and upward on the next frame.
        car.transform.position = aiCar.transform.position + new Vector3(10, 0, 0);
        missile.SendMessage("OnCollisionEnter", new Collision(missile.GetComponent<Collider>(), aiCar.GetComponent<Collider>(), aiCar.transform.position, Vector3.up));
        Assert.False(missile);
        var wreck = GameObject.Find("Burnt Car(Clone)");
        Assert.Equal(aiCar.transform.position, wreck.transform.position);
        Engine.Frame();
        var push = car.GetComponent<Rigidbody>().velocity;
        Assert.True(push.x > 0 && push.y > 0);
    }

    [Fact]
    public void AiCar()
    {
        Open("Main", ("UserCar", 1));
        var car = Scenes.Car;
        var go = GameObject.Find("AI Car");
        var ai = go.GetComponent<AI_Car>();
        var agent = go.GetComponent<NavMeshAgent>();
        var spawn = go.transform.position;
        // Setting the waypoint index to 2 should give a 50 degree steer. Moving 19 units along x
        // reaches that waypoint and advances the index to 3.
        ai.curentObj = 2;
        Engine.Frame();
        Assert.Equal(50, ai.FrontLeftWheel.steerAngle, 2);
        go.transform.position = spawn + new Vector3(19, 0, 0);
        Engine.Frame();
        Assert.Equal(3, ai.curentObj);
        go.transform.position = spawn;
        ai.curentObj = 4;
        Engine.Frame();
        // Waypoint 4 gives 35.36 degrees, and the NavMeshAgent stays off while the player is far
        // away.
        Assert.Equal(35.36, ai.FrontLeftWheel.steerAngle, 1);
        Assert.False(agent.enabled);

        // At 30 units the agent takes over and chases the player's position without firing. At 10
        // units one AI bullet spawns that frame, a second within 0.9 s, and the turret faces the
        // player.
        car.transform.position = spawn + new Vector3(30, 0, 0);
        Engine.Frame();
        Assert.True(agent.enabled);
        Assert.Equal(car.transform.position, agent.destination);
        Assert.Equal(0, Count("AI Bullet(Clone)"));
        car.transform.position = spawn + new Vector3(10, 0, 0);
        Engine.Frame();
        Assert.Equal(1, Count("AI Bullet(Clone)"));
        Engine.Run(0.9f);
        Assert.Equal(2, Count("AI Bullet(Clone)"));
        var turret = ai.LookPlayer.transform;
        Assert.True(Vector3.Dot(turret.forward, (car.transform.position - turret.position).normalized) > 0.99f);

        car.transform.position = Vector3.zero;
        var away = spawn + new Vector3(0, 0, 50);
        var fire = car.GetComponent<DriveMe>().Fire;
        void HitBy(Transform shot) => go.SendMessage("OnCollisionEnter", new Collision(go.GetComponent<Collider>(), shot.GetComponent<Collider>(), go.transform.position, Vector3.up));
        go.transform.position = away;
        // A single hit by Missile_Object sends the AI car back to its spawn within 0.2 s.
        HitBy(fire.Missile_Object);
        Engine.Run(0.2f);
        Assert.Equal(spawn, go.transform.position);

        go.transform.position = away;
        // Twenty-four Missile hits leave it in place and the twenty-fifth resets it. The count
        // then starts over, since one more hit does not move it.
        for (int i = 0; i < 24; i++) HitBy(fire.Missile);
        Engine.Run(0.2f);
        Assert.Equal(away, go.transform.position);
        HitBy(fire.Missile);
        Engine.Run(0.2f);
        Assert.Equal(spawn, go.transform.position);
        go.transform.position = away;
        HitBy(fire.Missile);
        Engine.Run(0.2f);
        Assert.Equal(away, go.transform.position);

        // Left at the away position for 20 s, the AI car is found back at spawn.
        Engine.Run(20);
        Assert.Equal(spawn, go.transform.position);

        // In a freshly opened scene, after the player has been near spawn and then far off, one
        // frame returns the moved AI car to spawn with waypoint index 0.
        Open("Main", ("UserCar", 1));
        go = GameObject.Find("AI Car");
        Scenes.Car.transform.position = spawn + new Vector3(1, 0, 0);
        Engine.Run(0.4f);
        Scenes.Car.transform.position = spawn + new Vector3(100, 0, 0);
        go.transform.position = away;
        Engine.Frame();
        Assert.Equal((spawn, 0), (go.transform.position, go.GetComponent<AI_Car>().curentObj));
    }

    [Fact]
    public void Pedestrians()
    {
        Open("Main", ("UserCar", 1));
        var car = Scenes.Car.GetComponent<Collider>();
        var sound = BGSound.Instance;
        // Each tuple gives the walker's name, its own voice, the other walker's voice and the x it
        // should return to.
        foreach (var (name, voice, other, startX) in new[] { ("Man", sound.man, sound.girl, 30f), ("Girl", sound.girl, sound.man, -30f) })
        {
            var walker = GameObject.Find(name);
            var anim = walker.GetComponent<Animation>();
            // A trigger from the AI car does not stop the walker, as it still moves over the next
            // half second.
            walker.SendMessage("OnTriggerEnter", GameObject.Find("AI Car").GetComponent<Collider>());
            var at = walker.transform.position;
            Engine.Run(0.5f);
            Assert.NotEqual(at, walker.transform.position);

            // The player's trigger plays death and only the walker's own voice. A repeat trigger
            // while dead does not replay the voice.
            walker.SendMessage("OnTriggerEnter", car);
            Assert.True(anim.IsPlaying("death"));
            Assert.True(voice.isPlaying);
            Assert.False(other.isPlaying);
            voice.Stop();
            walker.SendMessage("OnTriggerEnter", car);
            Assert.False(voice.isPlaying);
            at = walker.transform.position;
            // The body stays still for 9.9 s. By 10.1 s it walks again from its start x, moving on
            // the next frame.
            Engine.Run(9.9f);
            Assert.Equal(at, walker.transform.position);
            Engine.Run(0.2f);
            Assert.True(anim.IsPlaying("walk"));
            Assert.False(anim.IsPlaying("death"));
            Assert.Equal(startX, walker.transform.position.x, 0);
            at = walker.transform.position;
            Engine.Frame();
            Assert.NotEqual(at, walker.transform.position);
        }
    }

    [Fact]
    public void Cameras()
    {
        // Only the car at index k of the three is active and the RCC camera follows it. The loop
        // ends with k = 0, which the rest of the test uses.
        foreach (int k in new[] { 2, 0 })
        {
            Open("Main", ("UserCar", k));
            var cars = Find<CamHandle>().UserCar;
            Assert.Equal(Enumerable.Range(0, 3).Select(i => i == k), cars.Select(c => c.activeSelf));
            Assert.True(Find<RCC_Camera>().playerCar == cars[k].transform);
        }
        var cam = Find<CamHandle>();
        var view = cam.GetComponent<Camera>();
        var car = cam.UserCar[0].transform;
        var body = car.GetComponent<Rigidbody>();
        float Local() => car.InverseTransformPoint(cam.transform.position).z;

        car.rotation = Quaternion.Euler(0, 90, 0);
        body.velocity = car.forward * 10;
        Engine.Run(5);
        // The three asserted fields of view (10 m/s gives 55, 20 gives 60, reversing at 5 gives
        // 52.5) fit 50 plus half the speed. The camera sits behind the car going forward and in
        // front of it in reverse.
        Assert.Equal(55, view.fieldOfView, 2);
        Assert.True(Local() < -5);
        body.velocity = car.forward * 20;
        Engine.Frame();
        Assert.Equal(60, view.fieldOfView, 2);
        body.velocity = car.forward * -5;
        Engine.Run(5);
        Assert.Equal(52.5, view.fieldOfView, 2);
        Assert.True(Local() > 3);

        // Each CamClick toggles TPSHeight, first to 3 and then back to 1.5.
        cam.CamClick();
        Assert.Equal(3, Find<RCC_Camera>().TPSHeight);
        cam.CamClick();
        Assert.Equal(1.5f, Find<RCC_Camera>().TPSHeight);

        var follow = Find<FolowCam>();
        Assert.True(follow.car == car);
        body.velocity = Vector3.zero;
        car.position += car.forward * 20;
        // Difference between the point the follower aims for (its offset rotated into the car's
        // frame) and where it is.
        Vector3 Gap() => car.position + car.rotation * follow.distance - follow.transform.position;
        float gap = Gap().magnitude;
        Engine.Run(3);
        // After a 20 unit jump the gap starts above 15 and closes to under 0.01 within 3 s, with
        // the follower facing the car.
        Assert.True(gap > 15 && Gap().magnitude < 0.01f);
        Assert.True(Vector3.Dot(follow.transform.forward, (car.position - follow.transform.position).normalized) > 0.99f);
    }

    [Fact]
    public void World()
    {
        Open("Main", ("UserCar", 1));
        var car = Scenes.Car.transform;
        var map = Find<MapSet>().transform;
        // The rows run in order, one frame each. At x 310 the map stays put, past 330 it shifts by
        // 624, back at 300 it returns, -330 shifts by -624, and z 360 shifts by 666 along z.
        foreach (var (x, z, mapX, mapZ) in new[] { (310f, 0f, 0f, 0f), (330, 0, 624, 0), (300, 0, 0, 0), (-330, 0, -624, 0), (0, 360, 0, 666), (0, 0, 0, 0) })
        {
            car.position = new Vector3(x, 0, z);
            Engine.Frame();
            Assert.Equal(new Vector3(mapX, 0, mapZ), map.position);
        }

        var drive = car.GetComponent<DriveMe>();
        car.rotation = Quaternion.Euler(0, 90, 0);
        // Steering 30 on a car at yaw 90 turns the front wheel mesh to 120. Spin angle follows
        // rpm: 100 gives 12 degrees and -50 gives -6 (354) after 0.04 s.
        drive.FrontLeftWheel.steerAngle = 30;
        drive.FrontLeftWheel.rpm = 100;
        drive.RearLeftWheel.rpm = -50;
        Engine.Run(0.04f);
        var front = drive.FrontLeftWheel.GetComponentInChildren<WheelAlignment>().transform.eulerAngles;
        var rear = drive.RearLeftWheel.GetComponentInChildren<WheelAlignment>().transform.eulerAngles;
        Assert.Equal(12, front.x, 2);
        Assert.Equal(120, front.y, 2);
        Assert.Equal(354, rear.x, 2);
        Assert.Equal(90, rear.y, 2);

        var button = Find<BTScale>();
        // The button is 180 square by default and grows to 200 once its parent is resized to 2064
        // by 1800.
        Assert.Equal((180f, 180f), (button.GetComponent<RectTransform>().sizeDelta.x, button.GetComponent<RectTransform>().sizeDelta.y));
        button.parentsize.sizeDelta = new Vector2(2064, 1800);
        Engine.Frame();
        Assert.Equal((200f, 200f), (button.GetComponent<RectTransform>().sizeDelta.x, button.GetComponent<RectTransform>().sizeDelta.y));

        var points = Find<Resetpoints>().gameObject;
        Gizmos.lines.Clear();
        points.SendMessage("OnDrawGizmos");
        // Reset points sit 100 units apart on x, and the gizmo joins each one to the next.
        // Removing points 2 and 3 leaves nothing to join, so no lines are drawn.
        Vector3 P(int i) => new Vector3(100 * i, 0, 0);
        Assert.Equal(new[] { (P(0), P(1)), (P(1), P(2)) }, Gizmos.lines);
        UnityEngine.Object.Destroy(GameObject.Find("ResetPoint2"));
        UnityEngine.Object.Destroy(GameObject.Find("ResetPoint3"));
        Gizmos.lines.Clear();
        points.SendMessage("OnDrawGizmos");
        Assert.Empty(Gizmos.lines);
    }
}
