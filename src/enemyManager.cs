/*
 * Spawns enemies on a circle of radius spawnDistance around the origin and keeps the live list and
 * score that Enemy updates. Spawner reschedules itself each time, but spawns only while fewer than
 * three enemies are listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class enemyManager : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> Enemies = new List<GameObject>();
    public GameObject enemy;
    public float spawnDistance;
    //difficulty adjuster
    public float[] spawnrates;
    int diff;
    int enemiesSpawned;
    public int score=0;
    public bool Knockback;
    // Use this for initialization
    void Start()
    {
        diff = PlayerPrefs.GetInt("lvl", 1);
        if (PlayerPrefs.GetInt("lvl", 0) != 0)
            Spawner();
    }
    public void Spawner()
    {
        if (Enemies.Count < 3)
        {
            enemiesSpawned++;
            Spawn();
        }
        // The delay is spawnrates[level] plus enemiesSpawned to the power -1.2. That adds 1 second
        // after the first spawn and about 0.06 after the tenth.
        Invoke("Spawner", Mathf.Pow(enemiesSpawned, -1.2f) + spawnrates[diff]);
    }
    //Spawn enemy    
    public void Spawn()
    {
        Vector3 spawnPos = Random.insideUnitCircle.normalized * spawnDistance;
        GameObject clone = Instantiate(enemy, spawnPos, Quaternion.identity) as GameObject;
        Enemies.Add(clone);
        clone.GetComponent<Rigidbody>().mass = Random.Range(2, 3) + Mathf.Pow(enemiesSpawned + .1f, -1.2f);
    }
}
