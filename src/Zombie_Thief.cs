/*
 * A coin-stealing walker. After inite_thief it moves right at speed and collects coins inside a
 * circle each frame, until it is hit down or is 19 units from its start. In both cases on_Return
 * makes it jump off and returns it to Zombie_Manager's queue. When it is killed, Spawn_Manager
 * first pays out the coins it collected and then calls on_Return.
 */
using DG.Tweening;
using UnityEngine;

public class Zombie_Thief : MonoBehaviour
{

    public float speed;

    public Vector2 offset;

    public Vector3  spawn_point;

    public float collect_rage;

    public Animator an;

    public int Collect_Count;

    /// <summary>
    /// It walks and takes hits only while is_inite is true and is_dead is false.
    /// </summary>
    public bool is_inite;

    public bool is_dead;

    public int max_health;

    public int Cur_health;

    public GameObject modle;

    public Audio_player audio_play;


    // Start is called before the first frame update

    public void inite_thief()
    {

        Collect_Count = 0;

        modle.transform.localPosition = Vector3.zero;

        Cur_health = max_health;

        is_dead = false;

        // The 19-unit exit distance is measured from here.
        spawn_point = transform.position;

        an.SetBool("walk", true);

        is_inite = true;
    }

    public void start_walk()
    {
        an.SetBool("walk", true);
        audio_play.playe_audio("thief");

        is_inite = true;
    }
    /// <summary>
    /// Each collider within collect_rage of position + offset that has a Coin is returned and
    /// counted: 1 if is_ying, otherwise 2. Three coins, two of them is_ying, make 4.
    /// </summary>
    public void collect_Coin()
    {
        Vector2 coin_detec = transform.position;

        var detecs = Physics2D.OverlapCircleAll(coin_detec + offset, collect_rage, LayerMask.GetMask("coin"));

        foreach(var col in detecs)
        {
            if(col.TryGetComponent<Coin>(out var gold))
            {
                gold.Return_Coin();

                Collect_Count += gold.is_ying ? 1 : 2;
            }
        }
    }

    public void On_Hit()
    {
        if (!is_inite || is_dead)
        {
            return;

        }


        Cur_health--;

        audio_play.playe_audio_flow_volum("hit");

        modle.transform.DOShakePosition(0.3f, 0.2f, 10, 90, false, true);

        // The last hit pays out; is_dead then blocks further hits and movement until on_Return.
        if (Cur_health <= 0)
        {
            pay_cost();
            is_dead = true;
            audio_play.playe_audio("dead");
            
        }
    }

    public void pay_cost()
    {
        // on_Return is passed as the callback that runs after the payout.
        SigleManger_Mono<Spawn_Manager>.Instance.calcution_Coin_Count(Collect_Count, transform.position , on_Return , true);
    }

    public void on_Return()
    {
        is_dead = true;
        is_inite = false;
        an.SetBool("walk", false);
        var p = transform.position + Vector3.down * 3.0f;
        transform.DOJump(p, 3.0f, 1, 1.0f).onComplete += () =>
        {
            SigleManger_Mono<Zombie_Manager>.Instance.return_thief(this);
        };
    }

    // Update is called once per frame
    void Update()
    {
        if (!is_inite || is_dead)
        {
            return;

        }
        transform.Translate(Vector3.right * speed * Time.deltaTime);

        collect_Coin();

        if(Vector2.Distance(transform.position , spawn_point) > 19.0f)
        {
            on_Return();
            audio_play.playe_audio("exit");
        }
    }

    /// <summary>
    /// Shows the coin collection circle in the editor.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Vector3 drop =  transform.position + (Vector3)offset;

        Gizmos.DrawWireSphere(drop, collect_rage);
    }
}
