/*
 * Builds the gameplay scene's object tree from scratch. Build clears the command table and creates
 * an inactive "prefabs" root that every Prefab template is parented under. It then builds the
 * player, the HUD, the axe controls and each enemy mode in turn. The stops and axeEnds arrays are
 * the shared geometry: Out derives points along each throwing line, and those points feed the
 * indicator, the small-ghost paths and the goblin path. The builders store their objects in
 * guiScript and forAxe fields that later steps read, so the call order in Build matters. Status
 * reads the running objects through their static ins fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneBuilder;

// The gamePlay scene: the player's eight stops around the well, the TVs, every mode's objects and
// prefabs, and the HUD with its panels.
public static class GamePlayScene
{
    // The player's stops are where forAxe throws from, in waypoint order; each axe flies out along
    // the line to its end point.
    public static readonly Vector2[] stops = { new Vector2(0.476f, 2.915f), new Vector2(1.85f, 2.078f), new Vector2(1.92f, 1.03f),
        new Vector2(1.354f, -0.3f), new Vector2(-0.355f, -0.777f), new Vector2(-2f, -0.5f), new Vector2(-1.904f, 1.1f), new Vector2(-1.198f, 2.216f) };
    /// <summary>
    /// Entry i pairs with stops[i]. The vector from the stop to its end is the direction that Out
    /// measures along.
    /// </summary>
    public static readonly Vector2[] axeEnds = { new Vector2(-0.2f, 10f), new Vector2(13f, 9f), new Vector2(14f, 0.347f), new Vector2(13f, -10f),
        new Vector2(0f, -9f), new Vector2(-10.5f, -9.35f), new Vector2(-15f, -0.44f), new Vector2(-14.5f, 8.3f) };
    // Where a ghost leaves each TV, as spawner_script places them.
    static readonly Vector2[] tvs = { new Vector2(-0.078f, 5.62f), new Vector2(6.13f, 4.66f), new Vector2(8.45f, 0.5f), new Vector2(6.1f, -4.8f),
        new Vector2(0f, -4.91f), new Vector2(-5.72f, -5f), new Vector2(-8.34f, 0.46f), new Vector2(-6.16f, 4.68f) };
    /// <summary>
    /// Ghost prefabs are built in this order into spawner.ghost_list, so a list index matches the
    /// index here.
    /// </summary>
    static readonly string[] ghostNames = { "1_ghost_front", "2_ghost_iso_front", "3_ghost_side", "4_ghost_iso_back",
        "5_ghost_back", "6_L_ghost_iso_back", "7_L_ghost_side", "8_L_ghost_iso_front" };

    /// <summary>
    /// This root is created inactive and replaced on every Build. Templates parented under it are
    /// inactive in the hierarchy until something instantiates them.
    /// </summary>
    static GameObject prefabs;

    // A point d units out from stop i along its throwing line.
    static Vector2 Out(int i, float d)
    {
        // Subtracting converts both points to Vector3 with z at 0, so dir is flat.
        Vector3 dir = (Vector3)axeEnds[i] - stops[i];
        // Scaling by d / magnitude gives a point exactly d units from the stop. For stop 4, dir is
        // (0.355, -8.223) with magnitude about 8.231, so d = 0.6 gives about (-0.329, -1.376).
        return (Vector3)stops[i] + dir * (d / dir.magnitude);
    }

    /// <summary>
    /// Without a positive width no collider is added, and h is then ignored. Prefab("toad") and the
    /// other calls without sizes therefore get no box.
    /// </summary>
    static GameObject Prefab(string name, float w = 0f, float h = 0f, string tag = "Untagged")
    {
        GameObject go = Sprite(name, prefabs);
        go.tag = tag;
        if (w > 0f) Box(go, w, h);
        return go;
    }

    static GameObject[] Prefabs(string name, float w, float h)
    {
        // The names are suffixed 1 to 8, so index i holds name + (i + 1).
        return Enumerable.Range(1, 8).Select(i => Prefab(name + i, w, h)).ToArray();
    }

    // A looping waypoint path whose waypoint events call reached(i).
    static splineMove Path(GameObject go, IEnumerable<Vector2> points, float speed, Action<int> reached)
    {
        splineMove mover = Add<splineMove>(go);
        // Each Vector2 becomes a Vector3 with z at 0.
        mover.waypoints = points.Select(p => (Vector3)p).ToList();
        mover.speed = speed;
        mover.loop = true;
        // Events are added in waypoint order, so events[k] fires for waypoints[k].
        for (int i = 0; i < mover.waypoints.Count; i++)
        {
            // This copies the loop variable so that each listener keeps its own index; capturing i
            // directly would give every listener the value i has after the loop ends.
            int point = i;
            UnityEvent e = new UnityEvent();
            e.AddListener(() => reached(point));
            mover.events.Add(e);
        }
        return mover;
    }

    static AudioClip[] Clips(params string[] names) { return names.Select(Clip).ToArray(); }

    public static void Build()
    {
        // Clearing first drops the buttons of an earlier build, so a typed command only reaches
        // buttons in this scene.
        Commands.Clear();
        // This must come before any Prefab call, because Prefab parents under it.
        prefabs = Obj("prefabs", null, false);
        GameObject canvas = Obj("Canvas");

        AdManager();

        // The well: what reaches it costs a life.
        Box(Obj("forGoingIntoWell", null, true, 0f, 0.46f), 2.6f, 2.6f);

        // The player, on a looping path through the eight stops.
        GameObject player = Sprite("player");
        Box(player, 0.8f, 0.8f);
        spl s = Add<spl>(player);
        s.player = player.transform;
        // The callback receives the waypoint index 0 to 7, which is the same as the stop index.
        Path(player, stops, 3.5f, s.reachedPoint);
        Animator(player).On("shoot", null, 0.15f, "generateAxe");
        s.indicator_pt = Sprite("indicator", null, false);
        // Each indicator point sits 0.6 units out along its stop's throwing line. For stop 4 that
        // is about (-0.329, -1.376).
        s.indi_points = Enumerable.Range(0, 8).Select(i => Out(i, 0.6f)).ToArray();
        // This gives 0, -45, -90 and so on to -315 degrees, one eighth turn per stop. For example,
        // stop 3 gets -135.
        s.rotation_indi_pts = Enumerable.Range(0, 8).Select(i => -45f * i).ToArray();
        s.player_source = Add<AudioSource>(player);
        s.axe_throw_sound = Clip("axe_throw");
        s.player_hurt_sound = Clip("player_hurt");
        s.player_got_life_sound = Clip("player_got_life");
        s.baby_die_sound = Clip("baby_die");
        s.ghost_die_sound_ar = Clips("ghost_die_1", "ghost_die_2", "ghost_die_3");

        guiScript gui = Add<guiScript>(Obj("gui", canvas));
        // This starts at three, the same as the three cross images BuildHud makes; Status counts
        // the active crosses as lives.
        gui.health_value = 3;
        gui.player_gm = player;
        BuildHud(gui, canvas, s);

        forAxe axe = BuildForAxe(canvas, s);
        // This line needs BuildHud to have set gui.mainCamera and added camera_events_script, and
        // needs BuildForAxe to have made both buttons. Commands["run"][0] is the only button
        // registered under "run".
        gui.mainCamera.GetComponent<camera_events_script>().fade_out_gms = new[] { axe.shoot_button.gameObject, axe.power_button.gameObject,
            Commands["run"][0].gameObject };
        // The mode builders that take axe fill its bar and small-ghost fields, so BuildForAxe must
        // have run first.
        BuildSpawner();
        BuildSmallGhosts(axe);
        BuildToad();
        BuildShadowKhan();
        BuildGoblin(axe, canvas);
        BuildEggWorm(axe, canvas);
        BuildFlies();
        BuildLava();
        BuildSnakes();
    }

    static void BuildHud(guiScript gui, GameObject canvas, spl s)
    {
        gui.score_text = Text("score", canvas, "0");
        gui.bg_IMG = Image("bg", canvas);
        // The background animator starts disabled.
        Animator(gui.bg_IMG.gameObject, false);

        gui.pause_Panel = Obj("pause_panel", canvas, false);
        // "restart" and "menu" are each registered twice, once here and once on the end screen. A
        // typed command holds both buttons, pause panel first.
        Button("resume", gui.pause_Panel, "resume", gui.unPauseFunc);
        gui.restart_BUTTON = Button("restart", gui.pause_Panel, "restart", gui.restartFunc);
        Button("main_menu", gui.pause_Panel, "menu", gui.mainMenuFunc);
        Button("pause", canvas, "pause", gui.pauseFunc);

        gui.es_PANEL = Obj("end_screen", canvas, false);
        gui.es_score_TEXT = Text("es_score", gui.es_PANEL, "");
        gui.es_highScore_TEXT = Text("es_highScore", gui.es_PANEL, "");
        Animator(gui.es_highScore_TEXT.gameObject, false);
        gui.highscore_share_text = Text("highscore_share", gui.es_PANEL, "");
        gui.es_restart_BUTTON = Button("es_restart", gui.es_PANEL, "restart", gui.restartFunc);
        gui.es_mainMenu_BUTTON = Button("es_mainMenu", gui.es_PANEL, "menu", gui.mainMenuFunc);

        gui.bsod_IMG = Image("bsod", canvas, false);
        Animator(gui.bsod_IMG.gameObject);
        Add<AudioSource>(gui.bsod_IMG.gameObject).enabled = false;
        gui.blood_IMG = Image("blood", canvas, false);
        gui.blood_IMG_end = Image("blood_end", canvas, false);

        // The death animations, one a stop: each grabs a screenshot as it starts and ends by
        // opening the end screen.
        GameObject deaths = Obj("player_death", null);
        // The parent stays active while each death sprite starts hidden.
        Add<AudioSource>(deaths).enabled = false;
        gui.player_death = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Death i sits on stop i, so gui.player_death must be indexed by stop.
            GameObject death = Sprite("player_death_" + i, deaths, false, stops[i].x, stops[i].y);
            Add<player_death_events_script>(death);
            Animator animator = Animator(death);
            animator.OnPlay(0.2f, "grab");
            animator.OnPlay(1f, "start_fade_out_buttons");
            animator.OnPlay(2f, "endScreenTrueFunc");
            gui.player_death[i] = death;
        }

        // The camera's death clip: the player falls, then the buttons fade.
        GameObject cam = Obj("Main Camera");
        gui.mainCamera = Add<Camera>(cam);
        Add<camera_events_script>(cam);
        // The camera animator starts disabled.
        Animator camAnimator = Animator(cam, false);
        camAnimator.OnPlay(0.5f, "playerDiedFunc");
        camAnimator.OnPlay(1f, "fade_out_startFunc");

        gui.cross_parent = Obj("cross_parent", canvas);
        // Status counts the active crosses among these three as lives.
        gui.cross_ar = Enumerable.Range(0, 3).Select(i => Image("cross_" + i, gui.cross_parent).gameObject).ToArray();

        gui.rewarded_BUTTON = Button("rewarded", canvas, "life", gui.openRewardedAdPanel);
        // The button is hidden at start but stays registered under "life".
        gui.rewarded_BUTTON.gameObject.SetActive(false);
        Animator(gui.rewarded_BUTTON.gameObject);
        gui.rewarded_PANEL = Image("rewarded_panel", canvas, false);
        // The three ShowRewardedAd calls pass 2 here, 0 for double axe and 1 for start power.
        Button("watch", gui.rewarded_PANEL.gameObject, "watch", () => gui.ShowRewardedAd(2));
        Button("close", gui.rewarded_PANEL.gameObject, "close", gui.closeRewardedAdPanel);

        gui.running_source = Obj("running_source");
        // The running sound loops.
        Add<AudioSource>(gui.running_source).loop = true;
        gui.player_die_witch_source = Add<AudioSource>(Obj("player_die_witch", null, false));

        gui.boost_select_panel = Obj("boost_panel", canvas, false);
        gui.doubleAxe_button = Button("double_axe", gui.boost_select_panel, "double", () => gui.ShowRewardedAd(0));
        gui.startPower_button = Button("start_power", gui.boost_select_panel, "startpower", () => gui.ShowRewardedAd(1));
        Button("go", gui.boost_select_panel, "go", gui.boostSelectionFalse);

        gui.no_internet_panel = Obj("no_internet_panel", canvas, false);
        Button("ok", gui.no_internet_panel, "ok", gui.noInternetPanelFalse);

        Button("run", canvas, "run", s.run);
        // The run button's animator starts disabled. Build later reaches this button through
        // Commands rather than a field.
        Animator(Commands["run"][0].gameObject, false);
    }

    static forAxe BuildForAxe(GameObject canvas, spl s)
    {
        GameObject holder = Obj("forAxe");
        Add<Rigidbody2D>(holder);
        forAxe axe = Add<forAxe>(holder);
        // current_axe starts at 10, the same value as the "10" shown by axe_count below.
        axe.mode1 = true;
        axe.current = 1;
        axe.slot_1 = 5;
        axe.slot_2 = 8;
        axe.slot_3 = 12;
        axe.current_axe = 10;
        // These are named axe_0 to axe_7, counting from 0, unlike Prefabs, which counts from 1.
        // Each gets a 0.8 box and the tag "a".
        axe.axe_prefab_ar = Enumerable.Range(0, 8).Select(i => Prefab("axe_" + i, 0.8f, 0.8f, "a")).ToArray();

        // In its second of use the power's collider covers the screen.
        axe.power_gm = Obj("power", holder, false, 0f, 0.5f);
        Box(axe.power_gm, 20f, 12f);

        axe.shoot_button = Button("shoot", canvas, "shoot", s.shoot);
        axe.power_button = Button("power", canvas, "power", axe.powerFunc);
        // The power button starts non-interactable.
        axe.power_button.interactable = false;
        Add<AudioSource>(axe.power_button.gameObject).enabled = false;
        Animator(axe.shoot_button.gameObject, false);
        Animator(axe.power_button.gameObject, false);
        axe.power_fill_img = Image("power_fill", canvas);
        // Both fill images start empty.
        axe.power_fill_img.fillAmount = 0f;
        axe.power_glow = Image("power_glow", canvas, false);
        axe.current_axe_text = Text("axe_count", canvas, "10");
        axe.axe_counter_fill_IMG = Image("axe_counter_fill", canvas);
        axe.axe_counter_fill_IMG.fillAmount = 0f;

        // Each bar gets a child named "inner", but the lm_N_inner_bar fields below hold the bar
        // objects themselves, not those children.
        GameObject[] bars = Enumerable.Range(1, 8).Select(i => Obj("lm_" + i + "_bar", canvas, false)).ToArray();
        foreach (GameObject bar in bars) Obj("inner", bar);
        axe.lm_1_inner_bar = bars[0];
        axe.lm_2_inner_bar = bars[1];
        axe.lm_3_inner_bar = bars[2];
        axe.lm_4_inner_bar = bars[3];
        axe.lm_5_inner_bar = bars[4];
        axe.lm_6_inner_bar = bars[5];
        axe.lm_7_inner_bar = bars[6];
        axe.lm_8_inner_bar = bars[7];
        return axe;
    }

    static void BuildSpawner()
    {
        spawner_script spawner = Add<spawner_script>(Obj("spawner"));
        spawner.ghost_parent = Obj("ghost_parent");
        spawner.bats_parent = Obj("bats_parent");
        // TV i is placed at tvs[i], with its animator disabled.
        spawner.tv_with_glow_ar = tvs.Select((p, i) => Sprite("tv_" + i, null, true, p.x, p.y)).ToArray();
        foreach (GameObject tv in spawner.tv_with_glow_ar) Animator(tv, false);
        // These sprites carry only a name.
        spawner.tv_off_sprite = Enumerable.Range(0, 8).Select(i => new Sprite { name = "tv_off_" + i }).ToArray();
        // Smoke i starts hidden at TV i.
        spawner.ghost_smoke_ar = tvs.Select((p, i) => Sprite("ghost_smoke_" + i, null, false, p.x, p.y)).ToArray();
        spawner.bats_flap_sound = Obj("bats_flap_sound", null, false);
        Add<AudioSource>(spawner.bats_flap_sound);

        // A ghost starts moving in as it appears; "hit" and "well" end in destroyGhostFunc, the
        // player's death in destroyGhostmode2.
        spawner.ghost_list = new List<GameObject>();
        foreach (string name in ghostNames)
        {
            GameObject ghost = Prefab(name, 1.5f, 1.5f, "ghost");
            // The 1.5 box scales with the transform, so it covers 1.05 world units.
            ghost.transform.localScale = new Vector2(0.7f, 0.7f);
            Add<destroyGhost>(ghost);
            Animator animator = Animator(ghost);
            animator.OnPlay(0f, "onEnterFunc");
            animator.On("hit", true, 0.4f, "destroyGhostFunc");
            animator.On("well", true, 0.3f, "destroyGhostFunc");
            animator.On("end_die", true, 0.5f, "destroyGhostmode2");
            spawner.ghost_list.Add(ghost);
        }

        // A bat's box is sized so that it meets a player standing at its own stop and no other.
        float[][] batBoxes = { new[] { 0.5f, 0.5f }, new[] { 0.6f, 0.2f }, new[] { 0.5f, 0.5f }, new[] { 0.5f, 0.5f },
            new[] { 0.5f, 0.5f }, new[] { 0.5f, 0.5f }, new[] { 0.5f, 0.5f }, new[] { 0.6f, 0.2f } };
        spawner.bats_ar = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Bats 1 and 7 get a 0.6 by 0.2 box; every other bat gets a 0.5 square.
            GameObject bat = Prefab("bat_" + i, batBoxes[i][0], batBoxes[i][1]);
            Add<bat_mode2_script>(bat);
            Sprite("bat_shadow", bat);
            spawner.bats_ar[i] = bat;
        }
    }

    static void BuildSmallGhosts(forAxe axe)
    {
        axe.small_ghost = SmallGhost("small_ghost");
        small_ghost_script first = Add<small_ghost_script>(axe.small_ghost);
        first.smoke_1 = Sprite("small_ghost_smoke", null, false);
        // The waypoints lie 2.2 units out on each throwing line. For stop 0, dir is (-0.676,
        // 7.085) with magnitude about 7.117, giving about (0.267, 5.105).
        Path(axe.small_ghost, Enumerable.Range(0, 8).Select(i => Out(i, 2.2f)), 2.5f, first.reachedPoint);
        // This inner bar is a top-level object, not a child of the canvas.
        axe.smal_ghost_inner_bar = Obj("small_ghost_inner_bar");

        axe.small_ghost_2 = SmallGhost("small_ghost_2");
        small_ghost_script_2 second = Add<small_ghost_script_2>(axe.small_ghost_2);
        second.smoke_2 = Sprite("small_ghost_2_smoke", null, false);
        // Both small ghosts share the same eight waypoints and speed.
        Path(axe.small_ghost_2, Enumerable.Range(0, 8).Select(i => Out(i, 2.2f)), 2.5f, second.reachedPoint);
        axe.smal_ghost_2_inner_bar = Obj("small_ghost_2_inner_bar");
    }

    static GameObject SmallGhost(string name)
    {
        // Both small ghosts start hidden at (4.1, 10).
        GameObject ghost = Sprite(name, null, false, 4.1f, 10f);
        Box(ghost, 1f, 1f);
        Animator(ghost).On("hit", true, 0.5f, "StartAgain");
        return ghost;
    }

    static void BuildToad()
    {
        toad_mode4_script toad = Add<toad_mode4_script>(Obj("toad_mode"));
        toad.toad_prefab = Prefab("toad");
        Animator(toad.toad_prefab);
        // The tongue must stay the toad's first child, because toad_mode4_script finds it with
        // GetChild(0).
        GameObject tongue = Sprite("tongue_c", toad.toad_prefab);
        // The renderer is hidden until a strike turns it on.
        tongue.GetComponent<SpriteRenderer>().enabled = false;
        Box(tongue, 0.4f, 0.4f);
        Animator(tongue);
    }

    static void BuildShadowKhan()
    {
        mode_5_shadowKhan_script sk = Add<mode_5_shadowKhan_script>(Obj("shadowKhan_mode"));
        GameObject[] figures = Prefabs("shadowkhan_", 1.5f, 1.5f);
        foreach (GameObject figure in figures)
        {
            // The figure colliders start disabled.
            figure.GetComponent<BoxCollider2D>().enabled = false;
            Add<AudioSource>(figure);
            Add<destroyShadowKhan>(figure);
            Animator(figure).On("exit", null, 0.5f, "destroySelf");
            Sprite("weapon", figure, false);
        }
        // sk_prefab_N holds shadowkhan_N.
        sk.sk_prefab_1 = figures[0];
        sk.sk_prefab_2 = figures[1];
        sk.sk_prefab_3 = figures[2];
        sk.sk_prefab_4 = figures[3];
        sk.sk_prefab_5 = figures[4];
        sk.sk_prefab_6 = figures[5];
        sk.sk_prefab_7 = figures[6];
        sk.sk_prefab_8 = figures[7];
        sk.attack_prefab = Prefabs("sk_attack_", 0.6f, 0.6f);
        foreach (GameObject attack in sk.attack_prefab) Add<sk_attack_script>(attack);
        sk.sk_entry = Clip("sk_entry");
        sk.sk_hit = Clip("sk_hit");
        sk.sk_exit = Clip("sk_exit");
    }

    static void BuildGoblin(forAxe axe, GameObject canvas)
    {
        GameObject goblin = Sprite("goblin_mode6", null, true, -14f, 3f);
        Box(goblin, 1.2f, 1.2f);
        Add<AudioSource>(goblin);
        Animator(goblin);
        goblin_mode5_script g = Add<goblin_mode5_script>(goblin);
        g.g_moving = Clip("g_moving");
        g.g_hit = Clip("g_hit");
        g.g_die = Clip("g_die");
        UnityAction[] turns = { g.an_0, g.an_1, g.an_2, g.an_3, g.an_4, g.an_5, g.an_6, g.an_7 };
        // Waypoints lie 1.6 units out; reaching waypoint i runs turns[i], so waypoint 3 calls
        // an_3.
        Path(goblin, Enumerable.Range(0, 8).Select(i => Out(i, 1.6f)), 2f, i => turns[i]());
        // goblin_inner_bar is the child of a goblin_bar that hangs under the goblin itself.
        axe.goblin_inner_bar = Obj("goblin_inner_bar", Obj("goblin_bar", goblin));
    }

    static void BuildEggWorm(forAxe axe, GameObject canvas)
    {
        GameObject worm = Sprite("egg_worm_mode7", null, true, -4f, 15f);
        Box(worm, 1.5f, 1.5f);
        Add<AudioSource>(worm);
        mode_7_egg_worm_script w = Add<mode_7_egg_worm_script>(worm);
        // These are the odd waypoint indices of the 16-point path built below.
        w.startPoint = new[] { 1, 3, 5, 7, 9, 11, 13, 15 };
        // Egg spots are the TV positions scaled by 0.75. For example, TV 2 at (8.45, 0.5) becomes
        // (6.3375, 0.375).
        w.egg_ins_position = tvs.Select(p => new Vector2(p.x * 0.75f, p.y * 0.75f)).ToArray();
        w.eggWorm_spawn_effect = Sprite("egg_worm_spawn_effect", null, false);
        w.egg_parent = Obj("egg_parent");
        w.ew_entry = Clip("ew_entry");
        w.ew_giv_egg = Clip("ew_giv_egg");
        w.ew_die = Clip("ew_die");
        w.ew_b_die = Clip("ew_b_die");
        Animator(worm).On("egg", true, 0.2f, "spawnEgg");

        // Odd waypoints are the TVs, where the worm lays an egg; even ones lie between them.
        Vector2[] odd = { new Vector2(0f, 5f), new Vector2(6f, 4.5f), new Vector2(8.5f, 0f), new Vector2(6f, -4.5f),
            new Vector2(0f, -5f), new Vector2(-6f, -4.3f), new Vector2(-8.5f, 0f), new Vector2(-6.5f, 4.5f) };
        Vector2[] points = new Vector2[16];
        for (int i = 0; i < 8; i++)
        {
            // Index (i + 7) % 8 wraps, so point 0 is the midpoint of odd[7] and odd[0], which is
            // (-3.25, 4.75).
            Vector2 before = odd[(i + 7) % 8];
            points[2 * i] = new Vector2((before.x + odd[i].x) / 2f, (before.y + odd[i].y) / 2f);
            points[2 * i + 1] = odd[i];
        }
        // For odd p, integer division gives p / 2 + 1 from 1 to 8. For example, p = 1 gives
        // change(1) and p = 15 gives change(8).
        Path(worm, points, 2.5f, p => { if (p % 2 == 1) { w.change(p / 2 + 1); w.givEgg(); } });

        // An egg hatches its baby ghost as it appears; the baby, killed or in the well, takes the
        // egg with it.
        w.egg_prefab = Prefab("egg");
        Add<spawn_egg_ghost>(w.egg_prefab).egg_ghost_prefab = Prefab("egg_baby", 1.5f, 1.5f);
        Animator(w.egg_prefab).OnPlay(0.5f, "spawnEggGhostFunc");
        GameObject baby = w.egg_prefab.GetComponent<spawn_egg_ghost>().egg_ghost_prefab;
        Add<egg_ghost_move_ahead>(baby);
        Add<AudioSource>(baby).loop = true;
        Animator babyAnimator = Animator(baby);
        babyAnimator.On("w_die", true, 0.5f, "die");
        babyAnimator.On("die", true, 0.5f, "die");
        axe.egg_worm_inner_bar = Obj("egg_worm_inner_bar", canvas);
    }

    static void BuildFlies()
    {
        mode_8_fly_script fly = Add<mode_8_fly_script>(Obj("fly_mode"));
        fly.up_fly_prefab = Prefab("Demon_fly_up", 1f, 1f);
        fly.down_fly_prefab = Prefab("Demon_fly_down", 1f, 1f);
        // The round fly gets no collider, unlike the up and down flies.
        fly.round_fly_prefab = Prefab("Demon_fly_round");
        Add<stopFly>(fly.round_fly_prefab);
        Animator round = Animator(fly.round_fly_prefab);
        round.OnPlay(5f, "callStopFly");
        round.OnPlay(10f, "callStopFly");
        round.OnPlay(15f, "callStopFlyLast");
    }

    static void BuildLava()
    {
        mode_9_lava_script lava = Add<mode_9_lava_script>(Obj("lava_mode"));
        lava.lava_ring_prefab = Prefab("lava_ring");
        Add<AudioSource>(lava.lava_ring_prefab);
        Animator(lava.lava_ring_prefab);
        GameObject[] men = Prefabs("lava_man_", 1.2f, 1.2f);
        foreach (GameObject man in men)
        {
            Add<lavaMan_script>(man);
            Animator animator = Animator(man);
            animator.On("shoot", null, 0.3f, "callThrowLavaBomb");
            animator.On("die", true, 0.5f, "DestroyLavaMan");
        }
        // man_N_prefab holds lava_man_N.
        lava.man_1_prefab = men[0];
        lava.man_2_prefab = men[1];
        lava.man_3_prefab = men[2];
        lava.man_4_prefab = men[3];
        lava.man_5_prefab = men[4];
        lava.man_6_prefab = men[5];
        lava.man_7_prefab = men[6];
        lava.man_8_prefab = men[7];
        lava.lavaBomb_prefab = Prefabs("lavaBomb_", 0.5f, 0.5f);
        // This is an empty eight-slot array.
        lava.lavaBomb_ins = new GameObject[8];
        lava.lr_entry = Clip("lr_entry");
        lava.lr_flow = Clip("lr_flow");
        lava.lr_m_entry = Clip("lr_m_entry");
        lava.lr_m_shoot = Clip("lr_m_shoot");
        lava.lr_m_exit = Clip("lr_m_exit");
    }

    static void BuildSnakes()
    {
        mode_10_snake_script snakes = Add<mode_10_snake_script>(Obj("snake_mode"));
        snakes.mainSnake_prefab = Prefab("mainSnake");
        Animator(snakes.mainSnake_prefab);
        Vector2[] at = { new Vector2(0f, 2.05f), new Vector2(1.22f, 1.43f), new Vector2(1.25f, 0.7f), new Vector2(1.1f, 0f),
            new Vector2(0.1f, -0.68f), new Vector2(-1.08f, 0f), new Vector2(-1.23f, 0.7f), new Vector2(-1.2f, 1.45f) };
        GameObject[] s = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // A snake's bite reaches the stop in front of it, and only for the moment of the bite.
            s[i] = Prefab("snake_" + (i + 1));
            // The offset is stops[i] minus at[i], so the box sits on stop i when the snake stands
            // at at[i]. For i = 0 that gives (0.476, 0.865).
            Box(s[i], 0.4f, 0.4f, stops[i].x - at[i].x, stops[i].y - at[i].y).enabled = false;
            Animator animator = Animator(s[i]);
            // The collider is on from 0.1 to 0.35 of the start clip.
            animator.On("start", null, 0.1f, g => g.GetComponent<BoxCollider2D>().enabled = true);
            animator.On("start", null, 0.35f, g => g.GetComponent<BoxCollider2D>().enabled = false);
        }
        snakes.s_1_prefab = s[0];
        snakes.s_2_prefab = s[1];
        snakes.s_3_prefab = s[2];
        snakes.s_4_prefab = s[3];
        snakes.s_5_prefab = s[4];
        snakes.s_6_prefab = s[5];
        snakes.s_7_prefab = s[6];
        snakes.s_8_prefab = s[7];
    }

    public static string Status()
    {
        guiScript gui = guiScript.ins;
        string panels = "";
        // Open panels are listed by name in this order.
        foreach (GameObject panel in new[] { gui.pause_Panel, gui.es_PANEL, gui.rewarded_PANEL.gameObject, gui.boost_select_panel, gui.no_internet_panel })
            if (panel.activeInHierarchy) panels += " " + panel.name;
        // The end screen also shows its score and high-score texts.
        if (gui.es_PANEL.activeInHierarchy) panels += " (" + gui.es_score_TEXT.text + ", " + gui.es_highScore_TEXT.text + ")";
        // "ghosts" is the child count of ghost_parent, and "(running)" is added whenever
        // spl.ins.stay is false.
        return "gamePlay | score " + gui.score_text.text + " | lives " + gui.cross_ar.Count(c => c.activeInHierarchy)
            + " | axes " + forAxe.ins.current_axe_text.text + " | ghosts " + spawner_script.ins.ghost_parent.transform.childCount
            + " | mode " + forAxe.ins.current + " | stop " + spl.ins.curr + (spl.ins.stay ? "" : " (running)")
            + " | panels:" + (panels == "" ? " none" : panels);
    }
}
