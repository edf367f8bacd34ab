/*
 * Throws each child of the death effect outward with an explosion centred on the bullet's
 * position, using a random force between expForce and 2.2 times expForce, then destroys the effect
 * after delTime seconds.
 */
using UnityEngine;

public class EnemyDeath : MonoBehaviour
{
    public float expForce;
    public float expRadius;
    public float delTime;
    public GameObject test;
    [HideInInspector]
    public Vector3 bullet;

    void Start()
    {
        foreach (Transform child in transform)
        {
            child.GetComponent<Rigidbody>().AddExplosionForce(Random.Range(expForce,expForce+expForce*1.2f), bullet, expRadius);
        }
        Destroy(this.gameObject, delTime);
    }

}
