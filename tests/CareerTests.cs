/*
 * Drives the career scene through its level chooser, per-level setup, checkpoints, HUD buttons and
 * end-of-level grading, checking the prefs it keeps between scene loads. Each test opens the scene
 * through Play, which stores the given prefs before the first frame, and some tests reopen it
 * through a button followed by Reloaded. Finish skips driving: it writes the level, timing mode,
 * star score and timer straight into CareerMode and GameOver and calls gameover, so several
 * gradings can run against one opened scene. PlayerPrefs carry unlocks, stars and coins from one
 * step to the next within a test.
 */
using System.Linq;
using SmartLocalization;
using UnityEngine;
using Xunit;
using Wheel = RCC_CarControllerV3.WheelType;

public class CareerTests : GameTest
{
    /// <summary>
    /// Caller prefs are stored first and the two fixed pairs after them, because Open writes them
    /// in order; a caller's own CareerMode value is therefore overwritten with 1.
    /// </summary>
    static CareerMode Play(params (string, int)[] prefs)
    {
        Open("CareerMode", prefs.Concat(new[] { ("CareerMode", 1), ("1234567", 100) }).ToArray());
        return Find<CareerMode>();
    }

    /// <summary>
    /// Used right after a button that reloads the scene: one frame runs the new scene's first
    /// frame, and the CareerMode found afterwards reflects the prefs just saved.
    /// </summary>
    static CareerMode Reloaded()
    {
        Engine.Frame();
        return Find<CareerMode>();
    }

    /// <summary>
    /// Returns the star count shown by GameOver, read as the position of the star image's texture
    /// in StarSetImg; a texture not in that array gives -1. For example, Finish(5, false, 200, 100)
    /// counts up with a star score of 200 and a 100-second time, and the grading test expects 3.
    /// </summary>
    static int Finish(int level, bool countdown, int starscore, int timer)
    {
        var c = Find<CareerMode>();
        var g = Find<GameOver>();
        // gameover reads the level from this pref and also moves it on to the next level, so each
        // call sets it again.
        PlayerPrefs.SetInt("ParkingPlace", level);
        g.TimeOn = countdown; g.starscore = starscore; c.timer = timer;
        g.gameover();
        return System.Array.IndexOf(c.StarSetImg, g.StarImg.texture);
    }

    [Fact]
    public void LevelSelect_ShowsLocksAndStars_StartsOnlyUnlockedLevels()
    {
        // Levels up to 3 are unlocked, with 3 stars on level 1 and 1 on level 2; SelectLevelClick
        // 1 makes the scene open on the chooser, and the flag is expected back at 0 afterwards.
        var c = Play(("SelectLevelClick", 1), ("unlockLevel", 3), ("StarScore1", 3), ("StarScore2", 1));
        Assert.True(c.ChooseLevelCanvas.enabled);
        Assert.False(c.PlayAreaCanvas.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectLevelClick"));
        // Levels 4 and 5 lie past unlockLevel 3 and so show locks; level 3 has no StarScore3 pref
        // and reads 0 stars.
        Assert.Equal(new[] { false, false, false, true, true }, c.LockImg.Take(5).Select(i => i.enabled));
        Assert.Equal(new[] { 3, 1, 0 }, c.StarImg.Take(3).Select(i => System.Array.IndexOf(c.StarSetImg, i.texture)));

        // A locked level is ignored: the chooser stays up and no briefing is shown.
        c.LevelNumber(5);
        Assert.True(c.ChooseLevelCanvas.enabled);
        Assert.False(c.TargetCanvas.enabled);

        c.LevelNumber(2);
        Assert.False(c.ChooseLevelCanvas.enabled);
        Assert.True(c.TargetCanvas.enabled);
        // Labels are zero-padded to two digits, and 7 is level 2's checkpoint target.
        Assert.Equal("02", c.LevelNumberText.text);
        Assert.Equal(7, c.TargetCP);

        c.ChooseLevelBack();
        Assert.Equal(("Mode", 1f), (Application.loadedLevelName, Time.timeScale));
    }

    [Fact]
    public void Levels_PlaceCarSetTargetTimerAndSentence_CountUpOrDown()
    {
        // Each row holds the level, checkpoint target, starting timer, whether the clock counts
        // up, the car's start position and the clock text. A zero timer counts up; the others
        // count down from their value, so 450 s shows 07:30 and 80 s shows 01:20.
        var levels = new[]
        {
            (n: 1, cp: 5, timer: 0, up: true, at: new Vector3(-423.1f, -8.86f, 202.1f), clock: "00:00"),
            (n: 9, cp: 12, timer: 0, up: true, at: new Vector3(-263.7f, -8.916f, 137.356f), clock: "00:00"),
            (n: 30, cp: 40, timer: 450, up: false, at: new Vector3(-233.9f, -8.916f, 137.7f), clock: "07:30"),
            (n: 10, cp: 5, timer: 80, up: false, at: new Vector3(-102.5f, -8.916f, 137.4f), clock: "01:20"),
        };
        CareerMode c = null;
        foreach (var l in levels)
        {
            // UserCar n % 3 picks the car, so levels 1 and 10 use car 1 and levels 9 and 30 use
            // car 0; Scenes.Car must be that car, placed at the level's start.
            c = Play(("ParkingPlace", l.n), ("UserCar", l.n % 3));
            Assert.Same(c.UserCar[l.n % 3], Scenes.Car);
            Assert.Equal(l.at, Scenes.Car.transform.position);
            Assert.Equal(l.cp, c.TargetCP);
            Assert.Equal(l.timer, c.timer);
            Assert.Equal(l.clock, c.time.text);
            Assert.Equal(!l.up, Find<GameOver>().TimeOn);
            Assert.NotNull(c.TargetSentenceText.text);
            Assert.Equal(LanguageManager.Instance.GetTextValue("Level" + l.n), c.TargetSentenceText.text);
            Assert.True(c.TargetCanvas.enabled);
            // While the briefing is up, the clock must not move.
            Engine.Run(2);
            Assert.Equal(l.timer, c.timer);

            // Dismissing the briefing restores time and starts the clock; 3 seconds later the
            // timer is 3 up or 3 down, depending on the row.
            c.TargetOKClick();
            Assert.False(c.TargetCanvas.enabled);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(": 00/" + l.cp.ToString("00"), c.CheckPointText.text);
            Engine.Run(3);
            Assert.Equal(l.up ? l.timer + 3 : l.timer - 3, c.timer);
        }

        // c is now level 10, left at 80 - 3 = 77 seconds: 76 more seconds leave 1 with no times-up
        // screen, and the next second reaches 0 and stops play.
        Engine.Run(76);
        Assert.False(c.TimesUpCanvas.enabled);
        Engine.Run(1);
        Assert.True(c.TimesUpCanvas.enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find<BGSound>().TruckEngine.isPlaying);
        // With time stopped, the timer stays at 0 instead of going negative.
        Engine.Run(2);
        Assert.Equal(0, c.timer);
    }

    [Fact]
    public void Checkpoints_CountByColourPerLevel_TargetCompletesLevel()
    {
        // Level 16 counts pink checkpoints toward a target of 9; a red one entered there is
        // removed without counting.
        var c = Play(("ParkingPlace", 16));
        c.TargetOKClick();
        var red = GameObject.FindWithTag("RedCheckPoint");
        // OnTriggerEnter is sent to the car with the checkpoint's collider, as if the car drove
        // through it.
        Scenes.Car.SendMessage("OnTriggerEnter", red.GetComponent<Collider>());
        Assert.False(red);
        Assert.Equal(0, c.CurrentCheckPoint);
        Scenes.Car.SendMessage("OnTriggerEnter", GameObject.FindWithTag("PinkCheckPoint").GetComponent<Collider>());
        Assert.Equal(": 01/09", c.CheckPointText.text);

        // Level 12 reverses the roles: pink is ignored and red counts. The green checkpoint after
        // four reds brings the count to the target of 5, which ends the level and advances
        // ParkingPlace to 13.
        c = Play(("ParkingPlace", 12));
        c.TargetOKClick();
        Scenes.Car.SendMessage("OnTriggerEnter", GameObject.FindWithTag("PinkCheckPoint").GetComponent<Collider>());
        Assert.Equal(0, c.CurrentCheckPoint);
        // The tag is looked up again on each pass, since an entered checkpoint may be removed as
        // on level 16.
        for (int i = 0; i < 4; i++)
            Scenes.Car.SendMessage("OnTriggerEnter", GameObject.FindWithTag("RedCheckPoint").GetComponent<Collider>());
        Assert.Equal(": 04/05", c.CheckPointText.text);
        Assert.False(Find<GameOver>().ScoreCanvas.enabled);
        Scenes.Car.SendMessage("OnTriggerEnter", GameObject.FindWithTag("GreenCheckPoint").GetComponent<Collider>());
        Assert.Equal(5, c.CurrentCheckPoint);
        Assert.True(Find<GameOver>().ScoreCanvas.enabled);
        Assert.Equal(13, PlayerPrefs.GetInt("ParkingPlace"));
    }

    [Fact]
    public void LevelComplete_SavesStarsUnlocks_NextRetryAndChooseLevel()
    {
        // Finishing level 3 after 2 seconds earns 3 stars and raises unlockLevel from 3 to 4.
        var c = Play(("ParkingPlace", 3), ("unlockLevel", 3));
        c.TargetOKClick();
        Engine.Run(2);
        Find<GameOver>().gameover();
        Assert.True(Find<GameOver>().ScoreCanvas.enabled);
        Assert.Equal(3, PlayerPrefs.GetInt("StarScore3"));
        Assert.Equal(4, PlayerPrefs.GetInt("unlockLevel"));

        // After completion, RestartClick reloads into the next level, 4, whose target is 12.
        // RetryClick then replays that level from its briefing, and ChooseLevelClick reopens the
        // chooser with level 5 unlocked, level 6 locked and level 4's three stars shown.
        c.RestartClick();
        c = Reloaded();
        Assert.Equal("04", c.LevelNumberText.text);
        Assert.Equal(12, c.TargetCP);
        c.TargetOKClick();
        Find<GameOver>().gameover();

        c.RetryClick();
        c = Reloaded();
        Assert.Equal("04", c.LevelNumberText.text);
        Assert.True(c.TargetCanvas.enabled);

        c.ChooseLevelClick();
        c = Reloaded();
        Assert.True(c.ChooseLevelCanvas.enabled);
        Assert.False(c.LockImg[4].enabled);
        Assert.True(c.LockImg[5].enabled);
        Assert.Same(c.StarSetImg[3], c.StarImg[3].texture);
    }

    [Fact]
    public void CareerHud_Buttons()
    {
        // The locked list holds the buttons the booster disables for the length of its run.
        var c = Play(("ParkingPlace", 1), ("UserCar", 1));
        c.TargetOKClick();
        var car = Scenes.Car;
        var rcc = car.GetComponent<RCC_CarControllerV3>();
        var drive = car.GetComponent<DriveMe>();
        var locked = new[] { c.BoosterB, c.gas123, c.brack123, c.setting123, c.gearing123 };

        // A boost lasts 10 seconds from the first click. The second click at 5 seconds does not
        // extend it, so at 9.9 seconds the boost icon is still up, and by 10.1 seconds the
        // buttons, the icon and the 1200 torque are back.
        c.BoosterClick();
        Assert.All(locked, b => Assert.False(b.interactable));
        Assert.Equal(5000, rcc.engineTorque);
        Engine.Run(5);
        c.BoosterClick();
        Engine.Run(4.9f);
        Assert.Same(c.BoosterT[1], c.BoosterImg.texture);
        Engine.Run(0.2f);
        Assert.All(locked, b => Assert.True(b.interactable));
        Assert.Same(c.BoosterT[0], c.BoosterImg.texture);
        Assert.Equal(1200, rcc.engineTorque);

        c.ABSClick();
        Assert.Same(c.abs1, c.AbsON.texture);
        c.ABSClick();
        Assert.False(rcc.ABS);
        c.TCClick();
        c.TCClick();
        Assert.False(rcc.TCS);
        // Rear steps to AWD, then FWD; after the auto button is pressed, the next rear click gives
        // FWD again rather than going on to RWD.
        c.RearClick();
        Assert.Equal(Wheel.AWD, rcc._wheelTypeChoise);
        c.RearClick();
        Assert.Equal(Wheel.FWD, rcc._wheelTypeChoise);
        c.AutoClick();
        Assert.Same(c.offroad, c.Auto.texture);
        c.RearClick();
        Assert.Equal(Wheel.FWD, rcc._wheelTypeChoise);

        // An open settings panel locks pause, and an open gearing panel locks the settings button;
        // closing both brings both buttons back.
        c.SettingClick();
        Assert.True(c.Setting.enabled);
        Assert.False(c.pause123.interactable);
        c.SettingClick();
        c.GearingClick();
        Assert.True(c.Gearing.enabled);
        Assert.False(c.setting123.interactable);
        c.GearingClick();
        Assert.False(c.Setting.enabled || c.Gearing.enabled);
        Assert.True(c.pause123.interactable && c.setting123.interactable);

        // Pausing must freeze the timer through 2 seconds of frames.
        int t = c.timer;
        c.PauseClick();
        Engine.Run(2);
        Assert.True(c.pause.enabled);
        Assert.Equal(t, c.timer);
        c.ResumeClick();
        Assert.False(c.pause.enabled);
        Assert.Equal(1, Time.timeScale);

        // A reset moves the car to x + 10 with y and z zeroed: from 190 to 200, and from 90 to
        // 100.
        foreach (float x in new[] { 190f, 90f })
        {
            car.transform.position = new Vector3(x, 3, 4);
            c.Reset123Car();
            Assert.Equal(new Vector3(x + 10, 0, 0), car.transform.position);
        }

        // The plane toggle stores its state in the plane pref and in DriveMe.IsFan; a repair
        // re-enables a wing that was switched off and turns the fan back on.
        c.PlaneClick();
        Assert.Equal(1, PlayerPrefs.GetInt("plane"));
        Assert.True(drive.IsFan);
        c.PlaneClick();
        Assert.False(drive.IsFan);
        var wing = car.GetComponent<CarDamage2>().Wings[2];
        wing.SetActive(false);
        c.RepairClick();
        Assert.True(wing.activeSelf && drive.IsFan);

        c.Fire_On();
        Assert.True(drive.Fire.FireC);
        c.Fire_off();
        Assert.False(drive.Fire.FireC);
        // Firing a missile is expected to leave two MissileShoot objects in the scene.
        c.Missile_Fire();
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<MissileShoot>().Length);

        c.MoregamesClick();
        c.RateUsClick();
        Assert.Equal(new[] { "https://store.example/more-games", "https://store.example/rate" }, Application.openedURLs);

        // The interstitial is requested only when leaving play, either from pause via Home or
        // through Cancel.
        var ads = GameObject.Find("Add").GetComponent<GoogleMobileAdsDemoScript>();
        Assert.DoesNotContain("interstitial", ads.asked);
        c.PauseClick();
        c.HomeClick();
        Assert.Equal(("Splash", 1f), (Application.loadedLevelName, Time.timeScale));
        Assert.Contains("interstitial", ads.asked);

        ads.asked.Clear();
        Play(("ParkingPlace", 2)).CancleClick();
        Assert.Equal(("Splash", 1f), (Application.loadedLevelName, Time.timeScale));
        Assert.Contains("interstitial", ads.asked);

        // The no-internet OK button sends the player to the car chooser.
        Play(("ParkingPlace", 2)).NoInternetOk();
        Assert.Equal("choosecar 1", Application.loadedLevelName);
    }

    [Fact]
    public void GameOver_GradesStarsBothWays_KeepsTheBest()
    {
        // Counting up with a star score of 200, times up to 100 give 3 stars, up to 200 give 2,
        // and above that 1. The saved StarScore5 keeps the best result, 3, even though later
        // finishes earned less.
        Play(("ParkingPlace", 5));
        Assert.Equal(new[] { 3, 3, 2, 2, 1 }, new[] { 50, 100, 101, 200, 201 }.Select(t => Finish(5, false, 200, t)).ToArray());
        Assert.Equal(3, PlayerPrefs.GetInt("StarScore5"));

        // Counting down from a star score of 120, a remaining time of 14 gives 1 star, 15 to 29
        // give 2, and 30 or more give 3; a later 1-star finish leaves the stored 3 in place.
        Assert.Equal(1, Finish(6, true, 120, 14));
        Assert.Equal(1, PlayerPrefs.GetInt("StarScore6"));
        Assert.Equal(new[] { 2, 2, 3, 3 }, new[] { 15, 29, 30, 60 }.Select(t => Finish(6, true, 120, t)).ToArray());
        Assert.Equal(3, PlayerPrefs.GetInt("StarScore6"));
        Finish(6, true, 120, 1);
        Assert.Equal(3, PlayerPrefs.GetInt("StarScore6"));
    }

    [Fact]
    public void GameOver_UnlocksAndMovesOn_StaysAt30_StopsPlay()
    {
        // Finishing level 7 with unlockLevel 7 unlocks 8 and moves ParkingPlace to 8, and it also
        // stops time and both sounds.
        var c = Play(("ParkingPlace", 7), ("unlockLevel", 7));
        c.TargetOKClick();
        var sound = Find<BGSound>();
        Assert.True(sound.TruckEngine.isPlaying && sound.PlayAreaSound.isPlaying);
        Finish(7, false, 180, 10);
        Assert.Equal((8, 8), (PlayerPrefs.GetInt("unlockLevel"), PlayerPrefs.GetInt("ParkingPlace")));
        Assert.True(Find<GameOver>().ScoreCanvas.enabled);
        Assert.Equal(0, Time.timeScale);
        Assert.False(sound.TruckEngine.isPlaying || sound.PlayAreaSound.isPlaying);

        // Replaying level 2 moves ParkingPlace to 3 but never lowers unlockLevel. Level 29 unlocks
        // 30, and finishing 30 keeps both values at 30.
        Finish(2, false, 300, 10);
        Assert.Equal((8, 3), (PlayerPrefs.GetInt("unlockLevel"), PlayerPrefs.GetInt("ParkingPlace")));
        Finish(29, true, 600, 10);
        Assert.Equal((30, 30), (PlayerPrefs.GetInt("unlockLevel"), PlayerPrefs.GetInt("ParkingPlace")));
        Finish(30, true, 700, 10);
        Assert.Equal((30, 30), (PlayerPrefs.GetInt("unlockLevel"), PlayerPrefs.GetInt("ParkingPlace")));
    }

    [Fact]
    public void GameOver_AddsCoinsToTotal()
    {
        // TotalCoin starts at 50. The first finish shows 200 coins for a total of 250, and the
        // second adds 166 for a total of 416, which is also saved.
        Play(("ParkingPlace", 1), ("TotalCoin", 50));
        var g = Find<GameOver>();
        Finish(1, false, 200, 50);
        Assert.Equal(("200", "250"), (g.CoinText.text, g.TotalCoinText.text));
        Finish(2, true, 250, 40);
        Assert.Equal(("166", "416"), (g.CoinText.text, g.TotalCoinText.text));
        Assert.Equal(416, PlayerPrefs.GetInt("TotalCoin"));
    }
}
