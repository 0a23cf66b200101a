/*
 * Runs the player's death steps: starting the camera fade, replacing this object with the
 * end-screen panel that shows the score and an ad, and capturing a screenshot to share.
 */
using UnityEngine;
using UnityEngine.UI;

public class player_death_events_script : MonoBehaviour
{
    public void start_fade_out_buttons()
    {
        camera_events_script.ins.fade_out_startFunc();
    }

    public void endScreenTrueFunc()
    {
        gameObject.SetActive(false);
        guiScript.ins.es_PANEL.gameObject.SetActive(true);
        guiScript.ins.es_score_TEXT.text = "Score : " + guiScript.ins.score;
        guiScript.ins.ShowAds();
    }

    public void grab()
    {
        guiScript.ins.player_death[0].GetComponentInParent<AudioSource>().enabled = true;
        // The handler is attached before the capture so it is in place when the event fires; test
        // detaches itself, so each grab handles one screenshot.
        AppAdvisory.SharingSystem.VSSHARE.OnScreenshotTaken += test;
		AppAdvisory.SharingSystem.VSSHARE.DOTakeScreenShot();
    }

    public void test(Texture2D tex)
    {
        AppAdvisory.SharingSystem.VSSHARE.OnScreenshotTaken -= test;
		AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();
        Debug.Log("taken");
    }
}
