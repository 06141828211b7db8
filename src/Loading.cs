/*
 * Shows a timed loading bar while the next scene loads in the background. Start hides the banner
 * ad, starts an async load of "CareerMode" or "Main" depending on the CareerMode preference, and
 * holds back activation. The coroutine then fills the bar over about ten seconds before letting
 * the scene switch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public Image LevelSCR;
    AsyncOperation ASY;
    float COUNTER;
    public Text countertxt;
    // Use this for initialization
    void Start() {
        // WaitForSeconds uses scaled time. If the previous scene left timeScale at 0, the counter
        // would never advance.
        Time.timeScale = 1;
        GameObject go = GameObject.Find("Add");
        GoogleMobileAdsDemoScript ad = go.GetComponent<GoogleMobileAdsDemoScript>();
        ad.HideBannerAds();
        if (PlayerPrefs.GetInt("CareerMode") == 1) {
            ASY = Application.LoadLevelAsync("CareerMode");
        } else {
            ASY = Application.LoadLevelAsync("Main");
        }
        // Holding activation keeps the scene from switching before the bar reaches 100, however
        // fast the load actually finishes.
        ASY.allowSceneActivation = false;

        StartCoroutine("StartCounter");
    }

	


    IEnumerator StartCounter() {
        while (true) {
            yield return new WaitForSeconds(0.1f);
            COUNTER += 1;
            // Each 0.1 s tick adds 1. For example, COUNTER 37 gives fillAmount 0.37 and the text
            // "37%".
            LevelSCR.fillAmount = COUNTER / 100;
            countertxt.text = "" + COUNTER + "%";
            if (COUNTER >= 100) {
                StopCoroutine("StartCounter");
                ASY.allowSceneActivation = true;

            }


        }
    }
}
