/*
 * Launches the player's shot along x with one impulse on wake, rightward with the default 10, and
 * destroys it when it touches an object tagged absorb or enemy.
 */
using UnityEngine;

public class bullettt : MonoBehaviour
{
    Rigidbody2D myBody;
    [SerializeField] private float speed = 10;
    // Use this for initialization
    void Awake () {
        myBody = GetComponent<Rigidbody2D> ();
        myBody.AddForce( new Vector2 (speed, 0), ForceMode2D.Impulse);
    }
   
    void Update () {
    }
    private void OnTriggerEnter2D(Collider2D collision)
    { 
        if ((collision.gameObject.CompareTag("absorb") || collision.gameObject.CompareTag("enemy")))
           Destroy(this.gameObject); 
    }
}
