/*
 * Plays a thrown-ball animation. When the ball is hit, it swaps in a separate drop ball that
 * shakes, shrinks and falls, then hands itself back to Zombie_Manager. inite_basketball must run
 * before each throw because it clears the hit flag and hides the drop ball.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Rendering;


public class Basketball : MonoBehaviour
{
    public Animator an;
    public bool is_hit;
    public GameObject an_ball;
    public GameObject drop_ball;
    public void inite_basketball()
    {
        an.SetTrigger("shoot");
        is_hit = false;
        drop_ball.SetActive(false);
    }

    public AnimationCurve curve;
    public void hit_on_screen()
    {
        Camera.main.transform.DOShakePosition(0.3f, 0.5f, 10, 90f, false, true);
        SigleManger_Mono<Spawn_Manager>.Instance.spawn_camare_vxf(transform.position);
      
    }
    public void return_Basketball()
    {
        SigleManger_Mono<Zombie_Manager>.Instance.return_basetball(this);
    }
    public void hit_ball()
    {
        // The flag makes every hit after the first do nothing until inite_basketball runs again.
        if (is_hit)
        {
            return;
        }
        is_hit = true;
        an.SetTrigger("stop");
        an_ball.SetActive(false);
        drop_ball.SetActive(true);
        drop_ball.transform.position = an_ball.transform.position;
        drop_ball.transform.rotation = an_ball.transform.rotation;
        drop_ball.transform.localScale = an_ball.transform.localScale;
        // After a 0.1 s shake, the scale tween and a 1 s fall of 10 units below the current spot
        // run together; the ball is returned when the fall ends.
        drop_ball.transform.DOShakePosition(0.1f, 0.3f, 10, 90f, false, true).onComplete += ()=>
        {
            drop_ball.transform.DOScale(Vector3.one * 0.6f, 1).SetEase(curve);
            drop_ball.transform.DOMove(Vector3.down * 10, 1).SetRelative().onComplete += () =>
            {
                return_Basketball();
            };
        };
    }
}
