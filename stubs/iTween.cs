// Stand-in for the iTween tween library: a small working replacement, written from the scripts'
// calls, with only the members that they use. A tween is a component on its target object: it runs
// over its time after its delay, only while that object is active, then sends "onComplete".
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Launch drops a running tween of the same kind, adds a new component and takes its start from the
/// current scale or position. Update then eases the elapsed fraction, and Step applies it to the
/// transform or, for ValueTo, sends a Color. Stop and replacement clear kind first, so a dropped
/// tween does nothing before its removal.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInCirc, easeOutCirc, easeInQuart, easeOutCubic, easeOutBounce, easeOutExpo }

    public enum LoopType { none, pingPong }

    string kind;
    Hashtable args;
    float duration, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    bool pingPong, local;
    Vector3 from, to;
    Color colorFrom, colorTo;

    /// <summary>Keys in any case: "time" and "Time" are one key.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Does nothing here, while iTween's Init prepares the object ahead of its first tween.
    /// </summary>
    public static void Init(GameObject target)
    {
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args, (tween, start) => tween.to = (Vector3)args["amount"]);
    }

    /// <summary>Sends "onupdate" with the Color of the moment.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, "value", args, (tween, start) =>
        {
            // Handles Color only: other value types fail the cast, though iTween's ValueTo also
            // takes floats and vectors.
            tween.colorFrom = (Color)args["from"];
            tween.colorTo = (Color)args["to"];
        });
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args, (tween, start) => tween.to = Aim(args, start));
    }

    /// <summary>Puts the object at the given place at once and moves it back.</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, "move", args, (t, start) =>
        {
            t.to = start;
            t.from = Aim(args, start);
        });
        tween.Apply(tween.from);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, "move", args, (tween, start) => tween.to = start + Aim(args, Vector3.zero));
    }

    /// <summary>With no size it keeps the scale and only waits.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, "scale", args, (tween, start) => tween.to = Aim(args, start));
    }

    /// <summary>Ends every tween on the object, with no "onComplete".</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.components.OfType<iTween>().ToList())
        {
            tween.kind = null;
            Destroy(tween);
        }
    }

    /// <summary>"position" or "scale" whole, else "x", "y", "z" alone, leaving the other axes.</summary>
    static Vector3 Aim(Hashtable args, Vector3 start)
    {
        foreach (string whole in new[] { "position", "scale" })
        {
            // Only a Vector3 counts here, while iTween also takes a Transform for position or
            // scale.
            if (args[whole] is Vector3 v)
            {
                return v;
            }
        }
        return new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), Number(args, "z", start.z));
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    /// <summary>A new tween replaces a running one of the same kind on the same object.</summary>
    static iTween Launch(GameObject target, string kind, Hashtable args, Action<iTween, Vector3> aim)
    {
        foreach (iTween old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList())
        {
            old.kind = null;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.duration = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        if (args["easetype"] != null)
        {
            tween.ease = args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
        }
        tween.pingPong = args["looptype"] is LoopType loop && loop == LoopType.pingPong;
        tween.from = kind == "scale" ? target.transform.localScale : tween.local ? target.transform.localPosition : target.transform.position;
        aim(tween, tween.from);
        return tween;
    }

    void Update()
    {
        if (kind == null)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = Math.Min(Math.Max(elapsed - delay, 0f) / Math.Max(duration, 1e-4f), 1f);
        if (elapsed < delay)
        {
            return;
        }
        if (pingPong)
        {
            float cycle = (elapsed - delay) / Math.Max(duration, 1e-4f) % 2f;
            Step(Eased(cycle <= 1f ? cycle : 2f - cycle));
            return;
        }
        Step(args.ContainsKey("amount") ? (float)(Math.Sin(t * Math.PI * 4) * (1 - t)) : Eased(t));
        if (t >= 1f)
        {
            kind = null;
            Destroy(this);
            if (args["oncomplete"] is string message)
            {
                (args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
            }
        }
    }

    void Step(float t)
    {
        if (kind == "value")
        {
            Color value = Color.Lerp(colorFrom, colorTo, t);
            if (args["onupdate"] is string message)
            {
                gameObject.SendMessage(message, value);
            }
        }
        else if (args.ContainsKey("amount"))
        {
            transform.localScale = from + to * t;
        }
        else
        {
            Apply(from + (to - from) * t);
        }
    }

    void Apply(Vector3 value)
    {
        if (kind == "scale")
        {
            transform.localScale = value;
        }
        else if (local)
        {
            transform.localPosition = value;
        }
        else
        {
            transform.position = value;
        }
    }

    float Eased(float t)
    {
        switch (ease)
        {
            case EaseType.linear:
                return t;
            case EaseType.easeInCirc:
                return 1f - (float)Math.Sqrt(1f - t * t);
            case EaseType.easeOutCirc:
                return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
            case EaseType.easeInQuart:
                return t * t * t * t;
            case EaseType.easeOutCubic:
                return 1f - (1f - t) * (1f - t) * (1f - t);
            case EaseType.easeOutBounce:
                return Bounce(t);
            default:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
        }
    }

    static float Bounce(float t)
    {
        if (t < 1 / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2 / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
