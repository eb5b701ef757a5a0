/*
 * Controls the player ship. Update reads vertical input for movement, fires a bullet on Space
 * after a cooldown, and in level 2 spawns a light strike on Shift that lasts one second. The
 * cooldown is 0.3 s in level 1 and 0.8 s elsewhere. Unity runs the IEnumerator trigger handler as
 * a coroutine, so its colour-flash waits don't block. That handler reads damage from the
 * damagetext written by the scoreboard. Beam hits raise damage and flash the sprite. Damage
 * already at 100, or any enemy contact, destroys the ship and leaves an explosion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class player: MonoBehaviour
{
    public float timer;
    private Animator anim;
    private string blast_animation = "blast";
    private float movementY,movementX;
    [SerializeField] private float moveForce = 5f;

    [SerializeField] private GameObject bullet;
    [SerializeField] private GameObject blast;
    [SerializeField] private GameObject light_stike;
    [SerializeField] private Transform pos;
    SpriteRenderer spriteRenderer;
    public Text damagetext;
    GameObject spwanedbullet;
    GameObject spwanedblast;
    GameObject spawnedlight;

    private bool fire = true;
    private bool fire_light = true;
    Scene currentScene;

void Awake() {
}
    void Start ()
    {
        currentScene = SceneManager.GetActiveScene();
        // Any other scene, including one whose name isn't loaded, fails this comparison and takes
        // the 0.8 s cooldown.
        if (SceneManager.GetSceneByName("level 1") == currentScene)
        {
            timer = 0.3f;
        }else
        {
            timer = 0.8f;
        }
        // This is the prefab's animator; every explosion below replaces it with the spawned copy's
        // own before setting the flag.
        anim = blast.GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    void Update () {
        movement ();
        // The fire flag stays false until the cooldown in shoot ends, so holding or mashing Space
        // cannot beat the timer.
        if (Input.GetKeyDown (KeyCode.Space) && fire == true) {
               StartCoroutine(shoot ());
        }
        if (SceneManager.GetSceneByName("level 2") == currentScene)
        {
            if (Input.GetKeyDown(KeyCode.LeftShift) || (Input.GetKeyDown(KeyCode.RightShift)))
            {
                if (fire_light == true)
                    StartCoroutine(shoot_light());
            }
        }
    }  IEnumerator OnTriggerEnter2D(Collider2D collision)
    {
        // This parses the damage shown before this hit. At 90, a beam hit skips destruction and
        // raises damage to 100, and the next beam hit finds 100 and destroys the ship.
        int damage = System.Convert.ToInt32(damagetext.text);

        if (collision.gameObject.CompareTag("beams"))
        {
            if (damage >= 100)
            {
                // Destroy is deferred to the end of the frame, so the explosion, the scoreboard
                // call and the first black tint still run; destruction then stops this coroutine.
                Destroy(this.gameObject);
                spwanedblast = Instantiate(blast);
                spwanedblast.transform.position = pos.position;
                anim = spwanedblast.GetComponent<Animator>();
                anim.SetBool(blast_animation, true);
            }
            scoreboard.instance.Damagebeam();
            // The colour is saved so it can be restored: black at 0 s, restored at 0.1 s, black at
            // 0.2 s, restored at 0.3 s.
            Color orgcol = spriteRenderer.color;
            spriteRenderer.color = Color.black;
            yield return new WaitForSeconds(0.1f);
            spriteRenderer.color = orgcol;

            yield return new WaitForSeconds(0.1f);
            spriteRenderer.color = Color.black;
            yield return new WaitForSeconds(0.1f);
            spriteRenderer.color = orgcol; 
        }
        if (collision.gameObject.CompareTag("greenbeam"))
        { 
            if (damage >= 100)
            { 
                Destroy(this.gameObject);
                spwanedblast = Instantiate(blast);
                spwanedblast.transform.position = pos.position;
                anim = spwanedblast.GetComponent<Animator>();
                anim.SetBool(blast_animation, true);
            }
            scoreboard.instance.Damagegreenbeam();
            Color orgcol = spriteRenderer.color;
            spriteRenderer.color = Color.black;
            yield return new WaitForSeconds(0.1f);
            spriteRenderer.color = orgcol;

            yield return new WaitForSeconds(0.1f);
            spriteRenderer.color = Color.black;
            yield return new WaitForSeconds(0.1f);
            spriteRenderer.color = orgcol; 
        }
        // Enemy contact destroys the ship whatever the damage and adds none.
        if (collision.gameObject.CompareTag("enemy")) { 

             Destroy(this.gameObject);
                spwanedblast = Instantiate(blast);
                spwanedblast.transform.position = pos.position;
            anim = spwanedblast.GetComponent<Animator>();
            anim.SetBool(blast_animation, true);
        }

    }
      IEnumerator shoot() {
        fire = false;
        spwanedbullet = Instantiate(bullet);
        spwanedbullet.transform.position = pos.position;
        // At 0.3 s this allows about three shots a second in level 1, and one shot per 0.8 s
        // elsewhere.
        yield return new WaitForSeconds(timer);
        fire = true;

    }
    IEnumerator shoot_light () {
        // fire_light stays false while a strike exists, so only one strike object lives at a time,
        // each for 1 s.
        fire_light = false;
        spawnedlight = Instantiate (light_stike);
        spawnedlight.transform.position = pos.position;
        yield return new WaitForSeconds(1f);
        Destroy (spawnedlight);
        fire_light = true;
    }
    void movement (){
        movementY = Input.GetAxis ("Vertical");
        float PlayerYPosition = transform.position.y;
        // The bound is ±4.35. Input pushing further out is ignored and input back toward the
        // centre still moves. The check uses the position before this frame's step, so a step can
        // end slightly past the bound.
        if(PlayerYPosition > 4.35f && movementY > 0 || PlayerYPosition < -4.35f && movementY<0){
            transform.position += Vector3.zero * Time.deltaTime * moveForce;
        }else{
        transform.position += new Vector3 (0, movementY, 0) * Time.deltaTime * moveForce;
        }
    }
}
