/*
 * Launches an enemy shot along x with one impulse on wake, leftward with the default -10, and
 * destroys it when it touches an object tagged absorb1 or player1.
 */
using UnityEngine;

public class beamm : MonoBehaviour
{
    Rigidbody2D myBody;
    [SerializeField] private float speed = -10;
    // Use this for initialization
    void Awake () {
        myBody = GetComponent<Rigidbody2D> ();
        myBody.AddForce( new Vector2 (speed, 0), ForceMode2D.Impulse);
    }
   
    void Update () {
    }    private void OnTriggerEnter2D(Collider2D collision)
    { 
        if ((collision.gameObject.CompareTag("absorb1") || collision.gameObject.CompareTag("player1")))
           Destroy(this.gameObject); 
    }
}
