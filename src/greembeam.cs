/*
 * Moves a green projectile. Outside level 3 it gets a leftward impulse on wake, and in level 3
 * only the impulse from ufo.shoot moves it. It is destroyed on touching absorb1 or player1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class greembeam : MonoBehaviour
{
    [SerializeField] private float speed = -15;
    Rigidbody2D myBody;
    // Use this for initialization
    void Awake()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        myBody = GetComponent<Rigidbody2D>();
        if ( SceneManager.GetSceneByName("level 3") == currentScene)
        {
        }
        else
        {
            // Outside level 3, ufo.shoot also adds (-speed, 0), so with defaults the beam gets -15
            // and -10, a total x impulse of -25.
            myBody.AddForce(new Vector2(speed, 0), ForceMode2D.Impulse);
        }
    }
    void Update()
    {
    }
   
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if ((collision.gameObject.CompareTag("absorb1") || collision.gameObject.CompareTag("player1"))){
           Destroy(this.gameObject); 
        }
    }
}
