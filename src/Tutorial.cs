/*
 * Walks the player through the tutorial as a sequence of typed messages numbered by txtcount. A
 * coroutine types each message letter by letter, and only when typing ends does canChange let
 * input advance. Step 4 waits for a two-finger press or Space, step 5 for an enemy kill reported
 * through EnemyShot, and the other steps for a tap or click. Step 7 starts the fader's reload and
 * sets the saved level to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Tutorial : MonoBehaviour
{
    public Text myTxt;
    public Text continueTxt;
    public int txtcount;
    bool canChange;

    public bool tut;

    IEnumerator TypeTextAnim(string txt)
    {
        myTxt.text = string.Empty;
        foreach (char letter in txt.ToCharArray())
        {
            myTxt.text += letter;
            // Both yields run per letter, so each character waits one frame and then 0.045 s of
            // scaled time; a 20-character line takes at least 0.9 s.
            yield return 0;
            yield return new WaitForSeconds(.045f);
        }
        // At step 5 the player must shoot an enemy to advance, so a tap doesn't and no continue
        // prompt is shown.
        canChange = txtcount != 5;
        if (txtcount != 5)
            continueTxt.gameObject.SetActive(true);
    }

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("lvl", 0) == 0)
            StartTutorial();
        else
        { Manager.Enemy.enabled = true; Destroy(gameObject); }
    }

    void StartTutorial()
    {
        print("Tutorial is starting");
        tut = true;     
        myTxt.enabled = true;        
        // With ammo loss off, a missed shot refills the single round, so the player can practise
        // freely.
        Player.instance.ammoLoss = false;
        StartTxt();
    }
    void StartTxt()
    {
        StartCoroutine(TypeTextAnim("Welcome to 1Shot"));
        myTxt.transform.parent.gameObject.SetActive(true);
    }

    void ChangeTxt()
    {
        // txtcount is raised before the switch, so the call made while it is 4 types step 5.
        txtcount++;
        print("Changing txt " + txtcount);
        switch (txtcount)
        {
            case 1:
                StartCoroutine(TypeTextAnim("Please read all these boring texts that appear!"));
                break;
            case 2:
                StartCoroutine(TypeTextAnim("Protect the blue zone from the magnet-looking enemies!"));
                break;
            case 3:
                StartCoroutine(TypeTextAnim("Press the left or the right side of the screen to move around"));
                break;
            case 4:
                StartCoroutine(TypeTextAnim("Press the both sides to shoot"));
                break;
            case 5:
                StartCoroutine(TypeTextAnim("Now aim for the enemy and shoot."));
                // The periodic spawner is not started in the tutorial level, so one enemy is
                // placed by hand for the shooting lesson.
                Manager.Enemy.enabled = true;
                Manager.Enemy.Spawn();
                break;
            case 6:
                StartCoroutine(TypeTextAnim("Now with only 1 ammo and no second opportunities. Good Luck!"));
                break;
            case 7:
                Manager.fader.Reload();
                myTxt.gameObject.SetActive(false); continueTxt.transform.parent.gameObject.SetActive(false);
                // Max keeps an existing unlock above 1 from being lowered.
                PlayerPrefs.SetInt("lvlreached", Mathf.Max(1, PlayerPrefs.GetInt("lvlreached", 1)));
                PlayerPrefs.SetInt("lvl", 1);
                break;
        }
    }
    void Update()
    {
        if (txtcount == 4)
        {
            continueTxt.text = "Press both sides.";
            if (Input.touchCount == 2 || Input.GetKeyDown(KeyCode.Space))
            {
                if (canChange)
                {
                    canChange = false;
                    continueTxt.gameObject.SetActive(false);
                    Continue();
                }
            }
        }
        else
        {
            continueTxt.text = "Tap to Continue";
            if (Input.GetMouseButtonDown(0))
                if (canChange)
                {
                    canChange = false;
                    continueTxt.gameObject.SetActive(false);
                    Continue();
                }
        }
    }
    public void Continue()
    {
        ChangeTxt();
        // canChange is cleared after ChangeTxt, so a new line cannot be skipped until its typing
        // finishes.
        canChange = false;
    }
    public void TryAgain()
    {
        myTxt.text = "You need to be quicker, try again!";
        // Enabling knockBack pushes the enemy back out and grants a round, so the player can retry
        // the shot.
        GameObject.Find("SafeZone").GetComponent<knockBack>().enabled = true;
    }
    public void EnemyShot()
    {
        print("EnemyShot!!!!");
        // Stops the step 5 text if it is still typing.
        StopAllCoroutines();
        ChangeTxt();}
}
