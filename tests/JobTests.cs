// One test a job of ../shared/JOBS.md, and one more for each branch that a job rests on,
// through the scenes and prefabs that play/ builds. Frames run in simulated time.
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Registering in the static constructor fills the scene table once, before any test runs.
    /// </summary>
    static JobTests() => Scenes.Register();

    static void Load(string scene)
    {
        // Input is static and the axis holds across loads, so it is zeroed here lest one test's
        // stick move the next test's player.
        Input.SetAxis("Vertical", 0);
        Engine.Load(scene);
        // Load only sends Awake; this step sends Start and runs the first FixedUpdate and Update.
        Engine.Step();
    }

    // The scene without its spawner, so that no random hostile comes in.
    static void Quiet(string scene)
    {
        Load(scene);
        Object.Destroy(Find("spawner"));
        // Destroy lands only at the end of a step, so this step is what removes the spawner.
        Engine.Step();
    }

    static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name);
    static int Count(string name) => Engine.objects.Count(go => go.name == name);
    static Vector3 At(string name) => Find(name).transform.position;
    static string Scene => SceneManager.GetActiveScene().name;
    static string Score => Find("score").GetComponent<UnityEngine.UI.Text>().text;
    static string Damage => Find("damage").GetComponent<UnityEngine.UI.Text>().text;

    // As the spawner and the scripts do: a copy of the prefab, put in place.
    static GameObject Spawn(GameObject prefab, float x, float y)
    {
        // Instantiate adds the copy to the scene and sends Awake at once; Start follows on the
        // next step.
        var go = Object.Instantiate(prefab);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Step();
    }

    static mainmenu_controller Menu => Find("controller").GetComponent<mainmenu_controller>();

    [Fact]
    public void Menu_buttons_load_the_levels_and_the_main_menu()
    {
        Load("mainmenu");
        Menu.PlayGameL1();
        Engine.Step();
        Assert.Equal("level 1", Scene);
        Load("mainmenu");
        Menu.PlayGameL2();
        Engine.Step();
        Assert.Equal("level 2", Scene);
        Load("Gameover");
        Menu.Mainmenu();
        Engine.Step();
        Assert.Equal("mainmenu", Scene);
    }

    [Fact]
    public void Gameover_loads_1_5_s_after_the_player_is_destroyed_and_not_while_it_lives()
    {
        Quiet("level 1");
        Engine.Run(3);
        Assert.Equal("level 1", Scene);
        Object.Destroy(Find("player"));
        // 1.5 s is 75 frames, and the destroy lands only at the end of the first of them; the two
        // frames of the next 0.04 s bracket the moment Gameover must load.
        Engine.Run(1.5f);
        Assert.Equal("level 1", Scene);
        Engine.Run(0.04f);
        Assert.Equal("Gameover", Scene);
    }

    [Fact]
    public void The_vertical_axis_moves_the_player_inside_the_band_and_back()
    {
        Quiet("level 1");
        Input.SetAxis("Vertical", 1);
        Engine.Run(0.5f);
        Assert.Equal(2.5f, At("player").y, 1);
        Engine.Run(2);
        Assert.InRange(At("player").y, 4.35f, 4.46f);
        Input.SetAxis("Vertical", -1);
        Engine.Run(4);
        Assert.InRange(At("player").y, -4.46f, -4.35f);
        Input.SetAxis("Vertical", 1);
        Engine.Run(0.2f);
        // Ten frames up from the bottom of the band near -4.4 put the player about one unit
        // higher, so it moves off the limit at once.
        Assert.InRange(At("player").y, -3.5f, -3.3f);
    }

    [Fact]
    public void Bullets_fly_right_and_vanish_at_absorb_or_an_enemy_but_not_at_stones_or_saucers()
    {
        Quiet("level 2");
        Press(KeyCode.Space);
        // The bullet is in the scene as soon as the press step has run, since Instantiate adds it
        // at once.
        var bullet = Find("bullet");
        Spawn(Scenes.stonePrefab, -4, 0);
        Spawn(Scenes.saucerPrefab, -2, 0);
        Engine.Run(0.5f);
        Assert.True(bullet != null && bullet.transform.position.x > -3);
        Assert.Equal(0, Count("stone") + Count("saucer"));
        Engine.Run(1.6f);
        Assert.True(bullet == null);
        // By now over 2.3 s have passed since the first shot, well beyond level 2's 0.8 s
        // cooldown.
        Engine.Run(0.2f);
        Press(KeyCode.Space);
        Spawn(Scenes.enemyPrefab, -5, 0);
        Engine.Run(0.2f);
        Assert.Equal(0, Count("bullet"));
    }

    [Fact]
    public void Fire_waits_0_3_s_in_level_1_and_0_8_s_in_other_levels()
    {
        foreach (var (scene, cooldown) in new[] { ("level 1", 0.3f), ("level 2", 0.8f) })
        {
            Quiet(scene);
            Press(KeyCode.Space);
            // Press is one more frame, so the second press comes 0.28 s after the first in level 1
            // and 0.78 s in level 2, 0.02 s short of the cooldown; the third comes 0.02 s after
            // it.
            Engine.Run(cooldown - 0.04f);
            Press(KeyCode.Space);
            Assert.Equal(1, Count("bullet"));
            Engine.Run(0.02f);
            Press(KeyCode.Space);
            Assert.Equal(2, Count("bullet"));
        }
    }

    [Fact]
    public void A_light_strike_in_level_2_wipes_out_beams_and_hostiles_for_no_points_for_1_s()
    {
        Quiet("level 2");
        Press(KeyCode.LeftShift);
        Assert.Equal(At("player"), At("light strike"));
        // The strike is a 4 by 4 box on the player at (-7, 0); both copies sit 1.5 from its centre
        // on x and y, well inside, so they overlap it on the next step.
        Spawn(Scenes.enemyPrefab, -5.5f, 1.5f);
        Spawn(Scenes.beamPrefab, -5.5f, -1.5f);
        Engine.Step();
        Assert.Equal(0, Count("enemy") + Count("beam"));
        Assert.Equal("0", Score);
        Engine.Run(0.5f);
        // At 0.5 s a second shift makes no second strike; by 1 s the first is gone, and a press
        // then makes a new one.
        Press(KeyCode.RightShift);
        Assert.Equal(1, Count("light strike"));
        Engine.Run(0.5f);
        Assert.Equal(0, Count("light strike"));
        Press(KeyCode.RightShift);
        Assert.Equal(1, Count("light strike"));
    }

    [Fact]
    public void No_light_strike_outside_level_2()
    {
        Quiet("level 1");
        Press(KeyCode.LeftShift);
        Assert.Equal(0, Count("light strike"));
    }

    // Every hostile seen in the first 4.1 s, with where it was first seen.
    static Dictionary<GameObject, Vector3> Waves(string scene)
    {
        Load(scene);
        // At y 50 the player meets no hostile, so none is lost before it is seen; the 205 frames
        // below are 4.1 s.
        Find("player").transform.position = new Vector3(-7, 50, 0);
        var seen = new Dictionary<GameObject, Vector3>();
        for (int frame = 0; frame < 205; frame++)
        {
            Engine.Step();
            foreach (var go in Engine.objects.Where(go => go.name is "enemy" or "stone" or "saucer"))
                seen.TryAdd(go, go.transform.position);
        }
        Engine.Step();
        return seen;
    }

    [Fact]
    public void The_spawner_sends_enemies_stones_and_saucers_in_from_the_right_flying_left()
    {
        var seen = Waves("level 2");
        Assert.Equal(new[] { "enemy", "saucer", "stone" }, seen.Keys.Select(go => go.name).Distinct().OrderBy(n => n));
        foreach (var (go, first) in seen)
        {
            Assert.InRange(first.x, 9.5f, 10);
            Assert.InRange(first.y, -4.5f, 4.5f);
            // A hostile destroyed since it was seen compares equal to null and is let pass.
            Assert.True(go == null || go.transform.position.x < first.x);
        }
    }

    [Fact]
    public void No_saucers_in_level_1()
    {
        Assert.DoesNotContain("saucer", Waves("level 1").Keys.Select(go => go.name));
    }

    [Fact]
    public void Enemies_fire_a_beam_left_every_2_s()
    {
        Quiet("level 1");
        var enemy = Spawn(Scenes.enemyPrefab, 9, 3);
        // 99 frames (1.98 s) show no beam; the next five, to 2.08 s, show one left of its enemy.
        Engine.Run(1.98f);
        Assert.Equal(0, Count("beam"));
        Engine.Run(0.1f);
        Assert.True(At("beam").x < enemy.transform.position.x);
        Engine.Run(1.9f);
        Assert.Equal(0, Count("beam"));
        Engine.Run(0.1f);
        Assert.Equal(1, Count("beam"));
    }

    [Fact]
    public void Saucer_beams_fly_left_outside_level_3_and_up_right_turned_and_logged_in_level_3()
    {
        var log = new StringWriter();
        var console = System.Console.Out;
        // Debug.Log writes to Console, so swapping Console.Out captures what the scripts log.
        System.Console.SetOut(log);
        Quiet("level 2");
        var saucer = Spawn(Scenes.saucerPrefab, 5, 0);
        Engine.Run(1.1f);
        Assert.True(At("green beam").x < saucer.transform.position.x && At("green beam").y == 0);
        Assert.Equal("", log.ToString());
        Quiet("level 3");
        saucer = Spawn(Scenes.saucerPrefab, 5, -3);
        Engine.Run(1.1f);
        System.Console.SetOut(console);
        Assert.True(At("green beam").x > saucer.transform.position.x && At("green beam").y > -3);
        Assert.Equal(-405, Find("green beam").transform.eulerAngles.z);
        Assert.Equal(new[] { "3", "(10.00, 10.00)" }, log.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void Shot_hostiles_score_5_or_10_for_a_saucer_each_leaving_a_blast_for_1_s()
    {
        Quiet("level 2");
        // A row at y 0 in the bullet's path from the player at x -7: stone 5, saucer 10 and enemy
        // 5 make the 20 below.
        Spawn(Scenes.stonePrefab, -3, 0);
        Spawn(Scenes.saucerPrefab, -1, 0);
        Spawn(Scenes.enemyPrefab, 2, 0);
        Press(KeyCode.Space);
        Engine.Run(0.8f);
        Assert.Equal("20", Score);
        Assert.Equal(3, Count("blast"));
        // Animator copies start with no parameters set, so true here means each blast set its own
        // after Instantiate.
        Assert.All(Engine.objects.Where(go => go.name == "blast"), go => Assert.True(go.GetComponent<Animator>().GetBool("blast")));
        Engine.Run(1);
        Assert.Equal(0, Count("blast"));
    }

    [Fact]
    public void Ramming_a_stone_scores_5_and_hostiles_at_the_left_edge_vanish_for_no_points()
    {
        Quiet("level 2");
        // The stone spawns on the player at (-7, 0) and overlaps it on the next step.
        Spawn(Scenes.stonePrefab, -7, 0);
        Engine.Step();
        Assert.Equal("5", Score);
        Assert.Equal(1, Count("player"));
        Assert.Equal(1, Count("blast"));
        // At x -9.6 a 1 by 1 box overlaps the left edge, which spans -12 to -10: 2 × 1.4 = 2.8 < 2
        // + 1.
        Spawn(Scenes.enemyPrefab, -9.6f, 3);
        Spawn(Scenes.stonePrefab, -9.6f, -3);
        Spawn(Scenes.saucerPrefab, -9.6f, 0);
        Engine.Step();
        Assert.Equal(0, Count("enemy") + Count("stone") + Count("saucer"));
        Assert.Equal("5", Score);
    }

    [Fact]
    public void A_beam_adds_10_damage_plays_the_hit_sound_and_flashes_the_player_black_twice()
    {
        Quiet("level 1");
        var sprite = Find("player").GetComponent<SpriteRenderer>();
        Spawn(Scenes.beamPrefab, -7, 0);
        var flashes = new List<Color>();
        // Each turn is a step then 0.08 s, five frames in all, so the colour is sampled every 0.1
        // s.
        for (int i = 0; i < 4; i++)
        {
            Engine.Step();
            flashes.Add(sprite.color);
            Engine.Run(0.08f);
        }
        Assert.Equal(new[] { Color.black, Color.white, Color.black, Color.white }, flashes);
        Assert.Equal("10", Damage);
        Assert.Equal(1, Find("scoreboard").GetComponent<AudioSource>().timesPlayed);
    }

    [Fact]
    public void Damage_stops_at_100_and_only_the_hit_after_that_destroys_the_player_with_a_blast()
    {
        Quiet("level 1");
        // Damage goes 50, then 60, then 110 held at 100, so the third hit shows the cap.
        foreach (var (hit, damage) in new[] { (Scenes.greenBeamPrefab, "50"), (Scenes.beamPrefab, "60"), (Scenes.greenBeamPrefab, "100") })
        {
            Spawn(hit, -7, 0);
            Engine.Run(0.4f);
            Assert.Equal(damage, Damage);
            Assert.Equal(1, Count("player"));
        }
        // At 100, one more hit destroys the player and leaves the text at 100.
        Spawn(Scenes.beamPrefab, -7, 0);
        Engine.Step();
        Assert.Equal("100", Damage);
        Assert.Equal(0, Count("player"));
        Assert.Equal(1, Count("blast"));
    }

    [Fact]
    public void Touching_an_enemy_destroys_the_player()
    {
        Quiet("level 1");
        // (-6.5, 0.5) is half a unit from the player on both axes, within the 1 unit that two 1 by
        // 1 boxes need to overlap.
        Spawn(Scenes.enemyPrefab, -6.5f, 0.5f);
        Engine.Step();
        Assert.Equal(0, Count("player") + Count("enemy"));
        Assert.Equal("5", Score);
    }

    [Fact]
    public void The_camera_circles_the_origin_and_the_arrows_reverse_it()
    {
        Quiet("level 1");
        var start = (Vector2)At("camera");
        Engine.Run(31.42f / 4);
        Assert.Equal(start.y - 1, At("camera").y, 1);
        Press(KeyCode.RightArrow);
        Engine.Run(31.42f / 4);
        Assert.Equal(start, (Vector2)At("camera"), (a, b) => System.Math.Abs(a.x - b.x) + System.Math.Abs(a.y - b.y) < 0.05f);
        Press(KeyCode.LeftArrow);
        Engine.Run(31.42f / 4);
        Assert.Equal(start.y - 1, At("camera").y, 1);
    }

    [Fact]
    public void The_background_slides_left_and_jumps_back_every_20_units()
    {
        Quiet("level 1");
        var steps = new List<float>();
        for (int frame = 0; frame < 1000; frame++)
        {
            float x = At("background").x;
            Engine.Step();
            // Rounding to 2 decimals turns each move into -0.02, or 19.98 when the slide wraps.
            steps.Add((float)System.Math.Round(At("background").x - x, 2));
            Assert.InRange(At("background").x, 0, 20);
        }
        Assert.Equal(999, steps.Count(d => d == -0.02f));
        // 1000 frames at -0.02 each slide 20 units, which is exactly one wrap.
        Assert.Equal(1, steps.Count(d => d == 19.98f));
    }
}
