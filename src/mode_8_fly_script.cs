/*
 * Runs the fly mode. upDownFlyStart claims forAxe.ins.mode_is_on, puts any active small ghosts
 * into their hit state and slides two flies in from opposite sides. When the top fly arrives,
 * startRoundFly swaps the pair for one circling fly whose animation speed changes at random
 * intervals. stopFly reverses this by sending a new pair out to the sides, after which changeMode
 * clears them and calls forAxe.ins.mode1True.
 */
using DG.Tweening;
using UnityEngine;

public class mode_8_fly_script : MonoBehaviour
{
    public static mode_8_fly_script ins;

    public GameObject up_fly_prefab;
    public GameObject down_fly_prefab;
    public GameObject round_fly_prefab;

    public GameObject up_fly_ins;
    public GameObject down_fly_ins;
    public GameObject round_fly_ins;

    void Awake()
    {
        ins = this;
    }

	public void upDownFlyStart () 
    {
        // Destroyed flies compare equal to null in Unity, so during the circling phase only
        // mode_is_on stops a restart.
        if ((up_fly_ins == null) && (down_fly_ins == null) && (!forAxe.ins.mode_is_on))
        {
            if(forAxe.ins.small_ghost.activeSelf)
            {
                forAxe.ins.small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                forAxe.ins.small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (forAxe.ins.small_ghost_2.activeSelf)
            {
                forAxe.ins.small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                forAxe.ins.small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            forAxe.ins.mode_is_on = true;

            up_fly_ins = Instantiate(up_fly_prefab,new Vector2(-15f , 2.6f) , Quaternion.identity) as GameObject;
            down_fly_ins = Instantiate(down_fly_prefab, new Vector2(15f, -1.45f), Quaternion.identity) as GameObject;

            // Only the top fly's tween calls back; both tweens last 4 s, so the bottom fly has
            // also reached the centre when startRoundFly destroys it.
            up_fly_ins.transform.DOMove(new Vector2(0f, 2.6f), 4f).OnComplete(startRoundFly);
            down_fly_ins.transform.DOMove(new Vector2(0f, -1.45f), 4f);
        }
    }

    public void startRoundFly()
    {
        round_fly_ins = Instantiate(round_fly_prefab, new Vector2(0f, 0.75f), Quaternion.identity) as GameObject;
        Destroy(up_fly_ins);
        Destroy(down_fly_ins);

        // The first speed change waits 3 s, after which changeSpeed reschedules itself.
        Invoke("changeSpeed",3f);
    }

    public void changeSpeed()
    {
        if (round_fly_ins != null)
        {
            round_fly_ins.GetComponent<Animator>().speed = UnityEngine.Random.Range(1.1f, 1.5f);

            // The integer Range gives 3, 4 or 5 s; the chain ends once round_fly_ins has been
            // destroyed.
            Invoke("changeSpeed", UnityEngine.Random.Range(3, 6));
        }
    }


    public void stopFly()
    {
        Destroy(round_fly_ins);

        up_fly_ins = Instantiate(up_fly_prefab, new Vector2(0f, 2.6f), Quaternion.identity) as GameObject;
        down_fly_ins = Instantiate(down_fly_prefab, new Vector2(0.1f, -1.45f), Quaternion.identity) as GameObject;

        // As on entry, only the top fly's 3 s tween triggers changeMode, which removes both flies
        // together.
        up_fly_ins.transform.DOMove(new Vector2(15f, 2.6f), 3f).OnComplete(changeMode);
        down_fly_ins.transform.DOMove(new Vector2(-15f, -1.45f), 3f);
    }

    public void changeMode()
    {
        Destroy(up_fly_ins);
        Destroy(down_fly_ins);

        forAxe.ins.mode1True();
    }
}
