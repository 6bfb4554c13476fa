/*
 * Turns this object each frame so its local right axis points at objectToLookAt; a target straight
 * above gives AngleRad π/2 and angle 90.
 */
using UnityEngine;

public class LookAtObject : MonoBehaviour
{
    public GameObject objectToLookAt;
    public float AngleRad;
    public float angle;

    void Update()
    {
        AngleRad = Mathf.Atan2(objectToLookAt.transform.position.y - transform.position.y, objectToLookAt.transform.position.x - transform.position.x);
        angle = (180 / Mathf.PI) * AngleRad;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
