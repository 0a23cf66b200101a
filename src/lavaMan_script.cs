/*
 * Fires the lava man on a loop. Start schedules Shoot after 3 s, and Shoot triggers the shoot
 * animation, then reschedules itself in 2 or 3 s (int Random.Range(2, 4)) while the player lives.
 * callThrowLavaBomb passes the throw to mode_9_lava_script.
 */
using UnityEngine;

public class lavaMan_script : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		Invoke ("Shoot", 3.0f);
	}
	public void DestroyLavaMan(){
		Destroy (gameObject);
	}
	public void Shoot(){
		if (gameObject != null) {
			gameObject.GetComponent<Animator> ().SetTrigger ("shoot");
		}
		if(guiScript.ins.player_died == false)
			Invoke("Shoot",Random.Range(2,4));
	}
	public void callThrowLavaBomb(){
		// The first digit found wins, checked in order 1 to 8; names without one throw nothing.
		if (gameObject.name.Contains ("1")) {
			mode_9_lava_script.ins.throwLavaBomb_1 ();
		} else if (gameObject.name.Contains ("2")) {
			mode_9_lava_script.ins.throwLavaBomb_2 ();
		} else if (gameObject.name.Contains ("3")) {
			mode_9_lava_script.ins.throwLavaBomb_3 ();
		} else if (gameObject.name.Contains ("4")) {
			mode_9_lava_script.ins.throwLavaBomb_4 ();
		} else if (gameObject.name.Contains ("5")) {
			mode_9_lava_script.ins.throwLavaBomb_5 ();
		} else if (gameObject.name.Contains ("6")) {
			mode_9_lava_script.ins.throwLavaBomb_6 ();
		} else if (gameObject.name.Contains ("7")) {
			mode_9_lava_script.ins.throwLavaBomb_7 ();
		} else if (gameObject.name.Contains ("8")) {
			mode_9_lava_script.ins.throwLavaBomb_8 ();
		}
	}
}
