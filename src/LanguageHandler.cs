/*
 * Drives the language picker and localizes the menu and settings labels. Start stores English as
 * the default on the first run, localizes the labels and hides the Languages canvas. Languageclick
 * shows the picker. Each language button handler plays the button sound, saves its number under
 * Localize_Language, re-localizes and hides the picker. That saved number is what the other
 * scenes' language scripts read.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class LanguageHandler : MonoBehaviour {
    public Text Arabic;
    public Text Chinese_S;
    public Text Chinese_T;
    public Text ChooseController;
    public Text ChooseLanguage;
    public Text English;
    public Text Japanese;
    public Text Korean;
    public Text Later;
    public Text MoreGame;
    public Text Now;
    public Text Play;
    public Text PlsRateText;
    public Text Rate;
    public Text Spanish;
    public Text Close;
    public Text Music;
    public Text Sound;
    public Text Setting;
    public Text Setting_Close;


    /// <summary>
    /// The picker is shown and hidden by toggling the Canvas component's enabled flag, so its
    /// GameObject stays active while it is hidden.
    /// </summary>
    public Canvas Languages;
    

    void Start () {

        // LanguageDefault works as a first-run flag. GetInt returns 0 when the key is missing, so
        // the first start saves 3 (en-GB) and sets the flag to 100. Later starts then keep the
        // player's choice. Any nonzero flag value would skip this block.
        if (PlayerPrefs.GetInt("LanguageDefault") == 0)
        {
            PlayerPrefs.SetInt("Localize_Language", 3);
            PlayerPrefs.SetInt("LanguageDefault", 100);
        }
        ChangeLanguage();
        // The picker is hidden only after the labels are set, so it stays closed until
        // Languageclick opens it.
        Languages.enabled = false;
	}


    

    /// <summary>
    /// Only opens the picker; nothing is saved until a language button is pressed.
    /// </summary>
    public void Languageclick() {
        Languages.enabled = true;
    }

    /// <summary>
    /// Looks the sound object up by name on every call. If no active object named "forSound"
    /// exists, Find returns null and the GetComponent call throws, which also stops the click
    /// handler that called it.
    /// </summary>
    public void FindSoundObj() {
        GameObject gmsound = GameObject.Find("forSound");
        BGSound _BGSound = gmsound.GetComponent<BGSound>();
        _BGSound.BTEffect();
    }
    /// <summary>
    /// Every click handler runs in the same order. The number must be saved before ChangeLanguage,
    /// because that method reads it back from PlayerPrefs instead of taking a parameter.
    /// </summary>
    public void ChineseSimplifiedClick() {
        FindSoundObj();
        // The numbering does not follow button order: 2 is simplified Chinese and 1 is traditional
        // Chinese.
        PlayerPrefs.SetInt("Localize_Language", 2);
        ChangeLanguage();
        Languages.enabled = false;
    }

    public void ChineseTraditionalClick() {
        FindSoundObj();
        PlayerPrefs.SetInt("Localize_Language", 1);
        ChangeLanguage();
        Languages.enabled = false;
    }

    public void EnglishClick() {
        FindSoundObj();
        PlayerPrefs.SetInt("Localize_Language", 3);
        ChangeLanguage();
        Languages.enabled = false;
    }

    public void JapaneseClick() {
        FindSoundObj();
        PlayerPrefs.SetInt("Localize_Language", 4);
        ChangeLanguage();
        Languages.enabled = false;
    }

    public void KoreanClick() {
        FindSoundObj();
        PlayerPrefs.SetInt("Localize_Language", 5);
        ChangeLanguage();
        Languages.enabled = false;
    }

    public void SpanishClick() {
        FindSoundObj();
        PlayerPrefs.SetInt("Localize_Language", 6);
        ChangeLanguage();
        Languages.enabled = false;
    }
    public void ArabicClick()
    {
        FindSoundObj();
        PlayerPrefs.SetInt("Localize_Language", 7);
        ChangeLanguage();
        Languages.enabled = false;
    }

    /// <summary>
    /// This number-to-culture table must stay identical to the one in the other language scripts,
    /// since they all read the same saved key. Values outside 1 to 7 leave the current language in
    /// place.
    /// </summary>
    void ChangeLanguage() {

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

        Arabic.text = LanguageManager.Instance.GetTextValue("Arabic");
        // Close and Setting_Close are two labels that both read the "CLOSE" key.
        Close.text = LanguageManager.Instance.GetTextValue("CLOSE");
        Chinese_S.text = LanguageManager.Instance.GetTextValue("Chinese-S");
        Chinese_T.text = LanguageManager.Instance.GetTextValue("Chinese-T");
        ChooseController.text = LanguageManager.Instance.GetTextValue("ChooseController");
        ChooseLanguage.text = LanguageManager.Instance.GetTextValue("ChooseLanguage");
        English.text = LanguageManager.Instance.GetTextValue("English");
        Japanese.text = LanguageManager.Instance.GetTextValue("Japanese");
        Korean.text = LanguageManager.Instance.GetTextValue("Korean");
        Later.text = LanguageManager.Instance.GetTextValue("Later");
        MoreGame.text = LanguageManager.Instance.GetTextValue("MoreGame");
        Now.text = LanguageManager.Instance.GetTextValue("Now");
        Play.text = LanguageManager.Instance.GetTextValue("Play");
        PlsRateText.text = LanguageManager.Instance.GetTextValue("PlsRateText");
        Rate.text = LanguageManager.Instance.GetTextValue("Rate");
        Spanish.text = LanguageManager.Instance.GetTextValue("Spanish");
        Music.text = LanguageManager.Instance.GetTextValue("MUSIC");
        Sound.text = LanguageManager.Instance.GetTextValue("SOUND");
        Setting.text = LanguageManager.Instance.GetTextValue("SETTING");
        Setting_Close.text = LanguageManager.Instance.GetTextValue("CLOSE");

    }
}
