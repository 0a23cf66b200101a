/*
 * Forwards to mode_8_fly_script.ins.stopFly, with one entry point limited to a dead player.
 */
using UnityEngine;

public class stopFly : MonoBehaviour
{

    public void callStopFly()
    {
        if (guiScript.ins.player_died)
        {
            mode_8_fly_script.ins.stopFly();
        }
    }

    public void callStopFlyLast()
    {
        mode_8_fly_script.ins.stopFly();
    }
}
