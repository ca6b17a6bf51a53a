// Stand-in for the iTween tween library: linear ScaleTo and RotateBy (optionally looping) and Stop, each tween a component updated by the engine.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    public enum LoopType
    {
        none,
        loop
    }

    string type;
    float time;
    float elapsed;
    LoopType loopType;
    Vector3 fromScale, toScale;
    float angle;
    float turned;
    bool stopped;

    /// <summary>
    /// Pairs the arguments up as key, value, key, value ...
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            throw new ArgumentException("iTween.Hash needs key, value pairs");
        }
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves the local scale to "x", "y" (each kept if absent; z always kept) over "time" seconds.
    /// </summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 scale = target.transform.localScale;
        iTween tween = Begin(target, "ScaleTo", args);
        tween.fromScale = scale;
        tween.toScale = new Vector3(Read(args, "x", scale.x), Read(args, "y", scale.y), scale.z);
    }

    /// <summary>
    /// Turns the local rotation about z by "z" degrees over "time" seconds; looping turns by that
    /// much again each period.
    /// </summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Begin(target, "RotateBy", args).angle = Read(args, "z", 0f);
    }

    /// <summary>
    /// Ends the tweens of this type on the object at once.
    /// </summary>
    public static void Stop(GameObject target, string type)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (string.Equals(tween.type, type, StringComparison.OrdinalIgnoreCase))
            {
                tween.End();
            }
        }
    }

    static iTween Begin(GameObject target, string type, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.time = Read(args, "time", 1f);
        tween.loopType = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
        return tween;
    }

    static float Read(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    void End()
    {
        stopped = true;
        Destroy(this);
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Math.Min(1f, elapsed / time) : 1f;
        if (type == "ScaleTo")
        {
            transform.localScale = Vector3.Lerp(fromScale, toScale, t);
        }
        else
        {
            Vector3 euler = transform.localRotation.eulerAngles;
            transform.localRotation = Quaternion.Euler(euler.x, euler.y, euler.z + angle * t - turned);
            turned = angle * t;
        }
        if (t < 1f)
        {
            return;
        }
        if (loopType == LoopType.loop && time > 0f)
        {
            elapsed -= time;
            turned = 0f;
        }
        else
        {
            End();
        }
    }
}
