/*
 * Removes a shot that hit nothing after lifetime seconds. It then refills ammo when ammo loss is
 * off, or offers an ad once ammo reaches zero.
 */
using UnityEngine;


public class Bullet : MonoBehaviour
{
	public float lifetime;
	// Use this for initialization
	void Start()
	{
		Invoke("Missed", lifetime);

	}
	void Missed()
	{
		if (gameObject != null)
		{
			Destroy(gameObject);
			if (!Player.instance.ammoLoss)
			{
				Player.instance.ammo = 1;
				Manager.UI.ammoUpdate();
			}
			else if (Player.instance.ammo == 0)
			{
				Manager.UI.OfferAd();
			}
		}
	}
}
