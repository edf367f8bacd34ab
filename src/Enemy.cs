/*
 * Moves one enemy toward the origin and handles what it hits. Start scales speed down by a
 * per-level divisor and turns the enemy to face the origin, and each physics step in the game
 * scene eases it inward. A bullet hit spawns the debris effect, then either scores and refills
 * ammo or, in the tutorial, advances the lesson. Touching the safe zone ends the run unless
 * knockback is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    public float speed;
    public GameObject EnemyShot;
    void Start()
    {
        //scales the speed by the level being played
        switch (PlayerPrefs.GetInt("lvl", 0))
        {
            // Higher levels divide by smaller numbers, so enemies get faster: a speed of 60
            // becomes 5 at level 0 and 12 at level 4, and any other level keeps the raw value.
            case 0:
                speed = speed / 12.0f;
                break;
            case 1:
                speed = speed / 10.0f;
                break;
            case 2:
                speed = speed / 7.0f;
                break;
            case 3:
                speed = speed / 5.5f;
                break;
            case 4:
                speed = speed / 5.0f;
                break;
        }
        //makes enemy look to the center
        Vector3 dir = Vector3.zero - this.transform.position;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        this.transform.rotation = Quaternion.Euler(0, 0, angle);
    }
    void FixedUpdate()
    {
        if (Application.loadedLevel == 1)
        {
            // While knockback runs, the collider stops being a trigger, so the enemy is pushed
            // physically instead of raising trigger events with the safe zone.
            GetComponent<BoxCollider>().isTrigger = !Manager.Enemy.Knockback;
            // Lerp by speed/1000 covers that fraction of the remaining distance each step, so the
            // approach slows near the centre.
            transform.position = Vector3.Lerp(transform.position, Vector3.zero, speed / 1000);
        }
    }
    void OnTriggerEnter(Collider coll)
    {
        switch (coll.gameObject.tag)
        {
            case "Bullet":
                GameObject clone = Instantiate(EnemyShot, this.transform.position, transform.rotation) as GameObject;
                clone.GetComponent<EnemyDeath>().bullet = coll.transform.position;
                Destroy(this.gameObject);
                Destroy(coll.gameObject);
                if (Application.loadedLevel == 1)
                {
                    if (PlayerPrefs.GetInt("lvl", 0) != 0)
                    {
                        Manager.Enemy.Enemies.Remove(this.gameObject);
                        Player.instance.ammo = 1;
                        Manager.Enemy.score++;
                        Manager.UI.ammoUpdate();
                        GameObject.Find("Canvas/ScoreBoard").GetComponent<Text>().text = "Score: " + Manager.Enemy.score;
                    }
                    else
                    {
                        Manager.Tut.EnemyShot();
                    }
                }
                break;
            case "SafeZone":
                if (PlayerPrefs.GetInt("lvl", 0) != 0)
                {
                    //Game Over!   

                    if (!Manager.Enemy.Knockback)
                    {
                        Destroy(this.gameObject);
                        Manager.UI.gOver();
                    }
                }
                else
                {
                    print("try again!");
                    Manager.Tut.TryAgain();
                }
                break;
        }
    }
}
