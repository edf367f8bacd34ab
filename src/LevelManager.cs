/*
 * Shows and stores the chosen level and decides whether a finished run unlocks the next one. The
 * current level lives in the lvl key, where 0 means the tutorial, and lvlreached is the highest
 * level whose button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

    public Text LevelButton;
    public Text lvlupTxt;
    public int[] lvlup;
    // Use this for initialization
    void Start()
    {
        if (Application.loadedLevel == 0)
        {
            if (PlayerPrefs.GetInt("lvl", 0) != 0)
                LevelButton.text = "Level " + PlayerPrefs.GetInt("lvl", 0);
            else
                LevelButton.text = "Tutorial";
        }
        else
            PlayerPrefs.SetInt("lvl", PlayerPrefs.GetInt("lvl", 0));
        print("level " + PlayerPrefs.GetInt("lvl"));
    }

    public void LvlUP()
    {
        print("lvlup Text appearing");
        lvlupTxt.gameObject.SetActive(true);
        // lvlup holds one score threshold per level, indexed from level 1: at level 2 the run
        // needs lvlup[1] points to raise lvlreached by one.
        if (Manager.Enemy.score >= lvlup[PlayerPrefs.GetInt("lvl", 1) - 1])
        {
            PlayerPrefs.SetInt("lvlreached", PlayerPrefs.GetInt("lvlreached", 1) + 1);
            lvlupTxt.text = "New Level Unlocked!";
            Manager.UI.lvlUP();
        }
        else
            lvlupTxt.text = "Score " + lvlup[PlayerPrefs.GetInt("lvl", 1) - 1] + " to unlock a new level!";
    }

    public void Menu(int level)
    {
        PlayerPrefs.SetInt("lvl", level);
        if (level > 0)
            LevelButton.text = "Level " + level;
        else
            LevelButton.text = "Tutorial";
    }
}
