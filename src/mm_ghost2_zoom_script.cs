/*
 * Swaps the menu ghost image for its zoomed version.
 */
using UnityEngine;
using UnityEngine.UI;

public class mm_ghost2_zoom_script : MonoBehaviour {
	public Image mm_ghost_1,mm_ghost_2_zoom;
	public void mm_ghost2_zoomStartFunc(){
		mm_ghost_2_zoom.gameObject.SetActive (true);
		mm_ghost_1.gameObject.SetActive (false);

	}
}
