// The start: loads the scene named on the command line ("mainmenu" when none is), then runs frames
// for the player's typed commands, one a line, until standard input ends.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
// Arguments are joined with spaces, so a name like level 1 can be given as two words: the
// arguments level and 1 load "level 1".
string first = args.Length > 0 ? string.Join(" ", args) : "mainmenu";
if (!Engine.Has(first))
{
    Console.WriteLine($"error: no scene \"{first}\"");
    return 1;
}
Engine.Load(first);
string line;
// ReadLine gives null only when input ends, which ends the loop and returns 0; a blank line falls
// to the default case.
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string what = words.Length > 0 ? words[0] : "";
    string arg = words.Length > 1 ? words[1] : "";
    switch (what)
    {
        // Enum.TryParse also accepts numbers such as "7" and can return undefined values for them,
        // so IsDefined rejects those.
        case "press" when words.Length == 2 && Enum.TryParse(arg, out KeyCode key) && Enum.IsDefined(key):
            Input.Press(key);
            break;
        // Only the Vertical axis can be set, between -1 and 1; numbers use the invariant culture,
        // so 0.5 parses and 0,5 does not.
        case "axis" when words.Length == 3 && arg == "Vertical" && Number(words[2], out float v) && Math.Abs(v) <= 1:
            Input.SetAxis(arg, v);
            break;
        case "click" when words.Length == 2:
            Click(arg);
            break;
        // Engine.Run rounds to whole 0.02 s frames, so wait 1 runs 50 frames before the status
        // line is printed.
        case "wait" when words.Length == 2 && Number(arg, out float seconds) && seconds >= 0:
            Engine.Run(seconds);
            Console.WriteLine(Status());
            break;
        default:
            Console.WriteLine($"error: \"{line}\" (commands: press KEY, axis Vertical V, click METHOD, wait SECONDS)");
            break;
    }
}
return 0;

static bool Number(string text, out float value) =>
    float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

static T Find<T>() where T : Component =>
    Engine.objects.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

// A UI button: calls that public method of the scene's mainmenu_controller.
static void Click(string method)
{
    var menu = Find<mainmenu_controller>();
    // With Type.EmptyTypes only a public method taking no arguments is found, and one that returns
    // a value is refused as well.
    var action = typeof(mainmenu_controller).GetMethod(method, Type.EmptyTypes);
    if (menu == null || action == null || action.ReturnType != typeof(void))
    {
        Console.WriteLine($"error: no button \"{method}\"");
        return;
    }
    action.Invoke(menu, null);
}

static string Status()
{
    var board = Find<scoreboard>();
    var ship = Engine.objects.FirstOrDefault(go => go.CompareTag("player1"));
    string status = $"{Time.time:0.00}s \"{SceneManager.GetActiveScene().name}\"";
    if (board != null)
        status += $" | score {board.scoreText.text} damage {board.damagetext.text} | player "
            + (ship == null ? "gone" : ((Vector2)ship.transform.position).ToString());
    return status + " | " + string.Join(", ", Engine.objects.GroupBy(go => go.name).Select(g => $"{g.Key} {g.Count()}"));
}
