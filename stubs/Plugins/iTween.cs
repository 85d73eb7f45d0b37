// Stand-in for the iTween plug-in: each tween is a component on its target that eases a move,
// rotation or scale over time, after an optional delay, then sends its oncomplete message once
// every tween of that frame has moved.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// This stub has only five eases, where iTween has many more. The Update fallback, easeOutExpo,
    /// is iTween's default too.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeOutSine,
        easeOutBack,
        easeOutCirc,
        easeOutExpo
    }

    string kind;
    Hashtable args;
    Vector3 from;
    Vector3 to;
    float elapsed = -1f;
    bool done;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd count silently drops the last argument here. iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

    /// <summary>
    /// Readies a target for tweening; these tweens need no preparation.
    /// </summary>
    public static void Init(GameObject target)
    {
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        // iTween ends an earlier running tween of the same kind on the object when a new one
        // starts. Here each launch adds a tween that runs alongside the others.
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
    }

    float Number(string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    bool IsLocal { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

    Vector3 Current
    {
        get
        {
            if (kind == "move")
            {
                return IsLocal ? transform.localPosition : transform.position;
            }
            if (kind == "rotate")
            {
                return IsLocal ? transform.localEulerAngles : transform.eulerAngles;
            }
            return transform.localScale;
        }
        set
        {
            if (kind == "move" && IsLocal)
            {
                transform.localPosition = value;
            }
            else if (kind == "move")
            {
                transform.position = value;
            }
            else if (kind == "rotate" && IsLocal)
            {
                transform.localEulerAngles = value;
            }
            else if (kind == "rotate")
            {
                transform.eulerAngles = value;
            }
            else
            {
                transform.localScale = value;
            }
        }
    }

    /// <summary>
    /// Targets are read when the delay has passed; a rotation takes the shorter way round when the
    /// target is within one turn.
    /// </summary>
    void Begin()
    {
        from = Current;
        to = from;
        string whole = kind == "move" ? "position" : kind == "rotate" ? "rotation" : "scale";
        if (args.ContainsKey(whole))
        {
            to = (Vector3)args[whole];
        }
        to.x = Number("x", to.x);
        to.y = Number("y", to.y);
        to.z = Number("z", to.z);
        if (kind == "rotate")
        {
            for (int i = 0; i < 3; i++)
            {
                float d = to[i] - from[i];
                to[i] = from[i] + (d < -180f ? d + 360f : d > 180f ? d - 360f : d);
            }
        }
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        float delay = Number("delay", 0f);
        // The speed, looptype and ignoretimescale keys are not read, so each tween runs once over
        // time, on game time.
        float time = Number("time", 1f);
        if (elapsed < 0f)
        {
            delay -= Time.deltaTime;
            args["delay"] = delay;
            if (delay > 1E-04f)
            {
                return;
            }
            Begin();
            elapsed = -delay;
        }
        else
        {
            elapsed += Time.deltaTime;
        }
        float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed + 1E-04f) / time);
        Current = Vector3.LerpUnclamped(from, to, Ease(args.ContainsKey("easeType") ? (EaseType)args["easeType"] : EaseType.easeOutExpo, t));
        done = t >= 1f;
    }

    void LateUpdate()
    {
        if (done)
        {
            Destroy(this);
            if (args.ContainsKey("oncomplete"))
            {
                SendMessage((string)args["oncomplete"]);
            }
        }
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutSine:
                return Mathf.Sin(t * Mathf.PI * 0.5f);
            case EaseType.easeOutBack:
                return (t - 1f) * (t - 1f) * (2.70158f * (t - 1f) + 1.70158f) + 1f;
            case EaseType.easeOutCirc:
                return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            default:
                return t;
        }
    }
}
