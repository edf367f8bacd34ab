/*
 * Drives the in-game overlays: the ammo counter, pause, the ad offer when ammo runs out, and the
 * game-over screen. Pause, the ad offer and game over stop time through Time.timeScale. gOver
 * saves a per-level high score and, when the played level is the highest unlocked, lets
 * LevelManager decide on an unlock; lvlUP then turns the retry button into a next-level button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    /// <summary>
    /// Groups the ad panel's objects so they show as one foldout in the Inspector.
    /// </summary>
    [System.Serializable]
    public class ads
    {
        public GameObject parent;
        public Text AdTxt;
        public Button WatchAd;
        public Button Skip;
        public Text tyTxt;
        public GameObject AdFail;
    }
    public ads Ads;
    public GameObject pause;
    public GameObject gOverUI;
    string ammoTxT;
    public Text ammoBoard;

    public void ammoUpdate()
    {
        ammoBoard.text = "Ammo:" + Player.instance.ammo;
    }
    public void Pause(bool paused)
    {
        Time.timeScale = paused ? 0 : 1;
        pause.SetActive(paused);
    }
    public void OfferAd()
    {
        print("offering ad");
        Time.timeScale = 0;
        // Random.Range with ints excludes the upper bound, so the result is 0, 1 or 2 and one case
        // always matches.
        switch (Random.Range(0, 3))
        {            
            case 0:
                Ads.AdTxt.text = "Out of Ammo! Want another shot?";
                break;
            case 1:
                Ads.AdTxt.text = "You missed! Want another bullet?";
                break;
            case 2:
                Ads.AdTxt.text = "Want another chance? Watch an ad!";
                break;
        }        
        Ads.parent.SetActive(true);
    }
    public void AdSkip()
    {
        Ads.parent.SetActive(false);
        gOver();
    }

    public void gOver()
    {
        Text bestScoreBoard = gOverUI.transform.FindChild("BestScoreBoard").GetComponent<Text>();
        // High scores are kept per level, for example under HighScore3 for level 3.
        string highScoreKey = "HighScore" + PlayerPrefs.GetInt("lvl", 1);
        gOverUI.SetActive(true);
        if (Manager.Enemy.score > PlayerPrefs.GetInt(highScoreKey, 0))
            PlayerPrefs.SetInt(highScoreKey, Manager.Enemy.score);
        bestScoreBoard.text = "Best Score:" + PlayerPrefs.GetInt(highScoreKey, 0);
        if (PlayerPrefs.GetInt("lvlreached", 1) == PlayerPrefs.GetInt("lvl", 1))
            Manager.Lvl.LvlUP();
        ammoBoard.text=string.Empty;
        Time.timeScale = 0;
    }

    public void lvlUP()
    {
        gOverUI.transform.FindChild("HomeButton").gameObject.SetActive(false);
        gOverUI.transform.FindChild("TryAgainButton").transform.FindChild("Text").GetComponent<Text>().text = "Next Level";
        // Raising lvl here means the next load of the game scene reads the new level.
        PlayerPrefs.SetInt("lvl", PlayerPrefs.GetInt("lvl", 1) + 1);
    }

    public void tyAd()
    {
        Ads.parent.SetActive(false);
        Ads.tyTxt.gameObject.SetActive(true);
        // Enabling knockBack pushes the enemies back from the zone and adds a round, which is the
        // reward.
        GameObject.Find("SafeZone").GetComponent<knockBack>().enabled = true;
    }
    public void AdResume()
    {
        Ads.tyTxt.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
    public void AdFail(bool Show)
    {
        Ads.AdFail.SetActive(Show);
    }
}
