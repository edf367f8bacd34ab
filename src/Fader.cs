/*
 * Runs a persistent screen wipe for restarts. Reload slides and tints the Fade image over the
 * screen and reloads the current scene once it is nearly centred. A PlayerPrefs flag then tells
 * the freshly loaded scene to start covered and wipe away. The image is looked up again after
 * every load because the old one goes with its scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    public float fadespeed;

    bool fade_in, fade_out;
    public Image blackScreen;
    public bool isRestart;
    public Color fadeColor;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void OnLevelWasLoaded()
    {
        blackScreen = GameObject.Find("Fade").GetComponent<Image>();
        print("function works");
        // Reloaded is 1 only when the load came from this fader; other loads start with the image
        // parked off-screen.
        if (PlayerPrefs.GetInt("Reloaded", 0) == 1)
        {
            print("reloading?");
            PlayerPrefs.SetInt("Reloaded", 0);
            fade_out = true;
            fade_in = false;
            blackScreen.rectTransform.pivot = new Vector2(.5f, .5f);
            blackScreen.color = fadeColor;
        }
        else
            blackScreen.rectTransform.pivot = new Vector2(.5f, 1.5f);
    }

    public void Reload()
    {
        print("reloading");
        blackScreen.rectTransform.pivot = new Vector2(0.5f, 1.5f);
        fade_in = true;
        isRestart = true;
    }

    void Update()
    {
        if (fade_in)
        {
            print("fade in");
            blackScreen.color = Color.Lerp(blackScreen.color, fadeColor, fadespeed);
            blackScreen.rectTransform.pivot = Vector2.Lerp(blackScreen.rectTransform.pivot, new Vector2(.5f, .5f), fadespeed);
            // The pivot lerp only approaches 0.5, so a small margin decides when the screen counts
            // as covered.
            if (blackScreen.rectTransform.pivot.y <= .505f)
            {
                PlayerPrefs.SetInt("Reloaded", 1);
                Application.LoadLevel(Application.loadedLevel);
            }
        }

        if (fade_out)
        {
            print("fade out");
            blackScreen.color = Color.Lerp(blackScreen.color, Color.clear, fadespeed);
            blackScreen.rectTransform.pivot = Vector2.Lerp(blackScreen.rectTransform.pivot, new Vector2(.5f, 1.5f), fadespeed);
            if (blackScreen.rectTransform.pivot.y >= 1.495f)
                fade_out = false;
        }
    }
}
