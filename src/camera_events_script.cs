/*
 * A singleton reached through ins: on player death it hides the player, pauses its mover and shows
 * one player_death object, and on fade-out it enables each animator in fade_out_gms and hides
 * cross_parent.
 */
using UnityEngine;

public class camera_events_script : MonoBehaviour {

    public static camera_events_script ins;    

    public GameObject[] fade_out_gms;

    private void Awake() {
        ins = this;
    }

    public void playerDiedFunc() {

        guiScript.ins.player_gm.SetActive(false);
        spl.ins.playerMover.Pause(0);

        if (spl.ins.stay) {
            guiScript.ins.player_death[spl.ins.curr].gameObject.SetActive(true);
        }
        else {

            // Without stay the next index is shown, capped at 7: curr 3 shows player_death[4],
            // curr 7 shows [7], and any curr above 7 shows none.
            if (spl.ins.curr <= 6) {
                guiScript.ins.player_death[spl.ins.curr + 1].gameObject.SetActive(true);
            }
            else if (spl.ins.curr == 7) {
                guiScript.ins.player_death[7].gameObject.SetActive(true);
            }
        }

    }

    public void fade_out_startFunc() {
        for (int a = 0;a <= fade_out_gms.Length - 1; a++) {
            fade_out_gms[a].GetComponent<Animator>().enabled = true;
        }
        guiScript.ins.cross_parent.SetActive(false);

    }

}
