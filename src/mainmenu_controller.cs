/*
 * Switches scenes. UI buttons call the load methods by scene name, and every frame a check runs
 * that, once the player is gone, waits 1.5 s and loads Gameover.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainmenu_controller : MonoBehaviour
{

    Scene currentScene;
    [SerializeField] private GameObject player;
    void Start()
    {
    }
    private void Update()
    {
        // A new coroutine starts each frame, so after the player dies every frame within the 1.5 s
        // queues its own load of Gameover.
        StartCoroutine(Gameover());
    }    public IEnumerator Gameover()
    {
        // The player reference compares equal to null once the player object is destroyed.
        if (player == null)
        {
            currentScene = SceneManager.GetActiveScene();
            yield return new WaitForSeconds(1.5f);
            SceneManager.LoadScene("Gameover");
        }
    }
    public void PlayGameL1()
    {
        SceneManager.LoadScene("level 1");
    }
    public void PlayGameL2()
    {
        SceneManager.LoadScene("level 2");
    }
    public void Mainmenu()
    {
        SceneManager.LoadScene("mainmenu");
    }
}
