/*
 * Spawns an egg ghost at this object's x and y, parents it here, and sets its draw order from
 * mode_7_egg_worm_script.ins.temp.
 */
using UnityEngine;

public class spawn_egg_ghost : MonoBehaviour {

	public GameObject egg_ghost_prefab;
	public GameObject egg_ghost_ins;

	public void spawnEggGhostFunc(){
		egg_ghost_ins = Instantiate(egg_ghost_prefab, new Vector2(gameObject.transform.position.x,gameObject.transform.position.y), Quaternion.identity) as GameObject;
		egg_ghost_ins.transform.SetParent(gameObject.transform);

		// For temp 1 or 2 the order is 8, then 4 after 3 seconds on whatever egg_ghost_ins holds
		// by then.
		if (mode_7_egg_worm_script.ins.temp == 1 || mode_7_egg_worm_script.ins.temp == 2) {
			egg_ghost_ins.GetComponent<SpriteRenderer> ().sortingOrder = 8;
			Invoke ("sortOrder", 3);
		} else {
			egg_ghost_ins.GetComponent<SpriteRenderer> ().sortingOrder = 6;
		}
	}

	public void sortOrder(){
		egg_ghost_ins.GetComponent<SpriteRenderer> ().sortingOrder = 4;
	}
}
