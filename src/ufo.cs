/*
 * Drives a saucer that flies left at a fixed speed, fires green beams on a timer and explodes when
 * hit. Each loop of shoot waits 1 s. In level 3 it fires one beam using entry 3 of direction and
 * stores it in spawnedgreenbeam; elsewhere it fires straight left with impulse -speed. A bullet or
 * player1 contact destroys it, spawns a blast at pos and adds 10 points; absorb1 removes it with
 * no points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ufo : MonoBehaviour {
    private string blast_animation = "blast";
    private Animator anim;
    Rigidbody2D myBody,beamBody;
    [SerializeField] private GameObject greenbeam;
    [SerializeField] private GameObject blast;
    [SerializeField] private Transform pos;
    GameObject spwanedgreenbeam;
    GameObject spwanedblast;
    [SerializeField] private float speed = 10;
    public GameObject[] spawnedgreenbeam;
    Scene currentScene;

    public float score = 0;
    /// <summary>
    /// numSelectors sizes spawnedgreenbeam in Start, so it must stay above the index shoot writes,
    /// which is 3.
    /// </summary>
    public int numSelectors = 8;
    /// <summary>
    /// These are impulses indexed by x in shoot; only index 3, (10,10), is used there, up and to
    /// the right.
    /// </summary>
    public Vector2[] direction= {new Vector2(0,-10),
                            new Vector2(-10,10),
                            new Vector2(0,10),
                            new Vector2(10,10),
                            new Vector2(-10,0),
                            new Vector2(10,-10),
                            new Vector2(0,-10),
                             new Vector2(-10,-10)};
    void Awake()
    {
        anim = blast.GetComponent<Animator>();
    }
    void Start () {
        currentScene = SceneManager.GetActiveScene();
        spawnedgreenbeam = new GameObject[numSelectors];
        myBody = GetComponent<Rigidbody2D> ();
        StartCoroutine(shoot ());
    }
    void Update () {
    }
    void FixedUpdate()
    {
        // Resetting x each physics step keeps the leftward speed constant, while y is carried over
        // unchanged.
        myBody.velocity = new Vector2(-speed, myBody.velocity.y);
    }
    private void OnTriggerEnter2D(Collider2D collision){
        if ((collision.gameObject.CompareTag("bullet") || collision.gameObject.CompareTag("player1"))){
            Destroy(this.gameObject);
                spwanedblast = Instantiate(blast);
                spwanedblast.transform.position = pos.position;
                anim = spwanedblast.GetComponent<Animator>();
                anim.SetBool(blast_animation, true);
            {
                scoreboard.instance.AddPointufo();
            }
        }
        if (collision.gameObject.CompareTag("absorb1"))
            Destroy (this.gameObject); 
    }
    IEnumerator shoot ()
    {
        while(true)
        {
        // Integer Random.Range(1,2) returns 1 every time, so the saucer fires once a second.
        yield return new WaitForSeconds(Random.Range(1,2));
        if (SceneManager.GetSceneByName("level 3") == currentScene)
        { for (int x=3;x<4;x++){
        spawnedgreenbeam[x] = Instantiate (greenbeam);
        beamBody = spawnedgreenbeam[x].GetComponent<Rigidbody2D> ();
        spawnedgreenbeam[x].transform.position = pos.position;
        beamBody.AddForce (direction[x], ForceMode2D.Impulse);
        // Rotation z is -x·45-270, so for x = 3 it is -405 degrees, which is the same as -45.
        spawnedgreenbeam[x].transform.eulerAngles = new Vector3(spawnedgreenbeam[x].transform.eulerAngles.x, spawnedgreenbeam[x].transform.eulerAngles.y, -x*45-270);
                Debug.Log(x);
                Debug.Log(direction[x]);

    }
            }
            else
            {
                spwanedgreenbeam = Instantiate(greenbeam);
                beamBody = spwanedgreenbeam.GetComponent<Rigidbody2D>();
                spwanedgreenbeam.transform.position = pos.position;
                // With defaults this adds -10 on top of the -15 greembeam applies in Awake outside
                // level 3.
                beamBody.AddForce(new Vector2(-speed, 0), ForceMode2D.Impulse);
            }

        }
    }
}
