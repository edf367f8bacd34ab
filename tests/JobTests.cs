/*
 * Plays the game by sending text commands to Program.Run, then checks scene objects, shown texts,
 * PlayerPrefs and Time.timeScale. xUnit builds a new JobTests for each test, so each test starts
 * with Scenes.Start and one Host.Frame. The tests read and write static state such as Manager,
 * Player.instance, PlayerPrefs and Time.timeScale, which is why the assembly attribute below turns
 * off parallel runs. The helpers turn a level, an aim point or a path into commands, objects or
 * text.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the start builds and plays it: one test a job, then the rules the jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Runs before every test, so each test starts from the menu after one frame.
    /// </summary>
    public JobTests()
    {
        Scenes.Start();
        Host.Frame();
    }

    /// <summary>
    /// Commands run in the order given, each finishing before the next starts.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    /// <summary>
    /// The results keep the order FindObjectsOfType returns, and the tests depend on it through
    /// Take and Last.
    /// </summary>
    static T[] All<T>()
    {
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    /// <summary>
    /// Gives null when nothing is found at the path, so tests use a null result to show that an
    /// object is gone.
    /// </summary>
    static string Shown(string path)
    {
        return GameObject.Find(path)?.GetComponent<Text>().text;
    }

    /// <summary>
    /// The 2.1 second wait is longer than the gap between "play" and the game loading, which the
    /// test at 221–225 shows falls between 1.9 and 2.1 seconds.
    /// </summary>
    static void Play(int level)
    {
        PlayerPrefs.SetInt("lvl", level);
        Run("play", "wait 2.1");
    }

    /// <summary>
    /// Turns the turret about z toward a direction from the origin: for example (0, 1) gives 90
    /// degrees and (-1, 0) gives 180.
    /// </summary>
    static void Aim(Vector3 at)
    {
        Player.instance.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(at.y, at.x) * Mathf.Rad2Deg);
    }

    [Fact]
    public void MenuOpensLevelsUpToTheHighestReachedAndShowsTheChoice()
    {
        Assert.Equal("Tutorial", Shown("LevelButton"));
        // With nothing saved, the first two level buttons are open and the third is locked.
        Assert.Equal(new[] { true, true, false }, All<LvlUI>().Take(3).Select(b => b.GetComponent<Button>().interactable));
        Run("level 2", "level 1", "home", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("lvl"));
        Assert.Equal("Level 1", Shown("LevelButton"));
    }

    [Fact]
    public void PlaySlidesTheTitleOutStartsTheGameAfterItsTimerAndHomeReturns()
    {
        // "wait 2" comes first so the menu is already in place; the 1.9 second wait after "play"
        // is too short to load the game, and the extra 0.2 seconds is enough.
        Run("wait 2", "play", "wait 1.9");
        Assert.Null(GameObject.Find("Title"));
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
        Run("home", "wait 0.1");
        // Right after "home" the title pivot is above 1, so the title starts off screen and slides
        // back to 0.5 within two seconds.
        Assert.True(GameObject.Find("Title").GetComponent<RectTransform>().pivot.y > 1);
        Run("wait 2");
        Assert.Equal(.5f, GameObject.Find("Title").GetComponent<RectTransform>().pivot.y);
    }

    [Fact]
    public void KeysTurnTheTurretWithItsSoundAndSpaceFiresOneRound()
    {
        Play(1);
        PlayerSound sound = Player.instance.GetComponent<PlayerSound>();
        Run("a 20");
        Assert.InRange(Player.instance.transform.rotation.eulerAngles.z, 5, 10);
        Assert.True(sound.movement.isPlaying);
        // "d" with three times the count of "a" turns back twice as far, so the turret ends 10 to
        // 20 degrees to the right; eulerAngles.z stays in 0 to 360, so this reads as 340 to 350.
        Run("d 60");
        Assert.InRange(Player.instance.transform.rotation.eulerAngles.z, 340, 350);
        Run("space");
        Assert.False(sound.movement.isPlaying);
        Assert.True(sound.shooting.isPlaying);
        Assert.Single(All<Bullet>());
        // Level 1 starts with one round, and one shot uses it up.
        Assert.Equal("Ammo:0", Shown("Canvas/AmmoBoard"));
    }

    [Fact]
    public void EnemiesSpawnFacingTheCentreCloseInAndAreAtMostThree()
    {
        Play(1);
        Transform first = All<Enemy>().Single().transform;
        Assert.InRange(first.position.magnitude, 9.5f, 10);
        // Adding 360 and taking the remainder moves the angle into 0 to 360. For example, an enemy
        // at (10, 0) must face atan2(0, -10), which is 180 degrees. The values are compared to two
        // decimal places.
        Assert.Equal((Mathf.Atan2(-first.position.y, -first.position.x) * Mathf.Rad2Deg + 360) % 360, first.rotation.eulerAngles.z, 2);
        Run("wait 20");
        Assert.InRange(first.position.magnitude, 2.5f, 6);
        Assert.Equal(3, All<Enemy>().Length);
    }

    [Fact]
    public void AHitLeavesDebrisThatGoesScoresAndGivesTheRoundBack()
    {
        Play(1);
        Aim(All<Enemy>().Single().transform.position);
        Run("space", "wait 1.5");
        Assert.Empty(All<Enemy>());
        Assert.Equal("Score: 1", Shown("Canvas/ScoreBoard"));
        Assert.Equal("Ammo:1", Shown("Canvas/AmmoBoard"));
        EnemyDeath debris = All<EnemyDeath>().Single();
        foreach (Transform piece in debris.transform)
            Assert.True((piece.position - debris.transform.position).magnitude > .5f);
        Run("wait 2");
        Assert.Empty(All<EnemyDeath>());
    }

    [Fact]
    public void AMissWithNoRoundLeftOffersTheAdAndSkipEndsTheGame()
    {
        Play(1);
        // Aiming at the point opposite the enemy makes the shot miss.
        Aim(All<Enemy>().Single().transform.position * -1);
        Run("space", "wait 1.5");
        Assert.Single(All<Bullet>());
        // The bullet still exists at 1.5 seconds and is gone by 1.6 seconds, and then the ad is
        // offered.
        Run("wait 0.1");
        Assert.Empty(All<Bullet>());
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(Shown("Canvas/AdPanel/Text"), new[] { "Out of Ammo! Want another shot?", "You missed! Want another bullet?", "Want another chance? Watch an ad!" });
        Run("skip");
        Assert.Null(GameObject.Find("AdPanel"));
        Assert.NotNull(GameObject.Find("GameOver"));
    }

    [Fact]
    public void AnEnemyAtTheZoneEndsTheGameWithTheBestScoreAndStopsTime()
    {
        Play(1);
        // The score is set directly, and the 35 second wait gives the enemy time to reach the
        // zone.
        Manager.Enemy.score = 1;
        Run("wait 35");
        Assert.Equal("Best Score:1", Shown("GameOver/BestScoreBoard"));
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore1"));
        Assert.Equal("Score 2 to unlock a new level!", Shown("GameOver/LevelUpText"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AFinishedAdThanksAndGivesARoundAndResumeRunsTime()
    {
        Play(1);
        // The only round is fired first, and the ad is then offered directly without waiting for a
        // miss.
        Run("space");
        Manager.UI.OfferAd();
        Run("watch");
        Assert.NotNull(Shown("ThankYouText"));
        Assert.Null(GameObject.Find("AdPanel"));
        Assert.Equal("Ammo:1", Shown("Canvas/AmmoBoard"));
        Run("resume");
        Assert.Null(Shown("ThankYouText"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KnockbackPushesEnemiesOutThenShrinksAndTurnsItselfOff()
    {
        Play(1);
        Enemy enemy = All<Enemy>().Single();
        // Places the enemy just outside the centre, where the knockback zone reaches it.
        enemy.transform.position = new Vector3(2.5f, 0, 0);
        knockBack knock = GameObject.Find("SafeZone").GetComponent<knockBack>();
        knock.enabled = true;
        Run("wait 0.2");
        // While knockback runs, the enemy's box is solid, so the physics step pushes it out of
        // other solid boxes.
        Assert.False(enemy.GetComponent<BoxCollider>().isTrigger);
        Run("wait 1.5");
        Assert.False(knock.enabled);
        Assert.False(Manager.Enemy.Knockback);
        Assert.True(enemy.GetComponent<BoxCollider>().isTrigger);
        Assert.True(enemy.transform.position.x > 4);
        Assert.True(knock.transform.localScale.x <= 3);
    }

    [Fact]
    public void PauseStopsTimeUntilUnpaused()
    {
        Play(1);
        Vector3 at = All<Enemy>().Single().transform.position;
        // With time stopped, a one second wait must leave the enemy exactly where it was.
        Run("pause", "wait 1");
        Assert.Equal("Paused", Shown("Pause/Text"));
        Assert.Equal(at, All<Enemy>().Single().transform.position);
        Run("unpause", "wait 1");
        Assert.Null(GameObject.Find("Pause"));
        Assert.NotEqual(at, All<Enemy>().Single().transform.position);
    }

    [Fact]
    public void TheTutorialTeachesStepByStepAndRestartsAsLevelOne()
    {
        PlayerPrefs.SetInt("lvlreached", 3);
        Play(0);
        // Each step waits six seconds before its input; the fourth step needs space instead of a
        // tap.
        foreach (string input in new[] { "tap", "tap", "tap", "tap", "space" })
            Run("wait 6", input);
        Run("wait 3", "tap");
        Assert.Equal(5, Manager.Tut.txtcount);
        Aim(All<Enemy>().Single().transform.position);
        Run("space", "wait 1.5");
        Assert.Equal(6, Manager.Tut.txtcount);
        Run("wait 6", "tap", "wait 2");
        Assert.Empty(All<Tutorial>());
        Assert.True(Manager.Enemy.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("lvl"));
        Assert.Equal(3, PlayerPrefs.GetInt("lvlreached"));
    }

    [Fact]
    public void RetryCoversReloadsTheGameAndUncovers()
    {
        Play(1);
        // The score stays 3 while the fade covers the screen, which shows the reload has not
        // happened yet; it is 0 once the fade has finished covering.
        Manager.Enemy.score = 3;
        Run("retry", "wait 0.5");
        Assert.InRange(GameObject.Find("Fade").GetComponent<Image>().rectTransform.pivot.y, .51f, 1.4f);
        Assert.Equal(3, Manager.Enemy.score);
        Run("wait 0.6");
        Assert.Equal(0, Manager.Enemy.score);
        Assert.True(GameObject.Find("Fade").GetComponent<Image>().color.a > .5f);
        Run("wait 2");
        Assert.True(GameObject.Find("Fade").GetComponent<Image>().rectTransform.pivot.y >= 1.495f);
    }

    [Fact]
    public void TheMenuTurretSettlesAndAReloadedGameKeepsOneManagerWithTheNewReferences()
    {
        Run("wait 2");
        Rigidbody turret = All<PlayerStart>().Single().GetComponent<Rigidbody>();
        Assert.True(turret.isKinematic);
        // This reads the z part of the rotation quaternion, not an angle, so the range means the
        // turret ends almost level.
        Assert.InRange(turret.transform.rotation.z, -0.02f, 0);
        Play(1);
        Manager kept = All<Manager>().Single();
        Run("retry", "wait 1.5");
        // The Manager object stays the same after a reload, but its UI and Enemy references point
        // to the new scene's objects.
        Assert.Same(kept, All<Manager>().Single());
        Assert.Same(All<UI>().Single(), Manager.UI);
        Assert.Same(All<enemyManager>().Single(), Manager.Enemy);
    }

    [Theory]
    [InlineData(0, 1f)]
    [InlineData(1, 1.2f)]
    [InlineData(2, 12 / 7f)]
    [InlineData(3, 12 / 5.5f)]
    [InlineData(4, 2.4f)]
    [InlineData(5, 12f)]
    public void AnEnemyIsFasterOnAHigherLevelAndFullSpeedPastTheLast(int level, float speed)
    {
        // The expected speeds are 12 divided by 12, 10, 7, 5.5 and 5 for levels 0 to 4; level 5 is
        // past the last level and gets the full 12.
        Play(level);
        Manager.Enemy.Spawn();
        Run("wait 0.02");
        // The last enemy found is treated as the one Spawn just created, and the short wait lets
        // it set its speed.
        Assert.Equal(speed, All<Enemy>().Last().speed, 3);
    }

    [Theory]
    [InlineData(new[] { 100f }, 1, 1)]
    [InlineData(new[] { 700f }, -1, 1)]
    [InlineData(new[] { 100f, 700f }, 0, 0)]
    public void OnADeviceOneTouchTurnsByItsHalfAndTwoFire(float[] touches, int turn, int ammo)
    {
        Play(1);
        // Turning isEditor off makes the game read touches instead of keys.
        Application.isEditor = false;
        for (int i = 0; i < 20; i++)
        {
            // The touches are added again before each of the 20 frames, so they count as held
            // down.
            Input.touches.AddRange(touches.Select(x => new Touch { position = new Vector2(x, 0) }));
            Host.Frame();
        }
        // The sign of the quaternion's z part gives the turn direction: positive for the touch at
        // x 100 and negative for the touch at x 700.
        Assert.Equal(turn, Math.Sign(Player.instance.transform.rotation.z));
        Assert.Equal(ammo, Player.instance.ammo);
    }

    [Theory]
    [InlineData(0, 1, 1)]
    [InlineData(1, 2, 1)]
    public void AMissInTheTutorialGivesTheRoundBackAndARoundLeftOffersNoAd(int level, int ammo, int left)
    {
        Play(level);
        Player.instance.ammo = ammo;
        // Aims at 180 degrees, and the 1.6 second wait lets the missed bullet disappear.
        Aim(new Vector3(-1, 0, 0));
        Run("space", "wait 1.6");
        Assert.Equal("Ammo:" + left, Shown("Canvas/AmmoBoard"));
        Assert.Null(GameObject.Find("AdPanel"));
    }

    [Theory]
    [InlineData(true, ShowResult.Skipped, false)]
    [InlineData(true, ShowResult.Failed, true)]
    [InlineData(false, ShowResult.Finished, true)]
    public void AnAdNotFinishedGivesNoRoundAndAFailShowsTheFailPanel(bool ready, ShowResult result, bool failed)
    {
        Play(1);
        Manager.UI.OfferAd();
        // Only a ready ad that finishes gives a round; a skipped ad shows no fail panel, while a
        // failed ad or an ad that is not ready shows one.
        Advertisement.ready = ready;
        Advertisement.result = result;
        Run("watch");
        Assert.Equal(1, Player.instance.ammo);
        Assert.NotNull(GameObject.Find("AdPanel"));
        Assert.Equal(failed, GameObject.Find("AdFail") != null);
        Run("ok");
        Assert.Null(GameObject.Find("AdFail"));
    }

    [Theory]
    [InlineData(0, 2, "New Level Unlocked!", 2)]
    [InlineData(0, 1, "Score 2 to unlock a new level!", 1)]
    [InlineData(3, 5, null, 3)]
    public void GameOverUnlocksTheNextLevelOnlyFromTheHighestReached(int reached, int score, string message, int reachedAfter)
    {
        if (reached > 0)
            PlayerPrefs.SetInt("lvlreached", reached);
        Play(1);
        Manager.Enemy.score = score;
        Manager.UI.gOver();
        // For example, with nothing saved and a score of 2, 2 > max(0, 1) means a level was
        // unlocked; with 3 reached, 3 > 3 is false.
        bool unlocked = reachedAfter > Math.Max(reached, 1);
        Assert.Equal(message, Shown("GameOver/LevelUpText"));
        // The default of 1 covers the case where no lvlreached value was saved.
        Assert.Equal(reachedAfter, PlayerPrefs.GetInt("lvlreached", 1));
        Assert.Equal(unlocked ? 2 : 1, PlayerPrefs.GetInt("lvl"));
        Assert.Equal(unlocked ? "Next Level" : "Try Again", Shown("TryAgainButton/Text"));
        Assert.Equal(unlocked, GameObject.Find("HomeButton") == null);
    }

    [Fact]
    public void TutorialStepFourWaitsForSpaceAndAnEnemyAtTheZoneMeansTryAgain()
    {
        Play(0);
        Manager.Tut.txtcount = 3;
        Manager.Tut.Continue();
        Run("wait 3", "tap");
        Assert.Equal(4, Manager.Tut.txtcount);
        Run("space", "wait 3");
        Assert.Equal(5, Manager.Tut.txtcount);
        // Placing the enemy at x 1.5 puts it inside the zone, which fails the tutorial step and
        // turns on knockback.
        All<Enemy>().Single().transform.position = new Vector3(1.5f, 0, 0);
        Run("wait 0.1");
        Assert.Equal("You need to be quicker, try again!", Shown("TutorialPanel/Text"));
        Assert.True(GameObject.Find("SafeZone").GetComponent<knockBack>().enabled);
    }
}
