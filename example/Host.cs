/*
 * Runs the game from typed commands. Start resets the frame loop, opens the preferences file,
 * registers the menu builder and the level builder, loads the menu and runs one frame. Execute
 * turns a line into words and acts on the first one. Most commands set mouse flags or invoke a
 * game method, then run frames through PlayerLoop.RunFrame. Objects are found by searching
 * PlayerLoop.objects, and any exception is printed rather than ending the session.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part in a console: registers the scenes as the build settings would, loads the
/// menu, runs the frames and takes the player's input as typed commands.
/// </summary>
public static class Host
{
    public static void Start(string adConfigUrl, string prefsFile)
    {
        PlayerLoop.Reset();
        PlayerPrefs.Open(prefsFile);
        Scenes.adConfigUrl = adConfigUrl;
        SceneManager.Register(0, "Menu", Scenes.BuildMenu);
        // Build index i is registered under the name i - 1, so index 1 is scene "0" and index 9 is
        // scene "8".
        for (int i = 1; i <= 9; i++)
            SceneManager.Register(i, (i - 1).ToString(), Scenes.BuildLevel);
        SceneManager.LoadScene(0);
        PlayerLoop.RunFrame();
    }

    public static void Execute(string line)
    {
        // Text after '#' is dropped, and a null separator splits on any whitespace. A blank or
        // comment-only line therefore gives no words and falls to the empty case.
        string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "": break;
                case "call": Call(words); break;
                case "press": Mouse(words, true, true, false); break;
                case "drag": Mouse(words, false, true, false); break;
                case "release": Mouse(words, false, false, true); break;
                case "hit": Hit(words[1]); break;
                case "wait":
                    // Seconds become frames at 30 per second, so "wait 0.5" runs 15 frames; "wait
                    // 0.01" rounds to 0 and runs none.
                    for (int i = (int)Math.Round(Number(words[1]) * 30); i > 0; i--)
                        PlayerLoop.RunFrame();
                    break;
                case "show":
                    if (words.Length > 1)
                        Show(Named(words[1]).transform, "");
                    else
                        foreach (GameObject o in PlayerLoop.objects.Where(o => o.transform.parent == null).ToArray())
                            Show(o.transform, "");
                    break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Exceptions raised inside a method run by reflection arrive wrapped, so the inner
            // message is the one printed.
            Console.WriteLine("[error] " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
    }

    /// <summary>A button or an animation event: a public method of the live component of that type.</summary>
    static void Call(string[] words)
    {
        // The type is looked up in the assembly that holds the game's scripts, so it must be given
        // by its full name.
        Type type = typeof(SceneManageri).Assembly.GetType(words[1]);
        // Picks the component on the latest object in the list; if no object has one, Last throws
        // and the error is printed.
        Component target = PlayerLoop.objects.Select(o => o.GetComponent(type)).Last(c => c != null);
        // The overload is chosen by name and by the number of remaining words, so "call T M 3"
        // picks a one-parameter M.
        MethodInfo method = type.GetMethods().First(m => m.Name == words[2] && m.GetParameters().Length == words.Length - 3);
        // The invariant culture makes "1.5" parse the same way whatever the machine's locale.
        object[] args = method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, args);
        PlayerLoop.RunFrame();
    }

    /// <summary>Mouse button 0 at a screen pixel, for one frame.</summary>
    static void Mouse(string[] words, bool down, bool held, bool up)
    {
        // Without coordinates the previous mouse position is kept.
        if (words.Length > 2)
            Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
        Input.mouseDown = down;
        Input.mouseHeld = held;
        Input.mouseUp = up;
        PlayerLoop.RunFrame();
        // The flags are cleared after the frame, so each command is one frame of input; a long
        // drag needs one "drag" per frame.
        Input.mouseDown = Input.mouseHeld = Input.mouseUp = false;
    }

    /// <summary>The newest ball touches the object, as a trigger or a collision as its collider says.</summary>
    static void Hit(string name)
    {
        // Inactive objects with Damage, such as template balls, are skipped.
        GameObject ball = PlayerLoop.objects.Last(o => o.activeInHierarchy && o.GetComponent<Damage>() != null);
        GameObject target = Named(name);
        Collider2D collider = target.GetComponent<Collider2D>();
        if (collider != null && collider.isTrigger)
            ball.SendMessage("OnTriggerEnter2D", collider);
        else
            ball.SendMessage("OnCollisionEnter2D", new Collision2D(target));
        PlayerLoop.RunFrame();
    }

    static GameObject Named(string name)
    {
        // False sorts before true, so Last prefers an active object and falls back to the last
        // inactive one; a missing name throws.
        return PlayerLoop.objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy).Last();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Show(Transform t, string indent)
    {
        GameObject o = t.gameObject;
        StringBuilder line = new StringBuilder(indent + o.name + (o.active ? " " : " [off] ") + t.position);
        Text text = o.GetComponent<Text>();
        if (text != null)
            line.Append(" text=\"" + text.text + "\"");
        Image image = o.GetComponent<Image>();
        if (image != null)
            line.Append(" image=" + (image.sprite == null ? "-" : image.sprite.name) + FormattableString.Invariant($" fill={image.fillAmount:0.##}") + (image.enabled ? "" : " hidden"));
        Animator animator = o.GetComponent<Animator>();
        if (animator != null)
            line.Append(" state=" + animator.state);
        Rigidbody2D body = o.GetComponent<Rigidbody2D>();
        if (body != null)
            line.Append(" velocity=" + body.velocity);
        Console.WriteLine(line);
        // Each level of children is indented two more spaces.
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }
}
