/*
 * Moves its object around the unit circle at the origin, with the arrow keys choosing the way:
 * Right advances the angle and Left reverses it.
 */
using UnityEngine;

public class camerascroll : MonoBehaviour {

    private float timeCounter;
    private bool Direction;
    public float speed = 0.2f; // Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            Direction = false;
        if (Input.GetKeyDown(KeyCode.RightArrow))
            Direction = true;
        if (Direction)
        {
            timeCounter += Time.deltaTime;
        }
        else
        {
            timeCounter -= Time.deltaTime;
        }
        // The angle is timeCounter·speed radians, so at 0.2 one lap takes 2π/0.2, about 31.4 s.
        float x = Mathf.Cos(timeCounter * speed);
        float y = Mathf.Sin(timeCounter * speed);
        float z = 0f;
        transform.position = new Vector3(x, y, z);
    }
}
