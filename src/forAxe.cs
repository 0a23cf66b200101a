/*
 * Throws axes from the player along eight fixed paths, counts and refills the axe supply, and
 * resolves what each axe hit does to ghosts and boss enemies. A hit arrives through
 * OnTriggerEnter2D, which finds the touching axe among this object's children, lowers the target's
 * health, resizes its bar, adds score and power, and usually calls spawnGhostFunc for the next
 * wave. spawnGhostFunc reads the mode flags set by the modeNTrue methods. Mode 1 spawns ghosts in
 * score tiers and may start the bsod event or a small ghost, while each other mode starts its
 * enemy through a start method that retries every 2 s until the ghost parent is empty. Much of the
 * timing uses Invoke with method names as strings, so renaming an invoked method silently breaks
 * its scheduled calls.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Holds all shared game-flow state for the axe, power, bsod and mode systems, and other scripts
/// reach it through the static ins.
/// </summary>
public class forAxe : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if more than one instance exists, the one whose Awake runs last is the
    /// one other scripts see.
    /// </summary>
    public static forAxe ins;

    /// <summary>
    /// Shown or hidden per mode by the start methods. power_button.interactable also marks a full
    /// power bar, which checkAgainForPower relies on.
    /// </summary>
    public Button shoot_button, power_button;

    //axe index is current direction of player
    public GameObject[] axe_prefab_ar;
    /// <summary>
    /// Only the most recent axe is kept here; a hit destroys the thrown axe that touches the target.
    /// </summary>
    GameObject axe_instant; //for storing instant created axe prefab

    //Score counter for spawning Ghost
    public int slot_1, slot_2, slot_3;

    //Power ups related code
    public GameObject power_gm;
    /// <summary>
    /// power_fill_img.fillAmount, from 0 to 1, is the power meter itself; power_glow is shown only
    /// while the meter is full and unused.
    /// </summary>
    public Image power_fill_img, power_glow;

    //Bsod related code
    public bool bsod_on;
    /// <summary>
    /// Cleared by canStartSmallGhost, 25 s after startSmallGhost or 2 s after each mode 3 round,
    /// which spaces out small ghost appearances.
    /// </summary>
    public bool small_ghost_on; //SMALL GHOST VARIABLE FOR SPAWNING
    public GameObject small_ghost; //SMALL GHOST, only active it will start movimg
    public GameObject small_ghost_2; //"SMALL GHOST 2" only active it will start movimg

    //INNER BARS FOR BOSS FIGHTS
    public GameObject smal_ghost_inner_bar, smal_ghost_2_inner_bar, egg_worm_inner_bar, goblin_inner_bar;
    /// <summary>
    /// Set on every egg worm hit so resetEggWorm, run 2 s after the kill, knows which object to
    /// restore; it stays null until the first hit.
    /// </summary>
    public GameObject eggWorm_ins;

    //controls power button
    public bool power_inUse;

    //Axe related code
    public bool no_axe_bool;
    /// <summary>
    /// Axes left to throw. axeIns lowers it by one per throw, and the refill coroutine sets it back
    /// to 10, or 20 with guiScript.ins.doubleAxe_bool.
    /// </summary>
    public int current_axe;
    public Text current_axe_text;
    public Image axe_counter_fill_IMG;
    /// <summary>
    /// Latch that keeps a single refill coroutine running; axeIns sets it when it starts the
    /// coroutine and the coroutine clears it when the bar is full.
    /// </summary>
    public bool start_axe_counter;
    /// <summary>
    /// Starts at 0 and is only set inside the refill coroutine, so the first tick's wait depends on
    /// the mode at that moment.
    /// </summary>
    float fill_tick; //Variable for increasing axes fill

    /// <summary>
    /// spawnGhostFunc only acts when the flags match one of its exact patterns, with a single mode
    /// set; mode2_isOn marks that the bat wave was already started so repeated calls in mode 2 do
    /// nothing.
    /// </summary>
    public bool mode1, mode2, mode3, mode2_isOn, mode4, mode5, mode6, mode7, mode8, mode9, mode10, mode_is_on;

    //For limiting ghosts in small ghost mode 2
    int small_ghost_2_counter;

    /// <summary>
    /// Two hits kill a small ghost: the first halves its bar and the second runs the death branch.
    /// OnTriggerEnter2D only counts down, and it never resets this counter.
    /// </summary>
    public int small_ghost_health = 2;
    public int small_ghost_2_health = 2;
    /// <summary>
    /// Ten hits kill the egg worm, and its bar shrinks by a tenth per hit; resetEggWorm sets this
    /// back to 10.
    /// </summary>
    public int egg_worm_health = 10;
    /// <summary>
    /// Five hits kill the goblin, and its bar shrinks by 0.2 per hit; no method in this class
    /// resets it.
    /// </summary>
    public int goblin_health = 5;

    //Current state
    public int current = 1;

    /// <summary>
    /// Each lava man takes three hits, and its counter is set back to 3 right when it dies, so the
    /// next lava man with that name starts fresh.
    /// </summary>
    public int lm_1_health = 3;
    public int lm_2_health = 3;
    public int lm_3_health = 3;
    public int lm_4_health = 3;
    public int lm_5_health = 3;
    public int lm_6_health = 3;
    public int lm_7_health = 3;
    public int lm_8_health = 3;

    /// <summary>
    /// Each bar is shown for one second after a hit on its lava man; its first child is the part
    /// whose x scale shows the health.
    /// </summary>
    public GameObject lm_1_inner_bar;
    public GameObject lm_2_inner_bar;
    public GameObject lm_3_inner_bar;
    public GameObject lm_4_inner_bar;
    public GameObject lm_5_inner_bar;
    public GameObject lm_6_inner_bar;
    public GameObject lm_7_inner_bar;
    public GameObject lm_8_inner_bar;

    /// <summary>
    /// Publishes this instance before any Start runs, so other scripts can use ins from their own
    /// Start.
    /// </summary>
    void Awake()
    {
        ins = this;
    }
    /// <summary>
    /// Hit handling for the thrown axe. Every hit destroys the thrown axe (a child tagged "a") that
    /// touches the target. Each target type keeps its own health counter, and its bar is scaled in
    /// proportion to that counter.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        // Only axes parented to this object by axeIns are searched; axe_hit stays null when none
        // of them is touching coll.
        GameObject axe_hit = null;
        foreach (Transform axe in transform)
        {
            // When several axes touch coll at once, the last one in child order is chosen, so a
            // single hit removes only that axe.
            if (axe.tag == "a" && axe.GetComponent<Collider2D>().IsTouching(coll))
                axe_hit = axe.gameObject;
        }

        // Plain ghosts are matched by tag and die in one hit.
        if (coll.gameObject.tag == "ghost")
        {
            // The collider is disabled first so the dying ghost cannot trigger a second hit while
            // its hit animation plays.
            coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            // The ghost is paused, not destroyed, here, so it may still be a child of the ghost
            // parent when spawnGhostFunc counts children.
            coll.gameObject.transform.DOPause();
            coll.gameObject.GetComponent<Animator>().SetBool("hit", true);
            // Random.Range with int bounds excludes the upper bound, so every clip in
            // ghost_die_sound_ar can be picked and no index runs past the end.
            spl.ins.player_source.PlayOneShot(spl.ins.ghost_die_sound_ar[Random.Range(0, spl.ins.ghost_die_sound_ar.Length)], 0.5f);

            Destroy(axe_hit);
            // Power is added and the score raised before spawnGhostFunc runs, since spawnGhostFunc
            // reads guiScript.ins.score to choose a spawn tier.
            startPowerFill();
            guiScript.ins.scoreIncrementFunc();
            spawnGhostFunc();
        }

        // These two names are matched exactly, so an object whose name carries a suffix such as
        // "(Clone)" falls through, unlike the Contains checks further down.
        if (coll.name == "small_ghost" || coll.name == "small_ghost_2")
        {
            if (coll.name == "small_ghost")
            {
                // Trace: health 2 → 1 sets the bar to half width; the next hit, 1 → 0, collapses
                // the bar to zero and runs the death steps.
                small_ghost_health--;

                if (small_ghost_health == 1)
                {
                    smal_ghost_inner_bar.transform.localScale = new Vector2(0.5f, 1f);
                }

                Destroy(axe_hit);

                if (small_ghost_health == 0)
                {
                    // The hit animation is raised and the attack animation cleared together so the
                    // small ghost stops attacking as it dies.
                    coll.gameObject.GetComponent<Animator>().SetBool("hit", true);
                    coll.gameObject.GetComponent<Animator>().SetBool("attack", false);
                    spl.ins.player_source.PlayOneShot(spl.ins.baby_die_sound);
                    smal_ghost_inner_bar.transform.localScale = new Vector2(0f, 0f);
                    small_ghost_script.ins.nowStop = false;

                    // Disabling the collider stops later hits, which keeps the counter from going
                    // below zero.
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    coll.gameObject.transform.DOPause();

                    startPowerFill();
                    guiScript.ins.scoreIncrementFunc();
                    spawnGhostFunc();
                }
            }

            if (coll.name == "small_ghost_2")
            {
                // Same two-hit rule as the first small ghost, with its own counter and bar so both
                // can be fought at once in mode 3.
                small_ghost_2_health--;

                if (small_ghost_2_health == 1)
                {
                    smal_ghost_2_inner_bar.transform.localScale = new Vector2(0.5f, 1f);
                }

                Destroy(axe_hit);

                if (small_ghost_2_health == 0)
                {
                    coll.gameObject.GetComponent<Animator>().SetBool("hit", true);
                    coll.gameObject.GetComponent<Animator>().SetBool("attack", false);
                    spl.ins.player_source.PlayOneShot(spl.ins.baby_die_sound);
                    smal_ghost_2_inner_bar.transform.localScale = new Vector2(0f, 0f);
                    small_ghost_script_2.ins.nowStop2 = false;

                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    coll.gameObject.transform.DOPause();

                    startPowerFill();
                    guiScript.ins.scoreIncrementFunc();
                    spawnGhostFunc();
                }
            }

        }

        // Contains matches any name that includes this text, clones too; a single hit ends the
        // shadow khan.
        if (coll.name.Contains("shadowkhan"))
        {
            // Stores false under "shadow_ther" through PlayerPrefsX, so the value persists between
            // sessions.
            PlayerPrefsX.SetBool("shadow_ther", false);
            coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_5_shadowKhan_script.ins.sk_hit);
            guiScript.ins.scoreIncrementFunc();
            Destroy(axe_hit);
            coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            coll.gameObject.GetComponent<Animator>().SetTrigger("exit");
            // Stopping by name only affects a coroutine that was started with its name as a
            // string.
            mode_5_shadowKhan_script.ins.StopCoroutine("sKshoot");
            mode_5_shadowKhan_script.ins.startDestroyingSKClones();
            startPowerFill();

            spawnGhostFunc();
        }

        // The egg worm is matched exactly by name and loses one health per hit.
        if (coll.name == "egg_worm_mode7")
        {
            eggWorm_ins = coll.gameObject;

            egg_worm_health--;

            // Each branch from 9 down to 1 plays the hit sound, tints the worm red and sets the
            // bar width to health divided by 10; for example, the third hit leaves 7 and a 0.7
            // bar.
            if (egg_worm_health == 9)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                // whiteEggWorm runs 0.15 s later to undo the red tint, which gives a short flash.
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.9f, 1f);
            }
            else if (egg_worm_health == 8)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.8f, 1f);
            }
            else if (egg_worm_health == 7)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.7f, 1f);
            }
            else if (egg_worm_health == 6)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.6f, 1f);
            }
            else if (egg_worm_health == 5)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.5f, 1f);
            }
            else if (egg_worm_health == 4)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.4f, 1f);
            }
            else if (egg_worm_health == 3)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.3f, 1f);
            }
            else if (egg_worm_health == 2)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.2f, 1f);
            }
            else if (egg_worm_health == 1)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteEggWorm", 0.15f);
                egg_worm_inner_bar.transform.localScale = new Vector2(0.1f, 1f);
            }

            // Runs for every egg worm hit, the killing one included.
            Destroy(axe_hit);

            if (egg_worm_health == 0)
            {
                coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                coll.gameObject.GetComponent<Animator>().SetInteger("change", 0);
                coll.gameObject.GetComponent<Animator>().SetInteger("entry", 0);
                // DOKill(false) stops the worm's tweens where they are without jumping them to
                // their end values.
                coll.gameObject.transform.DOKill(false);
                egg_worm_inner_bar.transform.localScale = new Vector2(0f, 0f);

                coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_die);
                startPowerFill();
                // The 2 s delay lets the die animation play before resetEggWorm moves the worm
                // away and restores its state.
                Invoke("resetEggWorm", 2f);
                // mode1True returns the game to mode 1 and itself calls spawnGhostFunc, so ghost
                // spawning resumes right after the worm dies.
                mode1True();
                guiScript.ins.scoreIncrementFunc();
                if (!mode1)
                    spawnGhostFunc();
            }
        }

        // The axe is removed before the health check, so every goblin hit uses up the axe.
        if (coll.name == "goblin_mode6")
        {
            Destroy(axe_hit);
            goblin_health--;

            // These are separate ifs, but after one decrement only one can match; each sets the
            // bar to health × 0.2, so health 3 gives 0.6.
            if (goblin_health == 4)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(goblin_mode5_script.ins.g_hit);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteGoblin", 0.15f);
                goblin_inner_bar.transform.localScale = new Vector2(0.8f, 1f);
            }
            if (goblin_health == 3)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(goblin_mode5_script.ins.g_hit);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteGoblin", 0.15f);
                goblin_inner_bar.transform.localScale = new Vector2(0.6f, 1f);
            }
            if (goblin_health == 2)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(goblin_mode5_script.ins.g_hit);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteGoblin", 0.15f);
                goblin_inner_bar.transform.localScale = new Vector2(0.4f, 1f);
            }
            if (goblin_health == 1)
            {
                coll.gameObject.GetComponent<AudioSource>().PlayOneShot(goblin_mode5_script.ins.g_hit);
                coll.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                Invoke("whiteGoblin", 0.15f);
                goblin_inner_bar.transform.localScale = new Vector2(0.2f, 1f);
            }
            // At zero health the goblin script's destroyGoblin ends the fight, the bar collapses
            // and the collider is disabled against further hits.
            if (goblin_health == 0)
            {
                goblin_mode5_script.ins.destroyGoblin();
                goblin_inner_bar.transform.localScale = new Vector2(0f, 0f);
                coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                startPowerFill();
                guiScript.ins.scoreIncrementFunc();
            }
        }

        //IF AXE HITS BABY GHOST
        if (coll.name.Contains("egg_baby"))
        {
            // Baby ghosts die in one hit; Contains matches every numbered or cloned name that
            // includes "egg_baby".
            guiScript.ins.scoreIncrementFunc();
            // Turning off looping and clearing the clip silences the baby's ongoing sound;
            // PlayOneShot still plays the die clip, because it does not use the source's clip.
            coll.gameObject.GetComponent<AudioSource>().loop = false;
            coll.gameObject.GetComponent<AudioSource>().clip = null;
            coll.gameObject.GetComponent<AudioSource>().PlayOneShot(mode_7_egg_worm_script.ins.ew_b_die, 1f);
            Destroy(axe_hit);
            // The baby's parent must carry an Animator, because the "diss" flag is set on the
            // parent rather than on the baby.
            coll.gameObject.transform.parent.gameObject.GetComponent<Animator>().SetBool("diss", true);
            coll.gameObject.transform.DOPause();
            coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            coll.gameObject.GetComponent<Animator>().SetBool("die", true);
            startPowerFill();
            spawnGhostFunc();
        }

        // Lava men share one handler, with one counter and one bar per index; the axe is destroyed
        // once, after all index checks.
        if (coll.name.Contains("lava_man"))
        {
            if (coll.name.Contains("lava_man_1"))
            {
                // The bar steps through widths 0.6, 0.3 and 0 as health goes 2, 1, 0.
                lm_1_health--;

                if (lm_1_health == 2)
                {
                    // The bar is shown only briefly: lm_1_false hides it one second later. A
                    // second hit within that second adds another pending call, so the bar hides
                    // one second after the first of them.
                    lm_1_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_1_false", 1f);
                    lm_1_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.6f, 1f);
                }

                if (lm_1_health == 1)
                {
                    lm_1_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_1_false", 1f);
                    lm_1_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.3f, 1f);
                }

                if (lm_1_health == 0)
                {

                    // On the killing hit the bar still flashes, empty, for one second before
                    // lm_1_false hides it.
                    lm_1_inner_bar.SetActive(true);
                    Invoke("lm_1_false", 1f);
                    lm_1_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0f, 1f);
                    coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    guiScript.ins.scoreIncrementFunc();
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_exit, 0.5f);
                    // Health is restored at death, while the disabled collider keeps this dying
                    // lava man from taking more hits.
                    lm_1_health = 3;

                }
            }

            if (coll.name.Contains("lava_man_2"))
            {
                // Same three-hit rule as lava man 1, using the second counter and bar.
                lm_2_health--;

                if (lm_2_health == 2)
                {

                    lm_2_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_2_false", 1f);
                    lm_2_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.6f, 1f);
                }

                if (lm_2_health == 1)
                {
                    lm_2_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_2_false", 1f);
                    lm_2_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.3f, 1f);
                }

                if (lm_2_health == 0)
                {

                    lm_2_inner_bar.SetActive(true);
                    Invoke("lm_2_false", 1f);
                    lm_2_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0f, 1f);
                    coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    guiScript.ins.scoreIncrementFunc();
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_exit, 0.5f);
                    lm_2_health = 3;
                }
            }

            if (coll.name.Contains("lava_man_3"))
            {
                // Same three-hit rule, third counter and bar.
                lm_3_health--;

                if (lm_3_health == 2)
                {
                    lm_3_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_3_false", 1f);
                    lm_3_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.6f, 1f);
                }

                if (lm_3_health == 1)
                {
                    lm_3_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_3_false", 1f);
                    lm_3_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.3f, 1f);
                }

                if (lm_3_health == 0)
                {

                    lm_3_inner_bar.SetActive(true);
                    Invoke("lm_3_false", 1f);
                    lm_3_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0f, 1f);
                    coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    guiScript.ins.scoreIncrementFunc();
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_exit, 0.5f);
                    lm_3_health = 3;
                }
            }

            if (coll.name.Contains("lava_man_4"))
            {
                // Same three-hit rule, fourth counter and bar.
                lm_4_health--;

                if (lm_4_health == 2)
                {
                    lm_4_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_4_false", 1f);
                    lm_4_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.6f, 1f);
                }

                if (lm_4_health == 1)
                {
                    lm_4_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_4_false", 1f);
                    lm_4_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.3f, 1f);
                }

                if (lm_4_health == 0)
                {

                    lm_4_inner_bar.SetActive(true);
                    Invoke("lm_4_false", 1f);
                    lm_4_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0f, 1f);
                    coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    guiScript.ins.scoreIncrementFunc();
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_exit, 0.5f);
                    lm_4_health = 3;
                }
            }

            if (coll.name.Contains("lava_man_5"))
            {
                // Same three-hit rule, fifth counter and bar.
                lm_5_health--;

                if (lm_5_health == 2)
                {
                    lm_5_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_5_false", 1f);
                    lm_5_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.6f, 1f);
                }

                if (lm_5_health == 1)
                {
                    lm_5_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_5_false", 1f);
                    lm_5_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.3f, 1f);
                }

                if (lm_5_health == 0)
                {

                    lm_5_inner_bar.SetActive(true);
                    Invoke("lm_5_false", 1f);
                    lm_5_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0f, 1f);
                    coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    guiScript.ins.scoreIncrementFunc();
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_exit, 0.5f);
                    lm_5_health = 3;
                }
            }

            if (coll.name.Contains("lava_man_6"))
            {
                // Same three-hit rule, sixth counter and bar.
                lm_6_health--;

                if (lm_6_health == 2)
                {
                    lm_6_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_6_false", 1f);
                    lm_6_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.6f, 1f);
                }

                if (lm_6_health == 1)
                {
                    lm_6_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_6_false", 1f);
                    lm_6_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.3f, 1f);
                }

                if (lm_6_health == 0)
                {

                    lm_6_inner_bar.SetActive(true);
                    Invoke("lm_6_false", 1f);
                    lm_6_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0f, 1f);
                    coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    guiScript.ins.scoreIncrementFunc();
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_exit, 0.5f);
                    lm_6_health = 3;
                }
            }

            if (coll.name.Contains("lava_man_7"))
            {
                // Same three-hit rule, seventh counter and bar.
                lm_7_health--;

                if (lm_7_health == 2)
                {
                    lm_7_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_7_false", 1f);
                    lm_7_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.6f, 1f);
                }

                if (lm_7_health == 1)
                {
                    lm_7_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_7_false", 1f);
                    lm_7_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.3f, 1f);
                }

                if (lm_7_health == 0)
                {

                    lm_7_inner_bar.SetActive(true);
                    Invoke("lm_7_false", 1f);
                    lm_7_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0f, 1f);
                    coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    guiScript.ins.scoreIncrementFunc();
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_exit, 0.5f);
                    lm_7_health = 3;
                }
            }

            if (coll.name.Contains("lava_man_8"))
            {
                // Same three-hit rule, eighth counter and bar.
                lm_8_health--;

                if (lm_8_health == 2)
                {
                    lm_8_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_8_false", 1f);
                    lm_8_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.6f, 1f);
                }

                if (lm_8_health == 1)
                {
                    lm_8_inner_bar.SetActive(true);
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_shoot, 0.65f);
                    Invoke("lm_8_false", 1f);
                    lm_8_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0.3f, 1f);
                }

                if (lm_8_health == 0)
                {

                    lm_8_inner_bar.SetActive(true);
                    Invoke("lm_8_false", 1f);
                    lm_8_inner_bar.transform.GetChild(0).transform.localScale = new Vector2(0f, 1f);
                    coll.gameObject.GetComponent<Animator>().SetBool("die", true);
                    coll.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    guiScript.ins.scoreIncrementFunc();
                    mode_9_lava_script.ins.lava_ring_ins.GetComponent<AudioSource>().PlayOneShot(mode_9_lava_script.ins.lr_m_exit, 0.5f);
                    lm_8_health = 3;
                }
            }


            // A single destroy covers every lava man index, because each index branch above leaves
            // the axe in place.
            Destroy(axe_hit);

        }
    }

    /// <summary>
    /// Invoke target run one second after a hit on lava man 1; it hides that lava man's bar, and
    /// the next seven methods do the same for their own indexes.
    /// </summary>
    public void lm_1_false()
    {
        lm_1_inner_bar.SetActive(false);
    }

    public void lm_2_false()
    {
        lm_2_inner_bar.SetActive(false);
    }

    public void lm_3_false()
    {
        lm_3_inner_bar.SetActive(false);
    }

    public void lm_4_false()
    {
        lm_4_inner_bar.SetActive(false);
    }

    public void lm_5_false()
    {
        lm_5_inner_bar.SetActive(false);
    }

    public void lm_6_false()
    {
        lm_6_inner_bar.SetActive(false);
    }

    public void lm_7_false()
    {
        lm_7_inner_bar.SetActive(false);
    }

    public void lm_8_false()
    {
        lm_8_inner_bar.SetActive(false);
    }

    /// <summary>
    /// Invoke target run 0.15 s after a goblin hit; it asks the goblin script to restore its normal
    /// colour after the red flash.
    /// </summary>
    public void whiteGoblin()
    {
        goblin_mode5_script.ins.whiteColor();
    }

    /// <summary>
    /// Invoke target run 0.15 s after an egg worm hit, ending the red flash through the egg worm
    /// script.
    /// </summary>
    public void whiteEggWorm()
    {
        mode_7_egg_worm_script.ins.whiteColor();
    }

    /// <summary>
    /// Undoes each change made by the egg worm death branch: moves the worm to (-4, 15), restores
    /// 10 health, white colour, cleared animator values, a full bar and an enabled collider. It
    /// depends on eggWorm_ins, set by the hits.
    /// </summary>
    public void resetEggWorm()
    {
        eggWorm_ins.transform.position = new Vector2(-4f, 15f);
        egg_worm_health = 10;
        eggWorm_ins.GetComponent<SpriteRenderer>().color = Color.white;
        eggWorm_ins.gameObject.GetComponent<Animator>().SetBool("die", false);
        eggWorm_ins.gameObject.GetComponent<Animator>().SetInteger("change", 0);
        eggWorm_ins.gameObject.GetComponent<Animator>().SetInteger("entry", 0);
        egg_worm_inner_bar.transform.localScale = new Vector2(1f, 1f);
        eggWorm_ins.GetComponent<BoxCollider2D>().enabled = true;
        mode_7_egg_worm_script.ins.start_egg_worm_bool = false;
    }

    /// <summary>
    /// Returns to normal ghost play by clearing every other flag, mode2_isOn and mode_is_on
    /// included, showing both buttons and spawning at once. Called when the egg worm dies or after
    /// three mode 3 rounds.
    /// </summary>
    public void mode1True()
    {
        ins.mode_is_on = false;
        mode1 = true;
        mode2 = false;
        mode3 = false;
        mode2_isOn = false;
        mode4 = false;
        mode5 = false;
        mode6 = false;
        mode7 = false;
        mode8 = false;
        mode9 = false;
        mode10 = false;
        shoot_button.gameObject.SetActive(true);
        power_button.gameObject.SetActive(true);
        spawnGhostFunc();

    }

    /// <summary>
    /// Unlike the other setters, this one leaves mode2_isOn as it is, so the bat wave only starts
    /// on a later spawnGhostFunc call if mode2_isOn is still false. Nothing spawns here; the switch
    /// takes effect on the next spawnGhostFunc call.
    /// </summary>
    public void mode2True()
    {
        mode1 = false;
        mode2 = true;
        mode3 = false;
        mode4 = false;
        mode5 = false;
        mode6 = false;
        mode7 = false;
        mode8 = false;
        mode9 = false;
        mode10 = false;
        // Stores false under "empty_2" through PlayerPrefsX, so the value persists between
        // sessions.
        PlayerPrefsX.SetBool("empty_2", false);


        // stopBsod only runs when the bsod image is active, and stopBsod itself keeps retrying
        // until at most one ghost is left.
        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }
    }

    /// <summary>
    /// Switches to the two small ghost mode and shows both buttons; the rounds begin when
    /// spawnGhostFunc next runs and schedules start2SmallGhostFunc.
    /// </summary>
    public void mode3True()
    {
        mode1 = false;
        mode2 = false;
        mode3 = true;
        mode2_isOn = false;
        mode4 = false;
        mode5 = false;
        mode6 = false;
        mode7 = false;
        mode8 = false;
        mode9 = false;
        mode10 = false;
        // Stores false under "empty_3" through PlayerPrefsX, so the value persists between
        // sessions.
        PlayerPrefsX.SetBool("empty_3", false);
        shoot_button.gameObject.SetActive(true);
        power_button.gameObject.SetActive(true);

        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }
    }

    /// <summary>
    /// Sets only the mode 4 flag and ends a bsod in progress; as with modes 5 to 10 below, the
    /// enemy is started by the next spawnGhostFunc call, not here.
    /// </summary>
    public void mode4True()
    {
        mode4 = true;
        mode1 = false;
        mode2 = false;
        mode3 = false;
        mode2_isOn = false;
        mode5 = false;
        mode6 = false;
        mode7 = false;
        mode8 = false;
        mode9 = false;
        mode10 = false;

        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }
    }

    /// <summary>
    /// Mode 5 leads spawnGhostFunc to startSKFunc; the flag pattern matches the other setters.
    /// </summary>
    public void mode5True()
    {
        mode5 = true;
        mode1 = false;
        mode2 = false;
        mode2_isOn = false;
        mode3 = false;
        mode4 = false;
        mode6 = false;
        mode7 = false;
        mode8 = false;
        mode9 = false;
        mode10 = false;

        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }
    }

    /// <summary>
    /// Mode 6 leads spawnGhostFunc to startGoblinFunc.
    /// </summary>
    public void mode6True()
    {
        mode6 = true;
        mode1 = false;
        mode2 = false;
        mode2_isOn = false;
        mode3 = false;
        mode4 = false;
        mode5 = false;
        mode7 = false;
        mode8 = false;
        mode9 = false;
        mode10 = false;

        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }
    }

    /// <summary>
    /// Mode 7 leads spawnGhostFunc to startEggWormFunc.
    /// </summary>
    public void mode7True()
    {
        mode7 = true;
        mode1 = false;
        mode2 = false;
        mode2_isOn = false;
        mode3 = false;
        mode4 = false;
        mode5 = false;
        mode6 = false;
        mode8 = false;
        mode9 = false;
        mode10 = false;

        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }
    }

    /// <summary>
    /// Mode 8 leads spawnGhostFunc to startFlyFunc.
    /// </summary>
    public void mode8True()
    {
        mode8 = true;
        mode1 = false;
        mode2 = false;
        mode2_isOn = false;
        mode3 = false;
        mode4 = false;
        mode5 = false;
        mode6 = false;
        mode7 = false;
        mode9 = false;
        mode10 = false;

        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }
    }

    /// <summary>
    /// Mode 9 leads spawnGhostFunc to startLavaFunc.
    /// </summary>
    public void mode9True()
    {
        mode9 = true;
        mode1 = false;
        mode2 = false;
        mode2_isOn = false;
        mode3 = false;
        mode4 = false;
        mode5 = false;
        mode6 = false;
        mode7 = false;
        mode8 = false;
        mode10 = false;

        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }

    }

    /// <summary>
    /// Mode 10 leads spawnGhostFunc to startSnakeFunc.
    /// </summary>
    public void mode10True()
    {
        mode10 = true;
        mode1 = false;
        mode2 = false;
        mode2_isOn = false;
        mode3 = false;
        mode4 = false;
        mode5 = false;
        mode6 = false;
        mode7 = false;
        mode8 = false;
        mode9 = false;

        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }
    }

    /// <summary>
    /// Called after most kills and by mode1True. It picks one branch by exact flag pattern, so when
    /// two mode flags are set at once no branch matches and nothing happens.
    /// </summary>
    public void spawnGhostFunc()
    {
        if (mode1 && !mode2 && !mode2_isOn && !mode3 && !mode4 && !mode5 && !mode6 && !mode7 && !mode8 && !mode9 && !mode10)
        {
            shoot_button.gameObject.SetActive(true);
            power_button.gameObject.SetActive(true);

            // After the player dies no ghosts are spawned, but the buttons above are still shown.
            if (!guiScript.ins.player_died)
            {
                //Spawning ghosts
                if (guiScript.ins.score <= slot_1)
                {
                    // Lowest tier: each call adds one ghost, whatever is already on screen.
                    spawner_script.ins.spawnFunc();
                }
                else if (guiScript.ins.score > slot_1 && guiScript.ins.score <= slot_2)
                {
                    // Middle tier: two ghosts are added only when at most one is left. For
                    // example, with slot_1 = 5 and slot_2 = 10, a kill at score 7 with one ghost
                    // left adds two, and with two left it adds none.
                    if (spawner_script.ins.ghost_parent.gameObject.transform.childCount <= 1)
                    {
                        spawner_script.ins.spawnFunc();
                        spawner_script.ins.spawnFunc();
                    }
                }
                else if (guiScript.ins.score > slot_2 && guiScript.ins.score <= slot_3)
                {
                    // Third tier: three ghosts are added only when at most two are left.
                    if (spawner_script.ins.ghost_parent.gameObject.transform.childCount <= 2)
                    {
                        spawner_script.ins.spawnFunc();
                        spawner_script.ins.spawnFunc();
                        spawner_script.ins.spawnFunc();
                    }
                }

                else if (guiScript.ins.score > slot_3)
                {
                    // Above slot_3 each call may start a bsod event; startBsod applies its own
                    // score, latch and random checks.
                    startBsod();

                    // Runs only on a call where the score equals exactly 30, so the player's
                    // spline speed of 4.5 is set once and stays until something else changes it.
                    if (guiScript.ins.score == 30)
                    {
                        guiScript.ins.player_gm.GetComponent<SWS.splineMove>().speed = 4.5f;
                    }

                    if (guiScript.ins.score > 12)
                    {
                        // Random.Range(1, 15) yields 1 to 14, so a small ghost is tried on roughly
                        // 1 in 14 calls, and startSmallGhost may still refuse.
                        int smal_gh_rand = Random.Range(1, 15);

                        if (smal_gh_rand == 3)
                        {
                            startSmallGhost();
                        }
                    }


                    if (spawner_script.ins.ghost_parent.gameObject.transform.childCount <= 2)
                    {
                        // rndm is 0 to 4: 1 spawns five, 2 spawns four, and 0, 3 or 4 spawn two,
                        // for an average of 0.2·5 + 0.2·4 + 0.6·2 = 3 ghosts per wave.
                        int rndm = Random.Range(0, 5);

                        if (rndm == 1)
                        {
                            spawner_script.ins.spawnFunc();
                            spawner_script.ins.spawnFunc();
                            spawner_script.ins.spawnFunc();
                            spawner_script.ins.spawnFunc();
                            spawner_script.ins.spawnFunc();
                        }
                        else if (rndm == 2)
                        {
                            spawner_script.ins.spawnFunc();
                            spawner_script.ins.spawnFunc();
                            spawner_script.ins.spawnFunc();
                            spawner_script.ins.spawnFunc();
                        }
                        else
                        {
                            spawner_script.ins.spawnFunc();
                            spawner_script.ins.spawnFunc();
                        }


                    }


                }



            }


        }
        else if (!mode1 && mode2 && !mode2_isOn && !mode3 && !mode4 && !mode5 && !mode6 && !mode7 && !mode8 && !mode9 && !mode10)
        {
            // mode2_isOn is set first so later calls in mode 2 no longer match this branch and
            // cannot start a second bat wave; mode1True or mode3True clear it.
            mode2_isOn = true;
            startBatFunc();

            // Any small ghost still present is sent into its hit animation so it leaves before the
            // bats arrive.
            if (small_ghost.activeSelf == true)
            {
                small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (small_ghost_2.activeSelf == true)
            {
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }
        }
        else if (!mode1 && !mode2 && !mode2_isOn && mode3 && !mode4 && !mode5 && !mode6 && !mode7 && !mode8 && !mode9 && !mode10)
        {
            shoot_button.gameObject.SetActive(true);
            power_button.gameObject.SetActive(true);
            // The first small ghost round is checked 2 s later; start2SmallGhostFunc then keeps
            // its own rounds going.
            Invoke("start2SmallGhostFunc", 2f);
        }
        else if (!mode1 && !mode2 && !mode2_isOn && !mode3 && mode4 && !mode5 && !mode6 && !mode7 && !mode8 && !mode9 && !mode10)
        {
            startToadFunc();
        }
        else if (!mode1 && !mode2 && !mode2_isOn && !mode3 && !mode4 && mode5 && !mode6 && !mode7 && !mode8 && !mode9 && !mode10)
        {
            startSKFunc();
        }
        else if (!mode1 && !mode2 && !mode2_isOn && !mode3 && !mode4 && !mode5 && mode6 && !mode7 && !mode8 && !mode9 && !mode10)
        {
            startGoblinFunc();
        }
        else if (!mode1 && !mode2 && !mode2_isOn && !mode3 && !mode4 && !mode5 && !mode6 && mode7 && !mode8 && !mode9 && !mode10)
        {
            startEggWormFunc();
        }
        else if (!mode1 && !mode2 && !mode2_isOn && !mode3 && !mode4 && !mode5 && !mode6 && !mode7 && mode8 && !mode9 && !mode10)
        {
            startFlyFunc();
        }
        else if (!mode1 && !mode2 && !mode2_isOn && !mode3 && !mode4 && !mode5 && !mode6 && !mode7 && !mode8 && mode9 && !mode10)
        {
            startLavaFunc();
        }
        else if (!mode1 && !mode2 && !mode2_isOn && !mode3 && !mode4 && !mode5 && !mode6 && !mode7 && !mode8 && !mode9 && mode10)
        {
            startSnakeFunc();
        }


    }

    /// <summary>
    /// Starts the toad only when the player is alive and the ghost parent is empty; otherwise it
    /// reschedules itself every 2 s. Like the other start methods, a retry does not recheck the
    /// mode flags.
    /// </summary>
    public void startToadFunc()
    {

        if (!guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0)
        {
            // Both buttons are hidden for the toad, as for the fly and the snake, while the other
            // enemies keep them shown.
            shoot_button.gameObject.SetActive(false);
            power_button.gameObject.SetActive(false);



            if (small_ghost.activeSelf == true)
            {
                small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (small_ghost_2.activeSelf == true)
            {
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            // Each enemy start sends one analytics custom event with a single placeholder value of
            // 0.
            Analytics.CustomEvent("sns_toadStarted", new Dictionary<string, object>() {
                    { "toadStarted", 0 }
                 });
            toad_mode4_script.ins.startMode4Func();

        }
        else
        {
            Invoke("startToadFunc", 2f);
        }

    }

    /// <summary>
    /// Same wait-then-start rule as startToadFunc, but the buttons stay usable because the shadow
    /// khan is fought with axes.
    /// </summary>
    public void startSKFunc()
    {

        if (!guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0)
        {
            shoot_button.gameObject.SetActive(true);
            power_button.gameObject.SetActive(true);

            if (small_ghost.activeSelf == true)
            {
                small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (small_ghost_2.activeSelf == true)
            {
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            Analytics.CustomEvent("sns_skStarted", new Dictionary<string, object>() {
                    { "skStarted", 0 }
                 });
            mode_5_shadowKhan_script.ins.startShadowKhanFunc();
        }
        else
        {
            Invoke("startSKFunc", 2f);
        }
    }

    /// <summary>
    /// Same wait-then-start rule, with both buttons shown for the goblin fight.
    /// </summary>
    public void startGoblinFunc()
    {

        if (!guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0)
        {
            shoot_button.gameObject.SetActive(true);
            power_button.gameObject.SetActive(true);

            if (small_ghost.activeSelf == true)
            {
                small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (small_ghost_2.activeSelf == true)
            {
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            Analytics.CustomEvent("sns_goblinStarted", new Dictionary<string, object>() {
                    { "goblinStarted", 0 }
                 });

            goblin_mode5_script.ins.moveStart();

        }
        else
        {
            Invoke("startGoblinFunc", 2f);
        }

    }

    /// <summary>
    /// Same wait-then-start rule, with both buttons shown for the egg worm fight.
    /// </summary>
    public void startEggWormFunc()
    {

        if (!guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0)
        {
            shoot_button.gameObject.SetActive(true);
            power_button.gameObject.SetActive(true);

            if (small_ghost.activeSelf == true)
            {
                small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (small_ghost_2.activeSelf == true)
            {
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            Analytics.CustomEvent("sns_eggWormStarted", new Dictionary<string, object>() {
                    { "eggWormStarted", 0 }
                 });
            mode_7_egg_worm_script.ins.spawnEffectFunc();
        }
        else
        {
            Invoke("startEggWormFunc", 2f);
        }
    }

    /// <summary>
    /// Same wait-then-start rule, with both buttons hidden for the fly.
    /// </summary>
    public void startFlyFunc()
    {

        // The fly also waits for the egg parent to be empty, so eggs still on screen delay its
        // start.
        if (!guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0 && mode_7_egg_worm_script.ins.egg_parent.transform.childCount == 0)
        {
            shoot_button.gameObject.SetActive(false);
            power_button.gameObject.SetActive(false);

            if (small_ghost.activeSelf == true)
            {
                small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (small_ghost_2.activeSelf == true)
            {
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            Analytics.CustomEvent("sns_flyStarted", new Dictionary<string, object>() {
                    { "flyStarted", 0 }
                 });
            mode_8_fly_script.ins.upDownFlyStart();
        }
        else
        {
            Invoke("startFlyFunc", 2f);
        }

    }

    /// <summary>
    /// Same wait-then-start rule, with both buttons shown so lava men can be hit.
    /// </summary>
    public void startLavaFunc()
    {
        if (!guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0)
        {
            shoot_button.gameObject.SetActive(true);
            power_button.gameObject.SetActive(true);

            if (small_ghost.activeSelf == true)
            {
                small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (small_ghost_2.activeSelf == true)
            {
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            Analytics.CustomEvent("sns_lavaManStarted", new Dictionary<string, object>() {
                    { "lavaManStarted", 0 }
                 });

            mode_9_lava_script.ins.formLavaRing();

        }
        else
        {
            Invoke("startLavaFunc", 2f);
        }

    }

    /// <summary>
    /// Same wait-then-start rule, with both buttons hidden for the snake.
    /// </summary>
    public void startSnakeFunc()
    {

        if (!guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0)
        {
            shoot_button.gameObject.SetActive(false);
            power_button.gameObject.SetActive(false);

            if (small_ghost.activeSelf == true)
            {
                small_ghost.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            if (small_ghost_2.activeSelf == true)
            {
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("hit", true);
                small_ghost_2.gameObject.GetComponent<Animator>().SetBool("attack", false);
            }

            Analytics.CustomEvent("sns_snakeStarted", new Dictionary<string, object>() {
                    { "snakeStarted", 0 }
                 });

            mode_10_snake_script.ins.mainSnakeEntry();

        }
        else
        {
            Invoke("startSnakeFunc", 2f);
        }

    }

    /// <summary>
    /// Runs stopBsod on every attempt, the 2 s retries included, then starts bats only when no
    /// ghosts and no bats remain.
    /// </summary>
    public void startBatFunc()
    {
        if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
        {
            stopBsod();
        }

        if (!guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0 && spawner_script.ins.bats_parent.transform.childCount <= 0)
        {

            // Both buttons are hidden for the bat wave.
            shoot_button.gameObject.SetActive(false);
            power_button.gameObject.SetActive(false);
            Analytics.CustomEvent("sns_batsStarted", new Dictionary<string, object>() {
                    { "batsStarted", 0 }
                 });

            spawner_script.ins.SpawnBatsAgain();
            spawner_script.ins.temp = 10;
        }
        else
        {
            Invoke("startBatFunc", 2f);
        }

    }

    /// <summary>
    /// Runs the mode 3 rounds: each round shows both small ghosts, and the next round waits until
    /// neither is active, no ghosts or bats remain and mode 3 is still the only mode.
    /// </summary>
    public void start2SmallGhostFunc()
    {
        if (!mode1 && !mode2 && !mode2_isOn && mode3 && !guiScript.ins.player_died && spawner_script.ins.ghost_parent.transform.childCount == 0 && spawner_script.ins.bats_parent.transform.childCount <= 0 && !small_ghost.activeSelf && !small_ghost_2.activeSelf && !mode4 && !mode5 && !mode6 && !mode7 && !mode8 && !mode9 && !mode10)
        {
            shoot_button.gameObject.SetActive(true);
            power_button.gameObject.SetActive(true);

            // small_ghost_2_counter counts finished rounds: the calls with counter 0, 1 and 2
            // start rounds, and the fourth passing call resets it and returns to mode 1, so mode 3
            // gives three rounds.
            if (small_ghost_2_counter < 3)
            {
                // mode_is_on stays true until mode1True clears it at the end of the rounds.
                ins.mode_is_on = true;
                if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
                {
                    stopBsod();
                }

                shoot_button.gameObject.SetActive(true);
                power_button.gameObject.SetActive(true);
                small_ghost.SetActive(true);
                small_ghost_script.ins.ActiveSmallGhostAgain();
                small_ghost_2_counter++;
                // The second ghost appears 0.5 s after the first, so the two do not arrive
                // together.
                Invoke("delaySecondGhost", 0.5f);
                // Clears small_ghost_on 2 s into the round.
                Invoke("canStartSmallGhost", 2f);
            }
            else
            {
                small_ghost_2_counter = 0;
                mode1True();
            }


        }
        else if (mode3)
        {
            Invoke("start2SmallGhostFunc", 2f);
        }


    }

    /// <summary>
    /// Invoke target that activates and restarts the second small ghost half a second after the
    /// first.
    /// </summary>
    public void delaySecondGhost()
    {
        small_ghost_2.SetActive(true);
        small_ghost_script_2.ins.ActiveSmallGhostAgain();
    }

    /// <summary>
    /// Starts one small ghost during normal play only; it is refused during a bsod, in any mode
    /// from 2 to 10, or while the 25 s latch from an earlier start is still held.
    /// </summary>
    public void startSmallGhost()
    {
        
        if (!small_ghost_on && !bsod_on && !mode3 && !mode2 && !small_ghost.activeSelf && !mode4 && !mode5 && !mode6 && !mode7 && !mode8 && !mode9 && !mode10)
        {
            if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
            {
                stopBsod();
            }
            small_ghost_on = true;
            small_ghost.gameObject.SetActive(true);
            small_ghost_script.ins.ActiveSmallGhostAgain();
            // small_ghost_on is held for 25 s, which is the shortest gap between two starts made
            // here.
            Invoke("canStartSmallGhost", 25f);
        }

    }

    /// <summary>
    /// Invoke target that releases the small_ghost_on latch.
    /// </summary>
    void canStartSmallGhost()
    {
        small_ghost_on = false;
    }


    //bsod function
    void startBsod()
    {
        // A bsod can only begin above score 12, in pure mode 1, with no bsod or small ghost latch
        // held.
        if (guiScript.ins.score > 12 && !bsod_on && !small_ghost_on && mode1 && !mode2 && !mode2_isOn && !mode3)
        {
            // Random.Range(0, 10) gives 0 to 9: 1 starts the short variant, 0 the long one, and
            // the other eight values start nothing.
            int bsod_random = Random.Range(0, 10);
            if (bsod_random == 1)
            {
                bsod_on = true;
                guiScript.ins.bsod_IMG.GetComponent<AudioSource>().enabled = true; //Bsod music turn on
                guiScript.ins.bsod_IMG.gameObject.SetActive(true);
                guiScript.ins.bsod_IMG.GetComponent<Animator>().SetBool("bsod_start", true);
                // The short variant raises both animator flags at once and ends through stopBsod
                // after 10 s.
                guiScript.ins.bsod_IMG.GetComponent<Animator>().SetBool("bsod_end", true);
                Invoke("stopBsod", 10f);
            }
            else if (bsod_random == 0)
            {
                bsod_on = true;
                guiScript.ins.bsod_IMG.GetComponent<AudioSource>().enabled = true; //Bsod music turn on
                guiScript.ins.bsod_IMG.gameObject.SetActive(true);
                guiScript.ins.bsod_IMG.GetComponent<Animator>().SetBool("bsod_start", true);
                // The long variant raises only the start flag; bsodEnd after 15 s plays the end,
                // so it lasts at least 17 s.
                Invoke("bsodEnd", 15f);
            }
        }
    }

    /// <summary>
    /// Switches the animator from the start state to the end state, then runs stopBsod 2 s later.
    /// </summary>
    void bsodEnd()
    {
        if (guiScript.ins.bsod_IMG.GetComponent<Animator>().GetBool("bsod_start"))
        {
            guiScript.ins.bsod_IMG.GetComponent<Animator>().SetBool("bsod_start", false);
        }
        guiScript.ins.bsod_IMG.GetComponent<Animator>().SetBool("bsod_end", true);
        Invoke("stopBsod", 2f);
    }

    /// <summary>
    /// Tears down a bsod once at most one ghost is left, retrying every 2 s until then; each mode
    /// setter also calls it when the bsod image is active.
    /// </summary>
    public void stopBsod()
    {

        if (spawner_script.ins.ghost_parent.gameObject.transform.childCount <= 1)
        {
            if (guiScript.ins.bsod_IMG.GetComponent<Animator>().GetBool("bsod_start"))
            {
                guiScript.ins.bsod_IMG.GetComponent<Animator>().SetBool("bsod_start", false);
            }

            if (guiScript.ins.bsod_IMG.GetComponent<Animator>().GetBool("bsod_end"))
            {
                guiScript.ins.bsod_IMG.GetComponent<Animator>().SetBool("bsod_end", false);
            }

            // Cleanup timeline after this point: image hidden at 0.5 s, object deactivated at 5.5
            // s, music off at 7 or 8 s (Random.Range with ints excludes 9), and the bsod latch
            // released at 25 s.
            Invoke("stopSpriteFalse", 0.5f);
            Invoke("stopBsodMusic", Random.Range(7, 9));
            Invoke("canStartBsod", 25f);
        }
        else
        {
            Invoke("stopBsod", 2f);
        }

    }

    /// <summary>
    /// Invoke target that turns off the bsod's AudioSource a few seconds after the image hides, so
    /// the music outlasts the picture.
    /// </summary>
    public void stopBsodMusic()
    {
        guiScript.ins.bsod_IMG.GetComponent<AudioSource>().enabled = false; //Bsod music turn off
    }

    /// <summary>
    /// Hides only the Image first and deactivates the object 5 s later through activeFalseBsod.
    /// </summary>
    public void stopSpriteFalse() //it is for hiding black box after .5 second delay
    {
        guiScript.ins.bsod_IMG.gameObject.GetComponent<Image>().enabled = false; //Sprite of Bsod turn off
        Invoke("activeFalseBsod", 5f);
    }

    /// <summary>
    /// The Image is enabled again while the object is inactive, so the next SetActive(true) shows
    /// it at once.
    /// </summary>
    public void activeFalseBsod() //it is for false bsod and turning image component on
    {
        guiScript.ins.bsod_IMG.gameObject.SetActive(false);
        guiScript.ins.bsod_IMG.gameObject.GetComponent<Image>().enabled = true; //Sprite of Bsod turn on
    }

    /// <summary>
    /// Invoke target that releases bsod_on so startBsod may start another event.
    /// </summary>
    void canStartBsod()
    {
        bsod_on = false;
    }

    //Power bar fill code
    void startPowerFill()
    {
        // Every scoring hit adds 0.05, so about 20 hits fill the meter; no fill is added while the
        // power is in use, and the glow stays hidden while filling.
        if (power_fill_img.fillAmount < 1f && !power_inUse)
        {
            power_glow.gameObject.SetActive(false);
            power_fill_img.fillAmount += 0.05f;
        }

        // The full check runs even when nothing was added.
        checkAgainForPower();
    }

    void checkAgainForPower()
    {
        // Image.fillAmount is clamped to 0..1, so the last add lands on exactly 1; the
        // interactable test makes the sound play only once per full bar.
        if (power_fill_img.fillAmount == 1f && !power_button.interactable)
        {
            spl.ins.player_source.PlayOneShot(spl.ins.player_got_life_sound);
            power_button.interactable = true;
            power_glow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Spends a full meter: ignored after the player dies, otherwise empties the meter, shows
    /// power_gm for one second and turns on the button's sound.
    /// </summary>
    public void powerFunc()
    {
        if (!guiScript.ins.player_died)
        {
            Analytics.CustomEvent("sns_power_button_pressed", new Dictionary<string, object>() {
                    { "power_button_pressed", 0 }
                 });

            // power_inUse blocks meter gain during the one second window and is cleared by
            // powerStopFunc.
            power_inUse = true;
            power_button.interactable = false;
            power_button.GetComponent<AudioSource>().enabled = true;
            power_fill_img.fillAmount = 0f;
            power_gm.gameObject.SetActive(true);
            Invoke("powerStopFunc", 1f);
        }
    }
    /// <summary>
    /// Invoke target that ends the power window and leaves the meter empty.
    /// </summary>
    public void powerStopFunc()
    {
        power_gm.gameObject.SetActive(false);
        power_button.GetComponent<AudioSource>().enabled = false;
        power_fill_img.fillAmount = 0f;
        power_inUse = false;
    }

    /// <summary>
    /// Refill loop started by axeIns while start_axe_counter is false. Each tick waits fill_tick
    /// seconds and adds 0.01 to the fill, so a full refill takes 100 ticks: 100 × 0.1 s = 10 s in
    /// modes 1, 2 or 5, and 100 × 0.05 s = 5 s in modes 3, 7 or 9 once no ghost children remain. In
    /// any other mode fill_tick keeps its last value, and fill_tick starts at 0, so a zero wait means
    /// a tick every frame.
    /// </summary>
    public IEnumerator axeCounterFillCoroutine()
    {
        // Loops until the bar is full; each pass picks a rate, waits, then adds one step.
        while (true)
        {
            // Modes 1, 2 and 5 use the 0.1 s tick whenever mode 3 is not also set.
            if ((mode1 || mode2 || mode5) && !mode3)
            {
                fill_tick = 0.1f;
            }

            else if (!(mode1 && mode2) && (mode3 || mode7 || mode9))
            {
                // The faster rate is only applied while the ghost parent is empty. Otherwise
                // fill_tick keeps whatever the earlier tick set.
                if (spawner_script.ins.ghost_parent.transform.childCount <= 0)
                {
                    fill_tick = 0.05f;
                }
            }

            yield return new WaitForSeconds(fill_tick);

            if (axe_counter_fill_IMG.fillAmount < 1f)
            {
                axe_counter_fill_IMG.fillAmount += 0.01f;
            }
            else
            {
                // Stopping by name only takes effect at the coroutine's next yield, so the reset
                // steps below still run in this pass.
                start_axe_counter = no_axe_bool = false;
                StopCoroutine("axeCounterFillCoroutine");

                // The count is set to a full 10 or 20, not added to: if 7 of 10 axes remain when
                // the bar fills, the count becomes 10.
                if (guiScript.ins.doubleAxe_bool)
                {
                    current_axe = 20;
                }
                else
                {
                    current_axe = 10;
                }

                current_axe_text.text = "" + current_axe;
                // The bar is emptied so the next refill, started by a later throw, begins from
                // zero.
                axe_counter_fill_IMG.fillAmount = 0f;
            }
        }

    }

    /// <summary>
    /// Throws one axe when any remain; the first throw after a full refill also starts the refill
    /// coroutine, so refill time runs while the player keeps throwing.
    /// </summary>
    public void axeIns()
    {
        if (current_axe > 0)
        {
            if (ins.start_axe_counter == false)
            {
                ins.start_axe_counter = true;
                // Started by name so the coroutine's StopCoroutine call with the same string can
                // end it.
                ins.StartCoroutine("axeCounterFillCoroutine");
            }

            ins.current_axe--;
            ins.current_axe_text.text = "" + ins.current_axe;

            //Sound while throwing axe
            spl.ins.player_source.PlayOneShot(spl.ins.axe_throw_sound);

            // currentPoint picks the throw direction, with 0 to 7 matching axe_prefab_ar's
            // indexes; each case has its own start point and fixed off-screen target.
            switch (spl.ins.playerMover.currentPoint)
            {
                case 0:
                    // The axe tweens to its target in 0.7 to 0.8 s and is destroyed after 1 s,
                    // whether or not it hit anything.
                    axe_instant = Instantiate(axe_prefab_ar[0], new Vector2(0.476f, 2.915f), Quaternion.identity) as GameObject;
                    axe_instant.transform.DOMove(new Vector2(-0.2f, 10f), 0.8f);
                    Destroy(axe_instant, 1f);

                    break;

                case 1:
                    axe_instant = Instantiate(axe_prefab_ar[1], new Vector2(1.85f, 2.078f), Quaternion.identity) as GameObject;
                    axe_instant.transform.DOMove(new Vector2(13f, 9f), 0.8f);

                    Destroy(axe_instant, 1f);
                    break;

                case 2:
                    axe_instant = Instantiate(axe_prefab_ar[2], new Vector2(1.92f, 1.03f), Quaternion.identity) as GameObject;
                    axe_instant.transform.DOMove(new Vector2(14f, 0.347f), 0.7f);
                    Destroy(axe_instant, 1f);
                    break;

                case 3:

                    axe_instant = Instantiate(axe_prefab_ar[3], new Vector2(1.354f, -0.3f), Quaternion.identity) as GameObject;
                    axe_instant.transform.DOMove(new Vector2(13f, -10f), 0.7f);
                    // Downward throws in cases 3, 4 and 5 also grow the axe while it flies.
                    axe_instant.transform.DOScale(new Vector2(1.3f, 1.3f), 0.8f);
                    Destroy(axe_instant, 1f);
                    break;

                case 4:
                    axe_instant = Instantiate(axe_prefab_ar[4], new Vector2(-0.355f, -0.777f), Quaternion.identity) as GameObject;
                    axe_instant.transform.DOMove(new Vector2(0f, -9f), 0.7f);
                    axe_instant.transform.DOScale(new Vector2(1.5f, 1.5f), 0.8f);
                    Destroy(axe_instant, 1f);
                    break;

                case 5:
                    axe_instant = Instantiate(axe_prefab_ar[5], new Vector2(-2f, -0.5f), Quaternion.identity) as GameObject;
                    axe_instant.transform.DOMove(new Vector2(-10.5f, -9.35f), 0.7f);
                    axe_instant.transform.DOScale(new Vector2(1.3f, 1.3f), 0.8f);
                    Destroy(axe_instant, 1f);
                    break;

                case 6:
                    axe_instant = Instantiate(axe_prefab_ar[6], new Vector2(-1.904f, 1.1f), Quaternion.identity) as GameObject;
                    axe_instant.transform.DOMove(new Vector2(-15f, -0.44f), 0.7f);
                    Destroy(axe_instant, 1f);
                    break;

                case 7:
                    axe_instant = Instantiate(axe_prefab_ar[7], new Vector2(-1.198f, 2.216f), Quaternion.identity) as GameObject;
                    axe_instant.transform.DOMove(new Vector2(-14.5f, 8.3f), 0.7f);
                    Destroy(axe_instant, 1f);
                    break;

            }

            // Parenting to this object lets OnTriggerEnter2D find the axe among its children and
            // destroy it on a hit.
            axe_instant.gameObject.transform.SetParent(this.gameObject.transform);


        }



        // Runs outside the throw branch, so the event is sent on the throw that uses the last axe
        // and again on every later call while none remain.
        if (current_axe == 0)
        {
            Analytics.CustomEvent("sns_axe_over", new Dictionary<string, object>() {
                    { "axe_over", 0 }
                 });
        }


    }

}
