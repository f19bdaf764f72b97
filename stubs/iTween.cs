// Stands in for the iTween tweening library: MoveTo/ScaleTo/RotateTo/ColorTo add a component that eases the target every frame and sends onComplete at the end; Stop ends them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Five of the ease types; iTween itself has many more, such as easeInQuad and punch.
    /// </summary>
    public enum EaseType { linear, spring, easeOutBack, easeOutElastic, easeOutExpo }

    private enum Kind { Move, Scale, Rotate, Color }

    private Kind _kind;
    private Hashtable _args;
    private bool _local;
    private float _time;
    private float _elapsed;
    private EaseType _ease;
    private bool _started;
    private bool _stopped;
    private Vector3 _from;
    private Vector3 _to;
    private Color _fromColor;
    private Color _toColor;
    private UIWidget[] _widgets;

    /// <summary>Keys are stored lower-case, so "onComplete" and "oncomplete" are the same key.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        }
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, args);
    }

    public static void ColorTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Color, args);
    }

    /// <summary>Stops the running tweens of one type ("move", "scale", "rotate", "color") on the object.</summary>
    public static void Stop(GameObject target, string type)
    {
        Stop(target, (Kind)Enum.Parse(typeof(Kind), type, true));
    }

    private static void Stop(GameObject target, Kind kind)
    {
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old._kind == kind && !old._stopped)
            {
                old._stopped = true;
                Destroy(old);
            }
        }
    }

    /// <summary>A new tween replaces a running one of the same kind on the same object.</summary>
    private static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        Stop(target, kind);
        iTween tw = target.AddComponent<iTween>();
        tw._kind = kind;
        tw._args = args;
        tw._local = args.ContainsKey("islocal") && (bool)args["islocal"];
        // Keys iTween also honours, such as delay, speed and looptype, are never read in this
        // stub.
        tw._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tw._ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
    }

    void Update()
    {
        if (_stopped) return;
        if (!_started)
        {
            _started = true;
            Begin();
        }
        _elapsed += Time.deltaTime;
        float t = _time <= 0f ? 1f : Math.Min(1f, _elapsed / _time);
        Apply(t >= 1f ? 1f : Ease(t));
        if (t >= 1f)
        {
            _stopped = true;
            Destroy(this);
            Complete();
        }
    }

    /// <summary>Start values are taken when the tween first runs, as the target stands then.</summary>
    private void Begin()
    {
        switch (_kind)
        {
            case Kind.Move:
                _from = _local ? transform.localPosition : transform.position;
                _to = (Vector3)_args["position"];
                break;
            case Kind.Scale:
                _from = transform.localScale;
                _to = (Vector3)_args["scale"];
                break;
            case Kind.Rotate:
                _from = _local ? transform.localEulerAngles : transform.eulerAngles;
                _to = (Vector3)_args["rotation"];
                // turn the short way round on each axis
                _to = new Vector3(_from.x + ShortAngle(_from.x, _to.x), _from.y + ShortAngle(_from.y, _to.y), _from.z + ShortAngle(_from.z, _to.z));
                break;
            case Kind.Color:
                // Colors the NGUI widgets under the object, where iTween's ColorTo colors renderer
                // materials, GUI elements and lights; the start color comes from the first widget
                // only.
                _widgets = GetComponentsInChildren<UIWidget>();
                _fromColor = _widgets.Length > 0 ? _widgets[0].color : Color.white;
                _toColor = (Color)_args["color"];
                break;
        }
    }

    private static float ShortAngle(float from, float to)
    {
        return ((to - from) % 360f + 540f) % 360f - 180f;
    }

    private void Apply(float e)
    {
        if (_kind == Kind.Color)
        {
            Color c = new Color(_fromColor.r + (_toColor.r - _fromColor.r) * e, _fromColor.g + (_toColor.g - _fromColor.g) * e,
                _fromColor.b + (_toColor.b - _fromColor.b) * e, _fromColor.a + (_toColor.a - _fromColor.a) * e);
            foreach (UIWidget w in _widgets) w.color = c;
            return;
        }
        Vector3 v = _from + (_to - _from) * e;
        switch (_kind)
        {
            case Kind.Move:
                if (_local) transform.localPosition = v; else transform.position = v;
                break;
            case Kind.Scale:
                transform.localScale = v;
                break;
            case Kind.Rotate:
                if (_local) transform.localEulerAngles = v; else transform.eulerAngles = v;
                break;
        }
    }

    private float Ease(float t)
    {
        switch (_ease)
        {
            case EaseType.spring:
                return 1f - MathF.Cos(t * MathF.PI * 2.5f) * MathF.Exp(-6f * t);
            case EaseType.easeOutBack:
                float u = t - 1f;
                return u * u * (2.70158f * u + 1.70158f) + 1f;
            case EaseType.easeOutElastic:
                return MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
            case EaseType.easeOutExpo:
                return 1f - MathF.Pow(2f, -10f * t);
            default:
                return t;
        }
    }

    private void Complete()
    {
        if (!_args.ContainsKey("oncomplete")) return;
        GameObject target = _args.ContainsKey("oncompletetarget") ? (GameObject)_args["oncompletetarget"] : gameObject;
        string method = (string)_args["oncomplete"];
        if (_args.ContainsKey("oncompleteparams"))
        {
            target.SendMessage(method, _args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }
}
