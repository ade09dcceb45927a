// Stand-in for the iTween plug-in: hashtable-driven moves, scales, rotations and value counts on the simulated clock,
// with callbacks sent by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear, easeInBack, easeInBounce, easeInOutSine, easeOutElastic, easeOutExpo, spring }

    /// <summary>Every live tween: its arguments, with its running state under "state". Clearing the list stops them all.</summary>
    public static List<Hashtable> tweens = new List<Hashtable>();

    static iTween()
    {
        Engine.TweenUpdate += Update;
        Engine.Reset_ += () => tweens.Clear();
    }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves to "position" (a Vector3 or a Transform) and/or "x", "y", "z"; world space unless "islocal".</summary>
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, "move");

    /// <summary>Scales to "scale" (a Vector3 or a Transform) and/or "x", "y", "z".</summary>
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, "scale");

    /// <summary>Rotates by "amount" and/or "x", "y", "z" in whole turns (1 = 360 degrees), about its own axes.</summary>
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, "rotate");

    /// <summary>Counts from "from" to "to" (float, Vector2, Vector3 or Color), sending each value to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, args, "value");

    /// <summary>Stops every tween.</summary>
    public static void Stop() => tweens.Clear();

    /// <summary>Stops every tween on that object.</summary>
    public static void Stop(GameObject target) => tweens.RemoveAll(t => ReferenceEquals(((Running)t["state"]).target, target));

    static void Launch(GameObject target, Hashtable args, string kind)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) table[e.Key.ToString()] = e.Value;
        string ease = "easeOutExpo";
        if (table["easetype"] != null) ease = table["easetype"].ToString();
        var state = new Running
        {
            target = target,
            kind = kind,
            args = table,
            ease = ease,
            delay = Number(table["delay"], 0f),
            time = Number(table["time"], 1f),
        };
        table["state"] = state;
        tweens.Add(table);
    }

    static float Number(object value, float otherwise) => value == null ? otherwise : Convert.ToSingle(value);

    static void Update()
    {
        foreach (var table in tweens.ToArray())
        {
            if (!tweens.Contains(table)) continue;
            var t = (Running)table["state"];
            if (!t.target)
            {
                tweens.Remove(table);
                continue;
            }
            if (!t.target.activeInHierarchy) continue;
            bool done;
            try { done = t.Step(table, Time.deltaTime); }
            catch (Exception e) { Engine.Report(e); tweens.Remove(table); continue; }
            if (!done) continue;
            tweens.Remove(table);
            Send(t, "oncomplete", null);
        }
    }

    /// <summary>Sends the callback named under key to key+"target" (or the tween's object), with key+"params" or the value.</summary>
    static void Send(Running t, string key, object value)
    {
        var name = t.args[key] as string;
        if (string.IsNullOrEmpty(name)) return;
        var to = t.args[key + "target"] as GameObject ?? t.target;
        if (!to) return;
        object param = t.args.ContainsKey(key + "params") ? t.args[key + "params"] : value;
        to.SendMessage(name, param, SendMessageOptions.DontRequireReceiver);
    }

    class Running
    {
        public GameObject target;
        public string kind, ease;
        public Hashtable args;
        public float delay, time, elapsed;
        public bool started;
        object from, to;

        /// <summary>Advances the tween; true when it has reached its end value.</summary>
        public bool Step(Hashtable self, float dt)
        {
            if (Easing.Waiting(ref delay, ref dt)) return false;
            if (!started)
            {
                started = true;
                Start(self);
            }
            elapsed += dt;
            bool end = elapsed >= time - 1e-4f;
            float p = end ? 1f : Easing.Apply(ease, elapsed / time);
            object value = Apply(p);
            Send(this, "onupdate", value);
            return end;
        }

        /// <summary>Reads the start and end values; a new move, scale or rotation ends the running one of its kind on the object.</summary>
        void Start(Hashtable self)
        {
            if (kind != "value")
                tweens.RemoveAll(t => t != self && t["state"] is Running r && r.started && r.kind == kind && ReferenceEquals(r.target, target));
            var tr = target.transform;
            bool local = args["islocal"] is bool b && b;
            switch (kind)
            {
                case "move":
                    from = local ? tr.localPosition : tr.position;
                    to = Vector(args["position"], (Vector3)from, true);
                    break;
                case "scale":
                    from = tr.localScale;
                    to = Vector(args["scale"], (Vector3)from, false);
                    break;
                case "rotate":
                    from = tr.localRotation;
                    to = (args["amount"] is Vector3 amount ? amount : Vector(null, Vector3.zero, false)) * 360f;
                    break;
                default:
                    from = args["from"];
                    to = args["to"];
                    break;
            }
            if (args["speed"] != null && kind != "rotate" && from is Vector3 a && to is Vector3 z)
            {
                float speed = Number(args["speed"], 1f);
                time = speed > 0f ? Vector3.Distance(a, z) / speed : 0f;
            }
        }

        /// <summary>The end vector: a Vector3 or a Transform's position/scale, then "x", "y", "z" one by one.</summary>
        Vector3 Vector(object given, Vector3 current, bool position)
        {
            Vector3 v = current;
            if (given is Vector3 g) v = g;
            else if (given is Vector2 g2) v = new Vector3(g2.x, g2.y, current.z);
            else if (given is Transform t) v = position ? t.position : t.localScale;
            if (args["x"] != null) v.x = Number(args["x"], 0f);
            if (args["y"] != null) v.y = Number(args["y"], 0f);
            if (args["z"] != null) v.z = Number(args["z"], 0f);
            return v;
        }

        object Apply(float p)
        {
            var tr = target.transform;
            switch (kind)
            {
                case "move":
                    var pos = Lerp3((Vector3)from, (Vector3)to, p);
                    if (args["islocal"] is bool b && b) tr.localPosition = pos; else tr.position = pos;
                    return null;
                case "scale":
                    tr.localScale = Lerp3((Vector3)from, (Vector3)to, p);
                    return null;
                case "rotate":
                    tr.localRotation = (Quaternion)from * Quaternion.Euler((Vector3)to * p);
                    return null;
                default:
                    if (from is Vector2 a2 && to is Vector2 b2) return p == 1f ? b2 : a2 + (b2 - a2) * p;
                    if (from is Vector3 a3 && to is Vector3 b3) return Lerp3(a3, b3, p);
                    if (from is Color c1 && to is Color c2) return p == 1f ? c2 : Color.LerpUnclamped(c1, c2, p);
                    float f1 = Number(from, 0f), f2 = Number(to, 0f);
                    return p == 1f ? f2 : f1 + (f2 - f1) * p;
            }
        }

        static Vector3 Lerp3(Vector3 a, Vector3 b, float p) => p == 1f ? b : a + (b - a) * p;
    }
}
