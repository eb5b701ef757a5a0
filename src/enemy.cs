/*
 * Drives one enemy ship. Each physics step holds its x velocity at -speed, and a coroutine started
 * in Start spawns a beam at pos every 2 s. A hit from an object tagged bullet or player1 destroys
 * the ship, spawns an explosion at pos with its blast flag set, and adds 5 points through the
 * scoreboard singleton. Touching absorb1 removes the ship with no points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class enemy : MonoBehaviour {
    private Animator anim;
    Rigidbody2D myBody;
    [SerializeField] private GameObject beam;
    [SerializeField] private GameObject blast;

    private string blast_animation = "blast";
    [SerializeField] private Transform pos;
    [SerializeField] private float speed = 10;
    GameObject spwanedbeam;
    GameObject spwanedblast;
    public float score = 0; // Use this for initialization
    void Awake()
    {
        // The Animator is read from the blast prefab; on a hit it is taken from the spawned copy,
        // so SetBool changes the copy's animator.
        anim = blast.GetComponent<Animator>();
    }
    void Start () {
        myBody = GetComponent<Rigidbody2D> ();
        StartCoroutine(shoot());
    }
    void Update () {
    }
    void FixedUpdate()
    {
        // Overwriting x every physics step keeps a steady leftward speed whatever other forces do,
        // while y is kept so vertical motion still applies.
        myBody.velocity = new Vector2(-speed, myBody.velocity.y);
    }
    private void OnTriggerEnter2D(Collider2D collision){
        if ((collision.gameObject.CompareTag("bullet") || collision.gameObject.CompareTag("player1"))){
            Destroy(this.gameObject);
                // Destroy takes effect at the end of the frame, so the explosion, the animator
                // flag and the score call below still run.
                spwanedblast = Instantiate(blast);
                spwanedblast.transform.position = pos.position;
                anim = spwanedblast.GetComponent<Animator>();
                anim.SetBool(blast_animation, true);
            {
                scoreboard.instance.AddPoint();
            }
        }
        if (collision.gameObject.CompareTag("absorb1"))
            Destroy (this.gameObject); 
    }
        IEnumerator shoot () {
        while (true)
        { yield return new WaitForSeconds(Random.Range(2,3));
        spwanedbeam = Instantiate (beam);
        spwanedbeam.transform.position = pos.position;
        }
    }
}
