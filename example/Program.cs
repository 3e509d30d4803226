// The engine's part: starts the scene "main", runs frames and feeds the commands typed on
// standard input, one a line. After each command it prints what changed on screen and in the hero.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Register has to run before Start, because loading a scene looks up the builder registered under
// its name; it also sets the 1280 x 720 screen.
MainScene.Register();
Engine.Start("main");
// The first frame calls each script's Start before anything is printed, so the first listing shows
// the state after setup.
Engine.Frame();
// Comparing against an empty dictionary prints every line once.
Dictionary<string, string> shown = Print(new Dictionary<string, string>());
string line;
// Reading stops at the end of input or once the game quits and clears Engine.running.
while (Engine.running && (line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0)
        continue;
    switch (word[0])
    {
        case "run":
            // A trailing s means seconds at 0.02 s a frame: "run 1.5s" gives 1.5 / 0.02 = 75
            // frames, while "run 10" gives 10 frames.
            int frames = word[1].EndsWith("s") ? (int)Math.Round(float.Parse(word[1].TrimEnd('s')) / 0.02f) : int.Parse(word[1]);
            for (int i = 0; i < frames && Engine.running; i++)
                Engine.Frame();
            break;
        case "touch":
            // The touch is queued and only reaches Input.touches on the next frame, so it takes
            // effect on the next run.
            Engine.Touch(new Vector2(float.Parse(word[1]), float.Parse(word[2])), word.Length > 3 ? Enum.Parse<TouchPhase>(word[3]) : TouchPhase.Began);
            break;
        case "press":
            // GetKeyDown is true only during the next frame, but GetKey stays true until a
            // release.
            Engine.Press(Enum.Parse<KeyCode>(word[1]));
            break;
        case "release":
            Engine.Release(Enum.Parse<KeyCode>(word[1]));
            break;
        case "button":
            // With no binding flags, GetMethod finds only public methods, and Type.EmptyTypes
            // restricts it to ones without parameters.
            MethodInfo button = typeof(PauseScript).GetMethod(word[1], Type.EmptyTypes);
            if (button == null)
                Console.WriteLine("no button " + word[1]);
            else
                button.Invoke(GameObject.Find("Canvas").GetComponent<PauseScript>(), null);
            break;
        case "contact":
        case "leave":
            // When several objects share a name, such as layout copies, the one nearest the hero
            // is used.
            GameObject a = Nearest(word[1]), b = Nearest(word[2]);
            if (a == null || b == null)
                Console.WriteLine("no " + (a == null ? word[1] : word[2]));
            else
                Engine.Contact(a, b, word[0] == "contact");
            break;
        case "focus":
            Engine.Focus(bool.Parse(word[1]));
            break;
        case "show":
            shown = new Dictionary<string, string>();
            break;
        default:
            Console.WriteLine("commands: run N|Ns, touch X Y [Began|Stationary|Ended], press|release Space|Mouse0|Escape, button NAME, contact|leave A B, focus true|false, show");
            break;
    }
    shown = Print(shown);
}

// Prints each line of the screen and the hero that differs from what was last shown.
static Dictionary<string, string> Print(Dictionary<string, string> last)
{
    var now = new Dictionary<string, string>();
    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        now[text.gameObject.name] = text.text.Replace("\n", " / ");
    PauseScript pause = GameObject.Find("Canvas").GetComponent<PauseScript>();
    foreach (GameObject panel in new[] { pause.pausePanel, pause.shopPanel, pause.buyPanel, pause.suitsPanel, pause.knivesPanel, pause.quitPanel, pause.sharePanel })
        now[panel.name] = panel.activeSelf ? "open" : "closed";
    Slider slider = pause.slider.GetComponent<Slider>();
    // This prints, for example, "shown 3.0 of 5.0".
    now["StaminaSlider"] = (pause.slider.activeSelf ? "shown " : "hidden ") + slider.value.ToString("0.0") + " of " + slider.maxValue.ToString("0.0");
    GameObject player = GameObject.Find("Player");
    PlayerStats stats = player.GetComponent<PlayerStats>();
    CharacterControllerScript hero = player.GetComponent<CharacterControllerScript>();
    Vector3 at = player.transform.position;
    Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
    now["hero position"] = at.x.ToString("0.00") + ", " + at.y.ToString("0.00");
    now["hero velocity"] = velocity.x.ToString("0.00") + ", " + velocity.y.ToString("0.00");
    now["hero stamina"] = hero.stamina.ToString("0.00");
    now["hero powerUp"] = hero.powerUp;
    now["hero score, kills"] = stats.score + ", " + stats.kills;
    now["hero coins"] = stats.coins.ToString();
    now["hero health"] = stats.health.ToString("0.00");
    now["hero knife, suit"] = stats.equipped + ", " + stats.equipped2;
    now["hero animation"] = player.GetComponentInChildren<Animator>().state;
    // A line prints when its key is new or its value changed; keys that disappear are not
    // reported.
    foreach (KeyValuePair<string, string> entry in now.Where(e => !last.TryGetValue(e.Key, out string old) || old != e.Value))
        Console.WriteLine("  " + entry.Key + ": " + entry.Value);
    // The returned snapshot becomes the baseline for the next comparison.
    return now;
}

// The active object of that name nearest to the hero.
static GameObject Nearest(string name)
{
    Vector3 hero = GameObject.Find("Player").transform.position;
    // Distance is |dx| + |dy|, so from a hero at (0, 0), objects at (3, 4) and (6, 0) score 7 and
    // 6 and the second wins; FirstOrDefault gives null when no object has that name.
    return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == name).OrderBy(t => Math.Abs(t.position.x - hero.x) + Math.Abs(t.position.y - hero.y)).FirstOrDefault()?.gameObject;
}
