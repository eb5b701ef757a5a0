using UnityEngine;

public class stonee : MonoBehaviour {
    [SerializeField] private float speed = 10;
    private string blast_animation = "blast";
    Rigidbody2D myBody;
    GameObject spwanedblast;
    private Animator anim;
    [SerializeField] private Transform pos;
    [SerializeField] private GameObject blast;
    void Awake()
    {
        // The Animator comes from the blast prefab; a hit points it at the spawned blast's own
        // before it sets the flag.
        anim = blast.GetComponent<Animator>();
    }
    // Use this for initialization
    void Start () {
        myBody = GetComponent<Rigidbody2D> ();
    }
    void FixedUpdate()
    {
        // Horizontal velocity is reset every physics step, so collisions cannot change the stone's
        // leftward speed.
        myBody.velocity = new Vector2(-speed, myBody.velocity.y);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if ((collision.gameObject.CompareTag("bullet") || collision.gameObject.CompareTag("player1"))){
            Destroy(this.gameObject);
                spwanedblast = Instantiate(blast);
                spwanedblast.transform.position = pos.position;
                anim = spwanedblast.GetComponent<Animator>();
                anim.SetBool(blast_animation, true);
            {
                // A stone scores the same 5 points as an enemy.
                scoreboard.instance.AddPoint();
            }
        }
        if (collision.gameObject.CompareTag("absorb1"))
            Destroy (this.gameObject); 
    }
}
