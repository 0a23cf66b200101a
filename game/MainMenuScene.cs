/*
 * Builds the main menu's objects and wires its play and leaderboard buttons. The mainmenu_script
 * is kept in Menu, which is how Program's sound command and Status reach it after the build.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

// The mainMenu scene: the TV intro, the loading screen, sound, play and the leaderboard.
public static class MainMenuScene
{
    /// <summary>
    /// Every Build replaces this.
    /// </summary>
    public static mainmenu_script Menu;

    public static void Build()
    {
        Commands.Clear();
        AdManager();

        GPGDemo gpg = Add<GPGDemo>(Obj("GPGDemo"));
        gpg.leaderboard = "leaderboard_high_score";

        GameObject canvas = Obj("Canvas");
        Menu = Add<mainmenu_script>(Obj("mainmenu", canvas));
        Menu.tv_flicker = Sprite("tv_flicker", canvas);

        // The ghost in the TV: its clip ends by calling startTimerForTv, and its "true_3" clip
        // swaps in the zoomed ghost.
        GameObject ghost = Obj("ghost_1", canvas, false);
        Menu.ghost_1 = ghost;
        mm_ghost3_call_script call = Add<mm_ghost3_call_script>(ghost);
        // The fog is a child of the canvas, not of the ghost.
        call.fog = Image("fog", canvas).gameObject;
        mm_ghost2_zoom_script zoom = Add<mm_ghost2_zoom_script>(ghost);
        zoom.mm_ghost_1 = Image("mm_ghost_1", ghost);
        zoom.mm_ghost_2_zoom = Image("mm_ghost_2_zoom", ghost, false);
        Animator ghostAnimator = Animator(ghost);
        ghostAnimator.OnPlay(2f, "startTimerForTv");
        ghostAnimator.On("true_3", true, 0.5f, "mm_ghost2_zoomStartFunc");

        Menu.ghost_closeUp_body = Sprite("ghost_closeUp_body", canvas, false);
        Menu.ghost_closeUp_head = Sprite("ghost_closeUp_head", canvas, false);
        Menu.bat = Image("bat", canvas, false);
        Menu.b_patch1 = Image("b_patch1", canvas, false);
        Menu.b_patch2 = Image("b_patch2", canvas, false);
        Menu.b_patch3 = Image("b_patch3", canvas, false);

        Menu.loading_screen = Obj("loading_screen", canvas, false);
        // The slider sits under the loading screen, which starts hidden.
        Menu.LoadingSlider = Add<Slider>(Obj("LoadingSlider", Menu.loading_screen));
        Menu.soundToggle = Add<Toggle>(Obj("sound", canvas));

        Button("play", canvas, "play", Menu.playFunc);
        Button("leaderboard", canvas, "leaderboard", gpg.OnAddScoreToLeaderBorad);
    }

    public static string Status()
    {
        string shown = "";
        foreach (GameObject go in new[] { Menu.tv_flicker, Menu.ghost_1, Menu.ghost_1.transform.GetChild(1).gameObject,
            Menu.ghost_closeUp_head, Menu.bat.gameObject, Menu.b_patch1.gameObject, Menu.b_patch2.gameObject,
            Menu.b_patch3.gameObject, Menu.loading_screen })
            if (go.activeInHierarchy) shown += " " + go.name;
        // A toggle that is on is reported as sound "off". The slider value prints with two
        // decimals, so 0.5 shows as "0.50".
        return "mainMenu | sound " + (Menu.soundToggle.isOn ? "off" : "on") + " | loading "
            + Menu.LoadingSlider.value.ToString("0.00") + " | shown:" + shown;
    }
}
