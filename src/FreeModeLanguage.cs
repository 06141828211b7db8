/*
 * Localizes the free-mode scene's labels once, at start. The labels cover the out-of-fuel, refuel,
 * game-over and pause panels. ChangeLanguage turns the saved Localize_Language number into a
 * culture code for the LanguageManager singleton, then writes one localized string into each
 * assigned Text field. Some keys are shared between panels, so matching buttons always show the
 * same word.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class FreeModeLanguage : MonoBehaviour {
    public Text NoFuelText;
    public Text RATEUS;
    public Text REFUEL;
    public Text TwoXFuel;
    public Text HelpUs;
    public Text ClicktoContinue;
    public Text DoubleFuel;
    public Text GameOver;
    public Text Restart;
    public Text Home;
    public Text MOREGAME;
    public Text RATEUS_GAMEOVER;
    public Text NoInternet;
    public Text OK;
    public Text Pause;
    public Text Resume;
    public Text Home_Pause;
    public Text Restart_Pause;
    public Text TimeText;
    public Text MoreGame_Pause;

    // Use this for initialization
    void Start () {
        
        ChangeLanguage();
    }




    void ChangeLanguage () {

        // The mapping matches the other language scripts, for example 3 becomes "en-GB". Values
        // outside 1 to 7, including 0 for a missing key, change nothing and keep the previous
        // language.
        if (PlayerPrefs.GetInt("Localize_Language") == 1) {
            LanguageManager.Instance.ChangeLanguage("zh-CHT");
        } else if (PlayerPrefs.GetInt("Localize_Language") == 2) {
            LanguageManager.Instance.ChangeLanguage("zh-CHS");
        } else if (PlayerPrefs.GetInt("Localize_Language") == 3) {
            LanguageManager.Instance.ChangeLanguage("en-GB");
        } else if (PlayerPrefs.GetInt("Localize_Language") == 4) {
            LanguageManager.Instance.ChangeLanguage("ja");
        } else if (PlayerPrefs.GetInt("Localize_Language") == 5) {
            LanguageManager.Instance.ChangeLanguage("ko");
        } else if (PlayerPrefs.GetInt("Localize_Language") == 6) {
            LanguageManager.Instance.ChangeLanguage("es");
        }
        else if (PlayerPrefs.GetInt("Localize_Language") == 7)
        {
            LanguageManager.Instance.ChangeLanguage("ar-EG");
        }

        // Each lookup uses its key exactly as written. For example, the field TwoXFuel reads the
        // key "2XFuel".
        NoFuelText.text = LanguageManager.Instance.GetTextValue("NoFuelText");
        RATEUS.text = LanguageManager.Instance.GetTextValue("RateUs");
        REFUEL.text = LanguageManager.Instance.GetTextValue("Refuel");
        TwoXFuel.text = LanguageManager.Instance.GetTextValue("2XFuel");
        HelpUs.text = LanguageManager.Instance.GetTextValue("HelpUs");
        ClicktoContinue.text = LanguageManager.Instance.GetTextValue("ClicktoContinue");
        DoubleFuel.text = LanguageManager.Instance.GetTextValue("DoubleFuel");
        GameOver.text = LanguageManager.Instance.GetTextValue("GameOver");
        Restart.text = LanguageManager.Instance.GetTextValue("Restart");
        Home.text = LanguageManager.Instance.GetTextValue("Home");
        MOREGAME.text = LanguageManager.Instance.GetTextValue("MOREGAME");
        // RATEUS on the fuel panel and RATEUS_GAMEOVER both read "RateUs". Home_Pause,
        // Restart_Pause and MoreGame_Pause likewise reuse the game-over keys.
        RATEUS_GAMEOVER.text = LanguageManager.Instance.GetTextValue("RateUs");
        NoInternet.text = LanguageManager.Instance.GetTextValue("NOINTERNET");
        OK.text = LanguageManager.Instance.GetTextValue("OK");
        Pause.text = LanguageManager.Instance.GetTextValue("PAUSE");
        Resume.text = LanguageManager.Instance.GetTextValue("RESUME");
        Home_Pause.text = LanguageManager.Instance.GetTextValue("Home");
        Restart_Pause.text = LanguageManager.Instance.GetTextValue("Restart");
        MoreGame_Pause.text = LanguageManager.Instance.GetTextValue("MOREGAME");
        // The assignments do not depend on each other, so their order does not matter. An
        // unassigned field throws, though, and stops the lines after it from running.
        TimeText.text = LanguageManager.Instance.GetTextValue("TIME");

    }
    

    

        
}
