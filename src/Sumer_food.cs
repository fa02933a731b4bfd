/*
 * Counts down a cook timer once initialised, then fires Cook_action, plays the "big" animation and
 * sound, and allows moving from then on; on_Return stops it until the next inite_sumer.
 */
using UnityEngine;

public class Sumer_food : MonoBehaviour
{
    public bool is_Cook;
    public bool is_inite;
    public Animator an;
    public float cook_time;
    public UnityEngine.Events.UnityAction Cook_action;
    public Audio_player audio_play;
    public void inite_sumer(float time, UnityEngine.Events.UnityAction action)
    {
        // Only the first action is kept; later calls reuse it.
        if (Cook_action == null)
        {
            Cook_action = action;
        }
        is_Cook = false;
        cook_time = time;
        is_inite = true;
        an.SetBool("is_big", false);
    }

    private void Update()
    {
        if (!is_inite || is_Cook)
            return;
        cook_time -= Time.deltaTime;
        // Fires once, because is_Cook then blocks Update until inite_sumer resets it; with time 2
        // it triggers just after 2 s.
        if (cook_time < 0)
        {
            is_Cook = true;
            Cook_action?.Invoke();
            an.SetTrigger("big");
            audio_play.playe_audio("big");
            an.SetBool("is_big", true);
        }
    }

    public void Move_moth(Vector3 point)
    {
        if (!is_Cook)
            return;
        transform.position = point;
    }
    public void on_Return()
    {
        is_Cook = false;
        is_inite = false;
        an.SetBool("is_big", false);
    }
}
