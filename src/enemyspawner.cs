/*
 * Spawns hazards at pos with random vertical offsets. Enemies come every 1–4 s and stones every
 * 2–4 s, and saucers every 2–4 s in any scene but level 1. Awake fetches the Rigidbody2D of each
 * serialized object, and FixedUpdate writes a leftward x velocity to those bodies each physics
 * step, not to the spawned copies. The ufoLevel flag set in Awake gates both the saucer coroutine
 * and move3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class enemyspawner : MonoBehaviour {

    [SerializeField] private GameObject enemy;
    [SerializeField] private GameObject stone;
    [SerializeField] private GameObject ufo;
    GameObject spawnedenemy;
    GameObject spawnedstone;
    GameObject spawnedufo;
    [SerializeField] private Transform pos;
    /// <summary>
    /// speed1 goes with enemy, speed2 with stone and speed3 with ufo, each applied as a negative x
    /// velocity.
    /// </summary>
    [SerializeField] private float speed1 = 10, speed2 = 5, speed3 = 5;
    Rigidbody2D myBody1, myBody2, myBody3;
    bool ufoLevel = false;

    void Awake()
    {
        // GetSceneByName returns an invalid Scene when no scene of that name is loaded, and that
        // never equals the active scene.
        Scene currentScene = SceneManager.GetActiveScene();
        myBody1 = this.enemy.GetComponent<Rigidbody2D>();
        myBody2 = stone.GetComponent<Rigidbody2D>();
        // ufoLevel turns true in every scene except "level 1", so the saucer spawning and movement
        // below run only outside level 1.
        if (SceneManager.GetSceneByName("level 1") != currentScene)
        {
            myBody3 = this.ufo.GetComponent<Rigidbody2D>();
            ufoLevel = true;
        }

    }
    void Start () {
        StartCoroutine(enemysp ());
        StartCoroutine(stonesp ());
        // The ufo prefab's body is only fetched when ufoLevel is true, so move3 and saucer spawning
        // must stay behind the same flag.
        if (ufoLevel)
        {
            StartCoroutine(ufosp());
        }
    }
    void FixedUpdate()
    {
        move1();
        move2();
        if (ufoLevel)
            move3();
    }
    IEnumerator enemysp () {
        while (true)
        {
            // Integer Random.Range excludes its maximum, so the wait is 1, 2, 3 or 4 s.
            yield return new WaitForSeconds(Random.Range (1,5));
            spawnedenemy = Instantiate (this.enemy);
            // Float Random.Range includes both ends, so enemies appear from 4.5 below pos to 3
            // above it.
            spawnedenemy.transform.position = pos.position + new Vector3 (0,Random.Range (-4.5f,3),0);
        }
    }
    IEnumerator stonesp () {
        while (true)
        {
            // The same integer rule gives waits of 2, 3 or 4 s, with offsets spread evenly within
            // ±4.5.
            yield return new WaitForSeconds(Random.Range (2,5));
            spawnedstone = Instantiate (stone);
            spawnedstone.transform.position = pos.position + new Vector3 (0,Random.Range (-4.5f,4.5f),0);
        }
    }
    IEnumerator ufosp () {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range (2,5));
            spawnedufo = Instantiate (this.ufo);
            spawnedufo.transform.position = pos.position + new Vector3 (0,Random.Range (-4.5f,4.5f),0);
        }
    }
    void move1()
        {
        myBody1.velocity = new Vector2(-speed1, myBody1.velocity.y);
        }
         void move2()
        {
        myBody2.velocity = new Vector2(-speed2, myBody2.velocity.y);
        }
    void move3()
        {
        myBody3.velocity = new Vector2(-speed3, myBody3.velocity.y);
        }
}
