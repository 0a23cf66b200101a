/*
 * Moves the second small ghost through one round, keeping its own state in ran2 and nowStop2.
 * ActiveSmallGhostAgain resets forAxe's second health bar and starts the spline at a random point,
 * and chooseDest later picks a target. reachedPoint halts at that target and the ghost tweens to
 * (0, 0). A hit on the well or the player hides it with smoke and calls forAxe.ins.spawnGhostFunc
 * and playerDieFunction; repostionGhost also calls start2SmallGhostFunc.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using DG.Tweening;
using SWS;

public class small_ghost_script_2 : MonoBehaviour
{
    public static small_ghost_script_2 ins;
    public GameObject smoke_2;
    int ran2;
    int s_ran2;
    public bool nowStop2;

	void Awake(){
		ins = this;
	}

    public void ActiveSmallGhostAgain()
    {
        forAxe.ins.small_ghost_2_health = 2;
        forAxe.ins.smal_ghost_2_inner_bar.transform.localScale = new Vector2(1, 1);
        gameObject.GetComponent<BoxCollider2D>().enabled = true;

        // Integer Random.Range excludes 8, so start points run 1 to 7, and the entry animation
        // uses the same number.
        s_ran2 = Random.Range(1, 8);
        gameObject.GetComponent<splineMove>().startPoint = s_ran2;
        gameObject.GetComponent<Animator>().SetInteger("enter_sg", s_ran2);
        gameObject.GetComponent<splineMove>().StartMove();

        smoke_2.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y - 0.5f);
        smoke_2.SetActive(true);
        Invoke("stopSmoke2", 1);

        // Waits 4 to 7 whole seconds before choosing a target point.
        Invoke("chooseDest", Random.Range(4,8));
    }

    void stopSmoke2()
    {
        smoke_2.SetActive(false);
    }

    void chooseDest()
    {
        // Skips the choice if the ghost was deactivated before this delayed call fired, so
        // nowStop2 stays false.
        if (gameObject.activeSelf)
        {
            ran2 = Random.Range(0, 8);
            nowStop2 = true;
            print("end 2- " + ran2);
        }
    }

    public void reachedPoint(int point2)
    {
        // This is checked before the point 0 case: with ran2 at 0 and nowStop2 set, point 0 pauses
        // the ghost; otherwise point 0 sets run_sg to 8 and point 5 sets it to 5.
        if (point2 == ran2 && nowStop2)
        {
            nowStop2 = false;
            gameObject.GetComponent<splineMove>().Pause(0);
            Invoke("moveSmallGhostToWell", 0.2f);
        }
        else if(point2 == 0){
            gameObject.GetComponent<Animator>().SetInteger("run_sg", 8);
        }
        else
        {
            gameObject.GetComponent<Animator>().SetInteger("run_sg", point2);
        }
    }

    void moveSmallGhostToWell()
    {
        gameObject.GetComponent<Animator>().SetBool("attack", true);

        // Targets 0, 1 and 7 sort at order 3, the others at 6.
        if (ran2 == 0 || ran2 == 1 || ran2 == 7)
        {
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 3;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 6;
        }

        gameObject.transform.DOMove(new Vector2(0, 0), 2);

    }

    public void StartAgain()
    {
        gameObject.transform.DOPause();
        nowStop2 = false;
        gameObject.transform.position = new Vector2(4.1f, 10f);
        gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "forGoingIntoWell" || coll.name == "player")
        {
            if (coll.name == "player") {
                // Hurt effects only play while health_value is above 0; the reset and
                // playerDieFunction below run either way.
                if (guiScript.ins.health_value > 0) {
                    Analytics.CustomEvent("sns_smallGhost2_killed_player", new Dictionary<string, object> {
                        { "smallGhost2_killed_player", 0 }
                    });

                    spl.ins.player_source.PlayOneShot (spl.ins.player_hurt_sound);
                Invoke ("normalColorPlayer", 0.1f);
                    Invoke ("bloodImgFalse", 0.5f);
                    guiScript.ins.player_gm = coll.gameObject;
                    guiScript.ins.player_gm.gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
                    guiScript.ins.blood_IMG.gameObject.SetActive (true);
                }

            }

            repostionGhost ();
        forAxe.ins.spawnGhostFunc();
        guiScript.ins.playerDieFunction();
        }
    }

    void repostionGhost()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        nowStop2 = false;
        gameObject.transform.DOPause();
        gameObject.transform.position = new Vector2(4.15f, 10f);
        gameObject.SetActive(false);
        // Uses the last chosen ran2, which is 0 until chooseDest first picks one.
        spawner_script.ins.ghost_smoke_ar[ran2].SetActive(true);
        Invoke("stopGhostSmokeFunc", 0.5f);

        forAxe.ins.start2SmallGhostFunc();
    }

    void stopGhostSmokeFunc()
    {
        spawner_script.ins.ghost_smoke_ar[ran2].SetActive(false);
    }
    void normalColorPlayer()
    {
        guiScript.ins.player_gm.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    }
    void bloodImgFalse()
    {
        guiScript.ins.blood_IMG.gameObject.SetActive(false);
    }
}
