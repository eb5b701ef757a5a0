// What Unity's prefab and scene files would hold, made in code: the prefabs and the five scenes,
// registered with the engine stand-in under the names that the scripts load.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Static fields initialise in textual order, so blastPrefab and the shot prefabs exist before
    /// Hostile uses them; each prefab is built with prefab true and so stays out of the scene's
    /// object list.
    /// </summary>
    public static readonly GameObject blastPrefab = Blast();
    public static readonly GameObject lightStrikePrefab = Box("light strike", "absorb1", 4, 4, true);
    public static readonly GameObject bulletPrefab = Prefab<bullettt>("bullet", "bullet", 0.5f, 0.2f);
    public static readonly GameObject beamPrefab = Prefab<beamm>("beam", "beams", 0.5f, 0.2f);
    public static readonly GameObject greenBeamPrefab = Prefab<greembeam>("green beam", "greenbeam", 0.5f, 0.2f);
    // Enemies and saucers fly slower than the scripts' default, so that they fire on screen.
    public static readonly GameObject enemyPrefab = Hostile<enemy>("enemy", "enemy", "beam", beamPrefab);
    /// <summary>
    /// A stone gets no shot prefab and keeps its script's own speed.
    /// </summary>
    public static readonly GameObject stonePrefab = Hostile<stonee>("stone", "stone", null, null);
    public static readonly GameObject saucerPrefab = Hostile<ufo>("saucer", "ufo", "greenbeam", greenBeamPrefab);

    public static void Register()
    {
        // The three levels are built by the same method; only their names differ.
        foreach (var level in new[] { "level 1", "level 2", "level 3" })
            Engine.Register(level, Level);
        Engine.Register("mainmenu", Menu);
        // Both menu scenes hold only a controller whose player field points at a plain title
        // object.
        Engine.Register("Gameover", Menu);
    }

    static void Menu() => Controller(new GameObject("title"));

    static void Level()
    {
        var board = new GameObject("scoreboard").AddComponent<scoreboard>();
        // The score and damage texts sit on their own objects, which the tests look up by the
        // names score and damage.
        board.scoreText = new GameObject("score").AddComponent<Text>();
        board.damagetext = new GameObject("damage").AddComponent<Text>();
        board.audioSource = board.gameObject.AddComponent<AudioSource>();

        var ship = Box("player", "player1", 1, 1, false);
        ship.transform.position = new Vector3(-7, 0, 0);
        ship.AddComponent<SpriteRenderer>();
        var pilot = ship.AddComponent<player>();
        pilot.Set("bullet", bulletPrefab);
        pilot.Set("blast", blastPrefab);
        // Set finds the field by its exact name through reflection, so these strings must match
        // the script's fields as spelled; a missing one makes Set throw.
        pilot.Set("light_stike", lightStrikePrefab);
        pilot.Set("pos", ship.transform);
        // The player writes to the same Text object that the scoreboard holds.
        pilot.damagetext = board.damagetext;

        var spawner = new GameObject("spawner").AddComponent<enemyspawner>();
        spawner.transform.position = new Vector3(10, 0, 0);
        spawner.Set("enemy", enemyPrefab);
        spawner.Set("stone", stonePrefab);
        spawner.Set("ufo", saucerPrefab);
        spawner.Set("pos", spawner.transform);

        // The edges are centred boxes: the left one spans x -12 to -10 and the top one y 5.5 to
        // 7.5; only the right edge is tagged absorb, the rest absorb1.
        Box("right edge", "absorb", 1, 20, false).transform.position = new Vector3(12, 0, 0);
        Box("left edge", "absorb1", 2, 20, false).transform.position = new Vector3(-11, 0, 0);
        Box("top edge", "absorb1", 60, 2, false).transform.position = new Vector3(0, 6.5f, 0);
        Box("bottom edge", "absorb1", 60, 2, false).transform.position = new Vector3(0, -6.5f, 0);
        new GameObject("camera").AddComponent<camerascroll>();
        new GameObject("background").AddComponent<scrollBG>();
        Controller(ship);
    }

    static void Controller(GameObject player) =>
        new GameObject("controller").AddComponent<mainmenu_controller>().Set("player", player);

    static GameObject Box(string name, string tag, float width, float height, bool prefab)
    {
        var go = new GameObject(name, prefab) { tag = tag };
        go.AddComponent<Collider2D>().size = new Vector2(width, height);
        return go;
    }

    static GameObject Blast()
    {
        var go = new GameObject("blast", true);
        go.AddComponent<Animator>();
        go.AddComponent<blasttt>();
        return go;
    }

    static GameObject Prefab<T>(string name, string tag, float width, float height) where T : MonoBehaviour, new()
    {
        var go = Box(name, tag, width, height, true);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<T>();
        return go;
    }

    static GameObject Hostile<T>(string name, string tag, string shot, GameObject shotPrefab) where T : MonoBehaviour, new()
    {
        // A hostile is a 1 by 1 box with a Rigidbody2D, so the physics step moves it by its
        // velocity.
        var go = Prefab<T>(name, tag, 1, 1);
        var script = go.GetComponent<T>();
        script.Set("blast", blastPrefab);
        // pos points at the prefab's own transform; Instantiate relinks it to the copy's
        // transform, as it does for any field that refers to the original.
        script.Set("pos", go.transform);
        if (shot != null)
        {
            script.Set(shot, shotPrefab);
            script.Set("speed", 3f);
        }
        return go;
    }
}
