/*
 * Runs a timed snake attack. An entry call spawns a main snake, two seconds later eight smaller
 * snakes are spawned around it as its children, and then a chain of bite methods fires their
 * "start" triggers one after another in a loop. Every step is scheduled with Invoke by method
 * name, so renaming any of these methods silently breaks the chain. how_many_times and current
 * count the passes around the ring, and when they match, the snakes exit and control goes back
 * through forAxe.ins.mode1True.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class mode_10_snake_script : MonoBehaviour {


	public static mode_10_snake_script ins;

	public GameObject mainSnake_prefab;
	/// <summary>
	/// Holds the live main snake, and while it exists mainSnakeEntry does nothing. After
	/// changeToMode1 destroys it, Unity's null comparison treats it as null again, so a new entry
	/// can start.
	/// </summary>
	public GameObject mainSnake_ins;

	public GameObject s_1_prefab;
	public GameObject s_2_prefab;
	public GameObject s_3_prefab;
	public GameObject s_4_prefab;
	public GameObject s_5_prefab;
	public GameObject s_6_prefab;
	public GameObject s_7_prefab;
	public GameObject s_8_prefab;

	public GameObject s_1_ins;
	public GameObject s_2_ins;
	public GameObject s_3_ins;
	public GameObject s_4_ins;
	public GameObject s_5_ins;
	public GameObject s_6_ins;
	public GameObject s_7_ins;
	public GameObject s_8_ins;


	float speed;

	/// <summary>
	/// how_many_times is 9 to 14, because the int Random.Range excludes 15. current counts how many
	/// times bite_8 has looped back toward it.
	/// </summary>
	int how_many_times;
	int current;

	void Awake(){
		ins = this;
	}


	public void mainSnakeEntry(){
		if (mainSnake_ins == null) {
			forAxe.ins.mode_is_on = true;


			mainSnake_ins = Instantiate (mainSnake_prefab, new Vector2 (0f, 1.2f), Quaternion.identity) as GameObject;

			how_many_times = Random.Range (9, 15);
			current = 0;

			Invoke ("generateBabySnakes", 2);
		}
	}

	public void generateBabySnakes(){
		s_1_ins = Instantiate (s_1_prefab, new Vector2(0f,2.05f), Quaternion.identity) as GameObject;
		s_2_ins = Instantiate (s_2_prefab, new Vector2(1.22f,1.43f), Quaternion.identity) as GameObject;
		s_3_ins = Instantiate (s_3_prefab, new Vector2(1.25f,0.7f), Quaternion.identity) as GameObject;
		s_4_ins = Instantiate (s_4_prefab, new Vector2(1.1f,0f), Quaternion.identity) as GameObject;
		s_5_ins = Instantiate (s_5_prefab, new Vector2(0.1f,-0.68f), Quaternion.identity) as GameObject;
		s_6_ins = Instantiate (s_6_prefab, new Vector2(-1.08f,0f), Quaternion.identity) as GameObject;
		s_7_ins = Instantiate (s_7_prefab, new Vector2(-1.23f,0.7f), Quaternion.identity) as GameObject;
		s_8_ins = Instantiate (s_8_prefab, new Vector2(-1.2f,1.45f), Quaternion.identity) as GameObject;

		// Parenting all eight snakes to the main snake means the single Destroy in changeToMode1
		// also removes them.
		s_1_ins.transform.SetParent (mainSnake_ins.transform);
		s_2_ins.transform.SetParent (mainSnake_ins.transform);
		s_3_ins.transform.SetParent (mainSnake_ins.transform);
		s_4_ins.transform.SetParent (mainSnake_ins.transform);
		s_5_ins.transform.SetParent (mainSnake_ins.transform);
		s_6_ins.transform.SetParent (mainSnake_ins.transform);
		s_7_ins.transform.SetParent (mainSnake_ins.transform);
		s_8_ins.transform.SetParent (mainSnake_ins.transform);
		// Timeline from entry: the babies appear at 2 s, the main snake's exit flag is set at 4 s,
		// and the first bite fires at 5 s.
		Invoke ("mainSnakeExit", 2);

		// first_bite is 1 to 8, so the first pass starts at a random snake and bites only from that
		// snake up to snake 8.
		int first_bite = Random.Range (1,9);
		switch (first_bite) {
		case 1:
			Invoke ("bite_1",3);
			break;
		case 2:
			Invoke ("bite_2",3);
			break;
		case 3:
			Invoke ("bite_3",3);
			break;
		case 4:
			Invoke ("bite_4",3);
			break;
		case 5:
			Invoke ("bite_5",3);
			break;
		case 6:
			Invoke ("bite_6",3);
			break;
		case 7:
			Invoke ("bite_7",3);
			break;
		case 8:
			Invoke ("bite_8",3);
			break;
		}

		speedChange ();
	}

	public void mainSnakeExit(){
		mainSnake_ins.GetComponent<Animator> ().SetBool ("exit", true);
	}

	public void speedChange(){
		// The float Random.Range includes both ends, so each gap between bites is between 0.2 and
		// 0.6 seconds, drawn again before every bite.
		speed = Random.Range (0.2f,0.6f);
	}

	public void bite_1(){
		speedChange ();
		s_1_ins.GetComponent<Animator> ().SetTrigger ("start");
		Invoke ("bite_2",speed);
	}
	public void bite_2(){
		speedChange ();
		s_2_ins.GetComponent<Animator> ().SetTrigger ("start");
		Invoke ("bite_3",speed);
	}
	public void bite_3(){
		speedChange ();
		s_3_ins.GetComponent<Animator> ().SetTrigger ("start");
		Invoke ("bite_4",speed);
	}
	public void bite_4(){
		speedChange ();
		s_4_ins.GetComponent<Animator> ().SetTrigger ("start");
		Invoke ("bite_5",speed);
	}
	public void bite_5(){
		speedChange ();
		s_5_ins.GetComponent<Animator> ().SetTrigger ("start");
		Invoke ("bite_6",speed);
	}
	public void bite_6(){
		speedChange ();
		s_6_ins.GetComponent<Animator> ().SetTrigger ("start");
		Invoke ("bite_7",speed);
	}
	public void bite_7(){
		speedChange ();
		s_7_ins.GetComponent<Animator> ().SetTrigger ("start");
		Invoke ("bite_8",speed);
	}
	public void bite_8(){
		speedChange ();
		s_8_ins.GetComponent<Animator> ().SetTrigger ("start");
		// Trace with how_many_times 9: bite_8 runs with current 0 through 9 and loops back while
		// they differ. After the partial first pass there are nine full passes from snake 1 to 8
		// before the exit.
		if (how_many_times != current) {
			current++;
			Invoke ("bite_1",speed);
		} else {
			exitFunc ();
			// Waiting two seconds after the exit triggers lets those animations run before the
			// parent and its children are destroyed.
			Invoke ("changeToMode1",2);
		}
	}

	public void exitFunc(){
		s_1_ins.GetComponent<Animator> ().SetTrigger ("exit");
		s_2_ins.GetComponent<Animator> ().SetTrigger ("exit");
		s_3_ins.GetComponent<Animator> ().SetTrigger ("exit");
		s_4_ins.GetComponent<Animator> ().SetTrigger ("exit");
		s_5_ins.GetComponent<Animator> ().SetTrigger ("exit");
		s_6_ins.GetComponent<Animator> ().SetTrigger ("exit");
		s_7_ins.GetComponent<Animator> ().SetTrigger ("exit");
		s_8_ins.GetComponent<Animator> ().SetTrigger ("exit");
	}

	public void changeToMode1(){
		Destroy (mainSnake_ins);
		forAxe.ins.mode1True ();
	}

}
