/*
 * Runs the egg worm mode. spawnEffectFunc claims the shared forAxe.ins.mode_is_on flag, picks an
 * entry point and shows a spawn effect there. Half a second later entryMode7Func starts the worm
 * on its spline with a matching entry animation. During the run, change records a slot in temp,
 * givEgg pauses the spline around the egg animation, and spawnEgg places an egg by that slot.
 * playerDieSoDestroy clears the start flag and removes the worm.
 */
using DG.Tweening;
using UnityEngine;

public class mode_7_egg_worm_script : MonoBehaviour
{
    public static mode_7_egg_worm_script ins;

    /// <summary>
    /// Set when spawnEffectFunc starts a run and cleared only by playerDieSoDestroy; while it is
    /// set, further starts do nothing.
    /// </summary>
    public bool start_egg_worm_bool;

    /// <summary>
    /// The values 1, 3, 5, 7, 9, 11, 13 and 15 each move the spawn effect to a fixed point, and the
    /// chosen value also becomes the spline start point and the animator's entry integer.
    /// </summary>
    public int[] startPoint;
    public int s_ran;

    public GameObject egg_prefab;
    public GameObject egg_ins;


    public Vector2[] egg_ins_position;
    public int egg_spawn_pos;


    /// <summary>
    /// Slot written by change and read by spawnEgg; only 1 to 8 choose a position and sorting
    /// order.
    /// </summary>
    public int temp;

    public GameObject eggWorm_spawn_effect;

    public GameObject egg_parent;

    //audio
    public AudioClip ew_entry;
    public AudioClip ew_giv_egg;
    public AudioClip ew_die;
    public AudioClip ew_b_die;

    void Awake()
    {
        ins = this;
    }

    public void spawnEffectFunc()
    {
        if ((!start_egg_worm_bool) && (!forAxe.ins.mode_is_on))
        {
            start_egg_worm_bool = true;
            forAxe.ins.mode_is_on = true;

            s_ran = 0;
            // A value outside the odd numbers 1 to 15 leaves the effect where it last was, but it
            // still reaches the spline and the animator.
            s_ran = startPoint[UnityEngine.Random.Range(0, startPoint.Length)];

            if(s_ran == 1)
            {
                eggWorm_spawn_effect.transform.position = new Vector2(0f, 5f);
            }
            else if (s_ran == 3)
            {
                eggWorm_spawn_effect.transform.position = new Vector2(6f, 4.5f);
            }
            else if (s_ran == 5)
            {
                eggWorm_spawn_effect.transform.position = new Vector2(8.5f, 0f);
            }
            else if (s_ran == 7)
            {
                eggWorm_spawn_effect.transform.position = new Vector2(6f, -4.5f);
            }
            else if (s_ran == 9)
            {
                eggWorm_spawn_effect.transform.position = new Vector2(0f, -5f);
            }
            else if (s_ran == 11)
            {
                eggWorm_spawn_effect.transform.position = new Vector2(-6f, -4.3f);
            }
            else if (s_ran == 13)
            {
                eggWorm_spawn_effect.transform.position = new Vector2(-8.5f, 0f);
            }
            else if (s_ran == 15)
            {
                eggWorm_spawn_effect.transform.position = new Vector2(-6.5f, 4.5f);
            }

            eggWorm_spawn_effect.gameObject.SetActive(true);
            gameObject.GetComponent<AudioSource>().PlayOneShot(ew_entry);
            // entryMode7Func reads s_ran after this delay, so the effect position, path start and
            // entry animation all come from the same roll.
            Invoke("entryMode7Func", 0.5f);
        }
    }

    public void entryMode7Func()
    {
        transform.gameObject.GetComponent<SWS.splineMove>().startPoint = s_ran;
        transform.gameObject.GetComponent<SWS.splineMove>().StartMove();

        gameObject.GetComponent<Animator>().SetInteger("entry", s_ran);

        eggWorm_spawn_effect.gameObject.SetActive(false);
    }

    public void givEgg()
    {
        gameObject.GetComponent<SWS.splineMove>().Pause(0f);
        gameObject.GetComponent<Animator>().SetBool("egg", true);
        gameObject.GetComponent<AudioSource>().PlayOneShot(ew_giv_egg);

        // The egg flag drops after 0.3 s so the animation plays once, and the spline resumes after
        // 1 s; both calls are made by method name, so renaming either method breaks them.
        Invoke("resetEgg", 0.3f);
        Invoke("resterPause", 1f);
    }

    public void change(int pos)
    {
        gameObject.GetComponent<Animator>().SetInteger("change", pos);
        temp = pos;
    }

    public void resetEgg()
    {
        gameObject.GetComponent<Animator>().SetBool("egg", false);
    }

    public void resterPause()
    {
        gameObject.GetComponent<SWS.splineMove>().Resume();       
    }

    public void spawnEgg()
    {
        // Maps temp 1 to 8 onto index temp − 1 of egg_ins_position, e.g. temp 3 gives index 2; any
        // other temp keeps the previous egg_spawn_pos.
        if (temp == 1)
        {
            egg_spawn_pos = 0;
        }
        else if (temp == 2)
        {
            egg_spawn_pos = 1;
        }
        else if (temp == 3)
        {
            egg_spawn_pos = 2;
        }
        else if (temp == 4)
        {
            egg_spawn_pos = 3;
        }
        else if (temp == 5)
        {
            egg_spawn_pos = 4;
        }
        else if (temp == 6)
        {
            egg_spawn_pos = 5;
        }
        else if (temp == 7)
        {
            egg_spawn_pos = 6;
        }
        else if (temp == 8)
        {
            egg_spawn_pos = 7;
        }

        // egg_ins_position needs at least eight entries, and each new egg replaces egg_ins, so
        // only the latest egg is referenced here.
        egg_ins = Instantiate(egg_prefab , egg_ins_position[egg_spawn_pos] , Quaternion.identity) as GameObject;
        egg_ins.transform.SetParent(egg_parent.transform);

        // Slot 1 gets order 7, slots 2, 4 and 5 get 6, and slots 3, 6, 7 and 8 get 5; any other
        // temp keeps the prefab's order.
        if(temp == 1)
        {
            egg_ins.GetComponent<SpriteRenderer>().sortingOrder = 7;
        }
        else if(temp == 2)
        {
            egg_ins.GetComponent<SpriteRenderer>().sortingOrder = 6;
        }
        else if (temp == 3)
        {
            egg_ins.GetComponent<SpriteRenderer>().sortingOrder = 5;
        }
        else if (temp == 4)
        {
            egg_ins.GetComponent<SpriteRenderer>().sortingOrder = 6;
        }
        else if (temp == 5)
        {
            egg_ins.GetComponent<SpriteRenderer>().sortingOrder = 6;
        }
        else if (temp == 6)
        {
            egg_ins.GetComponent<SpriteRenderer>().sortingOrder = 5;
        }
        else if (temp == 7)
        {
            egg_ins.GetComponent<SpriteRenderer>().sortingOrder = 5;
        }
        else if (temp == 8)
        {
            egg_ins.GetComponent<SpriteRenderer>().sortingOrder = 5;
        }      
    }

    /// <summary>
    /// Resets only this script's start flag before destroying the object; forAxe.ins.mode_is_on is
    /// left as it is.
    /// </summary>
    public void playerDieSoDestroy()
    {
        start_egg_worm_bool = false;

        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    public void whiteColor()
    {
        gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    }

}
