/*
 * Handles a spawned bat's 2D trigger contacts. Reaching the well trigger hides the bat and lights
 * the ghost smoke slot that matches its clone name. One second later it may award a point,
 * destroys the bat and switches all smoke off. Touching the player sends an analytics event,
 * flashes the player red with a blood image and a hurt sound, and calls the death routine, with
 * delayed calls that restore the colour and remove the image and the bat. The persisted "touched"
 * flag is shared by both paths and decides whether a well entry scores.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class bat_mode2_script : MonoBehaviour {
   //---bat

    private GameObject player_gm;

	/// <summary>
	/// Both checks run on every contact, and a collider with any other name is ignored.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D coll) {
			
        if (coll.name == "forGoingIntoWell") {

            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().enabled = false;

            // Clone names map to smoke slots by their digit, e.g. bat_3(Clone) lights
            // ghost_smoke_ar[3]; any other name lights nothing but is still hidden and timed out.
            if(gameObject.name== "bat_0(Clone)") {
                spawner_script.ins.ghost_smoke_ar[0].SetActive(true);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (gameObject.name == "bat_1(Clone)") {
                spawner_script.ins.ghost_smoke_ar[1].SetActive(true);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (gameObject.name == "bat_2(Clone)") {
                spawner_script.ins.ghost_smoke_ar[2].SetActive(true);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (gameObject.name == "bat_3(Clone)") {
                spawner_script.ins.ghost_smoke_ar[3].SetActive(true);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (gameObject.name == "bat_4(Clone)") {
                spawner_script.ins.ghost_smoke_ar[4].SetActive(true);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (gameObject.name == "bat_5(Clone)") {
                spawner_script.ins.ghost_smoke_ar[5].SetActive(true);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (gameObject.name == "bat_6(Clone)") {
                spawner_script.ins.ghost_smoke_ar[6].SetActive(true);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            if (gameObject.name == "bat_7(Clone)") {
                spawner_script.ins.ghost_smoke_ar[7].SetActive(true);
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }

            // Invoke finds the method by its string name, so renaming stopGhostSmokeFunc silently
            // stops the scoring and cleanup.
            Invoke("stopGhostSmokeFunc", 1.0f);


        }

        if (coll.name == "player") {

            string eventName = "sns_bats_killed_player";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("bats_killed_player", 0);
            Analytics.CustomEvent(eventName, parameters);

            // Setting the flag here stops any bat still on its well timer from scoring after the
            // player is hit.
            PlayerPrefsX.SetBool("touched", true);

            player_gm = coll.gameObject;

            player_gm.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
            guiScript.ins.blood_IMG.gameObject.SetActive(true);

            spl.ins.player_source.PlayOneShot(spl.ins.player_hurt_sound);


            // Both delayed calls need the bat alive, so its sprite is hidden below instead of the
            // bat being destroyed now.
            Invoke("normalColorPlayer", 0.1f);
            Invoke("bloodImgFalse", 0.5f);

            GetComponent<SpriteRenderer>().enabled = false;

            guiScript.ins.playerDieFunction();

        }

    }

    void normalColorPlayer() {
        player_gm.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    }

    void bloodImgFalse() {
        guiScript.ins.blood_IMG.gameObject.SetActive(false);
        Destroy(gameObject);
    }


	void stopGhostSmokeFunc() {

        // A point is added only while the persisted flag is false, and the first scorer sets it,
        // so a second bat finishing its timer gets nothing while the flag stays set.
        if (!PlayerPrefsX.GetBool("touched"))

        {
            PlayerPrefsX.SetBool("touched", true);

            string eventName = "sns_plus1_from_bats";
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("plus1_from_bats", 0);
            Analytics.CustomEvent(eventName, parameters);

            guiScript.ins.scoreIncrementFunc();
        }

        

        // Destroy takes effect at the end of the frame, so the lines below still run.
        Destroy(gameObject);
        

        // All eight slots are cleared, not only this bat's, so one bat's timer also ends smoke
        // that another bat lit less than a second earlier.
        if (spawner_script.ins.ghost_smoke_ar[0].activeSelf == true) {
            spawner_script.ins.ghost_smoke_ar[0].SetActive(false);
        }
        if (spawner_script.ins.ghost_smoke_ar[1].activeSelf == true) {
            spawner_script.ins.ghost_smoke_ar[1].SetActive(false);
        }
        if (spawner_script.ins.ghost_smoke_ar[2].activeSelf == true) {
            spawner_script.ins.ghost_smoke_ar[2].SetActive(false);
        }
        if (spawner_script.ins.ghost_smoke_ar[3].activeSelf == true) {
            spawner_script.ins.ghost_smoke_ar[3].SetActive(false);
        }
        if (spawner_script.ins.ghost_smoke_ar[4].activeSelf == true) {
            spawner_script.ins.ghost_smoke_ar[4].SetActive(false);
        }
        if (spawner_script.ins.ghost_smoke_ar[5].activeSelf == true) {
            spawner_script.ins.ghost_smoke_ar[5].SetActive(false);
        }
        if (spawner_script.ins.ghost_smoke_ar[6].activeSelf == true) {
            spawner_script.ins.ghost_smoke_ar[6].SetActive(false);
        }
        if (spawner_script.ins.ghost_smoke_ar[7].activeSelf == true) {
            spawner_script.ins.ghost_smoke_ar[7].SetActive(false);
        }
    }
	
}
