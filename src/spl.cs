/*
 * Controls a player that runs along a spline path with eight stops and fights from whichever stop
 * it halts at. The player picks a target stop with run(), which moves the indicator there and
 * resumes the mover. reachedPoint is given the index of each point arrived at. It halts the player
 * and fires that point's trigger only when the point equals the target; at any other point the
 * player keeps running. posIndex, curr and stay are the state these methods share. shoot needs all
 * three, and collisions with named hazards lead to playerIsHurt.
 */
using UnityEngine;
using SWS;

public class spl : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; if several instances exist, the last one to awaken is kept.
    /// </summary>
    public static spl ins;

    /// <summary>
    /// When true, Awake deletes every saved PlayerPrefs value at startup.
    /// </summary>
    public bool clear_all;

    public Transform player;
    /// <summary>
    /// Target stop, kept in 0..7 by run's modulo 8.
    /// </summary>
    public int posIndex = 0;

    /// <summary>
    /// Last point passed to reachedPoint; shoot compares it with posIndex.
    /// </summary>
    public int curr ;

    /// <summary>
    /// True only while halted at the target stop; run and non-target arrivals clear it.
    /// </summary>
    public bool stay = false;

    public splineMove playerMover;
    public Animator anim_player;

    public GameObject indicator_pt;

    /// <summary>
    /// Both arrays are indexed by posIndex, so each needs at least eight entries.
    /// </summary>
    public Vector2[] indi_points;
    public float[] rotation_indi_pts;


    public AudioSource player_source;
    public AudioClip axe_throw_sound;
    public AudioClip player_hurt_sound;
    public AudioClip player_got_life_sound;
    public AudioClip baby_die_sound;
    public AudioClip[] ghost_die_sound_ar;

    void Awake()
    {
        ins = this;

        if (clear_all)
        {
            PlayerPrefs.DeleteAll();
        }



        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    // Start is called before the first frame update
    void Start()
    {
        
        // The player object must carry splineMove and Animator components, and movement starts at
        // once.
        playerMover = player.GetComponent<splineMove>();
        anim_player = player.GetComponent<Animator>();
           playerMover.StartMove();
 
      

    }



    public void reachedPoint(int point)
    {

        curr = point;
        // Arriving at the target mutes the running sound, hides the indicator, sets morepress to 0
        // and pauses the mover.
        if (posIndex == point)
        {
            
            guiScript.ins.running_source.GetComponent<AudioSource>().mute = true;
            indicator_pt.gameObject.SetActive(false);
            anim_player.SetInteger("morepress", 0);
            stay = true;
            // Points 0 to 7 each fire a trigger of the same name; any other index fires none but
            // still pauses.
            switch (point)
            {
                case 0:
                    anim_player.SetTrigger("0");
                    break;
                case 1:
                    anim_player.SetTrigger("1");
                    break;
                case 2:
                    anim_player.SetTrigger("2");
                    break;
                case 3:
                    anim_player.SetTrigger("3");
                    break;
                case 4:
                    anim_player.SetTrigger("4");
                    break;
                case 5:
                    anim_player.SetTrigger("5");
                    break;
                case 6:
                    anim_player.SetTrigger("6");
                    break;

                case 7:
                    anim_player.SetTrigger("7");
                    break;
                default:
                    break;
            }


            playerMover.Pause(0f);
        }
        else
        {
            // At a point other than the target, morepress gets the point index, with point 0 sent
            // as 8 because 0 is the value set on arrival at the target. For example, passing point
            // 3 sets idle 9 and morepress 3.
            stay = false;
            anim_player.ResetTrigger("shoot");
             guiScript.ins.running_source.GetComponent<AudioSource>().mute = false;
            if (point == 0)
            {
                anim_player.SetInteger("morepress", 8);
            }
            else
            {
                anim_player.SetInteger("idle", 9);
                anim_player.SetInteger("morepress", point);
            }

            
        }
    }

    public void shoot()
    {

        // Nothing in this file clears the flag set here.
        if (forAxe.ins.current_axe == 0)
        {
            forAxe.ins.no_axe_bool = true;
        }

        if (!guiScript.ins.player_died && !forAxe.ins.no_axe_bool)
        {
            // Fires only when halted at the target; otherwise it drops any queued shoot and
            // resends morepress with reachedPoint's 0-to-8 mapping.
            if (curr == posIndex && stay)
            {
                anim_player.SetTrigger("shoot");
            }
            else
            {
                anim_player.ResetTrigger("shoot");
                anim_player.SetInteger("morepress", playerMover.currentPoint == 0 ? 8 : playerMover.currentPoint);
            }
        }
        
      
    }

    public void generateAxe()
    {
        if (!guiScript.ins.player_died)
        {
            forAxe.ins.axeIns();
        }
    }

    public void run()
    {
        if (!guiScript.ins.player_died)
        {
            // For example, a posIndex of 7 becomes 8 and then 0, so the eight stops repeat in a
            // cycle.
            posIndex++;

            posIndex = posIndex % 8;

            stay = false;
            indicator_pt.gameObject.SetActive(true);
            indicator_pt.transform.position = indi_points[posIndex];
            indicator_pt.transform.rotation = Quaternion.Euler(0, 0, rotation_indi_pts[posIndex]);

            anim_player.SetInteger("run", playerMover.currentPoint + 1);
             guiScript.ins.running_source.GetComponent<AudioSource>().mute = false;
            playerMover.Resume();
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {

        // The name checks are separate ifs, so one collider whose name matches several patterns
        // causes several hurts.
        if (coll.name.Contains("tongue_c"))
        {
            PlayerPrefsX.SetBool("toad_touched", false);
            playerIsHurt();
        }
        if (coll.name == "goblin_mode6")
        {
            playerIsHurt();
        }
        if (coll.name.Contains("egg_baby"))
        {
            // Disabling the egg's collider stops it from triggering again while its w_die
            // animation plays.
            coll.GetComponent<BoxCollider2D>().enabled = false;
            coll.gameObject.GetComponent<Animator>().SetBool("w_die", true);
            playerIsHurt();



        }
        if (coll.name.Contains("Demon_fly")  || coll.name.Contains("Bomb") || coll.name.Contains("snake"))
        {
            playerIsHurt();
        }


    }



    public void playerIsHurt()
    {


  
        // Hits are ignored once health is not above zero. The Invoke strings must match the method
        // names below.
        if (guiScript.ins.health_value > 0)
        {

            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
            guiScript.ins.blood_IMG.gameObject.SetActive(true);
            player_source.PlayOneShot(player_hurt_sound);

            Invoke("normalColorPlayer", .1f);
            Invoke("bloodImgFalse", .5f);

            guiScript.ins.playerDieFunction();
        }


    }

    void normalColorPlayer()
    {
        gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    }

    void bloodImgFalse()
    {
        guiScript.ins.blood_IMG.gameObject.SetActive(false);
    }
}
