/*
 * Controls the rotating player in the game scene. A touch on either half of the screen, or A/D in
 * the editor, applies torque, two touches or Space fire, and with no input the spin stops at once.
 * Each shot spawns a bullet, spends one round and refreshes the ammo display. instance is set in
 * Awake so other scripts can reach the live player.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player instance;
    public GameObject bullet;
    Rigidbody rb;
    PlayerSound sound;
    bool keydown;

    public int ammo = 1;
    public bool ammoLoss = true;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        sound = GetComponent<PlayerSound>();
        Physics.IgnoreLayerCollision(8, 9);
        rb = GetComponent<Rigidbody>();
    }


    void FixedUpdate()
    {
        if (Application.loadedLevel == 1)
        {
            // Outside the editor, touch controls are read; in the editor, the keyboard stands in
            // for them.
            if (!Application.isEditor)
            {
                if (Input.touchCount == 1)
                {
                    // A touch exactly on the midline applies no torque.
                    if (Input.GetTouch(0).position.x < Screen.width / 2)
                    {
                        rb.AddTorque(new Vector3(0, 0, 1.5f));
                    }
                    if (Input.GetTouch(0).position.x > Screen.width / 2)
                    {
                        rb.AddTorque(new Vector3(0, 0, -1.5f));
                    }
                }
                else if (Input.touchCount > 1 && ammo > 0 && !keydown)
                {
                    sound.shoot();
                    Shoot();
                    keydown = true;
                }
                else { keydown = false; rb.angularVelocity = Vector3.zero; }
            }
            else
            {
                if (Input.GetKey(KeyCode.A))
                {
                    rb.AddTorque(new Vector3(0, 0, 1.5f));
                }
                else if (Input.GetKey(KeyCode.D))
                {
                    rb.AddTorque(new Vector3(0, 0, -1.5f));
                }
                else
                { rb.angularVelocity = Vector3.zero; }
                if (Input.GetKeyDown(KeyCode.Space) && ammo > 0 && !keydown)
                {
                    sound.shoot();
                    Shoot();
                    keydown = true;
                }
                else { keydown = false; }
            }
        }
    }
    public void Shoot()
    {
        Instantiate(bullet, transform.position, transform.rotation);
        // Firing needs ammo above zero, so one round means one shot in flight until Enemy refills
        // it on a hit, or Bullet does on a miss with ammo loss off.
        ammo -= 1;
        Manager.UI.ammoUpdate();
    }
}
