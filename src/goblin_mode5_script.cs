/*
 * Drives the goblin enemy through one run and back to its start. moveStart begins a looping
 * movement clip and an SWS spline path, once per run. The an_ methods set the Animator's moving
 * state and the sprite's sorting order. destroyGoblin stops the goblin, and two chained Invokes
 * restore its position, health, sound and animation so moveStart can run it again.
 */
using UnityEngine;

public class goblin_mode5_script : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the instance that last woke; guiScript reaches the goblin through it to call
	/// destroyGoblin on the player's death.
	/// </summary>
	public static goblin_mode5_script ins;
	/// <summary>
	/// Guards moveStart so a run starts only once; changePositionForSecondTime clears it after a
	/// death.
	/// </summary>
	bool goblin_start;
	public AudioClip g_moving,g_hit,g_die;


	void Awake(){
		ins = this;
		goblin_start = false;
	}

	public void moveStart(){
		if (goblin_start == false) {
			gameObject.GetComponent<AudioSource> ().clip = g_moving;
			gameObject.GetComponent<AudioSource> ().loop = true;
			gameObject.GetComponent<AudioSource> ().Play ();
			goblin_start = true;
			// While mode_is_on is true, guiScript.scoreIncrementFunc does not advance
			// forAxe.ins.current.
			forAxe.ins.mode_is_on = true;
			gameObject.GetComponent<SWS.splineMove> ().StartMove ();		
		}
	}


	/// <summary>
	/// Each an_N sets the Animator integer moving to N. an_0, an_4 and an_7 also set sortingOrder
	/// to 4, 6 and 7, which decides which sprites draw over the goblin.
	/// </summary>
	public void an_0(){
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 4;
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 0);
	}
	public void an_1(){
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 1);
	}
	public void an_2(){
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 2);
	}
	public void an_3(){
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 3);
	}
	public void an_4(){
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 4);
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 6;
	}
	public void an_5(){
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 5);
	}
	public void an_6(){
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 6);
	}
	public void an_7(){
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 7;
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 7);
	}

	public void destroyGoblin(){
		gameObject.GetComponent<AudioSource> ().PlayOneShot (ins.g_die);
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 7;
		gameObject.GetComponent<SWS.splineMove> ().Stop ();
		gameObject.GetComponent<Animator> ().SetTrigger ("end");
		// The first child stays hidden until changePositionForSecondTime re-enables it.
		gameObject.transform.GetChild (0).gameObject.SetActive (false);
		// Invoke runs on scaled time, so with Time.timeScale at 0 the reset waits too.
		Invoke ("changePositionForSecondTime", 2.0f);
	}

	/// <summary>
	/// Puts the goblin back in its start state. It goes to the fixed position (-14, 3), its
	/// collider and child are enabled, forAxe's goblin bar scale returns to 1 and goblin_health to
	/// 5, and control passes to mode 1.
	/// </summary>
	void changePositionForSecondTime(){
		gameObject.GetComponent<AudioSource> ().clip = null;
		gameObject.GetComponent<AudioSource> ().loop = false;
		gameObject.transform.position = new Vector2(-14 , 3 );
		gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		gameObject.transform.GetChild (0).gameObject.SetActive (true);
		forAxe.ins.goblin_inner_bar.transform.localScale = new Vector2 (1.0f, 1.0f);
		forAxe.ins.goblin_health = 5;
		// resetGoblin runs a second later; it stops audio and returns the Animator to state 0
		// through the reset trigger.
		Invoke ("resetGoblin", 1f);		
		goblin_start = false;
		forAxe.ins.mode1True ();
	}

	public void resetGoblin(){
		gameObject.GetComponent<AudioSource> ().Stop ();
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 4;
		gameObject.GetComponent<SpriteRenderer>().color = Color.white;
		gameObject.GetComponent<Animator> ().SetTrigger ("reset");
		gameObject.GetComponent<Animator> ().SetInteger ("moving", 0);
	}

	public void whiteColor(){
		gameObject.GetComponent<SpriteRenderer> ().color = Color.white;
	}

}
