using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the random menu TV scare. The branch picked in startTvFunc decides whether the TV shows a
/// red fog, a bat, an animated figure or a close-up ghost, and setActiveFalseTv then scatters the
/// dark patches.
/// </summary>
public class mm_ghost3_call_script : MonoBehaviour
{

	public static mm_ghost3_call_script ins;
	public bool no_ghost;
	public GameObject fog;

	void Awake(){
		ins = this;
	}
	public void startTimerForTv(){
		// Random.Range with int arguments excludes the maximum, so delay is always 1 and the TV
		// starts one second after this call.
		int delay = Random.Range (1, 2);
		Invoke ("startTvFunc",delay);
	}

	public void startTvFunc(){
		// scare is 0 to 4. Values 1, 2 and 3 each get their own branch, and both 0 and 4 fall
		// through to the close-up ghost, so that branch is twice as likely.
		int scare = Random.Range (0,5);
		int delay = Random.Range (1, 2);

		if(scare==1){
			mainmenu_script.ins.tv_flicker.gameObject.SetActive(true);
			fog.gameObject.GetComponent<Image>().color = Color.red;
			Invoke("setActiveFalseTv", delay);
		}else if (scare==2){
			mainmenu_script.ins.tv_flicker.gameObject.SetActive (true);
			// Only bat_roll == 1 of the four values 0 to 3 keeps no_ghost false, so the bat appears
			// on about three of every four visits to this branch.
			int bat_roll = Random.Range (0,4);
			if (bat_roll == 1) {
				no_ghost = false;
			} else {
				no_ghost = true;
			}
			// Deactivating this object does not cancel the Invoke below, because Invoke keeps
			// running on an inactive object.
			gameObject.SetActive (false);
			Invoke ("setActiveFalseTv", delay);
		}else if (scare == 3){
			mainmenu_script.ins.tv_flicker.gameObject.SetActive (true);
			gameObject.GetComponent<Animator> ().SetBool ("true_3",true);
			Invoke ("setActiveFalseTv", delay);
		}else {
			// outside_ghost must be set before setActiveFalseTv runs, so that the blinker
			// coroutine is skipped for this branch.
			mainmenu_script.ins.outside_ghost = true;
			mainmenu_script.ins.tv_flicker.gameObject.SetActive (true);
			gameObject.SetActive (false);
			fog.gameObject.GetComponent<Image>().color = Color.red;
			Invoke ("stopTvFlicker", delay);
		}
	}

	void stopTvFlicker(){
		setActiveFalseTv();
		mainmenu_script.ins.ghost_closeUp_head.SetActive(true);
		mainmenu_script.ins.ghost_closeUp_body.SetActive(true);
	}

	void setActiveFalseTv(){
		mainmenu_script.ins.tv_flicker.gameObject.SetActive (false);
		if (!mainmenu_script.ins.outside_ghost) {
			mainmenu_script.ins.StartCoroutine("startBlinkerInBetween",2);
		}

		// patches is 0 to 3. A value of 3 leaves the patches as they already are.
		int patches = Random.Range (0, 4);
		if (patches == 0) {
			mainmenu_script.ins.b_patch1.gameObject.SetActive (true);
			mainmenu_script.ins.b_patch2.gameObject.SetActive (true);
			mainmenu_script.ins.b_patch3.gameObject.SetActive (true);
		}else if (patches == 1) {
			int off_patch = Random.Range (0, 3);
			if (off_patch == 0) {
				mainmenu_script.ins.b_patch1.gameObject.SetActive (false);
				mainmenu_script.ins.b_patch2.gameObject.SetActive (true);
				mainmenu_script.ins.b_patch3.gameObject.SetActive (true);
			} else if (off_patch == 1) {
				mainmenu_script.ins.b_patch1.gameObject.SetActive (true);
				mainmenu_script.ins.b_patch2.gameObject.SetActive (false);
				mainmenu_script.ins.b_patch3.gameObject.SetActive (true);
			} else if (off_patch == 2) {
				mainmenu_script.ins.b_patch1.gameObject.SetActive (true);
				mainmenu_script.ins.b_patch2.gameObject.SetActive (true);
				mainmenu_script.ins.b_patch3.gameObject.SetActive (false);
			}
		}else if (patches == 2) {
			// on_patch is 0 to 3. A value of 3 turns on no patch.
			int on_patch = Random.Range (0,4);
			if (on_patch == 0) {
				mainmenu_script.ins.b_patch1.gameObject.SetActive (true);
			}else if (on_patch == 1) {
				mainmenu_script.ins.b_patch2.gameObject.SetActive (true);
			}else if (on_patch == 2) {
				mainmenu_script.ins.b_patch3.gameObject.SetActive (true);
			}
		}

		if (no_ghost) {
			mainmenu_script.ins.bat.gameObject.SetActive (true);
		}
	}
}
