/*
 * Runs the lava ring mode. formLavaRing claims forAxe.ins.mode_is_on, places the ring and picks
 * how many lava men to spawn, then generateLavaMan and checkAllDied call each other through timed
 * Invoke calls until that count is reached. Each man is parented under the ring, so the ring's
 * child count tracks the men still present. Once it reaches zero, the ring plays its empty
 * animation, and changeModeTo1 removes it and returns to mode 1. Each throwLavaBomb_N fires a bomb
 * from man N, and its tween completion removes it again. No new men or bombs are created once
 * guiScript.ins.player_died is set.
 */
using DG.Tweening;
using UnityEngine;


public class mode_9_lava_script : MonoBehaviour
{
    public static mode_9_lava_script ins;

    public GameObject lava_ring_prefab;
    public GameObject lava_ring_ins;

    /// <summary>
    /// Prefab per slot; slot N always spawns at the same fixed position.
    /// </summary>
    public GameObject man_1_prefab;
    public GameObject man_2_prefab;
    public GameObject man_3_prefab;
    public GameObject man_4_prefab;
    public GameObject man_5_prefab;
    public GameObject man_6_prefab;
    public GameObject man_7_prefab;
    public GameObject man_8_prefab;


    /// <summary>
    /// Live man per slot; a slot holds at most one man, and it opens again once its man is
    /// destroyed and compares equal to null.
    /// </summary>
    public GameObject man_1_ins;
    public GameObject man_2_ins;
    public GameObject man_3_ins;
    public GameObject man_4_ins;
    public GameObject man_5_ins;
    public GameObject man_6_ins;
    public GameObject man_7_ins;
    public GameObject man_8_ins;

    /// <summary>
    /// Index k serves man k + 1, so both arrays need at least eight entries; lavaBomb_ins keeps
    /// only the latest bomb per man.
    /// </summary>
    public GameObject[] lavaBomb_prefab;
    public GameObject[] lavaBomb_ins;


    /// <summary>
    /// Successful spawns since formLavaRing; a roll that lands on an occupied slot is not counted.
    /// </summary>
    private int how_many_times;
    /// <summary>
    /// Number of men this ring must spawn before it can end.
    /// </summary>
    private int g_ran;

    /// <summary>
    /// Last man spawned, whatever its slot.
    /// </summary>
    public GameObject temp_lava_man;

    //audio
    public AudioClip lr_entry;
    public AudioClip lr_flow;
    public AudioClip lr_m_entry;
    public AudioClip lr_m_shoot;
    public AudioClip lr_m_exit;



    void Awake()
    {
        ins = this;
    }

    public void formLavaRing()
    {
        // Prevents a second ring; after changeModeTo1 destroys the ring, the reference compares
        // equal to null and a new ring can form.
        if(lava_ring_ins == null)
        {
            forAxe.ins.mode_is_on = true;

            lava_ring_ins = Instantiate(lava_ring_prefab, new Vector2(0f, 0f), Quaternion.identity) as GameObject;
            lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_entry);

            how_many_times = 0;

            // Integer Range excludes its maximum, so g_ran is 8 to 12, e.g. 10 means ten men must
            // appear before the ring can empty.
            g_ran = UnityEngine.Random.Range(8, 13);

            if(!guiScript.ins.player_died)
            {
                // If the player is already dead, the spawn chain never starts.
                Invoke("generateLavaMan", UnityEngine.Random.Range(1.5f, 3f));
            }            
        }
    }

    public void generateLavaMan()
    {
        if(!guiScript.ins.player_died)
        {
            // Switches the ring's source to the looping flow clip; Play runs on every spawn
            // attempt and so restarts the loop each time.
            lava_ring_ins.GetComponent<AudioSource>().clip = lr_flow;
            lava_ring_ins.GetComponent<AudioSource>().loop = true;
            lava_ring_ins.GetComponent<AudioSource>().Play();

            // Gives 1 to 8 with equal chance, one value per slot.
            int slot = UnityEngine.Random.Range(1,9);



            switch (slot)
            {
                case 1:
                    // An occupied slot skips the spawn without counting it. Example: with slot 4
                    // taken, rolling 4 leaves how_many_times unchanged, and checkAllDied tries
                    // again 4 s later.
                    if(man_1_ins == null)
                    {
                        man_1_ins = Instantiate(man_1_prefab, new Vector2(0f, 4.8f), Quaternion.identity) as GameObject;
                        temp_lava_man = man_1_ins;

                        // PlayOneShot on the same source plays the entry sound over the looping
                        // flow clip without stopping it.
                        lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_m_entry);

                        if (lava_ring_ins != null)
                        {
                            // This parenting is what lets checkAllDied count the men still present
                            // through the ring's childCount.
                            man_1_ins.gameObject.transform.SetParent(lava_ring_ins.transform);
                        }

                        how_many_times++;
                    }
                    break;
                case 2:
                    if (man_2_ins == null)
                    {
                        man_2_ins = Instantiate(man_2_prefab, new Vector2(4.3f, 4f), Quaternion.identity) as GameObject;
                        temp_lava_man = man_2_ins;
                        
                        lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_m_entry);

                        if (lava_ring_ins != null)
                        {
                            man_2_ins.gameObject.transform.SetParent(lava_ring_ins.transform);
                        }

                        how_many_times++;
                    }
                    break;
                case 3:
                    if (man_3_ins == null)
                    {
                        man_3_ins = Instantiate(man_3_prefab, new Vector2(6.6f, 1f), Quaternion.identity) as GameObject;
                        temp_lava_man = man_3_ins;
                        
                        lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_m_entry);

                        if (lava_ring_ins != null)
                        {
                            man_3_ins.gameObject.transform.SetParent(lava_ring_ins.transform);
                        }

                        how_many_times++;
                    }
                    break;
                case 4:
                    if (man_4_ins == null)
                    {
                        man_4_ins = Instantiate(man_4_prefab, new Vector2(4.65f, -2.75f), Quaternion.identity) as GameObject;
                        temp_lava_man = man_4_ins;
                        
                        lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_m_entry);

                        if (lava_ring_ins != null)
                        {
                            man_4_ins.gameObject.transform.SetParent(lava_ring_ins.transform);
                        }

                        how_many_times++;
                    }
                    break;
                case 5:
                    if (man_5_ins == null)
                    {
                        man_5_ins = Instantiate(man_5_prefab, new Vector2(0.15f, -3.8f), Quaternion.identity) as GameObject;
                        temp_lava_man = man_5_ins;
                        
                        lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_m_entry);

                        if (lava_ring_ins != null)
                        {
                            man_5_ins.gameObject.transform.SetParent(lava_ring_ins.transform);
                        }

                        how_many_times++;
                    }
                    break;
                case 6:
                    if (man_6_ins == null)
                    {
                        man_6_ins = Instantiate(man_6_prefab, new Vector2(-4.8f, -2.8f), Quaternion.identity) as GameObject;
                        temp_lava_man = man_6_ins;
                        
                        lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_m_entry);

                        if (lava_ring_ins != null)
                        {
                            man_6_ins.gameObject.transform.SetParent(lava_ring_ins.transform);
                        }

                        how_many_times++;
                    }
                    break;
                case 7:
                    if (man_7_ins == null)
                    {
                        man_7_ins = Instantiate(man_7_prefab, new Vector2(-6.6f, 1f), Quaternion.identity) as GameObject;
                        temp_lava_man = man_7_ins;
                        
                        lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_m_entry);

                        if (lava_ring_ins != null)
                        {
                            man_7_ins.gameObject.transform.SetParent(lava_ring_ins.transform);
                        }

                        how_many_times++;
                    }
                    break;
                case 8:
                    if (man_8_ins == null)
                    {
                        man_8_ins = Instantiate(man_8_prefab, new Vector2(-4.2f, 4f), Quaternion.identity) as GameObject;
                        temp_lava_man = man_8_ins;
                        
                        lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(lr_m_entry);

                        if (lava_ring_ins != null)
                        {
                            man_8_ins.gameObject.transform.SetParent(lava_ring_ins.transform);
                        }

                        how_many_times++;
                    }
                    break;
            }

            // Runs after every attempt, whether it spawned or not, so spawning continues until the
            // count is met.
            checkAllDied();
        }
    }

    public void checkAllDied()
    {
        // how_many_times starts at 0 and rises by at most one per attempt, so it reaches g_ran
        // exactly and never passes it; until then, another attempt follows 4 s later while the
        // player lives.
        if(g_ran != how_many_times)
        {
            if(!guiScript.ins.player_died)
            {
                Invoke("generateLavaMan", 4f);
            }           
        }
        else
        {
            // The men are direct children of the ring, so zero children means every spawned man is
            // gone; bombs sit under the men and are not counted here.
            if(lava_ring_ins.transform.childCount == 0)
            {
                lava_ring_ins.GetComponent<Animator>().SetBool("empty", true);
                // The 2 s delay gives the empty animation time to play before the ring is
                // destroyed.
                Invoke("changeModeTo1", 2f);
            }
            else
            {
                // Polls once a second until the last man is gone; this branch does not check
                // player_died.
                Invoke("checkAllDied", 1f);
            }
        }
    }

    public void changeModeTo1()
    {
        // Destroying the ring also removes anything still parented under it.
        Destroy(lava_ring_ins);
        forAxe.ins.mode1True();
    }



    /// <summary>
    /// man_1_ins must exist when this runs, because the bomb is parented to it and is removed along
    /// with him.
    /// </summary>
    public void throwLavaBomb_1()
    {
        if (!guiScript.ins.player_died)
        {
            lavaBomb_ins[0] = Instantiate(lavaBomb_prefab[0], new Vector2(0f, 5.15f), Quaternion.identity) as GameObject;
            lavaBomb_ins[0].transform.rotation = Quaternion.Euler(0f,0f,90f);

            // As the man's child, the bomb is destroyed with him if he goes before the tween ends.
            lavaBomb_ins[0].gameObject.transform.SetParent(man_1_ins.transform);

            // DOMove works in world space, so the bomb flies from (0, 5.15) to (0, −12) over 5 s
            // regardless of its parent, and then destroyLavaBomb_0 removes it.
            lavaBomb_ins[0].transform.DOMove(new Vector2(0f, -12f), 5f).OnComplete(destroyLavaBomb_0);
        }
    }

    /// <summary>
    /// Same pattern for man 2, using index 1, tilted 35° and flying down to the left.
    /// </summary>
    public void throwLavaBomb_2()
    {
        if (!guiScript.ins.player_died)
        {
            lavaBomb_ins[1] = Instantiate(lavaBomb_prefab[1],new Vector2 (4.2f , 4.5f) , Quaternion.identity) as GameObject;
            lavaBomb_ins[1].transform.rotation = Quaternion.Euler(0f, 0f, 35f);

            lavaBomb_ins[1].gameObject.transform.SetParent(man_2_ins.transform);

            lavaBomb_ins[1].transform.DOMove(new Vector2(-15f, -11.5f), 5f).OnComplete(destroyLavaBomb_1);
        }
    }

    public void throwLavaBomb_3()
    {
        if (!guiScript.ins.player_died)
        {
            // This bomb keeps the prefab's rotation and flies level to the left.
            lavaBomb_ins[2] = Instantiate(lavaBomb_prefab[2], new Vector2(6f, 1.8f), Quaternion.identity) as GameObject;

            lavaBomb_ins[2].gameObject.transform.SetParent(man_3_ins.transform);

            lavaBomb_ins[2].transform.DOMove(new Vector2(-15f, -0.75f), 5f).OnComplete(destroyLavaBomb_2);
        }
    }

    /// <summary>
    /// Man 4 fires up and to the left at −35° from index 3.
    /// </summary>
    public void throwLavaBomb_4()
    {
        if (!guiScript.ins.player_died)
        {
            lavaBomb_ins[3] = Instantiate(lavaBomb_prefab[3], new Vector2(4.3f, -1.5f), Quaternion.identity) as GameObject;
            lavaBomb_ins[3].transform.rotation = Quaternion.Euler(0f, 0f, -35f);

            lavaBomb_ins[3].gameObject.transform.SetParent(man_4_ins.transform);

            lavaBomb_ins[3].transform.DOMove(new Vector2(-13f, 6.5f), 5f).OnComplete(destroyLavaBomb_3);
        }
    }

    /// <summary>
    /// Man 5 fires straight up at −90° from index 4.
    /// </summary>
    public void throwLavaBomb_5()
    {
        if (!guiScript.ins.player_died)
        {
            lavaBomb_ins[4] = Instantiate(lavaBomb_prefab[4], new Vector2(0.1f, -2.5f), Quaternion.identity) as GameObject;
            lavaBomb_ins[4].transform.rotation = Quaternion.Euler(0f, 0f, -90f);

            lavaBomb_ins[4].gameObject.transform.SetParent(man_5_ins.transform);

            lavaBomb_ins[4].transform.DOMove(new Vector2(0.1f, 11f), 5f).OnComplete(destroyLavaBomb_4);
        }
    }

    /// <summary>
    /// Man 6 fires up and to the right at 35° from index 5.
    /// </summary>
    public void throwLavaBomb_6()
    {
        if (!guiScript.ins.player_died)
        {
            lavaBomb_ins[5] = Instantiate(lavaBomb_prefab[5],new Vector2(-4.5f , -1.5f) , Quaternion.identity) as GameObject;
            lavaBomb_ins[5].transform.rotation = Quaternion.Euler(0f , 0f , 35f);

            lavaBomb_ins[5].gameObject.transform.SetParent(man_6_ins.transform);

            lavaBomb_ins[5].transform.DOMove(new Vector2(15f, 7f), 5f).OnComplete(destroyLavaBomb_5);
        }      
    }

    /// <summary>
    /// Man 7 fires level to the right with the prefab's rotation.
    /// </summary>
    public void throwLavaBomb_7()
    {
        if (!guiScript.ins.player_died)
        {
            lavaBomb_ins[6] = Instantiate(lavaBomb_prefab[6],new Vector2(-6f , 1.5f) , Quaternion.identity) as GameObject;

            lavaBomb_ins[6].gameObject.transform.SetParent(man_7_ins.transform);

            lavaBomb_ins[6].transform.DOMove(new Vector2(15f, -0.5f), 5f).OnComplete(destroyLavaBomb_6);
        }
    }

    /// <summary>
    /// Man 8 fires down and to the right at −35° from index 7.
    /// </summary>
    public void throwLavaBomb_8()
    {
        if (!guiScript.ins.player_died)
        {
            lavaBomb_ins[7] = Instantiate(lavaBomb_prefab[7],new Vector2(-4.15f , 4.5f) , Quaternion.identity) as GameObject;
            lavaBomb_ins[7].transform.rotation = Quaternion.Euler(0f , 0f , -35f);

            lavaBomb_ins[7].gameObject.transform.SetParent(man_8_ins.transform);

            lavaBomb_ins[7].transform.DOMove(new Vector2(14f, -10f), 5f).OnComplete(destroyLavaBomb_7);
        }
    }


    /// <summary>
    /// Removes man 1's first child, which is the bomb from throwLavaBomb_1 when it is his only
    /// child; destroy methods are numbered one lower than the throw methods they serve.
    /// </summary>
    public void destroyLavaBomb_0()
    {
        if (man_1_ins.transform.GetChild(0).gameObject != null)
        {
            Destroy(man_1_ins.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Cleans up after throwLavaBomb_2 by removing man 2's first child.
    /// </summary>
    public void destroyLavaBomb_1()
    {
        if (man_2_ins.transform.GetChild(0).gameObject != null)
        {
            Destroy(man_2_ins.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Cleans up after throwLavaBomb_3 by removing man 3's first child.
    /// </summary>
    public void destroyLavaBomb_2()
    {
        if (man_3_ins.transform.GetChild(0).gameObject != null)
        {
            Destroy(man_3_ins.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Cleans up after throwLavaBomb_4 by removing man 4's first child.
    /// </summary>
    public void destroyLavaBomb_3()
    {
        if (man_4_ins.transform.GetChild(0).gameObject != null)
        {
            Destroy(man_4_ins.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Cleans up after throwLavaBomb_5 by removing man 5's first child.
    /// </summary>
    public void destroyLavaBomb_4()
    {
        if (man_5_ins.transform.GetChild(0).gameObject != null)
        {
            Destroy(man_5_ins.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Cleans up after throwLavaBomb_6 by removing man 6's first child.
    /// </summary>
    public void destroyLavaBomb_5()
    {
        if (man_6_ins.transform.GetChild(0).gameObject != null)
        {
            Destroy(man_6_ins.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Cleans up after throwLavaBomb_7 by removing man 7's first child.
    /// </summary>
    public void destroyLavaBomb_6()
    {
        if (man_7_ins.transform.GetChild(0).gameObject != null)
        {
            Destroy(man_7_ins.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Cleans up after throwLavaBomb_8 by removing man 8's first child.
    /// </summary>
    public void destroyLavaBomb_7()
    {
        if (man_8_ins.transform.GetChild(0).gameObject != null)
        {
            Destroy(man_8_ins.transform.GetChild(0).gameObject);
        }
    }

}
