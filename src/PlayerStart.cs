/*
 * Applies reverse torque while the rotation quaternion's z component is positive, then freezes the
 * body as kinematic.
 */
using UnityEngine;

public class PlayerStart : MonoBehaviour
{
    void FixedUpdate()
    {
        if (transform.rotation.z > 0)
        {
            GetComponent<Rigidbody>().AddTorque(new Vector3(0, 0, -0.5f));
        }
        else { GetComponent<Rigidbody>().isKinematic = true; }
    }
}
