/*
 * Publishes the scene's managers through static fields so other scripts can reach them as
 * Manager.UI, Manager.Enemy and so on, with Awake assigning them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    public UI myUI;
    public enemyManager myEM;
    public Tutorial myTut;
    public _SceneManager myScene;
    public Fader myFader;
    public LevelManager myLvl;
    public static Fader fader;
    public static Tutorial Tut;
    public static LevelManager Lvl;
    public static enemyManager Enemy;
    public static UI UI;
    public static Manager manager;
    public static _SceneManager scene;
    void Awake()
    {
        Lvl = myLvl;
        fader = myFader;
        scene = myScene;
        Tut = myTut;
        UI = myUI;
        manager = this;
        Enemy = myEM;
        // The statics are assigned before this duplicate check, so a second Manager still
        // overwrites them with its own references before its object is destroyed.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        if (Application.loadedLevel == 1)
            Time.timeScale = 1f;
    }
    // Use this for initialization
    void Start()
    {
        Physics.IgnoreLayerCollision(8, 9);
    }
}
