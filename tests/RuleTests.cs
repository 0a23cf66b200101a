/*
 * Drives the game through Game helpers and checks four rules by reading the state of the
 * guiScript.ins and forAxe.ins instances after each call. Each test loads a scene first, then
 * calls game methods or taps buttons by name. Game.WaitFor polls a condition with a time limit,
 * for results that come only after the game runs on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on: lives and the rewarded button, the high score, the mode counter and
// the axe refill.
public class RuleTests
{
    static Animator Rewarded { get { return guiScript.ins.rewarded_BUTTON.GetComponent<Animator>(); } }

    /// <summary>
    /// One bool per cross_ar entry, in array order, true when that cross is active.
    /// </summary>
    static bool[] Crosses { get { return guiScript.ins.cross_ar.Select(c => c.activeSelf).ToArray(); } }

    [Fact]
    public void RewardedButtonShowsHowManyLivesAreLostUntilAllAreBack()
    {
        Game.Load("gamePlay");
        Assert.False(guiScript.ins.rewarded_BUTTON.gameObject.activeSelf);
        guiScript.ins.playerDieFunction();
        Assert.True(guiScript.ins.rewarded_BUTTON.gameObject.activeSelf);
        Assert.True(Rewarded.GetBool("one") && !Rewarded.GetBool("two"));
        guiScript.ins.playerDieFunction();
        Assert.True(Rewarded.GetBool("two") && !Rewarded.GetBool("one"));
        Assert.Equal(new[] { true, false, false }, Crosses);

        // What a watched rewarded ad calls.
        guiScript.ins.getBackOneLife();
        Assert.True(Rewarded.GetBool("one") && !Rewarded.GetBool("two"));
        Assert.Equal(new[] { true, true, false }, Crosses);
        guiScript.ins.getBackOneLife();
        // Two deaths and then two restored lives bring health_value to 3, so the button is
        // expected to be hidden again.
        Assert.Equal(3, guiScript.ins.health_value);
        Assert.False(guiScript.ins.rewarded_BUTTON.gameObject.activeSelf);
    }

    [Fact]
    public void HighScoreIsKeptWhenNotBeaten()
    {
        Game.Load("gamePlay");
        // With 5 stored first, any score from 1 to 4 must leave both the stored value and the end
        // panel text at 5.
        PlayerPrefs.SetInt("highscore", 5);
        Game.ScoreThenLoseAllLives();
        Assert.True(Game.WaitFor(() => guiScript.ins.es_PANEL.activeSelf, 5f));
        Assert.InRange(guiScript.ins.score, 1, 4);
        Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
        Assert.Equal("High Score : 5", guiScript.ins.es_highScore_TEXT.text);
    }

    [Fact]
    public void ModeCounterAdvancesAtEachTenStaysWhileAModeIsOnAndWrapsAfterTen()
    {
        Game.Load("gamePlay");
        guiScript gui = guiScript.ins;
        // Score 9 plus one increment reaches 10, the first multiple of ten, which is expected to
        // move current to 2 and set mode2.
        gui.score = 9;
        gui.scoreIncrementFunc();
        Assert.Equal(2, forAxe.ins.current);
        Assert.True(forAxe.ins.mode2);

        // While a mode is on, reaching 20 is expected to leave current unchanged.
        forAxe.ins.mode_is_on = true;
        gui.score = 19;
        gui.scoreIncrementFunc();
        Assert.Equal(2, forAxe.ins.current);

        forAxe.ins.mode_is_on = false;
        // With current at 10, reaching 100 is expected to wrap it back to 2.
        forAxe.ins.current = 10;
        gui.score = 99;
        gui.scoreIncrementFunc();
        Assert.Equal(2, forAxe.ins.current);
    }

    [Fact]
    public void RefillGivesTwentyWithDoubleAxes()
    {
        Game.LoadTwelfthGame();
        Game.Tap("double");
        // Without internet no ad plays; the reward is what a watched one would give.
        if (guiScript.ins.no_internet_panel.activeSelf) guiScript.ins.doubleAxeFunc();
        Game.Tap("go");
        Assert.True(guiScript.ins.doubleAxe_bool);

        // Each poll taps shoot again until no axes are left.
        Assert.True(Game.WaitFor(() => { Game.Tap("shoot"); return forAxe.ins.current_axe == 0; }, 5f));
        Assert.True(Game.WaitFor(() => forAxe.ins.current_axe == 20, 15f));
        Assert.Equal("20", forAxe.ins.current_axe_text.text);
    }
}
