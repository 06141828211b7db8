/*
 * Tests free driving in the Main scene: a two-minute fuel clock that stops the game when it runs
 * out, refuelling through rewarded videos that need internet, the booster, HUD panels, driving
 * aids, pause and scene changes, car reset and the crash screen. Each test opens Main with a
 * chosen car through Open. The helper properties look up the playarea, the car tagged UserCar and
 * its components afresh on each use, so they follow a scene reload. Heard reports whether a named
 * object carries an AudioListener, which lets the tests see the listener move between the camera
 * and forSound.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeDriveTests : GameTest
{
    static playarea Area => Find<playarea>();
    static GameObject Car => GameObject.FindWithTag("UserCar");
    static RCC_CarControllerV3 Rcc => Car.GetComponent<RCC_CarControllerV3>();
    static GoogleMobileAdsDemoScript Ads => Find<GoogleMobileAdsDemoScript>();
    static bool Heard(string name) => GameObject.Find(name).GetComponent<AudioListener>() != null;

    [Fact]
    public void Fuel()
    {
        // The clock counts down in whole seconds from 02:00: after 2.5 seconds it shows 01:58, and
        // after 62.5 seconds 00:58.
        Open("Main", ("UserCar", 1));
        Assert.Equal("02:00", Area.Timer.text);
        Engine.Run(2.5f);
        Assert.Equal("01:58", Area.Timer.text);
        Engine.Run(60);
        Assert.Equal("00:58", Area.Timer.text);
        Assert.False(Area.LowFuelAlert.enabled);
        // At 120.5 seconds the fuel is gone: the alert opens, and the time scale and audio volume
        // drop to 0.
        Engine.Run(58);
        Assert.True(Area.LowFuelAlert.enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        // With the time scale at 0, further frames no longer advance Time.time, so the clock stays
        // at 00:00.
        float stopped = Time.time;
        Engine.Run(3);
        Assert.Equal(stopped, Time.time);
        Assert.Equal("00:00", Area.Timer.text);
    }

    [Fact]
    public void Refuel()
    {
        Open("Main", ("UserCar", 1));
        // 121 seconds empty the tank. Without internet, both refuel buttons only show the
        // no-internet alert and ask for no video, so the game stays stopped.
        Engine.Run(121);
        Application.internetReachability = NetworkReachability.NotReachable;
        Area.ReFuel();
        Area.DoubleFuel();
        Assert.True(Area.NoInternetAlert.enabled);
        Assert.DoesNotContain("rewarded video", Ads.asked);
        Assert.True(Area.LowFuelAlert.enabled);
        Assert.Equal(0, Time.timeScale);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // With internet, a refuel asks for a rewarded video, sets the Fuel pref to 1, closes the
        // alert and restores time and volume; one frame later the clock is back at two minutes.
        Area.ReFuel();
        Assert.Equal(1, PlayerPrefs.GetInt("Fuel"));
        Assert.False(Area.LowFuelAlert.enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Area.RfuelB.interactable);
        Engine.Frame();
        Assert.Equal("02:00", Area.Timer.text);
        Engine.Run(1.5f);
        Assert.Equal("01:59", Area.Timer.text);

        // 1.5 + 119 = 120.5 seconds empty the tank again. The double refuel then sets Fuel to 2
        // and the clock to 04:00, for two video requests in all.
        Engine.Run(119);
        Assert.True(Area.LowFuelAlert.enabled);
        Area.DoubleFuel();
        Assert.Equal(2, PlayerPrefs.GetInt("Fuel"));
        Assert.False(Area.LowFuelAlert.enabled);
        Assert.True(Area.DfuelB.interactable);
        Engine.Frame();
        Assert.Equal("04:00", Area.Timer.text);
        Engine.Run(1.5f);
        Assert.Equal("03:59", Area.Timer.text);
        Assert.Equal(2, Ads.asked.Count(a => a == "rewarded video"));
    }

    [Fact]
    public void Booster()
    {
        // Car 2 is the object named Truck3.
        Open("Main", ("UserCar", 2));
        var drive = Car.GetComponent<DriveMe>();
        // Boosting raises torque to 5000, top speed to 80 and boost input to 2. It also shows the
        // first particle object and locks the booster, setting and gearing buttons.
        Area.BoosterClick();
        Assert.Equal("Truck3", Car.name);
        Assert.Equal((5000f, 80f, 2f), (Rcc.engineTorque, Rcc.maxspeed, Rcc.boostInput));
        Assert.True(drive.particle[0].activeSelf);
        Assert.Same(Area.BoosterT[1], Area.BoosterImg.texture);
        Assert.False(Area.BoosterB.interactable || Area.setting123.interactable || Area.gearing123.interactable);
        // A click at 9.9 seconds neither ends nor extends the boost. By 10.1 seconds the values
        // fall back to 1200, 60 and 1 and the buttons return, after which a new boost can start.
        Engine.Run(9.9f);
        Area.BoosterClick();
        Assert.Equal((5000f, 80f), (Rcc.engineTorque, Rcc.maxspeed));
        Assert.False(Area.setting123.interactable || Area.gearing123.interactable);
        Engine.Run(0.2f);
        Assert.Equal((1200f, 60f, 1f), (Rcc.engineTorque, Rcc.maxspeed, Rcc.boostInput));
        Assert.False(drive.particle[0].activeSelf);
        Assert.Same(Area.BoosterT[0], Area.BoosterImg.texture);
        Assert.True(Area.BoosterB.interactable && Area.setting123.interactable && Area.gearing123.interactable);
        Area.BoosterClick();
        Assert.Equal(5000f, Rcc.engineTorque);
    }

    [Fact]
    public void Panels()
    {
        Open("Main", ("UserCar", 1));
        // While a panel is open, pause and the other panel's button are locked, but the panel's
        // own button stays usable so it can be closed.
        Area.SettingClick();
        Assert.True(Area.Setting.enabled);
        Assert.False(Area.pause123.interactable || Area.gearing123.interactable);
        Assert.True(Area.setting123.interactable);
        Area.SettingClick();
        Assert.False(Area.Setting.enabled);
        Assert.True(Area.pause123.interactable && Area.gearing123.interactable);

        Area.GearingClick();
        Assert.True(Area.Gearing.enabled);
        Assert.False(Area.pause123.interactable || Area.setting123.interactable);
        Assert.True(Area.gearing123.interactable);
        Area.GearingClick();
        Assert.False(Area.Gearing.enabled);
        Assert.True(Area.pause123.interactable && Area.setting123.interactable);
    }

    [Fact]
    public void DrivingAids()
    {
        Open("Main", ("UserCar", 1));
        var a = Area;
        // The first ABS click turns ABS on and the first TC click turns TCS off, each with its own
        // icon; the second click of each reverses it.
        a.ABSClick();
        Assert.True(Rcc.ABS);
        Assert.Same(a.abs2, a.AbsON.texture);
        a.ABSClick();
        Assert.False(Rcc.ABS);
        Assert.Same(a.abs1, a.AbsON.texture);

        a.TCClick();
        Assert.False(Rcc.TCS);
        Assert.Same(a.tc2, a.TcON.texture);
        a.TCClick();
        Assert.True(Rcc.TCS);
        Assert.Same(a.tc1, a.TcON.texture);

        // Each row is the wheel type and icon expected after one more click: rear clicks cycle
        // AWD, FWD, RWD and back to AWD.
        var rear = new[] { (RCC_CarControllerV3.WheelType.AWD, a.FXF), (RCC_CarControllerV3.WheelType.FWD, a.Front),
            (RCC_CarControllerV3.WheelType.RWD, a.rear1), (RCC_CarControllerV3.WheelType.AWD, a.FXF) };
        foreach (var (type, icon) in rear)
        {
            a.RearClick();
            Assert.Equal(type, Rcc._wheelTypeChoise);
            Assert.Same(icon, a.Rear.texture);
        }

        // The auto button runs the same AWD, FWD, RWD order with its own icons, starting again at
        // AWD; a rear click afterwards gives FWD.
        var auto = new[] { (RCC_CarControllerV3.WheelType.AWD, a.offroad), (RCC_CarControllerV3.WheelType.FWD, a.none),
            (RCC_CarControllerV3.WheelType.RWD, a.auto1), (RCC_CarControllerV3.WheelType.AWD, a.offroad) };
        foreach (var (type, icon) in auto)
        {
            a.AutoClick();
            Assert.Equal(type, Rcc._wheelTypeChoise);
            Assert.Same(icon, a.Auto.texture);
        }
        a.RearClick();
        Assert.Equal(RCC_CarControllerV3.WheelType.FWD, Rcc._wheelTypeChoise);
    }

    [Fact]
    public void PauseHomeRestart()
    {
        Open("Main", ("UserCar", 1));
        // During play the camera holds the audio listener, and forSound holds it from a scene
        // change until the next frame in Main.
        Assert.True(Heard("RCC Camera"));
        Assert.False(Heard("forSound"));

        // While paused, 2 seconds of frames leave time at 0 and the clock at 120; after resuming,
        // 1.5 seconds bring it to 119.
        Area.PauseClick();
        Assert.True(Area.pause.enabled);
        Engine.Run(2);
        Assert.Equal((0f, 120), (Time.timeScale, Area.TimeS));
        Area.ResumeClick();
        Assert.False(Area.pause.enabled);
        Engine.Run(1.5f);
        Assert.Equal(119, Area.TimeS);

        Area.MoreGame();
        Area.RateUS();
        Assert.Equal(new[] { "https://store.example/more-games", "https://store.example/rate" }, Application.openedURLs);

        Area.PauseClick();
        // Restart reloads Main at full time. forSound listens at once, and after one frame the
        // camera takes the listener back and the clock starts again at 120.
        Area.RestartClick();
        Assert.Equal((1f, "Main"), (Time.timeScale, Application.loadedLevelName));
        Assert.True(Heard("forSound"));
        Engine.Frame();
        Assert.True(Heard("RCC Camera"));
        Assert.False(Heard("forSound"));
        Assert.Equal(120, Area.TimeS);

        // Cancel also reloads Main here, with the same listener hand-over.
        Area.CancleClick();
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.True(Heard("forSound"));
        Engine.Frame();
        Assert.False(Heard("forSound"));

        Area.PauseClick();
        // Home returns to Splash, and the last two ad requests are a banner and then an
        // interstitial.
        Area.HomeClick();
        Assert.Equal((1f, "Splash"), (Time.timeScale, Application.loadedLevelName));
        Assert.Equal(new[] { "banner", "interstitial" }, Ads.asked.TakeLast(2));
        Assert.True(Heard("forSound"));

        // OK with car 0 also leaves for Splash, sets the Home pref and asks for an interstitial.
        Open("Main", ("UserCar", 0));
        Area.OkClick();
        Assert.Equal((1f, "Splash"), (Time.timeScale, Application.loadedLevelName));
        Assert.Equal(1, PlayerPrefs.GetInt("Home"));
        Assert.Equal("interstitial", Ads.asked.Last());
        Assert.True(Heard("forSound"));
    }

    [Fact]
    public void ResetCar()
    {
        Open("Main", ("UserCar", 1));
        var car = Car;
        var drive = car.GetComponent<DriveMe>();
        var body = car.GetComponent<Rigidbody>();
        // ResetPoint2 is turned 90 degrees, and the reset that lands at x = 100 is expected to
        // take this rotation.
        var turned = Quaternion.Euler(0, 90, 0);
        GameObject.Find("ResetPoint2").transform.rotation = turned;
        // Starting from x = 90, 170 and 30, the car lands at 100, 200 and 0, with y and z zeroed
        // and its velocity cleared.
        foreach (var (from, to) in new[] { (90f, 100f), (170f, 200f), (30f, 0f) })
        {
            car.transform.position = new Vector3(from, 3, 10);
            body.velocity = new Vector3(8, 0, 2);
            drive.ResetCar();
            Assert.Equal(new Vector3(to, 0, 0), car.transform.position);
            Assert.Equal(Vector3.zero, body.velocity);
            if (to == 100) Assert.Equal(turned, car.transform.rotation);
        }

        // UserCar[0] is not the car in play, since the UserCar pref is 1, and its reset must leave
        // it where it is.
        var idle = Find<CamHandle>().UserCar[0];
        idle.transform.position = new Vector3(90, 0, 0);
        idle.GetComponent<DriveMe>().ResetCar();
        Assert.Equal(new Vector3(90, 0, 0), idle.transform.position);
    }

    [Fact]
    public void GameOver()
    {
        Open("Main", ("UserCar", 1));
        Engine.Run(1.5f);
        Assert.False(Area.GameOverAlert.enabled);
        // kinematicss ends the run: it shows the game-over alert, makes the body kinematic, sets
        // time and volume to 0 and requests an interstitial; the clock then holds at 119 for 3
        // seconds.
        Car.GetComponent<DriveMe>().kinematicss();
        Assert.True(Area.GameOverAlert.enabled);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.Equal("interstitial", Ads.asked.Last());
        Engine.Run(3);
        Assert.Equal(119, Area.TimeS);

        // Cancel resumes with time and volume at 1, and 1.5 seconds later the clock reads 119, as
        // it would 1.5 seconds after a reloaded 120.
        Area.CancleClick();
        Engine.Run(1.5f);
        Assert.Equal((1f, 1f, 119), (Time.timeScale, AudioListener.volume, Area.TimeS));
        Car.GetComponent<DriveMe>().kinematicss();
        // Leaving for home from the crash screen restores the volume after one frame.
        Area.HomeClick();
        Engine.Frame();
        Assert.Equal(1f, AudioListener.volume);
    }
}
