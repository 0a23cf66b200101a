/*
 * Exercises one user-facing job per test. Each test starts through Game.Load, which wipes
 * PlayerPrefs and builds the scene, then drives the scene with Game.Tap, Wait and WaitFor and
 * checks static instances such as spl.ins, guiScript.ins and forAxe.ins. Timings are checked as
 * windows: a condition is still false after one wait and true within a short further wait. Tests
 * that need the network read Online and accept the no-internet panel when it is false.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job: the menu's intro, sound, play and leaderboard, and the game's run, shoot, kills,
// lives, game over, pause, power, rewarded life and boosts.
public class JobTests
{
    static mainmenu_script Menu { get { return MainMenuScene.Menu; } }

    /// <summary>
    /// Reachable means any non-loopback network interface is up, by the stub's check; the ad and
    /// boost tests branch on it.
    /// </summary>
    static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

    [Fact]
    public void MenuIntroShowsTheGhostOrTheBatAfterTheFlicker()
    {
        Game.Load("mainMenu");
        // Nothing shows on the load frame, one of the two appears within 0.6 seconds, and the
        // flicker is off by then.
        Assert.False(Menu.ghost_1.activeSelf || Menu.bat.gameObject.activeSelf);
        Assert.True(Game.WaitFor(() => Menu.ghost_1.activeSelf || Menu.bat.gameObject.activeSelf, 0.6f));
        Assert.False(Menu.tv_flicker.activeSelf);
    }

    [Fact]
    public void TvScareThatEndsInTheTvRelightsItTwoSecondsLater()
    {
        // The intro is random: reloads until the scare ends with the TV going dark, not the outside ghost.
        do
        {
            Game.Load("mainMenu");
            Game.Wait(3.6f);
        } while (!Menu.tv_flicker.activeSelf || Menu.outside_ghost);
        // tv_flicker must switch off within 1.5 seconds, stay off through the next 1.8 and return
        // within 0.4 more, so it comes back 1.8 to 2.2 seconds after going off.
        Assert.True(Game.WaitFor(() => !Menu.tv_flicker.activeSelf, 1.5f));
        Game.Wait(1.8f);
        Assert.False(Menu.tv_flicker.activeSelf);
        Assert.True(Game.WaitFor(() => Menu.tv_flicker.activeSelf, 0.4f));
    }

    [Fact]
    public void SoundToggleMutesAndIsRememberedByTheNextMenu()
    {
        Game.Load("mainMenu");
        Game.Tap("sound");
        Assert.True(PlayerPrefsX.GetBool("mute"));
        Assert.True(AudioListener.pause);

        // LoadScene without Game.Load keeps PlayerPrefs, so the new menu's toggle must start on
        // from the saved mute flag.
        SceneManager.LoadScene("mainMenu");
        Engine.Frame();
        Assert.True(Menu.soundToggle.isOn);
        Game.Tap("sound");
        Assert.False(PlayerPrefsX.GetBool("mute"));
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void PlayShowsLoadingThenLoadsTheGameAfterThreeSeconds()
    {
        Game.Load("mainMenu");
        Game.Tap("play");
        Assert.True(Menu.loading_screen.activeSelf);
        // The game is still on the menu at 2.8 seconds and in gamePlay by 3.3 at most, which
        // brackets the three-second delay.
        Game.Wait(2.8f);
        Assert.Equal("mainMenu", Engine.SceneName);
        Assert.True(Game.WaitFor(() => Engine.SceneName == "gamePlay", 0.5f));
    }

    [Fact]
    public void LeaderboardReportsTheSavedHighScoreAndShowsTheBoard()
    {
        Game.Load("mainMenu");
        PlayerPrefs.SetInt("highscore", 7);
        // The board is written to standard output, so output is captured around the tap; the
        // finally block restores the real writer even if the tap throws.
        TextWriter console = Console.Out;
        StringWriter shown = new StringWriter();
        Console.SetOut(shown);
        try { Game.Tap("leaderboard"); }
        finally { Console.SetOut(console); }
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("leaderboard " + GPGDemo.gpgdemo_ins.leaderboard + ": you 7", shown.ToString());
    }

    [Fact]
    public void RunMovesThePlayerToTheNextStopAndStopsThere()
    {
        Game.Load("gamePlay");
        Assert.True(spl.ins.stay && spl.ins.curr == 0);
        Game.Tap("run");
        Assert.False(spl.ins.stay);
        // Read right after the tap, while the player is running, and compared with where he stops.
        Vector3 indicator = spl.ins.indicator_pt.transform.position;
        Assert.True(Game.WaitFor(() => spl.ins.stay, 5f));
        Assert.Equal(1, spl.ins.curr);
        Vector3 at = spl.ins.player.position;
        Assert.True((at - indicator).magnitude < 1f);
        Game.Wait(1f);
        Assert.Equal(0f, (spl.ins.player.position - at).magnitude);
    }

    [Fact]
    public void ShootThrowsAnAxeUntilNoneAreLeftThenTheyRefill()
    {
        Game.Load("gamePlay");
        Game.Tap("shoot");
        Assert.True(Game.WaitFor(() => Game.AxeOut, 1f));
        // One throw takes the count from 10 to 9; the refill check below shows that 10 is the full
        // count.
        Assert.Equal(9, forAxe.ins.current_axe);
        float thrown = Time.time;

        Assert.True(Game.WaitFor(() => { Game.Tap("shoot"); return forAxe.ins.current_axe == 0; }, 3f));
        Assert.True(Game.WaitFor(() => !Game.AxeOut, 2f));
        // Once the last axes have landed, a tap with none left throws nothing and the count stays
        // 0.
        Game.Tap("shoot");
        Game.Wait(0.5f);
        Assert.False(Game.AxeOut);
        Assert.Equal(0, forAxe.ins.current_axe);

        Assert.True(Game.WaitFor(() => forAxe.ins.current_axe == 10, 15f));
        // The refill to 10 comes no sooner than 9.5 seconds after the first throw.
        Assert.True(Time.time - thrown > 9.5f);
        Assert.Equal("10", forAxe.ins.current_axe_text.text);
    }

    [Fact]
    public void KilledGhostScoresAndIsGone()
    {
        Game.Load("gamePlay");
        Assert.True(Game.WaitFor(() => Game.Ghosts > 0, 10f));
        GameObject ghost = spawner_script.ins.ghost_parent.transform.GetChild(0).gameObject;
        Game.KillAGhost();
        // An axe still in flight may take a second ghost: one point a ghost hit.
        int hit = Game.Children(spawner_script.ins.ghost_parent).Count(g => g.GetComponent<Animator>().GetBool("hit"));
        Assert.True(hit > 0 && ghost.GetComponent<Animator>().GetBool("hit"));
        Assert.Equal(hit, guiScript.ins.score);
        Assert.Equal(hit.ToString(), guiScript.ins.score_text.text);
        Assert.True(Game.WaitFor(() => ghost == null, 1f));
    }

    [Fact]
    public void AGhostHitDestroysTheAxeThatHitItAndNotOneThrownLater()
    {
        Game.Load("gamePlay");
        GameObject ghost = spawner_script.ins.ghost_parent.transform.GetChild(0).gameObject;
        // Runs to the stop whose throwing line passes the first ghost, so both axes fly at it.
        Game.RunTo(Game.Aim(ghost.transform.position));
        Game.Tap("shoot");
        Game.Tap("shoot");
        Assert.True(Game.WaitFor(() => Game.Axes.Length == 2, 1f));
        GameObject first = Game.Axes[0], second = Game.Axes[1];
        Assert.True(Game.WaitFor(() => guiScript.ins.score == 1, 1f));
        // One more frame lets the hit axe's removal take effect before the two axes are checked.
        Engine.Frame();
        Assert.True(first == null);
        Assert.True(second != null);
    }

    [Fact]
    public void GhostReachingTheWellTakesOneCross()
    {
        Game.Load("gamePlay");
        Assert.True(Game.WaitFor(() => guiScript.ins.health_value < 3, 30f));
        Assert.Equal(2, guiScript.ins.health_value);
        // The crosses go out from the end, so one lost life leaves the first two lit.
        Assert.Equal(new[] { true, true, false }, guiScript.ins.cross_ar.Select(c => c.activeSelf));
    }

    [Fact]
    public void LastLifeLostOpensTheEndScreenAndSavesABeatenHighScore()
    {
        Game.Load("gamePlay");
        // Scoring first gives a score above 0, which beats the high score of 0 left by the wiped
        // PlayerPrefs, so the NEW text and the saved value are expected.
        Game.ScoreThenLoseAllLives();
        Game.Wait(1f);
        // One second after the last life is lost the end screen is still hidden; it must open
        // within three more seconds.
        Assert.False(guiScript.ins.es_PANEL.activeSelf);
        Assert.True(Game.WaitFor(() => guiScript.ins.es_PANEL.activeSelf, 3f));
        int score = guiScript.ins.score;
        Assert.Equal("Score : " + score, guiScript.ins.es_score_TEXT.text);
        Assert.Equal("NEW High Score : " + score, guiScript.ins.es_highScore_TEXT.text);
        Assert.Equal(score, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void PauseFreezesResumeRestartsAndThePausePanelLoadsScenes()
    {
        Game.Load("gamePlay");
        Game.Tap("pause");
        Assert.True(guiScript.ins.pause_Panel.activeSelf);
        float time = Time.time;
        Game.Wait(1f);
        Assert.Equal(time, Time.time);
        Game.Tap("resume");
        Assert.False(guiScript.ins.pause_Panel.activeSelf);
        Assert.True(Time.time > time);

        // After the restart the old instance compares equal to null and a new one exists.
        guiScript game = guiScript.ins;
        Game.Tap("pause");
        Game.Tap("restart");
        Assert.True(game == null && guiScript.ins != null);
        Assert.Equal("gamePlay", Engine.SceneName);
        Assert.Equal(1f, Time.timeScale);
        Game.Tap("pause");
        Game.Tap("menu");
        Assert.Equal("mainMenu", Engine.SceneName);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TwentyKillsEnablePowerWhichKillsTheGhostsOnScreen()
    {
        Game.Load("gamePlay");
        // The meter counts kills; the score is set back to 0 before each so that no mode takes over.
        for (int kills = 0; kills < 20; kills += guiScript.ins.score)
        {
            Assert.False(forAxe.ins.power_button.interactable);
            // The score starts each pass at 0, so it ends as that kill's points, one or more if an
            // axe takes a second ghost; kills can therefore pass 20, as 19 plus 2 gives 21.
            guiScript.ins.score = 0;
            Game.KillAGhost();
        }
        Assert.True(forAxe.ins.power_button.interactable);

        Func<GameObject[]> onScreen = () => Game.Children(spawner_script.ins.ghost_parent);
        // Waits until every ghost on screen has its collider enabled before taking the list that
        // power must clear.
        Assert.True(Game.WaitFor(() => Game.Ghosts > 0 && onScreen().All(g => g.GetComponent<BoxCollider2D>().enabled), 10f));
        GameObject[] ghosts = onScreen();
        int score = guiScript.ins.score;
        Game.Tap("power");
        Assert.True(Game.WaitFor(() => ghosts.All(g => g == null), 2f));
        // At least one point for each cleared ghost, more if others are hit meanwhile.
        Assert.True(guiScript.ins.score >= score + ghosts.Length);
    }

    [Fact]
    public void WatchingTheRewardedAdGivesTheLostLifeBack()
    {
        Game.Load("gamePlay");
        guiScript.ins.playerDieFunction();
        Game.Tap("life");
        Assert.True(guiScript.ins.rewarded_PANEL.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Game.Tap("watch");
        // The stub ad always finishes, so online the life comes back; offline the no-internet
        // panel shows and health stays at 2.
        if (!Online)
        {
            Assert.True(guiScript.ins.no_internet_panel.activeSelf);
            Assert.Equal(2, guiScript.ins.health_value);
            return;
        }
        Assert.Equal(3, guiScript.ins.health_value);
        Assert.True(guiScript.ins.cross_ar[2].activeSelf);
        Assert.False(guiScript.ins.rewarded_PANEL.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BoostPanelFromTheTwelfthGameGivesDoubleAxes()
    {
        // Eleven earlier games and a high score of 11 make this the game that offers the boost
        // panel.
        Game.LoadTwelfthGame();
        Assert.True(guiScript.ins.boost_select_panel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Game.Tap("double");
        if (!Online)
        {
            Assert.True(guiScript.ins.no_internet_panel.activeSelf);
            return;
        }
        Game.Tap("go");
        Assert.False(guiScript.ins.boost_select_panel.activeSelf);
        Assert.Equal(20, forAxe.ins.current_axe);
        Assert.Equal("20", forAxe.ins.current_axe_text.text);
        Assert.Equal(1f, Time.timeScale);
    }
}
