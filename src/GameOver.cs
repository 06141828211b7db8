using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ends a career level when its checkpoint target is reached: grades 1 to 3 stars against starscore,
/// keeps the best under "StarScore" + level, unlocks and moves on to the next level, adds the coins to
/// "TotalCoin" and shows the score panel.
/// </summary>
public class GameOver : MonoBehaviour
{
	// True on countdown levels; CareerMode.Levels sets both per level.
	public bool TimeOn;
	public int starscore;

	public Canvas ScoreCanvas;
	public RawImage StarImg;
	public Text CoinText;
	public Text TotalCoinText;

	public void gameover ()
	{
		CareerMode career = GetComponent<CareerMode> ();
		int stars;
		if (TimeOn) {
			// Seconds left: a quarter of starscore or more gives 3 stars, an eighth 2.
			stars = career.timer * 4 >= starscore ? 3 : career.timer * 8 >= starscore ? 2 : 1;
		} else {
			// Seconds taken: half of starscore or less gives 3 stars, all of it 2.
			stars = career.timer * 2 <= starscore ? 3 : career.timer <= starscore ? 2 : 1;
		}

		int level = PlayerPrefs.GetInt ("ParkingPlace");
		if (stars > PlayerPrefs.GetInt ("StarScore" + level)) {
			PlayerPrefs.SetInt ("StarScore" + level, stars);
		}
		if (PlayerPrefs.GetInt ("unlockLevel") < level + 1 && level < 30) {
			PlayerPrefs.SetInt ("unlockLevel", level + 1);
		}
		// RestartClick then plays the next level, and RetryClick lowers it back to this one.
		if (level < 30) {
			PlayerPrefs.SetInt ("ParkingPlace", level + 1);
		}

		int coins = starscore * stars / 3;
		PlayerPrefs.SetInt ("TotalCoin", PlayerPrefs.GetInt ("TotalCoin") + coins);
		StarImg.texture = career.StarSetImg [stars];
		CoinText.text = "" + coins;
		TotalCoinText.text = "" + PlayerPrefs.GetInt ("TotalCoin");
		ScoreCanvas.enabled = true;

		Time.timeScale = 0;
		GameObject forSound = GameObject.Find ("forSound");
		if (forSound) {
			BGSound BGObj = forSound.GetComponent<BGSound> ();
			BGObj.EngineStop ();
			BGObj.PlayAreaStop ();
		}
	}
}
