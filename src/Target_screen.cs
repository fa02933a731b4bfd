/*
 * Letterboxes or pillarboxes the attached camera to a 16:9 viewport, recomputing its rect at start
 * and whenever Update sees the screen size change.
 */
using UnityEngine;
public class Target_screen : MonoBehaviour
{
    int screenW;
    int screenH;
    const float designWH = 16f / 9;
    Camera camera;
    void Start()
    {
        camera = GetComponent<Camera>();
        screenW = Screen.width;
        screenH = Screen.height;
        UpdateCameraRect();
    }

    void Update()
    {
        // The cached size is refreshed only after a change, so the rect is rebuilt once per resize
        // rather than every frame.
        if (Screen.height != screenH || Screen.width != screenW)
        {
            UpdateCameraRect();
            screenW = Screen.width;
            screenH = Screen.height;
        }
    }

    private void UpdateCameraRect()
    {
        // Example: 1920x1200 gives 1.6, below 1.778, so the height is 0.9 and the rect starts at y
        // 0.05 with bars above and below; 2560x1080 is wider, giving a width of about 0.75 centred
        // at x 0.125.
        float screenWH = Screen.width * 1f / Screen.height;
        if (screenWH < designWH)
        {
            float hetght = screenWH / designWH;
            camera.rect = new Rect(0, (1 - hetght) / 2, 1, hetght);
        }
        else if (screenWH > designWH)
        {
            float width = designWH / screenWH;
            camera.rect = new Rect((1 - width) / 2, 0, width, 1);
        }
        else
        {
            camera.rect = new Rect(0, 0, 1, 1);
        }
    }
}
