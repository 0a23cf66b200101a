/*
 * Destroys its own GameObject when destroySelf is called.
 */
using UnityEngine;

public class destroyShadowKhan : MonoBehaviour
{

	public void destroySelf () {
		if (gameObject.transform)
			Destroy (gameObject);
	}
}
