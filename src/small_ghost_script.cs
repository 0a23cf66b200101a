/*
 * Runs one small ghost's round. ActiveSmallGhostAgain resets its health bar and starts it on a
 * random spline point, and chooseDest later stores a target point in ran. reachedPoint pauses the
 * spline at that target and tweens the ghost to (0, 0). Touching the well or the player hides the
 * ghost with smoke at ghost_smoke_ar[ran], then calls forAxe.ins.spawnGhostFunc and
 * playerDieFunction, flashing the player red first if health remains.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using DG.Tweening;
using SWS;

public class small_ghost_script : MonoBehaviour
{
    public static small_ghost_script ins;
    public GameObject smoke_1;

    int ran;
    int s_ran;
    public bool nowStop;

	void Awake(){
		ins = this;
	}

    public void ActiveSmallGhostAgain()
    {
        forAxe.ins.small_ghost_health = 2;
        forAxe.ins.smal_ghost_inner_bar.transform.localScale = new Vector2(1,1);
        gameObject.GetComponent<BoxCollider2D>().enabled = true;

        // Integer Random.Range excludes the max, so the start point is 1 to 7, and the same value
        // picks the entry animation.
        s_ran = Random.Range(1,8);
        gameObject.GetComponent<splineMove>().startPoint = s_ran;
        gameObject.GetComponent<Animator>().SetInteger("enter_sg",s_ran);
        gameObject.GetComponent<splineMove>().StartMove();

        smoke_1.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y - 0.5f);
        smoke_1.SetActive(true);
        Invoke("stopSmoke1", 1);

        // The integer range gives a 5 or 6 second delay before a target point is chosen.
        Invoke("chooseDest", Random.Range(5, 7));
    }

    void stopSmoke1()
    {
        smoke_1.SetActive(false);
    }

    void chooseDest()
    {
        // The delayed call can arrive after StartAgain or a hit has deactivated the ghost; the
        // check then leaves nowStop false, so the ghost does not stop early once reactivated.
        if (gameObject.activeSelf)
        {
            ran = Random.Range(0, 8);
            nowStop = true;
        }
    }

    public void reachedPoint(int point)
    {
        // The target test runs first, so when ran is 0, reaching point 0 stops the ghost instead
        // of setting run_sg; otherwise point 0 maps to run_sg 8 and point 3 maps to 3.
        if (point == ran && nowStop)
        {
            nowStop = false;
            gameObject.GetComponent<splineMove>().Pause(0);
            Invoke("moveSmallGhostToWell", 0.2f);
        }
        else if(point == 0){
            gameObject.GetComponent<Animator>().SetInteger("run_sg", 8);
        }
        else
        {
            gameObject.GetComponent<Animator>().SetInteger("run_sg", point);
        }
    }

    void moveSmallGhostToWell()
    {
        gameObject.GetComponent<Animator>().SetBool("attack", true);

        if(ran == 0 || ran == 1 || ran == 7){
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 3;
        }
        else{
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 6;
        }

        gameObject.transform.DOMove(new Vector2(0, 0),2);
    }

    public void StartAgain()
    {
        gameObject.transform.DOPause();
        nowStop = false;
        gameObject.transform.position = new Vector2(4.1f, 10f);
        gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "forGoingIntoWell" || coll.name == "player")
        {
            if (coll.name == "player"){
                if (guiScript.ins.health_value > 0) {
                    Analytics.CustomEvent("sns_smallGhost1_killed_player", new Dictionary<string, object> {
                        { "smallGhost1_killed_player", 0 }
                    });

                    spl.ins.player_source.PlayOneShot (spl.ins.player_hurt_sound);
                    Invoke ("normalColorPlayer", 0.1f);
                    Invoke ("bloodImgFalse", 0.5f);
                    guiScript.ins.player_gm = coll.gameObject;
                    guiScript.ins.player_gm.gameObject.GetComponent<SpriteRenderer> ().color = Color.red;
                    guiScript.ins.blood_IMG.gameObject.SetActive (true);
                }

            }

            // Runs for both colliders and at any health, so every such hit ends the round.
            repostionGhost();
        forAxe.ins.spawnGhostFunc();
        guiScript.ins.playerDieFunction();
        }
    }

    void repostionGhost()
    {
        
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        nowStop = false;
        gameObject.transform.DOPause();
        gameObject.transform.position = new Vector2(4.15f, 10f);
        gameObject.SetActive(false);
        // ran still holds the last chosen target, or 0 if chooseDest never ran, so the smoke
        // appears at that index.
        spawner_script.ins.ghost_smoke_ar[ran].SetActive(true);
        Invoke("stopGhostSmokeFunc", 0.5f);
    }
    void stopGhostSmokeFunc()
    {
        spawner_script.ins.ghost_smoke_ar[ran].SetActive(false);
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
