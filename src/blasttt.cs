/*
 * Shows an explosion for one second: Start runs a coroutine that waits 1 s, clears the blast
 * animator flag and destroys the object, ending the loop after one pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blasttt : MonoBehaviour {
    private Animator anim;
    private string blast_animation = "blast";
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        StartCoroutine(EndBlast ());
    }
    IEnumerator EndBlast () {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            anim.SetBool(blast_animation, false);
            Destroy(this.gameObject);
        }
    }

}
