/*
 * Checks the menu scenes (Splash, ChooseTruck, choosecar 1, Mode and Loading) and the screens'
 * text in each stored language. Each test starts in Splash and reopens scenes with Open. The music
 * and sound-effect switches, the rating count and the controller and language choices live in
 * PlayerPrefs and must survive those reloads, while the single BGSound instance and its audio
 * sources carry over between scenes. The language checks compare on-screen labels with key=value
 * files, one per language code, in a Localization folder under the test binaries' base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    const string RateUrl = "https://store.example/rate", MoreUrl = "https://store.example/more-games";

    /// <summary>
    /// Unset keys read as 0, and several tests rely on that for their starting values.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    static GoogleMobileAdsDemoScript Ads => Find<GoogleMobileAdsDemoScript>();
    static bool[] Shown(GameObject[] list) => list.Select(g => g.activeSelf).ToArray();

    /// <summary>
    /// Each line is split at its first '=' only, so a value may itself contain '='; a repeated key
    /// makes ToDictionary throw.
    /// </summary>
    static Dictionary<string, string> Texts(string code) =>
        File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization", code + ".txt"))
            .Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

    [Fact]
    public void MusicOnOff()
    {
        var s = Find<Splash>();
        // The music source belongs to the BGSound instance, so it is the same object across the
        // Splash reloads below.
        AudioSource music = BGSound.Instance.BackGroundSound;
        Assert.True(music.isPlaying);
        Assert.Same(s.MusicT[0], s.MusicOnOff.texture);
        Assert.Equal(0, Pref("sound1"));

        // Switching off stops the music, swaps the icon, hides MusicMid and stores 1 in sound1,
        // soundImage and allSound, and the choice survives a reload. Switching on clears sound1
        // and soundImage but leaves allSound at 1.
        s.musicOnOff();
        Assert.False(music.isPlaying);
        Assert.Same(s.MusicT[1], s.MusicOnOff.texture);
        Assert.False(s.MusicMid.enabled);
        Assert.Equal((1, 1, 1), (Pref("sound1"), Pref("soundImage"), Pref("allSound")));
        Open("Splash");
        s = Find<Splash>();
        Assert.False(music.isPlaying);
        Assert.Same(s.MusicT[1], s.MusicOnOff.texture);
        Assert.False(s.MusicMid.enabled);

        s.musicOnOff();
        Assert.True(music.isPlaying);
        Assert.Same(s.MusicT[0], s.MusicOnOff.texture);
        Assert.Equal((0, 0, 1), (Pref("sound1"), Pref("soundImage"), Pref("allSound")));
        // The music is stopped by hand, so the reload itself must restart it because sound1 is 0.
        music.Stop();
        Open("Splash");
        s = Find<Splash>();
        Assert.True(music.isPlaying);
        Assert.Same(s.MusicT[0], s.MusicOnOff.texture);
        Assert.True(s.MusicMid.enabled);
    }

    [Fact]
    public void SoundEffectsOnOff()
    {
        var s = Find<Splash>();
        AudioSource click = BGSound.Instance.BTSound;
        Assert.Equal(0, Pref("sound2"));
        // Turning effects off stores 1 in sound2, swaps the icon and hides SoundMid; after that no
        // click sound should play, even after a reload or on the truck screen.
        s.musicOnOff1();
        Assert.Equal(1, Pref("sound2"));
        Assert.Same(s.SoundT[1], s.SoundOnOff.texture);
        Assert.False(s.SoundMid.enabled);
        // Stopped first, so isPlaying can only become true from the clicks that follow.
        click.Stop();
        s.settingClick();
        Find<S_Controller>().back();
        Find<LanguageHandler>().EnglishClick();
        Assert.False(click.isPlaying);

        Open("Splash");
        s = Find<Splash>();
        Assert.Same(s.SoundT[1], s.SoundOnOff.texture);
        s.Play();
        Find<ChooseTruck>().Back();
        Assert.False(click.isPlaying);

        s = Find<Splash>();
        s.musicOnOff1();
        Assert.Equal(0, Pref("sound2"));
        Assert.Same(s.SoundT[0], s.SoundOnOff.texture);
        Assert.True(s.SoundMid.enabled);
        // With effects back on, a settings click plays the sound.
        s.settingClick();
        Assert.True(click.isPlaying);
    }

    [Fact]
    public void RatePrompt()
    {
        var s = Find<Splash>();
        // The rate alert shows on every Splash load until Rate reaches 2. Later opens nothing and
        // does not count, while each Rate click opens the store page and adds 1.
        Assert.True(s.RateAlert.enabled);
        s.RateLaterClick();
        Assert.False(s.RateAlert.enabled);
        Assert.Empty(Application.openedURLs);

        Open("Splash");
        s = Find<Splash>();
        Assert.True(s.RateAlert.enabled);
        s.RateClick();
        Assert.False(s.RateAlert.enabled);
        Assert.Equal(new[] { RateUrl }, Application.openedURLs);
        Assert.Equal(1, Pref("Rate"));

        Open("Splash");
        s = Find<Splash>();
        Assert.True(s.RateAlert.enabled);
        s.RateClick();
        Assert.Equal(2, Pref("Rate"));
        Open("Splash");
        Assert.False(Find<Splash>().RateAlert.enabled);
    }

    [Fact]
    public void SettingsAndControlsPanels()
    {
        var s = Find<Splash>();
        // The settings and controls panels open one at a time, and each close button hides only
        // its own panel.
        Assert.False(s.setting.enabled || s.control.enabled);
        s.settingClick();
        Assert.True(s.setting.enabled);
        Assert.False(s.control.enabled);
        s.settingCloeClick();
        Assert.False(s.setting.enabled);
        s.ContolClick();
        Assert.True(s.control.enabled);
        Assert.False(s.setting.enabled);
        s.ContolClickClose();
        Assert.False(s.control.enabled);
    }

    [Fact]
    public void ExitDialog()
    {
        var s = Find<Splash>();
        // The interstitial is requested at once, but the exit dialog appears only after 3 seconds,
        // not at 2.9. No hides the dialog without quitting, and yes quits.
        s.Exit_Open();
        Assert.Contains("interstitial", Ads.asked);
        Engine.Run(2.9f);
        Assert.False(s.ExitC.enabled);
        Engine.Run(0.1f);
        Assert.True(s.ExitC.enabled);
        s.no_Exit();
        Assert.False(s.ExitC.enabled);
        Assert.False(Application.hasQuit);
        s.Yes_Exit();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void StoreAndPrivacyLinks()
    {
        var s = Find<Splash>();
        s.RateUS();
        s.MoreGame();
        s.PrivacyPolicyClick();
        Assert.Equal(new[] { RateUrl, MoreUrl, "http://studio.example/privacy_policy.php" }, Application.openedURLs);
    }

    [Fact]
    public void PlayOpensChooseTruck()
    {
        // Play replaces Splash with ChooseTruck, so afterwards no Splash component is found.
        Find<Splash>().Play();
        Assert.Equal("ChooseTruck", Application.loadedLevelName);
        Assert.True(Find<ChooseTruck>());
        Assert.False(Find<Splash>());
    }

    [Fact]
    public void ControllerChoice()
    {
        var s = Find<Splash>();
        var c = Find<S_Controller>();
        Assert.Equal(0, Pref("Input_Controllers"));
        // Each row is a button and the Input_Controllers and Controller values it stores. Back
        // after the joystick keeps 3 and 1, and every choice closes the controller canvas.
        foreach (var (click, input, controller) in new (Action, int, int)[]
            { (c.button, 1, 1), (c.joystick, 3, 1), (c.back, 3, 1), (c.acceleration, 2, 2), (c.wheel, 0, 0) })
        {
            s.ContolClick();
            click();
            Assert.Equal((input, controller), (Pref("Input_Controllers"), Pref("Controller")));
            Assert.False(c.ControllerCanvas.enabled);
        }
    }

    [Fact]
    public void SoundManager()
    {
        // Loading ChooseTruck and then Splash must not create a second BGSound: the first instance
        // remains the only one and stays alive.
        BGSound bg = BGSound.Instance;
        Open("ChooseTruck");
        Open("Splash");
        Assert.Same(bg, Assert.Single(UnityEngine.Object.FindObjectsOfType<BGSound>()));
        Assert.Same(bg, BGSound.Instance);
        Assert.True(bg);

        // Pitch follows CurentSpeed while the engine plays: 135 gives 0.5 and 54 gives 0.2. Once
        // the engine is stopped the pitch stops following, so a speed of 270 leaves it at 0.2.
        bg.EnginePlay();
        bg.CurentSpeed = 135;
        Engine.Frame();
        Assert.Equal(0.5f, bg.TruckEngine.pitch, 3);
        bg.CurentSpeed = 54;
        Engine.Frame();
        Assert.Equal(0.2f, bg.TruckEngine.pitch, 3);
        bg.EngineStop();
        bg.CurentSpeed = 270;
        Engine.Frame();
        Assert.False(bg.TruckEngine.isPlaying);
        Assert.Equal(0.2f, bg.TruckEngine.pitch, 3);

        Open("Main");
        bg.EnginePlay();
        // 54 / 3.6 = 15 m/s, so driving forward at 54 km/h must give the same 0.2 pitch as a
        // CurentSpeed of 54.
        Scenes.Car.GetComponent<Rigidbody>().velocity = Scenes.Car.transform.forward * (54 / 3.6f);
        Engine.Run(0.1f);
        Assert.Equal(0.2f, bg.TruckEngine.pitch, 3);
    }

    [Fact]
    public void LanguagePicker()
    {
        var l = Find<LanguageHandler>();
        // Language 3, English (en-GB), is the default. The labels are every public Text field of
        // LanguageHandler, found by reflection, and each must show some value from the chosen
        // file.
        Assert.Equal(3, Pref("Localize_Language"));
        Assert.Equal(Texts("en-GB")["Play"], l.Play.text);
        Assert.False(l.Languages.enabled);
        var labels = typeof(LanguageHandler).GetFields().Where(f => f.FieldType == typeof(Text));
        // Each row pairs a button with the language number it stores and the file it loads. The
        // numbers match the order of the codes in the next test, from 1 for zh-CHT to 7 for ar-EG.
        foreach (var (click, number, code) in new (Action, int, string)[]
            { (l.JapaneseClick, 4, "ja"), (l.ArabicClick, 7, "ar-EG"), (l.ChineseSimplifiedClick, 2, "zh-CHS"), (l.ChineseTraditionalClick, 1, "zh-CHT") })
        {
            l.Languageclick();
            Assert.True(l.Languages.enabled);
            click();
            var t = Texts(code);
            Assert.Equal(number, Pref("Localize_Language"));
            Assert.Equal(t["Play"], l.Play.text);
            Assert.Equal(t["ChooseLanguage"], l.ChooseLanguage.text);
            Assert.All(labels, f => Assert.Contains(((Text)f.GetValue(l)).text, t.Values));
            Assert.False(l.Languages.enabled);
        }
        // The two Chinese files must differ on this key, or the final check could not tell which
        // one was reloaded.
        Assert.NotEqual(Texts("zh-CHS")["ChooseLanguage"], Texts("zh-CHT")["ChooseLanguage"]);

        // Reopening Splash keeps language 1, the last choice, and shows its text.
        Open("Splash");
        Assert.Equal(1, Pref("Localize_Language"));
        Assert.Equal(Texts("zh-CHT")["ChooseLanguage"], Find<LanguageHandler>().ChooseLanguage.text);
    }

    [Fact]
    public void ScreensInStoredLanguage()
    {
        const string keys = "2XFuel Arabic Back CHECKPOINTS CHOOSELEVEL CHOOSETRUCK CLOSE COLLECTEDCOIN CareerMode Chinese-S " +
            "Chinese-T ChooseController ChooseLanguage ClicktoContinue DoubleFuel English FreeMode GameOver HelpUs Home Japanese " +
            "Korean Later Level MOREGAME MUSIC ModeText MoreGame NEXT NOINTERNET NoFuelText Now OK PAUSE Play PlsRateText RESUME " +
            "Rate RateUs Refuel Restart SETTING SOUND STAR Spanish TIME TIMESUP TOTAL YOURSCORE";
        // Every listed key, plus Level1 to Level30, must be non-blank in all seven files. A
        // missing key reads as null and fails, with the code and key as the message.
        var wanted = keys.Split(' ').Concat(Enumerable.Range(1, 30).Select(i => "Level" + i)).ToList();
        foreach (string code in new[] { "zh-CHT", "zh-CHS", "en-GB", "ja", "ko", "es", "ar-EG" })
        {
            var t = Texts(code);
            Assert.All(wanted, k => Assert.False(string.IsNullOrWhiteSpace(t.GetValueOrDefault(k)), code + " " + k));
        }

        // Mode and ChooseTruck take their text from the stored language, here 6 (es) and 5 (ko).
        Open("Mode", ("Localize_Language", 6));
        var m = Find<ModeLanguage>();
        var es = Texts("es");
        Assert.Equal(new[] { es["FreeMode"], es["CareerMode"], es["ModeText"], es["Back"] },
            new[] { m.FreeMode.text, m.CareerMode.text, m.ModeText.text, m.Back.text });

        Open("ChooseTruck", ("Localize_Language", 5));
        var c = Find<ChooseTruckLanguage>();
        var ko = Texts("ko");
        Assert.Equal(new[] { ko["NEXT"], ko["Back"], ko["CHOOSETRUCK"] }, new[] { c.Next.text, c.Back.text, c.ChooseTruck.text });
    }

    [Fact]
    public void ChooseTruckScreen()
    {
        // Time is stopped before opening, yet the shown truck must still turn 20 degrees in one
        // second and 10 degrees in half a second.
        Time.timeScale = 0;
        Open("ChooseTruck");
        var c = Find<ChooseTruck>();
        GameObject[] t = c.UserTrucks;
        Assert.Equal(0, Pref("UserCar"));
        Assert.Equal(new[] { true, false, false }, Shown(t));
        Engine.Run(1);
        Assert.Equal(20f, t[0].transform.eulerAngles.y, 1);

        // Left from truck 0 wraps to 2 and resets the rotation of the truck it hides. Right from 2
        // wraps to 0 and then goes to 1, and UserCar follows each step.
        c.Left();
        Assert.Equal(Quaternion.identity, t[0].transform.localRotation);
        Assert.Equal(new[] { false, false, true }, Shown(t));
        Assert.Equal(2, Pref("UserCar"));
        Engine.Run(0.5f);
        Assert.Equal(10f, t[2].transform.eulerAngles.y, 1);

        c.Right();
        Assert.Equal(Quaternion.identity, t[2].transform.localRotation);
        Assert.Equal(new[] { true, false, false }, Shown(t));
        Assert.Equal(0, Pref("UserCar"));
        c.Right();
        Assert.Equal(new[] { false, true, false }, Shown(t));
        Assert.Equal(1, Pref("UserCar"));

        c.Play();
        Assert.Equal("Mode", Application.loadedLevelName);
        Open("ChooseTruck");
        Find<ChooseTruck>().Back();
        Assert.Equal("Splash", Application.loadedLevelName);
    }

    [Fact]
    public void SelectCarScreen()
    {
        Open("choosecar 1");
        var s = Find<SelectCar>();
        Assert.Equal(new[] { true, false, false }, Shown(s.GOList));
        Assert.Equal(0, Pref("UserCar"));
        // The car list wraps the same way: left from 0 gives 2, and right from 2 gives 0.
        s.getLeftHit();
        Assert.Equal(new[] { false, false, true }, Shown(s.GOList));
        Assert.Equal(2, Pref("UserCar"));
        s.getRightHit();
        Assert.Equal(0, Pref("UserCar"));
        s.getRightHit();
        Assert.Equal(new[] { false, true, false }, Shown(s.GOList));
        Assert.Equal(1, Pref("UserCar"));

        // Unlocking asks for a rewarded video only while the internet is reachable.
        s.UnlockCarClick();
        Assert.Contains("rewarded video", Ads.asked);
        Ads.asked.Clear();
        Application.internetReachability = NetworkReachability.NotReachable;
        s.UnlockCarClick();
        Assert.DoesNotContain("rewarded video", Ads.asked);

        s.Play();
        Assert.Equal("Loading", Application.loadedLevelName);
        Open("choosecar 1");
        Find<SelectCar>().back();
        Assert.Equal("Splash", Application.loadedLevelName);
    }

    [Fact]
    public void ModeScreen()
    {
        // Free mode stores CareerMode 0 even when it was 1. Career mode stores 1 and sets
        // SelectLevelClick, the flag that makes the career scene open on its level chooser.
        Open("Mode", ("CareerMode", 1));
        Find<Mode>().FreeModeClick();
        Assert.Equal(0, Pref("CareerMode"));
        Assert.Equal("Loading", Application.loadedLevelName);

        Open("Mode");
        Find<Mode>().CareerModeClick();
        Assert.Equal((1, 1), (Pref("CareerMode"), Pref("SelectLevelClick")));
        Assert.Equal("Loading", Application.loadedLevelName);

        Open("Mode");
        Find<Mode>().Back();
        Assert.Equal("ChooseTruck", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingScreen()
    {
        // Free play loads Main and career loads CareerMode. With time stopped first, the banner
        // must be hidden on arrival, the bar must reach 50% at 5 seconds, and the scene must
        // switch between 9.9 and 10.1 seconds.
        foreach (var (career, scene) in new[] { (0, "Main"), (1, "CareerMode") })
        {
            Time.timeScale = 0;
            Ads.asked.Clear();
            Open("Loading", ("CareerMode", career), ("SelectLevelClick", career));
            var l = Find<Loading>();
            Assert.Contains("hide banner", Ads.asked);
            Engine.Run(5);
            Assert.Equal("50%", l.countertxt.text);
            Assert.Equal(0.5f, l.LevelSCR.fillAmount, 3);
            Engine.Run(4.9f);
            Assert.Equal("Loading", Application.loadedLevelName);
            Engine.Run(0.2f);
            Assert.Equal(scene, Application.loadedLevelName);
            Assert.Equal("100%", l.countertxt.text);
            Assert.Equal(1f, l.LevelSCR.fillAmount, 3);
        }
    }
}
