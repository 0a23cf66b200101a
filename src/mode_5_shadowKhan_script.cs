/*
 * Runs a wave of eight figures placed around the screen edges, repeated in rounds. In each round
 * startShadowKhanFunc spawns all eight, and 0.4 seconds later setShadowPosition reveals the first
 * child and collider of one randomly chosen figure. sKshoot then fires four-projectile volleys
 * toward the centre every two seconds. startDestroyingSKClones stops the volleys and sends each
 * figure its exit trigger in 0.2-second steps. The last of those steps decides whether another
 * round starts or control returns through forAxe.ins.mode1True, using the shared start_now flag
 * and num_of_times counter.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class mode_5_shadowKhan_script : MonoBehaviour {

	public static mode_5_shadowKhan_script ins;

	public GameObject sk_prefab_1;
	public GameObject sk_prefab_2;
	public GameObject sk_prefab_3;
	public GameObject sk_prefab_4;
	public GameObject sk_prefab_5;
	public GameObject sk_prefab_6;
	public GameObject sk_prefab_7;
	public GameObject sk_prefab_8;

	public GameObject sk_1_ins;
	public GameObject sk_2_ins;
	public GameObject sk_3_ins;
	public GameObject sk_4_ins;
	public GameObject sk_5_ins;
	public GameObject sk_6_ins;
	public GameObject sk_7_ins;
	public GameObject sk_8_ins;

	public GameObject[] attack_prefab;

	GameObject attack_ins;

	public AudioClip sk_entry;
	public AudioClip sk_hit;
	public AudioClip sk_exit;

	/// <summary>
	/// Set while a round runs so that repeated startShadowKhanFunc calls are ignored; destroy_sk_8
	/// clears it.
	/// </summary>
	bool start_now;

	int ran;

	/// <summary>
	/// Counts rounds and is incremented at each start, so the first round runs with 2. destroy_sk_8
	/// repeats while the value is at most 5, which gives five rounds (values 2 to 6) before it is
	/// reset to 1.
	/// </summary>
	int num_of_times = 1;
	void Awake(){
		ins = this;
	}

	public void startShadowKhanFunc(){
		if (!start_now) {
			start_now = true;
			forAxe.ins.mode_is_on = true;

			// Gives 1 to 8, since the upper bound is excluded, and picks which figure
			// setShadowPosition reveals.
			ran = Random.Range(1,9);

			num_of_times++;

			// Only figures 1, 3, 5 and 7 play the entry sound. The spawn coordinates match the
			// projectile start points used in actualShooting.
			for(int i = 1; i<=8;i++){
				if (i == 1) {
					sk_1_ins = Instantiate (sk_prefab_1, new Vector2 (0f, 6f), Quaternion.identity) as GameObject;
					sk_1_ins.GetComponent<AudioSource> ().PlayOneShot (sk_entry);
				}else if (i == 2) {
					sk_2_ins = Instantiate (sk_prefab_2, new Vector2 (6f, 5f), Quaternion.identity) as GameObject;
				}else if (i == 3) {
					sk_3_ins = Instantiate (sk_prefab_3, new Vector2 (8.5f, 0.75f), Quaternion.identity) as GameObject;
					sk_3_ins.GetComponent<AudioSource> ().PlayOneShot (sk_entry);
				}else if (i == 4) {
					sk_4_ins = Instantiate (sk_prefab_4, new Vector2 (6f, -3.4f), Quaternion.identity) as GameObject;
				}else if (i == 5) {
					sk_5_ins = Instantiate (sk_prefab_5, new Vector2 (0f, -4.15f), Quaternion.identity) as GameObject;
					sk_5_ins.GetComponent<AudioSource> ().PlayOneShot (sk_entry);
				}else if (i == 6) {
					sk_6_ins = Instantiate (sk_prefab_6, new Vector2 (-6f, -3.4f), Quaternion.identity) as GameObject;
				}else if (i == 7) {
					sk_7_ins = Instantiate (sk_prefab_7, new Vector2 (-8.4f, 1f), Quaternion.identity) as GameObject;
					sk_7_ins.GetComponent<AudioSource> ().PlayOneShot (sk_entry);
				}else if (i == 8) {
					sk_8_ins = Instantiate (sk_prefab_8, new Vector2 (-6f, 5f), Quaternion.identity) as GameObject;
				}
			}

			Invoke("setShadowPosition",0.4f);
		}
	}

	void setShadowPosition(){
		switch (ran) {
			case 1:
				sk_1_ins.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				sk_1_ins.GetComponent<BoxCollider2D>().enabled = true;
				break;
			case 2:
				sk_2_ins.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				sk_2_ins.GetComponent<BoxCollider2D>().enabled = true;
				break;
			case 3:
				sk_3_ins.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				sk_3_ins.GetComponent<BoxCollider2D>().enabled = true;
				break;
			case 4:
				sk_4_ins.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				sk_4_ins.GetComponent<BoxCollider2D>().enabled = true;
				break;
			case 5:
				sk_5_ins.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				sk_5_ins.GetComponent<BoxCollider2D>().enabled = true;
				break;
			case 6:
				sk_6_ins.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				sk_6_ins.GetComponent<BoxCollider2D>().enabled = true;
				break;
			case 7:
				sk_7_ins.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				sk_7_ins.GetComponent<BoxCollider2D>().enabled = true;
				break;
			case 8:
				sk_8_ins.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				sk_8_ins.GetComponent<BoxCollider2D>().enabled = true;
				break;
			}

		// sKshoot checks this stored flag each cycle, and the loop stops at its next tick if the
		// flag is false.
		PlayerPrefsX.SetBool ("shadow_ther",true);

		// The first volley fires 0.5 seconds after the reveal, while the coroutine waits its own
		// two seconds before firing.
		Invoke("actualShooting",0.5f);

		// Started by name so that StopCoroutine with the same string in sKshoot,
		// startDestroyingSKClones and stopShoot can stop it; stopping by name works only for
		// coroutines started this way.
		StartCoroutine ("sKshoot");
	}

	public IEnumerator sKshoot(){
		while (true) {
			yield return new WaitForSeconds (2f);
			// The wait comes before the checks, so a stop condition takes effect only at the next
			// tick, up to two seconds later.
			if (PlayerPrefsX.GetBool ("shadow_ther")) {
				if (!guiScript.ins.player_died) {
					actualShooting ();
				} else {
					StopCoroutine ("sKshoot");
				}
			} else {
				StopCoroutine ("sKshoot");
			}
		}
	}

	public void actualShooting(){
		// Zero fires from the even-indexed prefabs (figures 1, 3, 5, 7) and one fires from the
		// odd-indexed ones (2, 4, 6, 8).
		int volley = Random.Range (0,2);
		// Each projectile starts at its figure's spawn point, and DOMove tweens it to (0, 0.7)
		// over three seconds; attack_ins keeps only the last one. attack_prefab needs at least
		// eight entries for indices 0 to 7.
		if (volley == 0) {
			attack_ins = Instantiate (attack_prefab [0], new Vector2 (0f, 6f), Quaternion.identity) as GameObject;
			attack_ins.transform.DOMove (new Vector2 (0f, 0.7f), 3);
			attack_ins = Instantiate (attack_prefab [2], new Vector2 (8.5f, 0.75f), Quaternion.identity) as GameObject;
			attack_ins.transform.DOMove (new Vector2 (0f, 0.7f), 3);
			attack_ins = Instantiate (attack_prefab [4], new Vector2 (0f, -4.15f), Quaternion.identity) as GameObject;
			attack_ins.transform.DOMove (new Vector2 (0f, 0.7f), 3);
			attack_ins = Instantiate (attack_prefab [6], new Vector2 (-8.4f, 1f), Quaternion.identity) as GameObject;
			attack_ins.transform.DOMove (new Vector2 (0f, 0.7f), 3);
		} else {
			attack_ins = Instantiate (attack_prefab [1], new Vector2 (6f, 5f), Quaternion.identity) as GameObject;
			attack_ins.transform.DOMove (new Vector2 (0, 0.7f), 3);
			attack_ins = Instantiate (attack_prefab [3], new Vector2 (6f, -3.4f), Quaternion.identity) as GameObject;
			attack_ins.transform.DOMove (new Vector2 (0f, 0.7f), 3);
			attack_ins = Instantiate (attack_prefab [5], new Vector2 (-6f, -3.4f), Quaternion.identity) as GameObject;
			attack_ins.transform.DOMove (new Vector2 (0f, 0.7f), 3);
			attack_ins = Instantiate (attack_prefab [7], new Vector2 (-6f, 5f), Quaternion.identity) as GameObject;
			attack_ins.transform.DOMove (new Vector2 (0f, 0.7f), 3);
		}
	}
		
	public void startDestroyingSKClones(){
		StopCoroutine ("sKshoot");
		// Exits are staggered 0.2 seconds apart, from 0.2 s for figure 1 to 1.6 s for figure 8,
		// after the volleys are stopped.
		Invoke ("destroy_sk_1", 0.2f);
		Invoke ("destroy_sk_2", 0.4f);
		Invoke ("destroy_sk_3", 0.6f);
		Invoke ("destroy_sk_4", 0.8f);
		Invoke ("destroy_sk_5", 1f);
		Invoke ("destroy_sk_6", 1.2f);
		Invoke ("destroy_sk_7", 1.4f);
		Invoke ("destroy_sk_8", 1.6f);
	}

	public void destroy_sk_1(){
		if (sk_1_ins.gameObject != null) {
			sk_1_ins.GetComponent<Animator> ().SetTrigger ("exit");
			sk_1_ins.GetComponent<AudioSource> ().PlayOneShot (sk_exit);
		}

	}

	public void destroy_sk_2(){
		if (sk_2_ins.gameObject != null) {
			sk_2_ins.GetComponent<Animator> ().SetTrigger ("exit");
			sk_2_ins.GetComponent<AudioSource> ().PlayOneShot (sk_exit);
		}

	}

	public void destroy_sk_3(){
		if (sk_3_ins.gameObject != null) {
			sk_3_ins.GetComponent<Animator> ().SetTrigger ("exit");
			sk_3_ins.GetComponent<AudioSource> ().PlayOneShot (sk_exit);
		}

	}

	public void destroy_sk_4(){
		if (sk_4_ins.gameObject != null) {
			sk_4_ins.GetComponent<Animator> ().SetTrigger ("exit");
			sk_4_ins.GetComponent<AudioSource> ().PlayOneShot (sk_exit);
		}

	}

	public void destroy_sk_5(){
		if (sk_5_ins.gameObject != null) {
			sk_5_ins.GetComponent<Animator> ().SetTrigger ("exit");
			sk_5_ins.GetComponent<AudioSource> ().PlayOneShot (sk_exit);
		}

	}

	public void destroy_sk_6(){
		if (sk_6_ins.gameObject != null) {
			sk_6_ins.GetComponent<Animator> ().SetTrigger ("exit");
			sk_6_ins.GetComponent<AudioSource> ().PlayOneShot (sk_exit);
		}

	}

	public void destroy_sk_7(){
		if (sk_7_ins.gameObject != null) {
			sk_7_ins.GetComponent<Animator> ().SetTrigger ("exit");
			sk_7_ins.GetComponent<AudioSource> ().PlayOneShot (sk_exit);
		}

	}

	public void destroy_sk_8(){
		if (sk_8_ins.gameObject != null) {
			sk_8_ins.GetComponent<Animator> ().SetTrigger ("exit");
			sk_8_ins.GetComponent<AudioSource> ().PlayOneShot (sk_exit);
		}
		// Figure 8 exits last, so the round ends here, and start_now is cleared so the restart can
		// pass its guard.
		start_now = false;
		// If the player has died, the wave ends after this round and the counter is reset the same
		// way.
		if ((num_of_times <= 5)&&(!guiScript.ins.player_died)) {
			Invoke ("generateSKAgain", 2f);
		}else {
			num_of_times = 1;
			forAxe.ins.mode1True ();
		}

	}

	void generateSKAgain(){
		startShadowKhanFunc ();
	}

	public void stopShoot(){
		StopCoroutine ("sKshoot");
	}
}
