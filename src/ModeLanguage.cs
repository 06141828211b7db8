/*
 * Localizes the mode-selection screen when the object starts. ChangeLanguage converts the saved
 * Localize_Language number into a culture code for the LanguageManager singleton, then fills the
 * Back, FreeMode, CareerMode and ModeText labels.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ModeLanguage : MonoBehaviour {


    public Text Back;
    public Text FreeMode;
    public Text CareerMode;
    public Text ModeText;
    
	void Start () {

        ChangeLanguage();
    }
	
	void ChangeLanguage() {
        // Same table as the other language scripts, for example 7 becomes "ar-EG". Any other
        // value, including 0 for a missing key, keeps the current language.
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

       // Read after the switch so the labels use the selected culture. Each of the four fields
       // must be assigned, or the assignments after the first missing one are skipped.
       FreeMode.text = LanguageManager.Instance.GetTextValue("FreeMode");
        Back.text = LanguageManager.Instance.GetTextValue("Back");
        CareerMode.text = LanguageManager.Instance.GetTextValue("CareerMode");
        ModeText.text = LanguageManager.Instance.GetTextValue("ModeText");
    }
}
