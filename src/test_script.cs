using UnityEngine;

/// <summary>
/// On Start, turns this object toward the camera and places obj sideways from it.
/// </summary>
public class test_script : MonoBehaviour
{
    public GameObject obj;

    private void Start()
    {
        Vector3 to_camera = Camera.main.transform.position - transform.position;
        // Cross(up, to_camera) is horizontal and perpendicular to the view line; its length scales
        // with the camera distance, and it is zero if the camera is straight above.
        Vector3 side = Vector3.Cross(Vector3.up, to_camera);
        transform.forward = to_camera;
        obj.transform.position = transform.position + side;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
