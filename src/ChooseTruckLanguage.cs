/*
 * Localizes the truck-selection screen when the object starts. Start calls ChangeLanguage, which
 * maps the saved Localize_Language number to a culture code for the LanguageManager singleton and
 * then fills the Back, Next and ChooseTruck labels from their keys.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;


public class ChooseTruckLanguage : MonoBehaviour {





    public Text Back;
    public Text Next;
    public Text ChooseTruck;
    


	// Use this for initialization
	void Start () {

        ChangeLanguage();
    }
    
	void ChangeLanguage () {
        // Values 1 to 7 select a culture, for example 6 becomes "es". Any other value, including 0
        // when the key was never saved, keeps the manager's current language.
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
        
        // Runs after the switch, so each label takes its text from the selected culture. All three
        // fields must be assigned.
        Next.text = LanguageManager.Instance.GetTextValue("NEXT");
        Back.text = LanguageManager.Instance.GetTextValue("Back");
        ChooseTruck.text = LanguageManager.Instance.GetTextValue("CHOOSETRUCK");

    }
}
