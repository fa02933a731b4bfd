/*
 * Animates a collected diamond: it rises and grows, pulses, then shrinks while flying to the coin
 * counter, where it adds 100 coins and goes back to the pool.
 */
using DG.Tweening;
using UnityEngine;

public class diadomd : MonoBehaviour
{
    public AnimationCurve cure;
    public Transform modle;
    public Vector3 show_point;
    public Audio_player audio_play;

    private void OnEnable()
    {
        
        // Each activation restarts the whole sequence from scale 1.
        modle.localScale = Vector3.one;
        Get_anim();
        audio_play.playe_audio("show");
    }

    public void Get_anim()
    {

        modle.DOMove(show_point, 1).SetEase(cure);
        // The rise along cure and the growth to 3.3 both take 1 s; the later steps chain off the
        // scale tween.
        modle.DOScale(Vector3.one * 3.3f, 1).onComplete += () =>
        {
            modle.DOScale(Vector3.one * 3.4f, 1).onComplete += () =>
            {
                modle.DOScale(Vector3.one, 0.5f);
                modle.DOMove(SigleManger_Mono<Game_Manager>.Instance.coin_return_point, 0.5f).onComplete += () =>
                {
                    return_diadomnd();
                };
            };
            
        };
    }
    public void return_diadomnd()
    {
        SigleManger_Mono<Game_Manager>.Instance.update_coin(100);
        SigleManger_Mono<Spawn_Manager>.Instance.return_Obj(this.gameObject);

    }
}
