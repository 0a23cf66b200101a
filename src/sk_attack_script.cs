/*
 * Destroys itself on touching "forGoingIntoWell" or "player", and hurts the player on the latter.
 */
using UnityEngine;

public class sk_attack_script : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.name == "forGoingIntoWell") {
			Destroy (gameObject);
		}

		if (coll.name == "player") {
			Destroy (gameObject);
			spl.ins.playerIsHurt ();
		}
	}
}
