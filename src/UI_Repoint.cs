/*
 * At start, stores the world position of Game_Manager's coin text as its coin_return_point. Also
 * provides two static helpers: one converts a UI world point to screen space with no camera, the
 * other converts a screen point to world space through Camera.main.
 */
using UnityEngine;

public class UI_Repoint : MonoBehaviour
{
    public GameObject day_uipoint;
    public GameObject time_uipoint;
    public GameObject coin_uipoint;
    public RectTransform day_ui;
    public RectTransform tinm_ui;
    public RectTransform coin_ui;
    void Start()
    {
        var scr_point = UIPointToScreenPoint(coin_ui.transform.position);
        var _wordcoin = ScreenPointToWorldPoint(scr_point);
        SigleManger_Mono<Game_Manager>.Instance.coin_return_point = SigleManger_Mono<Game_Manager>.Instance.coin_text.transform.position;
    }
    public static Vector2 ScreenPointToWorldPoint(Vector2 screen_point)
    {
        // The result is returned as a Vector2, so the z of the world point is dropped.
        return Camera.main.ScreenToWorldPoint(screen_point);
    }
    public static Vector3 UIPointToScreenPoint(Vector3 Uipoint)
    {
        return RectTransformUtility.WorldToScreenPoint(null, Uipoint);
    }
}
