/*
 * Moves a spawned coin along a quadratic Bezier arc from its spawn point to a random landing spot,
 * then lets it be collected. Once collected, it flies to the coin counter and adds its value.
 * inite_Coin sets up the arc and starts the flight, and Update advances it each frame. Get_To_UI
 * does nothing until the coin has landed.
 */
using DG.Tweening;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public Sprite gold;
    public Sprite Ying;
    public SpriteRenderer sprite;
    public bool is_ying;
    public Animator an;
    public bool can_Get;
    public bool is_inite;




    public float beiser;
    public float speed;
    public Vector3 Start_point;
    public Vector3 End_point;
    public Vector3 Top_point;
    public float botton_value;
    public float Top_Value;
    public Collider2D colider;
    public int Point_id;

    public Audio_player audio_play;

    public void inite_Coin(bool _is_ying, bool is_Thief = false)
    {

        // The sprite is swapped only when the kind changes, so is_ying must always match the
        // sprite currently shown.
        if (is_ying != _is_ying)
        {
            if (_is_ying)
            {
                sprite.sprite = Ying;

            }
            else
            {
                sprite.sprite = gold;

            }
        }
        an.SetBool("flip_Y", true);
        beiser = 0;
        can_Get = false;
        colider.enabled = false;
        is_ying = _is_ying;
        if (!is_Thief)
        {
            Start_point = transform.position;
            // Example: with botton_value 1 and X_offset 0.7, the coin lands 1 to 1.15 units below
            // its start and up to 0.7 units to either side.
            End_point = Start_point + Vector3.down * (botton_value + Random.Range(0, 0.15f)) + Vector3.left * Random.Range(-X_offset, X_offset);
            // The control point sits halfway across horizontally and a third of botton_value above
            // the start, which gives the arc its upward hop.
            Top_point = Start_point + Vector3.right * ((End_point.x - Start_point.x) / 2) + Vector3.up * botton_value / 3;
        }
        else
        {
            Start_point = transform.position;
            End_point = (SigleManger_Mono<Zombie_Manager>.Instance.thief_drop_coin)
                + Vector3.down * (0.2f + Random.Range(0, 0.15f)) + Vector3.right * Random.Range(-1, 1);
            Top_point = Start_point + Vector3.right * ((End_point.x - Start_point.x) / 2) + Vector3.up * 1.7f;
        }
        audio_play.playe_audio_flow_volum("pay");
        is_inite = true;

    }
    public float X_offset = 0.7f;
    private void Update()
    {
        if (beiser < 1 && is_inite)
        {
            beiser += (Time.deltaTime * speed);
            // beiser is the curve parameter t; at t = 0.5 the position is 0.25 of the start, plus
            // 0.5 of the control point, plus 0.25 of the end.
            Vector3 p0 = (1 - beiser) * (1 - beiser) * Start_point;
            Vector3 p1 = 2 * beiser * (1 - beiser) * Top_point;
            Vector3 p2 = beiser * beiser * End_point;
            transform.position = p0 + p1 + p2;
        }
        else
        {
            // Runs once after landing: can_Get guards it, so the sound, the collider and the flip
            // reset are not repeated every frame.
            if (!can_Get && is_inite)
            {
                audio_play.playe_audio_flow_volum("pay");
                can_Get = true;
                 colider.enabled= true;
                
                an.SetBool("flip_Y", false);
            }
        }
    }
  
    public void Get_To_UI()
    {
        if (!can_Get)
        {
            return;
        }
        audio_play.playe_audio_flow_volum("coin");
        an.SetBool("flip_X", true);
        can_Get = false;
        is_inite = false;
        colider.enabled = false;
        transform.DOMove(SigleManger_Mono<Game_Manager>.Instance.coin_return_point, 1).onComplete += () =>
        {
            // A silver coin adds 1 and a gold coin adds 2, which matches how Spawn_Manager splits
            // a cost into coins.
            SigleManger_Mono<Game_Manager>.Instance.update_coin(is_ying ? 1 : 2);
            Return_Coin();

        };
    }
    public void Return_Coin()
    {
        an.SetBool("flip_X", false);
        is_inite = false;
        SigleManger_Mono<Spawn_Manager>.Instance.return_Coin(this);
    }
}
