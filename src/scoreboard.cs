/*
 * Keeps the score and damage totals and writes them into two UI texts. Awake stores the component
 * in the static instance so other scripts can call it directly. The damage methods add 10 or 50,
 * play a sound and cap the total at 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreboard : MonoBehaviour {
    public static scoreboard instance;
    public Text scoreText,damagetext;

    [SerializeField]private int score,damage;
    public AudioSource audioSource;

    void Awake ()
    {
        instance = this;
    } // Use this for initialization
    void Start () {
        scoreText.text = score.ToString();
        damagetext.text = damage.ToString();
    }   void Update () {
    }
    public void AddPoint ()
    {
        score = score + 5;
        scoreText.text = score.ToString ();
    }
    public void AddPointufo ()
    {
        score = score + 10;
        scoreText.text = score.ToString ();
    }
    public void Damagebeam ()
    {
        damage = damage + 10;
        audioSource.Play();
        // The cap applies after adding, so from 60 a green beam gives 110, stored as 100. The
        // player reads this text to decide when a hit is fatal.
        if (damage>100){
            damage=100;
        }
        damagetext.text = damage.ToString ();
    }
    public void Damagegreenbeam ()
    {
        damage = damage + 50;
        audioSource.Play();
        if (damage > 100) {
            damage = 100;
        }
        damagetext.text = damage.ToString ();
    }
}
