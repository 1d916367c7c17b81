/*
 * Puts the camera at the target's x and y, clamped to the min/max ranges, and offset by distance
 * along z. This runs in LateUpdate so it follows the target after it moves.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private float xMin, xMax, yMin, yMax;
    [SerializeField] private float distance;
    private Transform t;
    void Start()
    {

    }
    // Update is called once per frame
    //ramp
    void LateUpdate()
    {
        float x = Mathf.Clamp(target.position.x, xMin, xMax);
        float y = Mathf.Clamp(target.position.y, yMin, yMax);

        transform.position = new Vector3(x, y, target.transform.position.z + distance);
    }
}
