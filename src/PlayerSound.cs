/*
 * Loops the movement sound while a single touch or A/D is held, stops it otherwise, and plays the
 * shot sound on request.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
	public AudioSource movement;
	public AudioSource shooting;
	public void FixedUpdate()
	{
		if (Input.touchCount == 1 || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
		{
			if (!movement.isPlaying)
				movement.Play();
		} else
			movement.Stop();
	}
	
	public void shoot()
	{
		shooting.Play();
	}
}
