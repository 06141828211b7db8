// Stand-in for the ads plug-in's script: it shows no ad, remembers what was asked of it and opens
// store addresses of the example domain. The rewarded video grants its reward at once, as one
// watched to its end: the play area on "Main Camera" gets Rfuel or Dfuel as the "Fuel" pref says.
using System.Collections.Generic;
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public readonly List<string> asked = new List<string>();

    public void showB() => asked.Add("banner");
    public void HideBannerAds() => asked.Add("hide banner");
    public void Show_I() => asked.Add("interstitial");

    public void Show_R()
    {
        asked.Add("rewarded video");
        GameObject camera = GameObject.Find("Main Camera");
        playarea area = camera ? camera.GetComponent<playarea>() : null;
        if (!area) return;
        if (PlayerPrefs.GetInt("Fuel") == 1) area.Rfuel();
        else if (PlayerPrefs.GetInt("Fuel") == 2) area.Dfuel();
    }

    public void RateUsLink() => Application.OpenURL("https://store.example/rate");
    public void MoreGamesLink() => Application.OpenURL("https://store.example/more-games");
}
