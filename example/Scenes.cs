/*
 * Builds the two scenes by hand. Start clears the host, makes the Fader and the three prefabs once
 * in static fields, registers Menu and Game as the builders of scenes 0 and 1, and loads scene 0.
 * Each builder creates objects through Make and its wrappers Label, Panel and Button, then adds
 * scripts and fills their fields. The host's Wake sends Awake and OnEnable only after that, so
 * those values are in place when the scripts first run. Panel and Button nest a child named Text,
 * which TextOf looks up again, and Game reads the prefab fields, so MakePrefabs must run before
 * scene 1 is built.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the part of the engine that scene files would: builds the menu (0) and the game (1) out of the
/// scripts of src/, with their inspector values and references.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Made once in Start, outside any scene builder, and handed to the Manager of scene 1 through
    /// myFader.
    /// </summary>
    public static Fader fader;
    /// <summary>
    /// Prefab originals set by MakePrefabs; the Game builder wires enemy and bullet into its
    /// scripts, and the enemy prefab holds enemyShot.
    /// </summary>
    static GameObject enemy, enemyShot, bullet;

    /// <summary>
    /// Sets the engine up as the editor would, makes the one Fader and the prefabs, and loads the menu.
    /// </summary>
    public static void Start()
    {
        // Comes first because Reset empties the host's object list, scenes and saved values, so
        // anything made before it would be dropped.
        Host.Reset();
        Application.isEditor = true;
        fader = Make("Fader").AddComponent<Fader>();
        fader.fadespeed = 0.1f;
        fader.fadeColor = new Color(0, 0, 0, 1);
        // Must come before Host.Load, because Load runs a builder at once and the Game builder
        // reads these prefab fields.
        MakePrefabs();
        Host.Scene(0, Menu);
        Host.Scene(1, Game);
        // Runs Menu at once, then Awake and OnEnable for the new scripts and OnLevelWasLoaded(0);
        // Start waits for the first Host.Frame.
        Host.Load(0);
    }

    static void Menu()
    {
        Transform canvas = Make("Canvas").transform;
        Make("Fade", canvas, true).AddComponent<Image>();
        UiAnim title = Label("Title", canvas, "Protect the blue zone").gameObject.AddComponent<UiAnim>();
        title.delay = 1;
        title.speed = 1;
        LevelManager levels = Make("LevelManager").AddComponent<LevelManager>();
        levels.LevelButton = Label("LevelButton", canvas, "");
        // Six level buttons, ids 0 through 5 inclusive, named Level0 to Level5.
        for (int id = 0; id <= 5; id++)
        {
            GameObject button = Make("Level" + id, canvas, true);
            button.AddComponent<Button>();
            button.AddComponent<LvlUI>().ID = id;
        }
        Make("SceneManager").AddComponent<_SceneManager>().gStartTimer = 2;
        GameObject turret = Make("Player");
        // Euler keeps only the z turn, so the menu turret starts turned 30 degrees about z.
        turret.transform.rotation = Quaternion.Euler(0, 0, 30);
        turret.AddComponent<Rigidbody>();
        turret.AddComponent<PlayerStart>();
    }

    static void Game()
    {
        Transform canvas = Make("Canvas").transform;
        Make("Fade", canvas, true).AddComponent<Image>();
        Label("ScoreBoard", canvas, "Score: 0");
        UI ui = Make("UI").AddComponent<UI>();
        ui.ammoBoard = Label("AmmoBoard", canvas, "Ammo:1");
        ui.pause = Panel("Pause", canvas, "Paused");
        ui.gOverUI = Panel("GameOver", canvas, "Game Over");
        // These children sit under the inactive GameOver panel, so they stay hidden and unwoken
        // until the panel is shown.
        Label("BestScoreBoard", ui.gOverUI.transform, "");
        Button("HomeButton", ui.gOverUI.transform, "Home");
        Button("TryAgainButton", ui.gOverUI.transform, "Try Again");
        LevelManager levels = Make("LevelManager").AddComponent<LevelManager>();
        levels.lvlupTxt = Label("LevelUpText", ui.gOverUI.transform, "", false);
        levels.lvlup = new[] { 2, 4, 6, 8, 1000 };
        ui.Ads = new UI.ads();
        ui.Ads.parent = Panel("AdPanel", canvas, "");
        ui.Ads.AdTxt = TextOf(ui.Ads.parent);
        ui.Ads.WatchAd = Button("WatchAd", ui.Ads.parent.transform, "Watch");
        ui.Ads.Skip = Button("Skip", ui.Ads.parent.transform, "Skip");
        ui.Ads.tyTxt = Label("ThankYouText", canvas, "Thank you for watching! Resume to play on.", false);
        ui.Ads.AdFail = Panel("AdFail", canvas, "The ad could not be shown.");
        Tutorial tutorial = Make("Tutorial").AddComponent<Tutorial>();
        GameObject tutorialPanel = Panel("TutorialPanel", canvas, "");
        tutorial.myTxt = TextOf(tutorialPanel);
        tutorial.myTxt.enabled = false;
        tutorial.continueTxt = Label("ContinueText", tutorialPanel.transform, "", false);
        enemyManager enemies = Make("EnemyManager").AddComponent<enemyManager>();
        // Disabled from the start: the host still sends Awake, but OnEnable, Start and Update wait
        // until some code sets enabled to true, and that setter then sends OnEnable.
        enemies.enabled = false;
        enemies.enemy = enemy;
        enemies.spawnDistance = 10;
        enemies.spawnrates = new[] { 5, 5, 4, 3, 2.5f, 2 };
        _SceneManager scene = Make("SceneManager").AddComponent<_SceneManager>();
        Make("AdManager").AddComponent<AdManager>();
        GameObject manager = Make("Manager");
        manager.AddComponent<DontDestroy>();
        Manager references = manager.AddComponent<Manager>();
        references.myUI = ui;
        references.myEM = enemies;
        references.myTut = tutorial;
        references.myScene = scene;
        references.myFader = fader;
        references.myLvl = levels;
        GameObject player = Make("Player");
        player.layer = 8;
        player.AddComponent<Rigidbody>();
        player.AddComponent<Player>().bullet = bullet;
        PlayerSound sound = player.AddComponent<PlayerSound>();
        sound.movement = player.AddComponent<AudioSource>();
        sound.shooting = player.AddComponent<AudioSource>();
        GameObject zone = Make("SafeZone");
        zone.tag = "SafeZone";
        zone.transform.localScale = new Vector3(3, 3, 0.1f);
        zone.AddComponent<BoxCollider>();
        knockBack knock = zone.AddComponent<knockBack>();
        // Starts disabled like the enemy manager; its inspector values are set now so they are
        // ready once it is enabled.
        knock.enabled = false;
        knock.maxScale = 8;
        knock.speed = 0.05f;
    }

    static void MakePrefabs()
    {
        enemyShot = Make("EnemyShot");
        EnemyDeath death = enemyShot.AddComponent<EnemyDeath>();
        death.expForce = 100;
        death.expRadius = 5;
        death.delTime = 2;
        // Four pieces on a 2x2 grid, 0.3 apart around the centre: i=1 gives x = 0.3-0.15 = 0.15
        // and y = 0*0.3-0.15 = -0.15, while i=2 gives (-0.15, 0.15).
        for (int i = 0; i < 4; i++)
        {
            GameObject piece = Make("Piece", enemyShot.transform);
            piece.transform.position = new Vector3(i % 2 * .3f - .15f, i / 2 * .3f - .15f, 0);
            piece.AddComponent<Rigidbody>();
        }
        enemy = Make("Enemy");
        enemy.transform.localScale = new Vector3(.5f, .5f, .5f);
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<BoxCollider>().isTrigger = true;
        Enemy script = enemy.AddComponent<Enemy>();
        script.speed = 12;
        // enemyShot is built above this line so that the Enemy script can hold it.
        script.EnemyShot = enemyShot;
        bullet = Make("Bullet");
        bullet.tag = "Bullet";
        bullet.layer = 9;
        bullet.transform.localScale = new Vector3(.2f, .2f, .2f);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BoxCollider>().isTrigger = true;
        bullet.AddComponent<Bullet>().lifetime = 1.5f;
        bullet.AddComponent<ConstantForce>().relativeForce = new Vector3(12, 0, 0);
        // Called after all building, because Prefab marks the object and, recursively, the
        // children it has at that moment; the four pieces therefore become prefabs too and are
        // skipped by loads and frames.
        Host.Prefab(enemyShot);
        Host.Prefab(enemy);
        Host.Prefab(bullet);
    }

    static GameObject Make(string name, Transform parent = null, bool ui = false)
    {
        GameObject made = new GameObject(name, ui);
        // A null parent leaves a root object; the setter also adds the child to the parent's list,
        // which later drives FindChild, enumeration and position moves.
        made.transform.parent = parent;
        return made;
    }

    static Text Label(string name, Transform parent, string text, bool active = true)
    {
        // ui is true, so the label gets a RectTransform.
        Text label = Make(name, parent, true).AddComponent<Text>();
        label.text = text;
        // An inactive label drops out of the host's Active list, so its scripts are not woken or
        // updated until SetActive(true).
        label.gameObject.SetActive(active);
        return label;
    }

    static Text TextOf(GameObject panel)
    {
        // FindChild looks only at direct children with the exact name Text, as Panel and Button
        // create them; an object without such a child gives null, and GetComponent then throws a
        // NullReferenceException.
        return panel.transform.FindChild("Text").GetComponent<Text>();
    }

    /// <summary>
    /// A hidden panel with a text of its own.
    /// </summary>
    static GameObject Panel(string name, Transform parent, string text)
    {
        GameObject panel = Make(name, parent, true);
        Label("Text", panel.transform, text);
        // Deactivated only after the label is made, so the text child stays active itself and is
        // woken together with the panel by Host.Activate when SetActive(true) is called later.
        panel.SetActive(false);
        return panel;
    }

    static Button Button(string name, Transform parent, string text)
    {
        // Buttons stay active, unlike panels; the Text child gives them the same lookup target
        // that TextOf uses for panels.
        Button button = Make(name, parent, true).AddComponent<Button>();
        Label("Text", button.transform, text);
        return button;
    }
}
