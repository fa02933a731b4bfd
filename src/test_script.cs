using UnityEngine;

/// <summary>
/// On Start, turns this object toward the camera and places obj sideways from it.
/// </summary>
public class test_script : MonoBehaviour
{
    public GameObject obj;

    private void Start()
    {
        Vector3 vector3 = Camera.main.transform.position - transform.position; ;
        // Cross(up, toCamera) is horizontal and perpendicular to the view line; its length scales
        // with the camera distance, and it is zero if the camera is straight above.
        Vector3 vector31 = Vector3.Cross(Vector3.up, vector3);
        Vector3 vector32 = Vector3.Cross(vector3, vector31);
        transform.forward = vector3;
        obj.transform.position = transform.position + vector31;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
