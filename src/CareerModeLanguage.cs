/*
 * Localizes the career-mode scene's labels once, when the object starts. Start calls
 * ChangeLanguage, which reads the integer saved under the Localize_Language PlayerPrefs key and
 * switches the SmartLocalization LanguageManager singleton to the matching culture code. It then
 * copies one localized string into each Text field. This script only reads the saved number;
 * LanguageHandler is the code that writes it. Several fields share a key, so the same word appears
 * on the game-over, pause, score and time-up panels.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class CareerModeLanguage : MonoBehaviour {


    /// <summary>
    /// Every Text field must be assigned in the Inspector. ChangeLanguage writes each one in order,
    /// so an unassigned field throws at start and the labels after it are left unset.
    /// </summary>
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
    public Text MoreGame_Pause;
    public Text ChooseLevel;
    public Text YourScore;
    public Text Back;
    public Text Level;
    public Text Ok;
    public Text Next;
    public Text Restart_Score;
    public Text Home_Score;
    public Text Timesup;
    public Text Home_timesup;
    public Text Restart_timesup;
    public Text Chooselevel_timesup;
    public Text Star;
    public Text CollectedCoin;
    public Text Total;
    public Text TimeText;
    public Text CheckPointsText;




    // Use this for initialization
    void Start () {

        // Runs once per scene load. A language picked while this scene is open is not shown here
        // until ChangeLanguage runs again.
        ChangeLanguage();
    }
   
	
	void ChangeLanguage () {
        // Values 1 to 7 select a culture, for example 4 becomes "ja". Any other value, including 0
        // (what GetInt returns when the key was never saved), leaves the manager on whatever
        // language it already had.
        if (PlayerPrefs.GetInt("Localize_Language") == 1)
        {
            LanguageManager.Instance.ChangeLanguage("zh-CHT");
        }
        else if (PlayerPrefs.GetInt("Localize_Language") == 2)
        {
            LanguageManager.Instance.ChangeLanguage("zh-CHS");
        }
        else if (PlayerPrefs.GetInt("Localize_Language") == 3)
        {
            LanguageManager.Instance.ChangeLanguage("en-GB");
        }
        else if (PlayerPrefs.GetInt("Localize_Language") == 4)
        {
            LanguageManager.Instance.ChangeLanguage("ja");
        }
        else if (PlayerPrefs.GetInt("Localize_Language") == 5)
        {
            LanguageManager.Instance.ChangeLanguage("ko");
        }
        else if (PlayerPrefs.GetInt("Localize_Language") == 6)
        {
            LanguageManager.Instance.ChangeLanguage("es");
        }
        else if (PlayerPrefs.GetInt("Localize_Language") == 7)
        {
            LanguageManager.Instance.ChangeLanguage("ar-EG");
        }
        // Strings are read after the language switch, so each label comes from the newly selected
        // culture. Keys are matched by their exact spelling and case ("Home" but "PAUSE"), which
        // must match the localization files.
        GameOver.text = LanguageManager.Instance.GetTextValue("GameOver");
        Restart.text = LanguageManager.Instance.GetTextValue("Restart");
        Home.text = LanguageManager.Instance.GetTextValue("Home");
        MOREGAME.text = LanguageManager.Instance.GetTextValue("MOREGAME");
        // The field name differs from its key: this label reads the "RateUs" entry.
        RATEUS_GAMEOVER.text = LanguageManager.Instance.GetTextValue("RateUs");
        NoInternet.text = LanguageManager.Instance.GetTextValue("NOINTERNET");
        OK.text = LanguageManager.Instance.GetTextValue("OK");
        Pause.text = LanguageManager.Instance.GetTextValue("PAUSE");
        Resume.text = LanguageManager.Instance.GetTextValue("RESUME");
        // The pause, score and time-up copies of Home, Restart and MoreGame reuse the same keys as
        // the game-over panel.
        Home_Pause.text = LanguageManager.Instance.GetTextValue("Home");
        Restart_Pause.text = LanguageManager.Instance.GetTextValue("Restart");
        MoreGame_Pause.text = LanguageManager.Instance.GetTextValue("MOREGAME");
        ChooseLevel.text = LanguageManager.Instance.GetTextValue("CHOOSELEVEL");
        YourScore.text = LanguageManager.Instance.GetTextValue("YOURSCORE");
        Back.text = LanguageManager.Instance.GetTextValue("Back");
        Level.text = LanguageManager.Instance.GetTextValue("Level");
        // Ok and OK are two separate labels that both read the "OK" key.
        Ok.text = LanguageManager.Instance.GetTextValue("OK");
        Next.text = LanguageManager.Instance.GetTextValue("NEXT");
        Restart_Score.text = LanguageManager.Instance.GetTextValue("Restart");
        Home_Score.text = LanguageManager.Instance.GetTextValue("Home");
        Timesup.text = LanguageManager.Instance.GetTextValue("TIMESUP");
        Home_timesup.text = LanguageManager.Instance.GetTextValue("Home");
        Restart_timesup.text = LanguageManager.Instance.GetTextValue("Restart");
        Chooselevel_timesup.text = LanguageManager.Instance.GetTextValue("CHOOSELEVEL");
        Star.text = LanguageManager.Instance.GetTextValue("STAR");
        CollectedCoin.text = LanguageManager.Instance.GetTextValue("COLLECTEDCOIN");
        Total.text = LanguageManager.Instance.GetTextValue("TOTAL");
        TimeText.text = LanguageManager.Instance.GetTextValue("TIME");
        CheckPointsText.text = LanguageManager.Instance.GetTextValue("CHECKPOINTS");

    }
}
