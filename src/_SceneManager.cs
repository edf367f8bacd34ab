/*
 * Applies isFrozen to Time.timeScale on load and changes scenes. startGame first restores normal
 * time, since Invoke waits in scaled time, then loads scene 1 after gStartTimer seconds with
 * Fader's Reloaded flag cleared.
 */
using UnityEngine;

public class _SceneManager : MonoBehaviour
{
    public bool isFrozen;

    public float gStartTimer;
    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        Time.timeScale = isFrozen ? 0 : 1;
    }

    public void startGame()
    {
        Time.timeScale = 1;
        Invoke("jumpToGame", gStartTimer);
    }
    void jumpToGame()
    {
        PlayerPrefs.SetInt("Reloaded", 0);
        Application.LoadLevel(1);
    }
    public void jumpToScene(int scene)
    {
        print("changing scene");
        Application.LoadLevel(scene);
    }
}
