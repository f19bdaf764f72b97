// The typed commands: the touchscreen, keyboard and display of the host.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Each command drives the game as a user would: it sets a press, touch or key through UICamera and
/// Player, then advances frames with Player.Frame so the game's Update code sees each step in turn.
/// </summary>
public static class Commands
{
    const float SWIPE_STEP = 12f;   // pixels a swipe moves per frame; three steps pass the 16-pixel threshold
    const int DRAG_STEPS = 4;       // frames a drag takes

    /// <summary>Runs one command line; false when the line asks to quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        // Null separators split on any whitespace, and empty entries are dropped, so repeated
        // spaces give no empty words; a blank line or one starting with # does nothing and keeps
        // the session going.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        try
        {
            // The whole line goes along too because click, drag, show and url take the rest of the
            // line, which may hold spaces, rather than single words.
            return Do(w, line, output);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Parse errors, a missing word (an index past w) and a bad direction are reported here
            // and the session goes on; any other exception leaves Run.
            output.WriteLine("bad command: " + line.Trim() + " (" + e.Message + ")");
            return true;
        }
    }

    static bool Do(string[] w, string line, TextWriter output)
    {
        switch (w[0])
        {
            case "frames":
                // "frames" alone runs one frame; "frames 30" runs thirty.
                Player.RunFrames(w.Length > 1 ? int.Parse(w[1]) : 1);
                break;
            case "click":
                {
                    GameObject go = Find(Rest(line));
                    if (go == null || !go.activeInHierarchy) { output.WriteLine("no active object " + Rest(line)); break; }
                    // The press goes down, one frame runs, then the press lifts and OnClick is
                    // sent directly, so the object sees press, release and click in that order; an
                    // object without OnClick ignores it.
                    UICamera.Press(go, true);
                    Player.Frame();
                    UICamera.Press(go, false);
                    go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Player.Frame();
                }
                break;
            case "swipe":
            case "tap":
                {
                    // Tiles are found by the engine's board coordinates, not by screen position;
                    // w[3] is read only for swipe, so "tap 2 3" needs no direction.
                    GameObject cube = FindCube(int.Parse(w[1]), int.Parse(w[2]));
                    if (cube == null) { output.WriteLine("no tile at " + w[1] + "," + w[2]); break; }
                    Vector2 dir = w[0] == "tap" ? Vector2.zero : Direction(w[3]);
                    // The touch starts at the screen centre and only its offset matters: "swipe 2
                    // 3 right" moves it to +12, +24 and +36 pixels over three frames and ends it
                    // at +36.
                    Vector2 pos = new Vector2(Player.ScreenWidth / 2f, Player.ScreenHeight / 2f);
                    Player.SetTouch(pos, TouchPhase.Began);
                    UICamera.Press(cube, true);
                    Player.Frame();
                    // For a tap dir is zero, so the loop is skipped and the touch ends where it
                    // began.
                    for (int i = 1; i <= 3 && dir != Vector2.zero; i++)
                    {
                        Player.SetTouch(pos + dir * (SWIPE_STEP * i), TouchPhase.Moved);
                        Player.Frame();
                    }
                    Player.SetTouch(pos + dir * (SWIPE_STEP * 3), TouchPhase.Ended);
                    UICamera.Press(cube, false);
                    Player.Frame();
                    // Clearing after the last frame keeps the touch from lingering into later
                    // commands.
                    Player.ClearTouch();
                }
                break;
            case "drag":
                {
                    string rest = Rest(line);
                    // The distance is the last word, so the path may hold spaces: "drag Root/Panel
                    // 200" gives path "Root/Panel" and dy 200; with no space sp is -1, and the
                    // Substring exception is reported by Run.
                    int sp = rest.LastIndexOf(' ');
                    string path = rest.Substring(0, sp);
                    // InvariantCulture parses a decimal point the same whatever the host locale.
                    float dy = float.Parse(rest.Substring(sp + 1), CultureInfo.InvariantCulture);
                    GameObject go = Find(path);
                    if (go == null || !go.activeInHierarchy) { output.WriteLine("no active object " + path); break; }
                    UICamera.Press(go, true);
                    Player.Frame();
                    for (int i = 0; i < DRAG_STEPS; i++)
                    {
                        // dy 200 gives four drags of 50 along y, one per frame.
                        UICamera.Drag(go, new Vector2(0, dy / DRAG_STEPS));
                        Player.Frame();
                    }
                    UICamera.Press(go, false);
                    Player.Frame();
                }
                break;
            case "key":
                if (w.Length > 1 && w[1] == "escape")
                {
                    Player.PressKey(KeyCode.Escape);
                    Player.RunFrames(2);
                }
                else output.WriteLine("unknown key " + (w.Length > 1 ? w[1] : ""));
                break;
            case "url":
                // a link the system hands to the game, as the native side sends it on
                foreach (GameObject root in Player.Roots.ToArray())
                    root.BroadcastMessage("OnReceiveFacebookURL", Rest(line), SendMessageOptions.DontRequireReceiver);
                Player.Frame();
                break;
            case "pause":
                Player.ApplicationPause(true);
                break;
            case "resume":
                Player.ApplicationPause(false);
                break;
            case "show":
                // With a path only that subtree is printed, and an inactive object prints just its
                // name; a bare "show" prints every root.
                if (w.Length > 1)
                {
                    GameObject go = Find(Rest(line));
                    if (go == null) output.WriteLine("no object " + Rest(line));
                    else if (!go.activeInHierarchy) output.WriteLine(go.name + " (inactive)");
                    else Show(go, 0, output);
                }
                else
                    foreach (GameObject root in Player.Roots) Show(root, 0, output);
                break;
            case "quit":
                // Only "quit" returns false, which Run hands back to end the session.
                return false;
            default:
                output.WriteLine("unknown command " + w[0]);
                break;
        }
        return true;
    }

    static string Rest(string line)
    {
        string t = line.Trim();
        int i = t.IndexOf(' ');
        // Everything after the first word, trimmed, e.g. "click  A/B " gives "A/B"; a one-word
        // line gives "".
        return i < 0 ? "" : t.Substring(i + 1).Trim();
    }

    static Vector2 Direction(string d)
    {
        switch (d)
        {
            case "up": return new Vector2(0, 1);
            case "down": return new Vector2(0, -1);
            case "left": return new Vector2(-1, 0);
            case "right": return new Vector2(1, 0);
        }
        // An ArgumentException, so Run reports it as a bad command instead of failing.
        throw new ArgumentException("direction is up, down, left or right: " + d);
    }

    /// <summary>Finds an object by a '/'-separated path from the root; name#N picks the Nth child of that name (from 1).</summary>
    public static GameObject Find(string path)
    {
        GameObject go = null;
        // Empty parts are dropped, so leading, trailing or doubled '/' change nothing; the first
        // part is matched among the roots, each later one among the children of the previous
        // match.
        foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string name = part;
            int n = 1;
            int hash = part.LastIndexOf('#');
            // "Button#2" picks the second child named Button; a '#' at position 0 or a suffix that
            // is not a number keeps the whole part as the name, and the else restores n to 1
            // because a failed TryParse leaves it 0.
            if (hash > 0 && int.TryParse(part.Substring(hash + 1), out n)) name = part.Substring(0, hash);
            else n = 1;
            GameObject next = null;
            if (go == null)
            {
                foreach (GameObject r in Player.Roots)
                    if (r.name == name && --n == 0) { next = r; break; }
            }
            else
            {
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    GameObject c = go.transform.GetChild(i).gameObject;
                    // --n counts matches down, so the Nth same-named object is taken; with n = 1
                    // the first match wins.
                    if (c.name == name && --n == 0) { next = c; break; }
                }
            }
            // A part with no match fails the whole path with null.
            if (next == null) return null;
            go = next;
        }
        return go;
    }

    /// <summary>The live tile at the engine's board cell (x, y).</summary>
    static GameObject FindCube(int x, int y)
    {
        // Inactive tiles and tiles being destroyed are skipped, so a tile mid-removal at the same
        // cell is not pressed.
        foreach (GameObject root in Player.Roots)
            foreach (GameCube c in root.GetComponentsInChildren(typeof(GameCube)))
                if (c.gameObject.activeInHierarchy && c.GetCOX() == x && c.GetCOY() == y && !c.IsDestroying()) return c.gameObject;
        return null;
    }

    /// <summary>Prints the active objects under go, indented, with what their widgets show.</summary>
    public static void Show(GameObject go, int depth, TextWriter output)
    {
        // An inactive object is left out together with its whole subtree.
        if (!go.activeInHierarchy) return;
        string s = new string(' ', depth * 2) + go.name;
        foreach (Component c in go.GetComponents(typeof(Component)))
        {
            // Each component adds at most one bracket, from the first branch it matches; a
            // UIFilledSprite always prints its fill, a UISprite only when fill is not 1, and alpha
            // shows only when not 1. Newlines in label text are escaped so each object stays on
            // one line.
            if (c is UILabel l) s += " [label \"" + (l.text ?? "").Replace("\n", "\\n") + "\"" + Alpha(l.alpha) + "]";
            else if (c is UIFilledSprite f) s += " [sprite " + f.spriteName + " fill=" + F(f.fillAmount) + Alpha(f.alpha) + "]";
            else if (c is UISprite sp) s += " [sprite " + sp.spriteName + (sp.fillAmount != 1f ? " fill=" + F(sp.fillAmount) : "") + Alpha(sp.alpha) + "]";
            else if (c is UITexture tx) s += " [texture" + Alpha(tx.alpha) + "]";
            else if (c is GameCube cube) s += " [tile " + cube.GetCOX() + "," + cube.GetCOY() + " type " + cube.GetCubeType() + "]";
        }
        output.WriteLine(s);
        // Children print depth-first, indented two spaces a level.
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, output);
    }

    static string Alpha(float a)
    {
        return a != 1f ? " alpha=" + F(a) : "";
    }

    static string F(float v)
    {
        // At most two decimals with no trailing zeros: 0.5 prints "0.5", 0.333 prints "0.33", 1
        // prints "1".
        return v.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
