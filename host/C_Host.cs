using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does what the Unity player does with the game's scene. It builds the scene, runs the
/// frame loop at a fixed step of game time (nothing sleeps) and turns typed commands, one a line,
/// into mouse input: click NAME | click X Y, drag NAME NAME, wait SECONDS, look [NAME], quit.
/// </summary>
public static class C_Host
{
    public const float mk_frameTime = 1f / 30f;
    // A drag presses on the first object, moves over this many frames and releases on the second.
    private const int mk_dragFrames = 10;

    private static Vector3 m_mouse = Vector3.zero;

    public static void Main(string[] _args)
    {
        if (_args.Length > 0 && _args[0] == "plugins")
        {
            f_BuildPlugins();
        }
        else
        {
            new C_Scene().f_Build();
        }
        f_Frame(false);

        string _line;
        while ((_line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected && _line.Trim().Length > 0) Console.WriteLine("> " + _line.Trim());
            if (!f_Command(_line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries))) break;
        }
        // As the player does when the application quits, the saved values are written out.
        Application.Quit();
    }

    /// <summary>
    /// The plugin test screen: a camera and the object with the plugin's IMGUI buttons.
    /// </summary>
    private static void f_BuildPlugins()
    {
        C_Scene.f_Camera();
        C_Scene.f_Obj("plugins", null, 0, 0, 0).AddComponent<CyraTo.C_OnGUI>();
    }

    private static bool f_Command(string[] _words)
    {
        if (_words.Length == 0) return true;
        switch (_words[0])
        {
            case "quit":
                return false;
            case "wait":
                if (_words.Length == 2 && float.TryParse(_words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float _seconds))
                {
                    for (int i = 0; i < Mathf.CeilToInt(_seconds / mk_frameTime - 0.001f); i++) f_Frame(false);
                    return true;
                }
                break;
            case "click":
                Vector3? _point = _words.Length == 3 ? f_ScreenPoint(_words[1], _words[2]) : _words.Length == 2 ? f_ObjectPoint(_words[1]) : null;
                if (_point.HasValue)
                {
                    m_mouse = _point.Value;
                    f_Frame(true);
                    f_Frame(false);
                }
                return true;
            case "drag":
                Vector3? _from = _words.Length == 3 ? f_ObjectPoint(_words[1]) : null;
                Vector3? _to = _words.Length == 3 ? f_ObjectPoint(_words[2]) : null;
                if (_from.HasValue && _to.HasValue)
                {
                    for (int i = 0; i <= mk_dragFrames; i++)
                    {
                        m_mouse = Vector3.Lerp(_from.Value, _to.Value, (float)i / mk_dragFrames);
                        f_Frame(true);
                    }
                    f_Frame(false);
                }
                return true;
            case "look":
                f_Look(_words.Length > 1 ? _words[1] : null);
                return true;
        }
        Console.WriteLine("commands: click NAME | click X Y | drag NAME NAME | wait SECONDS | look [NAME] | quit");
        return true;
    }

    private static void f_Frame(bool _pressed)
    {
        Player.SetMouse(m_mouse, _pressed);
        Player.Frame(mk_frameTime);
    }

    private static Vector3? f_ScreenPoint(string _x, string _y)
    {
        if (float.TryParse(_x, NumberStyles.Float, CultureInfo.InvariantCulture, out float x) && float.TryParse(_y, NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            return new Vector3(x, y, 0);
        Console.WriteLine("click X Y takes two numbers");
        return null;
    }

    /// <summary>
    /// The screen point of an active object: the centre of its first enabled collider, in it or its
    /// children, or else its position.
    /// </summary>
    private static Vector3? f_ObjectPoint(string _name)
    {
        GameObject _obj = GameObject.Find(_name);
        if (!_obj)
        {
            Console.WriteLine("no active object named " + _name);
            return null;
        }
        Vector3 _world = _obj.transform.position;
        foreach (BoxCollider _collider in _obj.GetComponentsInChildren<BoxCollider>())
        {
            if (_collider.enabled)
            {
                _world = _collider.transform.TransformPoint(_collider.center);
                break;
            }
        }
        Vector3 _screen = Camera.main.WorldToScreenPoint(_world);
        return new Vector3(_screen.x, _screen.y, 0);
    }

    /// <summary>
    /// What a player would see and hear now: each visible sprite with its object, sprite and screen
    /// position ([click] where it can be clicked), objects that can be clicked without a sprite of
    /// their own, the sounds playing and the listener volume.
    /// </summary>
    private static void f_Look(string _name)
    {
        GameObject _root = _name == null ? null : GameObject.Find(_name);
        if (_name != null && !_root)
        {
            Console.WriteLine("no active object named " + _name);
            return;
        }
        foreach (SpriteRenderer _renderer in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
        {
            Vector3 _scale = _renderer.transform.lossyScale;
            if (!_renderer.enabled || !_renderer.sprite || _renderer.color.a < 0.01f || _scale.x == 0 || _scale.y == 0 || !f_Under(_renderer.transform, _root)) continue;
            Console.WriteLine("sprite " + _renderer.gameObject.name + " " + _renderer.sprite.name + " at " + f_Screen(_renderer.transform.position)
                + (_renderer.color.a < 0.99f ? " alpha " + _renderer.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "")
                + (f_Clickable(_renderer.gameObject) ? " [click]" : ""));
        }
        foreach (BoxCollider _collider in UnityEngine.Object.FindObjectsOfType<BoxCollider>())
        {
            SpriteRenderer _own = _collider.GetComponent<SpriteRenderer>();
            if (_collider.enabled && !(_own && _own.sprite) && f_Under(_collider.transform, _root))
                Console.WriteLine("click " + _collider.gameObject.name + " at " + f_Screen(_collider.transform.TransformPoint(_collider.center)));
        }
        foreach (AudioSource _source in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (_source.isPlaying && _source.clip)
                Console.WriteLine("sound " + _source.gameObject.name + " " + _source.clip.name + (_source.loop ? " loop" : "") + " volume " + _source.volume.ToString("0.00", CultureInfo.InvariantCulture));
            foreach (AudioClip _clip in _source.oneShots)
                Console.WriteLine("sound " + _source.gameObject.name + " " + _clip.name + " once");
        }
        Console.WriteLine("listener volume " + AudioListener.volume.ToString("0.00", CultureInfo.InvariantCulture));
    }

    private static bool f_Under(Transform _transform, GameObject _root)
    {
        for (Transform t = _transform; _root != null; t = t.parent)
        {
            if (t == null) return false;
            if (t == _root.transform) return true;
        }
        return true;
    }

    private static bool f_Clickable(GameObject _obj)
    {
        BoxCollider _collider = _obj.GetComponent<BoxCollider>();
        return _collider && _collider.enabled;
    }

    private static string f_Screen(Vector3 _world)
    {
        Vector3 _screen = Camera.main.WorldToScreenPoint(_world);
        return "(" + Mathf.CeilToInt(_screen.x - 0.5f) + ", " + Mathf.CeilToInt(_screen.y - 0.5f) + ")";
    }
}
