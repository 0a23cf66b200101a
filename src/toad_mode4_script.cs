using DG.Tweening;
using UnityEngine;

/// <summary>
/// Toad phase: a toad rises in the well and strikes its tongue at the player's stop a few times. A
/// strike that misses scores a point; after the last one the toad leaves and control goes back to
/// mode 1.
/// </summary>
public class toad_mode4_script : MonoBehaviour
{
    public static toad_mode4_script ins;

    public GameObject toad_prefab;
    public GameObject toad_ins;
    public GameObject tongue;

    int how_many_times;

    void Awake()
    {
        ins = this;
    }

    public void startMode4Func()
    {
        // A toad already out blocks a second start; Destroy in toadExit clears it again.
        if (toad_ins == null)
        {
            forAxe.ins.mode_is_on = true;

            toad_ins = Instantiate(toad_prefab, new Vector2(0f, 0.46f), Quaternion.identity) as GameObject;
            tongue = toad_ins.transform.GetChild(0).gameObject;

            // The int overload of Range excludes its upper bound, so the toad strikes 3 to 5 times.
            how_many_times = Random.Range(3, 6);

            Invoke("strike", 2f);
        }
    }

    public void strike()
    {
        if (!guiScript.ins.player_died)
        {
            how_many_times--;

            // The tongue touching the player clears this flag, so a strike that stays true was
            // dodged.
            PlayerPrefsX.SetBool("toad_touched", true);

            tongue.GetComponent<SpriteRenderer>().enabled = true;
            tongue.GetComponent<Animator>().SetTrigger("start");

            // The tongue takes aim at the stop the player stands on and needs 1.5 s to get there,
            // long enough to run on to the next stop.
            tongue.transform.DOMove(spl.ins.player.position, 1.5f).OnComplete(tongueBack);
        }
    }

    public void tongueBack()
    {
        tongue.transform.DOMove(toad_ins.transform.position, 1f).OnComplete(strikeOver);
    }

    public void strikeOver()
    {
        // As with the bats' "touched", only a strike that missed the player gives a point.
        if (PlayerPrefsX.GetBool("toad_touched"))
        {
            guiScript.ins.scoreIncrementFunc();
        }

        if (how_many_times > 0)
        {
            Invoke("strike", 1f);
        }
        else
        {
            toad_ins.GetComponent<Animator>().SetBool("exit", true);
            Invoke("toadExit", 2f);
        }
    }

    public void toadExit()
    {
        Destroy(toad_ins);
        forAxe.ins.mode1True();
    }
}
