/*
 * Expands the safe zone past maxScale and shrinks it back to its starting size to push enemies
 * out. Enabling it grants a round and records that size, and Manager.Enemy.Knockback stays true
 * until the component switches itself off.
 */
using UnityEngine;

public class knockBack : MonoBehaviour
{
	public bool growing;

	public float maxScale;
	private float minScale;
	public float speed;
    void OnEnable()
    {
        Player.instance.ammo++;
        Manager.UI.ammoUpdate();
        minScale = transform.localScale.x;
        growing = true;
    }
	void FixedUpdate()
	{
        if (growing)
        {
            Manager.Enemy.Knockback = true;
		    if (transform.localScale.x >= maxScale)
			    growing = false;
		    transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(maxScale + 1, maxScale + 1, 0.1f), speed);
        }else
        if (minScale < transform.localScale.x)
		    transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(minScale - 1, minScale - 1, 0.1f), speed);
        else { Manager.Enemy.Knockback = false; enabled = false; }

    }
}
