/*
 * Spawns two kinds of enemy from a scene singleton: single ghosts at one of eight fixed screen
 * slots, and waves of bats that fly in from seven of those eight slots toward one central point.
 * Ghosts appear while forAxe reports mode1. One is spawned in Start, and a coroutine checks every
 * 3 seconds and spawns another only when ghost_parent has no children; a per-slot flag blocks a
 * slot for half a second after it fires. Bat waves run while forAxe reports mode2: each
 * spawnBatsFunc call schedules SpawnBatsAgain 3 seconds later, which calls spawnBatsFunc again
 * until bat_wave reaches the count stored under "bats_wave_count". It then resets the counter,
 * raises the stored count and returns to mode1 through forAxe.mode1True. One slot index is shared
 * by ghost_list, tv_with_glow_ar, tv_off_sprite and bats_ar, so all four must list the positions
 * in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Its public members are reached through the static ins field, which is valid once Awake has run
/// on the scene's instance.
/// </summary>
public class spawner_script : MonoBehaviour
{
    /* Singleton */
    public static spawner_script ins;

    /* Ghosts */
    public GameObject ghost_parent;
    /// <summary>
    /// Ghost prefabs indexed by slot. Its Count sets the range of the random slot pick in
    /// spawnFunc, and only indices 0 to 7 have a spawn case.
    /// </summary>
    public List<GameObject> ghost_list;

    /* Bats */
    public GameObject bats_parent;
    /// <summary>
    /// Bat prefabs indexed by start position 0 to 7. Every bat wave uses seven of them, so the
    /// array needs all eight entries.
    /// </summary>
    public GameObject[] bats_ar;
    /// <summary>
    /// Holds the ghost that this call spawned, if any, so it can be parented after the switch.
    /// </summary>
    GameObject gm;

    /// <summary>
    /// Latest bat instance from each start position, overwritten by every wave. In a wave whose
    /// chosen side is s, bat_gm_s is not assigned and keeps the instance from an earlier wave.
    /// </summary>
    GameObject bat_gm_0, bat_gm_1, bat_gm_2, bat_gm_3, bat_gm_4, bat_gm_5, bat_gm_6, bat_gm_7;

    /* Ghost Spawner Bool */
    public bool a0, a1, a2, a3, a4, a5, a6, a7;

    /* TV Glow */
    public GameObject[] tv_with_glow_ar;

    /* TV Glow Off */
    public Sprite[] tv_off_sprite;

    /* Ghost Smoke */
    public GameObject[] ghost_smoke_ar;

    /// <summary>
    /// temp holds the side chosen by the previous bat wave and starts at 10, outside 0 to 7, so the
    /// first wave never triggers the re-roll. bat_wave counts the waves run by SpawnBatsAgain in
    /// the current bat phase.
    /// </summary>
    public int temp = 10, bat_wave;

    /// <summary>
    /// Activated after each bat wave spawns and deactivated half a second after the last wave of a
    /// phase ends.
    /// </summary>
    public GameObject bats_flap_sound;

    /// <summary>
    /// Publishes this instance as the singleton before any Start runs.
    /// </summary>
    private void Awake()
    {
        // If a second instance wakes later, ins refers to that later one.
        ins = this;
    }

    /// <summary>
    /// Resets the ghost and bat state for this run, then starts ghost spawning.
    /// </summary>
    void Start()
    {
        // A true flag means the slot may spawn. The flags must be true before spawnFunc on the
        // last line of Start, or the first spawn attempt would be blocked.
        a0 = a1 = a2 = a3 = a4 = a5 = a6 = a7 = true;
        // The stored wave count goes back to 3 on every Start. The growth applied in
        // SpawnBatsAgain therefore only lasts for this run and overwrites any value saved earlier.
        PlayerPrefs.SetInt("bats_wave_count", 3);
        // The coroutine is started by name, which is what lets checkForGhost stop itself later
        // with StopCoroutine("checkForGhost").
        StartCoroutine("checkForGhost");
        // Spawns a ghost at once instead of waiting 3 seconds for the first poll. It does nothing
        // if the mode guard in spawnFunc fails at this point.
        spawnFunc();
    }

    /// <summary>
    /// Tries to spawn one ghost at a random slot. The attempt produces nothing if the guard fails,
    /// if the slot is still blocked, or if the slot has no case. There is no re-roll, so a failed
    /// attempt waits for the next caller or the next poll.
    /// </summary>
    public void spawnFunc()
    {
        // Ghosts spawn only while the player is alive, mode1 is on, and neither mode2 nor
        // mode2_isOn is set.
        if (!guiScript.ins.player_died && forAxe.ins.mode1 && !forAxe.ins.mode2 && !forAxe.ins.mode2_isOn)
        {
            // The integer Random.Range excludes its upper bound, so with eight prefabs slot is 0
            // to 7. With more prefabs, slots of 8 or above match no case and nothing spawns. With
            // fewer, the higher cases are never picked.
            int slot = Random.Range(0, ghost_list.Count);
            // Cleared so that the parenting step after the switch cannot reparent a ghost from an
            // earlier call when this call spawns nothing.
            gm = null;
            // Every case follows the same pattern: block the slot, start that slot's TV glow
            // animation, instantiate the slot's prefab at its fixed position, optionally tween its
            // scale, and schedule the flag reset.
            switch (slot)
            {
                case 0:
                    // A slot that fired less than 0.5 seconds ago is skipped for this call.
                    if (a0)
                    {
                        // The flag is cleared before the spawn so that a repeat call within the
                        // next half second cannot place a second ghost on this slot.
                        a0 = false;
                        // Starts the glow animation of the TV that belongs to this slot. Bat waves
                        // switch these same animators on and off.
                        tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = true;
                        gm = Instantiate(ghost_list[0], new Vector3(-0.078f, 5.62f, 0), Quaternion.identity) as GameObject;
                        // DOTween grows the ghost to 0.8 over 8 seconds. The target scale and
                        // duration differ by slot: 0.8 to 1.0, over 8 seconds, or 10 seconds for
                        // slot 4.
                        gm.transform.DOScale(new Vector2(0.8f, 0.8f), 8f);
                        // The coroutine sets a0 back to true after 0.5 seconds. The field it
                        // resets is chosen by the index 0, not by the bool passed in.
                        StartCoroutine(clearGhostGenerateBoolFunc(a0, 0));
                    }
                    break;
                case 1:
                    if (a1)
                    {
                        a1 = false;
                        tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = true;
                        gm = Instantiate(ghost_list[1], new Vector3(6.13f, 4.66f, 0), Quaternion.identity) as GameObject;
                        gm.transform.DOScale(new Vector2(0.9f, 0.9f), 8f);
                        StartCoroutine(clearGhostGenerateBoolFunc(a1, 1));
                    }
                    break;
                case 2:
                    if (a2)
                    {
                        a2 = false;
                        tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = true;
                        // Slot 2 has no scale tween, so the ghost keeps its prefab's scale. Slot 6
                        // does the same.
                        gm = Instantiate(ghost_list[2], new Vector3(8.45f, 0.5f, 0), Quaternion.identity) as GameObject;
                        StartCoroutine(clearGhostGenerateBoolFunc(a2, 2));
                    }
                    break;
                case 3:
                    if (a3)
                    {
                        a3 = false;
                        tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = true;
                        gm = Instantiate(ghost_list[3], new Vector3(6.1f, -4.8f, 0), Quaternion.identity) as GameObject;
                        gm.transform.DOScale(new Vector2(0.95f, 0.95f), 8f);
                        StartCoroutine(clearGhostGenerateBoolFunc(a3, 3));
                    }
                    break;
                case 4:
                    if (a4)
                    {
                        a4 = false;
                        tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = true;
                        gm = Instantiate(ghost_list[4], new Vector3(0, -4.91f, 0), Quaternion.identity) as GameObject;
                        // Slot 4 grows to full size 1.0 and takes 10 seconds, longer than every
                        // other slot.
                        gm.transform.DOScale(new Vector2(1f, 1f), 10f);
                        StartCoroutine(clearGhostGenerateBoolFunc(a4, 4));
                    }
                    break;
                case 5:
                    if (a5)
                    {
                        a5 = false;
                        tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = true;
                        gm = Instantiate(ghost_list[5], new Vector3(-5.72f, -5, 0), Quaternion.identity) as GameObject;
                        gm.transform.DOScale(new Vector2(0.95f, 0.95f), 8f);
                        StartCoroutine(clearGhostGenerateBoolFunc(a5, 5));
                    }
                    break;
                case 6:
                    if (a6)
                    {
                        a6 = false;
                        tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = true;
                        gm = Instantiate(ghost_list[6], new Vector3(-8.34f, 0.46f, 0), Quaternion.identity) as GameObject;
                        StartCoroutine(clearGhostGenerateBoolFunc(a6, 6));
                    }
                    break;
                case 7:
                    if (a7)
                    {
                        a7 = false;
                        tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = true;
                        gm = Instantiate(ghost_list[7], new Vector3(-6.16f, 4.68f, 0), Quaternion.identity) as GameObject;
                        gm.transform.DOScale(new Vector2(0.85f, 0.85f), 8f);
                        StartCoroutine(clearGhostGenerateBoolFunc(a7, 7));
                    }
                    break;

            }
            // Parenting is done once after the switch for all cases. checkForGhost counts
            // ghost_parent's children, so a ghost kept under this parent holds back the next
            // polled spawn until it leaves the parent.
            if (gm != null)
                gm.gameObject.transform.SetParent(ghost_parent.transform);
        }
    }

    /// <summary>
    /// Runs one bat wave: it picks a side, turns that side's TV off and the other seven TVs' glow
    /// on, and sends a bat from each of the other seven positions toward (0, 0.46). It then
    /// schedules SpawnBatsAgain, which keeps the wave chain going.
    /// </summary>
    public void spawnBatsFunc()
    {
        // Waves run only while the player is alive, mode1 is off, mode2 is on and mode3 is off. If
        // this check fails, no SpawnBatsAgain is scheduled and the chain stops.
        if (!guiScript.ins.player_died && !forAxe.ins.mode1 && forAxe.ins.mode2 && !forAxe.ins.mode3)
        {
            // Sets forAxe's mode_is_on flag on every wave that passes the guard.
            forAxe.ins.mode_is_on = true;
            // If the bsod image is showing, forAxe.stopBsod is called before the wave spawns.
            if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
            {
                forAxe.ins.stopBsod();
            }

            /* 0 top, 1 top right,2 right middle, 3 right bottom, 4 bottom, 5 left bottom, 6 left middle , 7 left top */
            int side = Random.Range(0, 8);
            // Re-rolls once when the side repeats the previous wave, so a repeat becomes less
            // likely but is still possible. For example, with temp 3, rolls of 3 and then 3 again
            // give side 3 twice in a row.
            if (temp == side)
            {
                side = Random.Range(0, 8);
            }
            // For side s, the bats come from every position except s. The same index s selects the
            // TV that is switched off and the off sprite shown on it.
            switch (side)
            {
                case 0:
                    // The chosen side's TV stops its glow animation and shows its off sprite from
                    // tv_off_sprite.
                    tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = false;
                    tv_with_glow_ar[0].GetComponent<SpriteRenderer>().sprite = tv_off_sprite[0];
                    // Turns the glow animation back on for the other TVs, including one that an
                    // earlier wave switched off.
                    tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = true;

                    // The bat is parented under bats_parent straight after it is instantiated.
                    // Each bat is a separate instance, so the move tweens of different bats do not
                    // interfere.
                    bat_gm_1 = Instantiate(bats_ar[1], new Vector3(6.74f, 5.12f, 0), Quaternion.identity) as GameObject;
                    bat_gm_1.gameObject.transform.SetParent(bats_parent.transform);
                    // The scale tween lasts 4 seconds and the move tween 5, so the bat reaches its
                    // full size one second before it arrives.
                    bat_gm_1.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    // Every bat in every case heads for the same point, (0, 0.46), over 5 seconds.
                    // The next wave comes 3 seconds later, so bats from consecutive waves are on
                    // screen together.
                    bat_gm_1.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    // Bat 2 starts at y 0.46, the same height as the target, so it moves purely
                    // horizontally. It has no scale tween.
                    bat_gm_2 = Instantiate(bats_ar[2], new Vector3(9.55f, 0.46f, 0), Quaternion.identity) as GameObject;
                    bat_gm_2.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_2.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_3 = Instantiate(bats_ar[3], new Vector3(6.8f, -4.7f, 0), Quaternion.identity) as GameObject;
                    bat_gm_3.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_3.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_3.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_4 = Instantiate(bats_ar[4], new Vector3(0, -5.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_4.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_4.transform.DOScale(new Vector2(1.2f, 1.3f), 4f);
                    bat_gm_4.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_5 = Instantiate(bats_ar[5], new Vector3(-6.9f, -4.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_5.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_5.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_5.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    // Bat 6 starts at y 0.45, so its path is almost horizontal. Like bat 2, it has
                    // no scale tween.
                    bat_gm_6 = Instantiate(bats_ar[6], new Vector3(-9.6f, 0.45f, 0), Quaternion.identity) as GameObject;
                    bat_gm_6.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_6.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_7 = Instantiate(bats_ar[7], new Vector3(-6.9f, 5.3f, 0), Quaternion.identity) as GameObject;
                    bat_gm_7.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_7.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_7.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    break;
                case 1:
                    tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = false;
                    tv_with_glow_ar[1].GetComponent<SpriteRenderer>().sprite = tv_off_sprite[1];
                    tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = true;

                    // Bat 0 starts at the top centre and has the widest scale target, 2 by 1.4.
                    bat_gm_0 = Instantiate(bats_ar[0], new Vector3(0, 6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_0.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_0.transform.DOScale(new Vector2(2f, 1.4f), 4f);
                    bat_gm_0.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_2 = Instantiate(bats_ar[2], new Vector3(9.55f, 0.46f, 0), Quaternion.identity) as GameObject;
                    bat_gm_2.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_2.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_3 = Instantiate(bats_ar[3], new Vector3(6.8f, -4.7f, 0), Quaternion.identity) as GameObject;
                    bat_gm_3.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_3.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_3.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_4 = Instantiate(bats_ar[4], new Vector3(0, -5.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_4.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_4.transform.DOScale(new Vector2(1.2f, 1.3f), 4f);
                    bat_gm_4.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_5 = Instantiate(bats_ar[5], new Vector3(-6.9f, -4.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_5.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_5.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_5.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_6 = Instantiate(bats_ar[6], new Vector3(-9.6f, 0.45f, 0), Quaternion.identity) as GameObject;
                    bat_gm_6.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_6.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_7 = Instantiate(bats_ar[7], new Vector3(-6.9f, 5.3f, 0), Quaternion.identity) as GameObject;
                    bat_gm_7.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_7.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_7.transform.DOMove(new Vector2(0, 0.46f), 5f);
                    // Cases 2 to 7 repeat case 0, leaving out the bat and switching off the TV of
                    // their own side.
                    break;
                case 2:
                    tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = false;
                    tv_with_glow_ar[2].GetComponent<SpriteRenderer>().sprite = tv_off_sprite[2];
                    tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = true;

                    bat_gm_0 = Instantiate(bats_ar[0], new Vector3(0, 6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_0.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_0.transform.DOScale(new Vector2(2f, 1.4f), 4f);
                    bat_gm_0.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_1 = Instantiate(bats_ar[1], new Vector3(6.74f, 5.12f, 0), Quaternion.identity) as GameObject;
                    bat_gm_1.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_1.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_1.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_3 = Instantiate(bats_ar[3], new Vector3(6.8f, -4.7f, 0), Quaternion.identity) as GameObject;
                    bat_gm_3.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_3.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_3.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_4 = Instantiate(bats_ar[4], new Vector3(0, -5.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_4.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_4.transform.DOScale(new Vector2(1.2f, 1.3f), 4f);
                    bat_gm_4.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_5 = Instantiate(bats_ar[5], new Vector3(-6.9f, -4.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_5.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_5.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_5.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_6 = Instantiate(bats_ar[6], new Vector3(-9.6f, 0.45f, 0), Quaternion.identity) as GameObject;
                    bat_gm_6.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_6.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_7 = Instantiate(bats_ar[7], new Vector3(-6.9f, 5.3f, 0), Quaternion.identity) as GameObject;
                    bat_gm_7.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_7.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_7.transform.DOMove(new Vector2(0, 0.46f), 5f);
                    break;
                case 3:
                    tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = false;
                    tv_with_glow_ar[3].GetComponent<SpriteRenderer>().sprite = tv_off_sprite[3];
                    tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = true;

                    bat_gm_0 = Instantiate(bats_ar[0], new Vector3(0, 6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_0.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_0.transform.DOScale(new Vector2(2f, 1.4f), 4f);
                    bat_gm_0.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_1 = Instantiate(bats_ar[1], new Vector3(6.74f, 5.12f, 0), Quaternion.identity) as GameObject;
                    bat_gm_1.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_1.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_1.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_2 = Instantiate(bats_ar[2], new Vector3(9.55f, 0.46f, 0), Quaternion.identity) as GameObject;
                    bat_gm_2.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_2.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_4 = Instantiate(bats_ar[4], new Vector3(0, -5.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_4.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_4.transform.DOScale(new Vector2(1.2f, 1.3f), 4f);
                    bat_gm_4.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_5 = Instantiate(bats_ar[5], new Vector3(-6.9f, -4.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_5.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_5.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_5.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_6 = Instantiate(bats_ar[6], new Vector3(-9.6f, 0.45f, 0), Quaternion.identity) as GameObject;
                    bat_gm_6.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_6.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_7 = Instantiate(bats_ar[7], new Vector3(-6.9f, 5.3f, 0), Quaternion.identity) as GameObject;
                    bat_gm_7.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_7.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_7.transform.DOMove(new Vector2(0, 0.46f), 5f);
                    break;
                case 4:
                    tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = false;
                    tv_with_glow_ar[4].GetComponent<SpriteRenderer>().sprite = tv_off_sprite[4];
                    tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = true;

                    bat_gm_0 = Instantiate(bats_ar[0], new Vector3(0, 6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_0.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_0.transform.DOScale(new Vector2(2f, 1.4f), 4f);
                    bat_gm_0.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_1 = Instantiate(bats_ar[1], new Vector3(6.74f, 5.12f, 0), Quaternion.identity) as GameObject;
                    bat_gm_1.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_1.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_1.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_2 = Instantiate(bats_ar[2], new Vector3(9.55f, 0.46f, 0), Quaternion.identity) as GameObject;
                    bat_gm_2.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_2.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_3 = Instantiate(bats_ar[3], new Vector3(6.8f, -4.7f, 0), Quaternion.identity) as GameObject;
                    bat_gm_3.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_3.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_3.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_5 = Instantiate(bats_ar[5], new Vector3(-6.9f, -4.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_5.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_5.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_5.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_6 = Instantiate(bats_ar[6], new Vector3(-9.6f, 0.45f, 0), Quaternion.identity) as GameObject;
                    bat_gm_6.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_6.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_7 = Instantiate(bats_ar[7], new Vector3(-6.9f, 5.3f, 0), Quaternion.identity) as GameObject;
                    bat_gm_7.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_7.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_7.transform.DOMove(new Vector2(0, 0.46f), 5f);
                    break;
                case 5:
                    tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = false;
                    tv_with_glow_ar[5].GetComponent<SpriteRenderer>().sprite = tv_off_sprite[5];
                    tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = true;

                    bat_gm_0 = Instantiate(bats_ar[0], new Vector3(0, 6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_0.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_0.transform.DOScale(new Vector2(2f, 1.4f), 4f);
                    bat_gm_0.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_1 = Instantiate(bats_ar[1], new Vector3(6.74f, 5.12f, 0), Quaternion.identity) as GameObject;
                    bat_gm_1.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_1.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_1.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_2 = Instantiate(bats_ar[2], new Vector3(9.55f, 0.46f, 0), Quaternion.identity) as GameObject;
                    bat_gm_2.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_2.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_3 = Instantiate(bats_ar[3], new Vector3(6.8f, -4.7f, 0), Quaternion.identity) as GameObject;
                    bat_gm_3.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_3.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_3.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_4 = Instantiate(bats_ar[4], new Vector3(0, -5.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_4.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_4.transform.DOScale(new Vector2(1.2f, 1.3f), 4f);
                    bat_gm_4.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_6 = Instantiate(bats_ar[6], new Vector3(-9.6f, 0.45f, 0), Quaternion.identity) as GameObject;
                    bat_gm_6.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_6.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_7 = Instantiate(bats_ar[7], new Vector3(-6.9f, 5.3f, 0), Quaternion.identity) as GameObject;
                    bat_gm_7.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_7.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_7.transform.DOMove(new Vector2(0, 0.46f), 5f);
                    break;
                case 6:
                    tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = false;
                    tv_with_glow_ar[6].GetComponent<SpriteRenderer>().sprite = tv_off_sprite[6];
                    tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = true;

                    bat_gm_0 = Instantiate(bats_ar[0], new Vector3(0, 6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_0.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_0.transform.DOScale(new Vector2(2f, 1.4f), 4f);
                    bat_gm_0.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_1 = Instantiate(bats_ar[1], new Vector3(6.74f, 5.12f, 0), Quaternion.identity) as GameObject;
                    bat_gm_1.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_1.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_1.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_2 = Instantiate(bats_ar[2], new Vector3(9.55f, 0.46f, 0), Quaternion.identity) as GameObject;
                    bat_gm_2.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_2.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_3 = Instantiate(bats_ar[3], new Vector3(6.8f, -4.7f, 0), Quaternion.identity) as GameObject;
                    bat_gm_3.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_3.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_3.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_4 = Instantiate(bats_ar[4], new Vector3(0, -5.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_4.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_4.transform.DOScale(new Vector2(1.2f, 1.3f), 4f);
                    bat_gm_4.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_5 = Instantiate(bats_ar[5], new Vector3(-6.9f, -4.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_5.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_5.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_5.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_7 = Instantiate(bats_ar[7], new Vector3(-6.9f, 5.3f, 0), Quaternion.identity) as GameObject;
                    bat_gm_7.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_7.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_7.transform.DOMove(new Vector2(0, 0.46f), 5f);
                    break;
                case 7:
                    tv_with_glow_ar[0].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[1].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[2].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[3].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[4].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[5].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[6].gameObject.GetComponent<Animator>().enabled = true;
                    tv_with_glow_ar[7].gameObject.GetComponent<Animator>().enabled = false;
                    tv_with_glow_ar[7].GetComponent<SpriteRenderer>().sprite = tv_off_sprite[7];

                    bat_gm_0 = Instantiate(bats_ar[0], new Vector3(0, 6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_0.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_0.transform.DOScale(new Vector2(2f, 1.4f), 4f);
                    bat_gm_0.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_1 = Instantiate(bats_ar[1], new Vector3(6.74f, 5.12f, 0), Quaternion.identity) as GameObject;
                    bat_gm_1.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_1.transform.DOScale(new Vector2(1.6f, 1.4f), 4f);
                    bat_gm_1.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_2 = Instantiate(bats_ar[2], new Vector3(9.55f, 0.46f, 0), Quaternion.identity) as GameObject;
                    bat_gm_2.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_2.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_3 = Instantiate(bats_ar[3], new Vector3(6.8f, -4.7f, 0), Quaternion.identity) as GameObject;
                    bat_gm_3.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_3.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_3.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_4 = Instantiate(bats_ar[4], new Vector3(0, -5.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_4.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_4.transform.DOScale(new Vector2(1.2f, 1.3f), 4f);
                    bat_gm_4.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_5 = Instantiate(bats_ar[5], new Vector3(-6.9f, -4.6f, 0), Quaternion.identity) as GameObject;
                    bat_gm_5.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_5.transform.DOScale(new Vector2(1.2f, 1.1f), 4f);
                    bat_gm_5.transform.DOMove(new Vector2(0, 0.46f), 5f);

                    bat_gm_6 = Instantiate(bats_ar[6], new Vector3(-9.6f, 0.45f, 0), Quaternion.identity) as GameObject;
                    bat_gm_6.gameObject.transform.SetParent(bats_parent.transform);
                    bat_gm_6.transform.DOMove(new Vector2(0, 0.46f), 5f);
                    break;
            }
            // The flap sound turns on with each wave. Activating a sound object that is already
            // active leaves it running.
            bats_flap_sound.gameObject.SetActive(true);
            // Stored for the repeat check in the next wave.
            temp = side;
            // Invoke calls the method by name after 3 seconds. This delay is the spacing between
            // waves.
            Invoke("SpawnBatsAgain", 3f);
        }
    }

    /// <summary>
    /// Decides, 3 seconds after a wave, whether to run another wave or end the bat phase. Example
    /// with the stored count at 3: after the first wave, bat_wave goes 0 to 1, 1 to 2 and 2 to 3,
    /// each followed by a wave. At 3 the phase ends, so four waves run in all, if every guard
    /// passes.
    /// </summary>
    public void SpawnBatsAgain()
    {
        // Clears the stored "touched" flag on every call, whether another wave follows or the
        // phase ends.
        PlayerPrefsX.SetBool("touched", false);
        // The wave limit is read from PlayerPrefs on every call, so a change to "bats_wave_count"
        // takes effect at the next check.
        if (bat_wave < PlayerPrefs.GetInt("bats_wave_count"))
        {
            // The shoot and power buttons stay hidden while more waves follow, and come back in
            // the else branch.
            forAxe.ins.shoot_button.gameObject.SetActive(false);
            forAxe.ins.power_button.gameObject.SetActive(false);
            if (guiScript.ins.bsod_IMG.gameObject.activeSelf)
            {
                forAxe.ins.stopBsod();
            }
            // The counter is incremented before spawnBatsFunc runs, so it counts the waves that
            // SpawnBatsAgain has started, whether or not the guard lets the wave spawn.
            bat_wave++;
            // spawnBatsFunc schedules this method again, which forms a loop that only the else
            // branch or a failed guard in spawnBatsFunc ends.
            spawnBatsFunc();
        }
        else
        {
            // Reset here so that the next bat phase starts its count from zero.
            bat_wave = 0;
            // The flap sound keeps playing for half a second after the last wave's decision.
            Invoke("StopBatSound", 0.5f);
            // Raises the limit by one per finished phase while it is 5 or less: 3, then 4, 5 and
            // 6. At 6 the check fails and the limit stays at 6.
            if (PlayerPrefs.GetInt("bats_wave_count") <= 5)
            {
                PlayerPrefs.SetInt("bats_wave_count", PlayerPrefs.GetInt("bats_wave_count") + 1);
            }
            // Hands control back to forAxe's mode1 state.
            forAxe.ins.mode1True();
            forAxe.ins.shoot_button.gameObject.SetActive(true);
            forAxe.ins.power_button.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Called by Invoke from SpawnBatsAgain to silence the bats after the last wave.
    /// </summary>
    void StopBatSound()
    {
        bats_flap_sound.gameObject.SetActive(false);
    }

    /// <summary>
    /// Frees a ghost slot after half a second by setting the flag field chosen by n back to true.
    /// An n outside 0 to 7 changes nothing.
    /// </summary>
    IEnumerator clearGhostGenerateBoolFunc(bool a, int n)
    {
        // This delay is the only thing that keeps a slot blocked after it spawns.
        yield return new WaitForSeconds(0.5f);
        if (n == 0)
        {
            a0 = true;
        }
        else if (n == 1)
        {
            a1 = true;
        }
        else if (n == 2)
        {
            a2 = true;
        }
        else if (n == 3)
        {
            a3 = true;
        }
        else if (n == 4)
        {
            a4 = true;
        }
        else if (n == 5)
        {
            a5 = true;
        }
        else if (n == 6)
        {
            a6 = true;
        }
        else if (n == 7)
        {
            a7 = true;
        }
    }

    /// <summary>
    /// Polls every 3 seconds and spawns a ghost whenever the ghost parent is empty and the modes
    /// allow it. It repeats until the player dies.
    /// </summary>
    IEnumerator checkForGhost()
    {
        while (true)
        {
            // The wait comes first in each pass, so the first check happens 3 seconds after Start,
            // following the direct spawnFunc call there.
            yield return new WaitForSeconds(3f);

            // This check tests mode3, while spawnFunc also tests mode2_isOn and player_died. A
            // ghost spawns only if both sets of conditions hold.
            if (forAxe.ins.mode1 && !forAxe.ins.mode2 && !forAxe.ins.mode3)
            {
                // A new ghost is requested only when no ghost remains under ghost_parent, which
                // keeps the number of polled ghosts at one at a time.
                if (ghost_parent.gameObject.transform.childCount < 1)
                {
                    // The call can still produce nothing if the random slot is blocked or has no
                    // case. In that case the next try is 3 seconds later.
                    spawnFunc();
                    Debug.Log("empt - 1");
                }
            }

            // Checked after the spawn attempt in each pass. The stop works because the coroutine
            // was started by name in Start.
            if (guiScript.ins.player_died)
            {
                StopCoroutine("checkForGhost");
            }
        }
    }
}
