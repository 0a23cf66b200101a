/*
 * An egg ghost that drifts toward (0, 0.8) and ends the player's run when it reaches the well
 * collider.
 */
using UnityEngine;
using DG.Tweening;
public class egg_ghost_move_ahead : MonoBehaviour
{
    void Start()
    {
        // The move runs for 20 seconds from the start.
        transform.DOMove(new Vector2(0, .8f), 20);

    }
    public void die()
    {
        // Destroying the parent also removes this child object.
        Destroy(this.gameObject.transform.parent.gameObject);
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "forGoingIntoWell")
        {
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.GetComponent<Animator>().SetBool("w_die", true);
            gameObject.transform.parent.gameObject.GetComponent<Animator>().SetBool("d_fast", true);


            // The guard stops playerDieFunction from running again once player_died is already
            // set.
            if (!guiScript.ins.player_died)
                guiScript.ins.playerDieFunction();

        }
    }
}
