/*
 * Checks each special mode by handing a game over to it and playing it out. Reach sets
 * forAxe.ins.current to the mode before and sets the score one short of a multiple of ten, kills a
 * ghost, and asserts that current moved to the mode. Game.PlayUntil then aims, throws and restores
 * lost lives until forAxe.ins.mode1 reports the return, while its condition lambdas, run on each
 * waited frame, also track minima, counts and edge flags.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each mode from its hand-over at a multiple of 10 back to mode 1.
public class ModeTests
{
    // Starts a game with the score one short of the mode's multiple of 10 and kills a ghost to reach it.
    static void HandOver(int mode)
    {
        Game.Load("gamePlay");
        // For mode 3 the score is set to 29, and the kill takes it to 30.
        Reach(mode, mode * 10 - 1);
    }

    // Sets the mode before and the score one short of a multiple of 10, and kills a ghost.
    static void Reach(int mode, int score)
    {
        // One below the target, as if the previous mode were running, so the kill must advance it
        // by exactly one.
        forAxe.ins.current = mode - 1;
        guiScript.ins.score = score;
        Game.KillAGhost();
        Assert.Equal(mode, forAxe.ins.current);
    }

    static int Dimmed()
    {
        // The index of the first TV whose animator is disabled, or -1 from FindIndex when all are
        // running; the bat test runs to that stop and expects to keep every life there.
        return System.Array.FindIndex(spawner_script.ins.tv_with_glow_ar, tv => !tv.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void BatWaveThatMissesThePlayerScores()
    {
        HandOver(2);
        Assert.True(Game.PlayUntil(() => Game.Ghosts == 0, 60f));
        // Waits at the top stop, from where every stop is reached before the first bats arrive.
        Assert.True(Game.WaitFor(() =>
        {
            if (spl.ins.posIndex != 0) Game.Tap("run");
            return spawner_script.ins.bats_parent.transform.childCount == 7;
        }, 30f));
        Game.RunTo(Dimmed());
        int score = guiScript.ins.score, lives = guiScript.ins.health_value;
        // The score must rise within 6 seconds with no life lost.
        Assert.True(Game.WaitFor(() => guiScript.ins.score > score, 6f));
        Assert.Equal(lives, guiScript.ins.health_value);
        Assert.True(Game.PlayUntil(() => forAxe.ins.mode1, 40f));
    }

    [Fact]
    public void TwoSmallGhostsTakeTwoHitsEachForThreeRounds()
    {
        HandOver(3);
        int rounds = 0, score = guiScript.ins.score;
        bool was = false, halved = false;
        Assert.True(Game.PlayUntil(() =>
        {
            bool on = forAxe.ins.small_ghost_2.activeSelf;
            // Counts each switch of small_ghost_2 from hidden to shown as one round.
            if (on && !was) rounds++;
            was = on;
            // A health of 1 on either ghost shows that a ghost survived one hit, which the two-hit
            // rule requires.
            halved |= forAxe.ins.small_ghost_health == 1 || forAxe.ins.small_ghost_2_health == 1;
            return forAxe.ins.mode1;
        }, 200f));
        Assert.Equal(3, rounds);
        Assert.True(halved);
        Assert.True(guiScript.ins.score > score);
    }

    [Fact]
    public void GoblinFallsAfterFiveHits()
    {
        HandOver(6);
        int lowest = 5;
        // Tracks the lowest goblin_health seen, starting from 5; it must reach 0 and be back at 5
        // after the hand-back.
        Assert.True(Game.PlayUntil(() => { lowest = System.Math.Min(lowest, forAxe.ins.goblin_health); return forAxe.ins.mode1; }, 200f));
        Assert.Equal(0, lowest);
        Assert.Equal(5, forAxe.ins.goblin_health);
    }

    [Fact]
    public void ToadTongueHurtsAPlayerWhoStaysAndScoresWhenHeRuns()
    {
        HandOver(4);
        Assert.True(Game.PlayUntil(() => toad_mode4_script.ins.toad_ins != null, 60f));
        Transform toad = toad_mode4_script.ins.toad_ins.transform, tongue = toad_mode4_script.ins.tongue.transform;
        System.Func<bool> striking = () => (tongue.position - toad.position).magnitude > 0.1f;
        int score = guiScript.ins.score;
        // A player standing still loses a life to the tongue and scores nothing.
        Assert.True(Game.WaitFor(() => guiScript.ins.health_value == 2, 5f));
        Assert.True(Game.WaitFor(() => !striking(), 3f));
        Assert.Equal(score, guiScript.ins.score);

        // With the life restored, running during the next strike scores and keeps all three lives.
        guiScript.ins.getBackOneLife();
        Assert.True(Game.WaitFor(striking, 3f));
        Game.Tap("run");
        Assert.True(Game.WaitFor(() => guiScript.ins.score > score, 5f));
        Assert.Equal(3, guiScript.ins.health_value);
        Assert.True(Game.PlayUntil(() => forAxe.ins.mode1, 30f));
        Assert.True(toad_mode4_script.ins.toad_ins == null);
    }

    [Fact]
    public void ShadowKhanWavesEndWhenTheArmedFigureIsHit()
    {
        HandOver(5);
        System.Func<int> waves = () =>
        {
            int ended = 0;
            bool armed = false;
            Assert.True(Game.PlayUntil(() =>
            {
                // A wave ends each time the saved shadow_ther flag goes from true to false.
                if (armed && !PlayerPrefsX.GetBool("shadow_ther")) ended++;
                armed = PlayerPrefsX.GetBool("shadow_ther");
                return forAxe.ins.mode1;
            }, 200f));
            return ended;
        };
        Assert.Equal(5, waves());

        // The next time the mode comes round it plays five waves again.
        Reach(5, guiScript.ins.score / 10 * 10 + 9);
        // Reach set the score to its tens rounded down plus 9, so 57 became 59, and set current to
        // 4, so the kill reached 60 and mode 5 again.
        Assert.Equal(5, waves());
    }

    [Fact]
    public void EggWormFallsAfterTenHitsAndItsBabiesScore()
    {
        HandOver(7);
        Assert.True(Game.PlayUntil(() => mode_7_egg_worm_script.ins.start_egg_worm_bool, 60f));
        int score = guiScript.ins.score, lowest = 10;
        // The worm's health must fall from 10 to 0, and its babies must add at least 2 points.
        Assert.True(Game.PlayUntil(() => { lowest = System.Math.Min(lowest, forAxe.ins.egg_worm_health); return forAxe.ins.mode1; }, 300f));
        Assert.Equal(0, lowest);
        Assert.True(guiScript.ins.score >= score + 2);
    }

    [Fact]
    public void FliesLeaveAndHandBack()
    {
        HandOver(8);
        Assert.True(Game.PlayUntil(() => mode_8_fly_script.ins.round_fly_ins != null, 60f));
        Assert.True(Game.PlayUntil(() => forAxe.ins.mode1, 30f));
    }

    [Fact]
    public void LavaRingEmptiesAndHandsBack()
    {
        HandOver(9);
        Assert.True(Game.PlayUntil(() => mode_9_lava_script.ins.lava_ring_ins != null, 60f));
        int score = guiScript.ins.score;
        Assert.True(Game.PlayUntil(() => forAxe.ins.mode1, 300f));
        Assert.True(guiScript.ins.score >= score + 8);
        Assert.True(mode_9_lava_script.ins.lava_ring_ins == null);
    }

    [Fact]
    public void SnakeBitesRunAndHandBack()
    {
        HandOver(10);
        bool bit = false;
        Assert.True(Game.PlayUntil(() =>
        {
            GameObject snake = mode_10_snake_script.ins.s_1_ins;
            // Set if any sampled frame finds the snake with its collider enabled.
            bit |= snake != null && snake.GetComponent<BoxCollider2D>().enabled;
            return forAxe.ins.mode1;
        }, 120f));
        Assert.True(bit);
        Assert.True(mode_10_snake_script.ins.mainSnake_ins == null);
    }

}
