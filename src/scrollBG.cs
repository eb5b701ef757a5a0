/*
 * Scrolls a background by moving it along x from its start position by Time.time·scrollspeed,
 * wrapped into 0 to 20.
 */
using UnityEngine;

public class scrollBG : MonoBehaviour {
    public float scrollspeed = -1f;
    private Vector2 startpos;
    void Start () {
        startpos = transform.position;
    }
    void Update () {

        // At -1, Repeat maps -1 to 19, so the offset falls from 20 to 0 and jumps back every 20 s.
        float newpos = Mathf.Repeat(Time.time * scrollspeed, 20);
        transform.position = startpos + Vector2.right * newpos;
    }
}
