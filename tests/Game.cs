using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Drives the scenes that the start builds, as a user would: loads, taps and waiting.
static class Game
{
    public static void Load(string scene)
    {
        PlayerPrefs.DeleteAll();
        SceneBuilder.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // Loads gamePlay as the twelfth game, after a high score over 10.
    public static void LoadTwelfthGame()
    {
        Load("gamePlay");
        PlayerPrefs.SetInt("numberOfTimes", 11);
        PlayerPrefs.SetInt("highscore", 11);
        SceneManager.LoadScene("gamePlay");
        Engine.Frame();
    }

    public static void Tap(string command)
    {
        Assert(Program.Command(command), "no button for " + command);
        Engine.Frame();
    }

    public static void Wait(float seconds) { Engine.Advance(seconds); }

    // Runs frames until the condition holds; false if it did not within the given seconds.
    public static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 30 && !condition(); i++) Engine.Frame();
        return condition();
    }

    public static void RunTo(int stop)
    {
        for (int i = 0; i < 8 && spl.ins.posIndex != stop; i++) Tap("run");
        Assert(WaitFor(() => spl.ins.stay && spl.ins.curr == stop, 10f), "player did not reach stop " + stop);
    }

    public static int Ghosts { get { return spawner_script.ins.ghost_parent.transform.childCount; } }

    // Plays until a ghost is killed and scores.
    public static void KillAGhost()
    {
        int score = guiScript.ins.score;
        Assert(PlayUntil(() => guiScript.ins.score > score, 30f), "no ghost was hit");
    }

    // Kills a ghost, waits for the axes in flight to land, then loses all three lives the way
    // ghosts reaching the well do.
    public static void ScoreThenLoseAllLives()
    {
        KillAGhost();
        Wait(1.5f);
        for (int i = 0; i < 3; i++) guiScript.ins.playerDieFunction();
    }

    // Plays until the condition holds: runs to the stop whose throwing line holds the enemy
    // nearest the well and throws at it, and takes a life back, as after a watched ad, whenever
    // one is lost.
    public static bool PlayUntil(Func<bool> condition, float seconds)
    {
        return WaitFor(() =>
        {
            if (!guiScript.ins.player_died && guiScript.ins.health_value < 3) guiScript.ins.getBackOneLife();
            var aims = Targets().Select(t => (t, stop: Aim(t.transform.position))).Where(a => a.stop >= 0)
                .OrderBy(a => ((Vector3)a.t.transform.position - new Vector3(0f, 0.46f)).magnitude).ToList();
            if (aims.Count == 0) return condition();
            int stop = aims[0].stop;
            if (spl.ins.posIndex != stop) { Tap("run"); return condition(); }
            if (spl.ins.stay && !AxeOut && forAxe.ins.current_axe > 0) Tap("shoot");
            return condition();
        }, seconds);
    }

    static IEnumerable<GameObject> Targets()
    {
        List<GameObject> all = Children(spawner_script.ins.ghost_parent).ToList();
        all.Add(forAxe.ins.small_ghost);
        all.Add(forAxe.ins.small_ghost_2);
        all.Add(goblin_mode5_script.ins.gameObject);
        all.Add(mode_7_egg_worm_script.ins.gameObject);
        all.AddRange(Children(mode_7_egg_worm_script.ins.egg_parent).SelectMany(Children));
        mode_5_shadowKhan_script sk = mode_5_shadowKhan_script.ins;
        all.AddRange(new[] { sk.sk_1_ins, sk.sk_2_ins, sk.sk_3_ins, sk.sk_4_ins, sk.sk_5_ins, sk.sk_6_ins, sk.sk_7_ins, sk.sk_8_ins });
        if (mode_9_lava_script.ins.lava_ring_ins != null) all.AddRange(Children(mode_9_lava_script.ins.lava_ring_ins));
        return all.Where(t => t != null && t.activeInHierarchy && t.GetComponent<BoxCollider2D>() != null && t.GetComponent<BoxCollider2D>().enabled);
    }

    public static GameObject[] Children(GameObject parent)
    {
        return parent == null ? new GameObject[0] : Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject).ToArray();
    }

    // The axes in flight: forAxe's children tagged "a".
    public static GameObject[] Axes { get { return Children(forAxe.ins.gameObject).Where(g => g.tag == "a").ToArray(); } }

    public static bool AxeOut { get { return Axes.Length > 0; } }

    // The stop whose throwing line passes within reach of the point, or -1.
    public static int Aim(Vector3 p)
    {
        for (int i = 0; i < 8; i++)
        {
            Vector3 a = GamePlayScene.stops[i], d = (Vector3)GamePlayScene.axeEnds[i] - a;
            float k = Math.Clamp(((p.x - a.x) * d.x + (p.y - a.y) * d.y) / (d.x * d.x + d.y * d.y), 0f, 1f);
            if ((p - (a + d * k)).magnitude < 1f && k > 0.05f) return i;
        }
        return -1;
    }

    static void Assert(bool condition, string message) { if (!condition) throw new Exception(message); }
}
