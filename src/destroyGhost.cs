/*
 * A ghost enemy that tweens toward the scene centre, kills the player on contact and removes
 * itself with a smoke effect. onEnterFunc sets the "enter" animator flag and starts a DOTween
 * move, which is shorter once the score passes 30. OnTriggerEnter2D reacts to the player or the
 * "forGoingIntoWell" collider: it shows hurt feedback, disables the ghost's collider, has forAxe
 * spawn another ghost and calls the GUI's player-die routine. destroyGhostFunc either destroys the
 * ghost at once or shows its smoke and defers the destroy to stopGhostSmokeFunc. Timed Invoke
 * calls undo the hurt feedback later, using the player_gm reference stored on contact.
 */
using UnityEngine;
using UnityEngine.Analytics;
using DG.Tweening;
public class destroyGhost : MonoBehaviour
{
    /// <summary>
    /// Assigned only in the player branch of OnTriggerEnter2D, and read by normalColorPlayer 0.1 s
    /// later.
    /// </summary>
    GameObject player_gm;
    void destroyGhostFunc()
    {
        // When "hit" is true the ghost is destroyed immediately with no smoke; otherwise a smoke
        // object is shown first.
        if (!this.gameObject.GetComponent<Animator>().GetBool("hit"))
        {
            // Each clone name maps to one slot of ghost_smoke_ar, indexes 0 to 7; a name matching
            // none shows no smoke but is still destroyed after the delay.
            if (this.gameObject.name == "1_ghost_front(Clone)")
                spawner_script.ins.ghost_smoke_ar[0].SetActive(true);
            if (this.gameObject.name == "2_ghost_iso_front(Clone)")
                spawner_script.ins.ghost_smoke_ar[1].SetActive(true);
            if (this.gameObject.name == "3_ghost_side(Clone)")
                spawner_script.ins.ghost_smoke_ar[2].SetActive(true);
            if (this.gameObject.name == "4_ghost_iso_back(Clone)")
                spawner_script.ins.ghost_smoke_ar[3].SetActive(true);
            if (this.gameObject.name == "5_ghost_back(Clone)")
                spawner_script.ins.ghost_smoke_ar[4].SetActive(true);
            if (this.gameObject.name == "6_L_ghost_iso_back(Clone)")
                spawner_script.ins.ghost_smoke_ar[5].SetActive(true);
            if (this.gameObject.name == "7_L_ghost_side(Clone)")
                spawner_script.ins.ghost_smoke_ar[6].SetActive(true);
            if (this.gameObject.name == "8_L_ghost_iso_front(Clone)")
                spawner_script.ins.ghost_smoke_ar[7].SetActive(true);
            // After half a second, stopGhostSmokeFunc destroys the ghost and hides the smoke.
            Invoke("stopGhostSmokeFunc", .5f);

        }
        else {
            Destroy(this.gameObject);
        }
    }
    void stopGhostSmokeFunc()
    {
        // Unity destroys the object at the end of the frame, so the lines below still run in this
        // call.
        Destroy(this.gameObject);
        // Every active slot is turned off, not only the one this ghost turned on.
        if (spawner_script.ins.ghost_smoke_ar[0].activeSelf)
            spawner_script.ins.ghost_smoke_ar[0].SetActive(false);

        if (spawner_script.ins.ghost_smoke_ar[1].activeSelf)
            spawner_script.ins.ghost_smoke_ar[1].SetActive(false);

        if (spawner_script.ins.ghost_smoke_ar[2].activeSelf)
            spawner_script.ins.ghost_smoke_ar[2].SetActive(false);

        if (spawner_script.ins.ghost_smoke_ar[3].activeSelf)
            spawner_script.ins.ghost_smoke_ar[3].SetActive(false);

        if (spawner_script.ins.ghost_smoke_ar[4].activeSelf)
            spawner_script.ins.ghost_smoke_ar[4].SetActive(false);

        if (spawner_script.ins.ghost_smoke_ar[5].activeSelf)
            spawner_script.ins.ghost_smoke_ar[5].SetActive(false);
        

        if (spawner_script.ins.ghost_smoke_ar[6].activeSelf)
            spawner_script.ins.ghost_smoke_ar[6].SetActive(false);
        

        if (spawner_script.ins.ghost_smoke_ar[7].activeSelf)
            spawner_script.ins.ghost_smoke_ar[7].SetActive(false);
        
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        // With int bounds Random.Range excludes the maximum, so randomnum is 0 or 1 and "s_c" is
        // set about half the time.
        if (coll.gameObject.tag == "a")
        {
            int randomnum = Random.Range(0, 2);
            if (randomnum == 1)
                this.gameObject.GetComponent<Animator>().SetInteger("s_c", 1);
                
        }


        if (coll.name == "forGoingIntoWell" || coll.name == "player")
        {


            // Hurt feedback appears only while health is above zero; the collider, animator and
            // die calls below run in either case.
            if (coll.name == "player" && guiScript.ins.health_value > 0)
            {
                //killedByGhost
                Analytics.CustomEvent("sns_ghost_killed_player", new System.Collections.Generic.Dictionary<string, object>{
            {"ghost_killed_player", 0}
          });

                player_gm = coll.gameObject;
                player_gm.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                guiScript.ins.blood_IMG.gameObject.SetActive(true);

                spl.ins.player_source.PlayOneShot(spl.ins.player_hurt_sound);
                // The red tint lasts 0.1 s and the blood image is hidden at 0.5 s.
                Invoke("normalColorPlayer", .1f);


                Invoke("bloodImgFalse", .5f);

            }


            // Disabling the collider stops this ghost from triggering again.
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.GetComponent<Animator>().SetBool("well", true);
            forAxe.ins.spawnGhostFunc();
            guiScript.ins.playerDieFunction();

        }

    }
    void normalColorPlayer()
    {
        player_gm.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    }
    void bloodImgFalse()
    {
        guiScript.ins.blood_IMG.gameObject.SetActive(false);
    }
    public void destroyGhostmode2()
    {
        Destroy(this.gameObject);
    }
    void onEnterFunc()
    {
        this.gameObject.GetComponent<Animator>().SetBool("enter", true);




        // The int durations exclude the maximum, so side ghosts take 11 to 19 s above score 30 and
        // 12 to 21 s otherwise.
        if (guiScript.ins.score > 30)
        {
            // Side ghosts aim at (0, 0.46); the front, back and other ghosts aim at the origin.
            if (this.gameObject.name == "7_L_ghost_side(Clone)" || this.gameObject.name == "3_ghost_side(Clone)")
            {
                transform.DOMove(new Vector2(0, .46f), Random.Range(11, 20));

            }
            else if (this.gameObject.name == "1_ghost_front(Clone)" || this.gameObject.name == "5_ghost_back(Clone)")
            {
                transform.DOMove(new Vector2(0, 0), Random.Range(14, 20));

            }
            else
            {

                transform.DOMove(new Vector2(0, 0), Random.Range(9, 22));
            }
        }

        else
        {


            if (this.gameObject.name == "7_L_ghost_side(Clone)" || this.gameObject.name == "3_ghost_side(Clone)")
            {
                transform.DOMove(new Vector2(0, .46f), Random.Range(12, 22));

            }
            else if (this.gameObject.name == "1_ghost_front(Clone)" || this.gameObject.name == "5_ghost_back(Clone)")
            {
                transform.DOMove(new Vector2(0, 0), Random.Range(16, 20));

            }
            else
            {
                transform.DOMove(new Vector2(0, 0), Random.Range(12, 22));

            }
        }
    }
}
