// Working replacement for the iTween tween library (third-party, global namespace), written from the game's calls:
// Hash, MoveTo, MoveBy, ScaleTo, ValueTo, ShakePosition, Stop. Values change over game time (Time.time) in a ticker
// registered with UnityEngine.Host; onupdate/oncomplete go by method name through GameObject.SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeOutCirc, easeInBack, easeOutBack, easeOutBounce
    }

    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Shake, Value }

    class Tween
    {
        public GameObject go;
        public Hashtable args;
        public Kind kind;
        public bool by, local, started, removed;
        public float time, delay, elapsed, last, vfrom, vto;
        public EaseType ease;
        public LoopType loop;
        public Vector3 from, to;
        public Vector3[] path;
    }

    static readonly List<Tween> tweens = new List<Tween>();
    static readonly System.Random rnd = new System.Random(1);
    static bool ticking;

    // Keys are kept in lower case, so "easeType" and "easetype" are the same key.
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Add(target, args, Kind.Move, false); }
    public static void MoveBy(GameObject target, Hashtable args) { Add(target, args, Kind.Move, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Add(target, args, Kind.Scale, false); }
    public static void ValueTo(GameObject target, Hashtable args) { Add(target, args, Kind.Value, false); }
    public static void ShakePosition(GameObject target, Hashtable args) { Add(target, args, Kind.Shake, false); }

    public static void Stop(GameObject target)
    {
        foreach (Tween t in tweens)
            if (ReferenceEquals(t.go, target)) t.removed = true;
        tweens.RemoveAll(t => t.removed);
    }

    static void Add(GameObject go, Hashtable h, Kind kind, bool by)
    {
        if (!ticking)
        {
            ticking = true;
            Host.AddTicker(Tick);
            Host.Resetting += () => tweens.Clear();
        }
        Tween t = new Tween { go = go, args = h, kind = kind, by = by, last = Time.time };
        // The speed argument, which iTween accepts in place of time, is not read here, so such a
        // call runs for the default one second.
        t.time = Num(h, "time", 1f);
        t.delay = Num(h, "delay", 0f);
        t.local = h["islocal"] is bool b && b;
        t.loop = h["looptype"] is LoopType l ? l : LoopType.none;
        t.ease = EaseType.easeOutExpo;
        object e = h["easetype"];
        if (e is EaseType et) t.ease = et;
        else if (e is string s && Enum.TryParse(s, true, out EaseType es)) t.ease = es;
        tweens.Add(t);
    }

    static float Num(Hashtable h, string key, float def)
    {
        object v = h[key];
        return v == null ? def : Convert.ToSingle(v);
    }

    static void Tick()
    {
        float now = Time.time;
        foreach (Tween t in tweens.ToArray())
        {
            if (t.removed) continue;
            if (t.go == null)
            {
                Drop(t);
                continue;
            }
            float dt = now - t.last;
            t.last = now;
            if (!t.go.activeInHierarchy) continue;
            t.elapsed += dt;
            if (t.elapsed < t.delay) continue;
            try
            {
                Step(t);
            }
            catch (Exception ex)
            {
                Drop(t);
                Host.Log("iTween: " + ex.Message);
            }
        }
    }

    static void Drop(Tween t)
    {
        t.removed = true;
        tweens.Remove(t);
    }

    static void Step(Tween t)
    {
        if (!t.started) Begin(t);
        float p = t.time > 0f ? (t.elapsed - t.delay) / t.time : 1f;
        if (p < 1f || (t.loop != LoopType.none && t.time > 0f))
        {
            if (p >= 1f) p = t.loop == LoopType.loop ? p % 1f : (p % 2f > 1f ? 2f - p % 2f : p % 2f);
            Apply(t, p);
            return;
        }
        Apply(t, 1f);
        if (t.removed) return;
        Drop(t);
        string name = t.args["oncomplete"] as string;
        GameObject target = t.args["oncompletetarget"] as GameObject ?? t.go;
        if (name != null && target != null) target.SendMessage(name, t.args["oncompleteparams"]);
    }

    // Start values are taken when the delay is over; a move, scale or shake replaces a running one of the same kind.
    static void Begin(Tween t)
    {
        // iTween's onstart callback is never sent when a tween begins in this stub.
        t.started = true;
        if (t.kind != Kind.Value)
        {
            foreach (Tween o in tweens)
                if (o != t && o.started && o.kind == t.kind && ReferenceEquals(o.go, t.go)) o.removed = true;
            tweens.RemoveAll(o => o.removed);
        }
        Hashtable h = t.args;
        Transform tr = t.go.transform;
        if (t.kind == Kind.Value)
        {
            t.vfrom = Num(h, "from", 0f);
            t.vto = Num(h, "to", 0f);
            return;
        }
        t.from = t.kind == Kind.Scale ? tr.localScale : t.local ? tr.localPosition : tr.position;
        t.to = t.from;
        if (t.kind == Kind.Shake)
        {
            // ShakePosition reads only x and y here, where iTween also takes an amount vector and
            // z.
            t.to = new Vector3(Num(h, "x", 0f), Num(h, "y", 0f), 0f);
            return;
        }
        if (t.by)
        {
            // MoveBy reads only x and y here; iTween's amount argument and z are ignored, so z
            // keeps its start value.
            t.to = t.from + new Vector3(Num(h, "x", 0f), Num(h, "y", 0f), 0f);
            return;
        }
        // MoveTo and ScaleTo read only x and y here; iTween's position or scale argument and z are
        // ignored, so z keeps its start value.
        t.to.x = Num(h, "x", t.from.x);
        t.to.y = Num(h, "y", t.from.y);
        Vector3[] pts = h["path"] as Vector3[];
        if (t.kind == Kind.Move && pts != null && pts.Length > 0)
        {
            // The path starts where the object is: that point goes first when the path does not begin there.
            List<Vector3> list = new List<Vector3>(pts);
            Vector3 f = t.from;
            if (pts[0].x != f.x || pts[0].y != f.y || pts[0].z != f.z) list.Insert(0, f);
            t.path = list.ToArray();
            t.to = pts[pts.Length - 1];
        }
    }

    static void Apply(Tween t, float p)
    {
        float e = p >= 1f ? 1f : Ease(t.ease, p);
        Transform tr = t.go.transform;
        switch (t.kind)
        {
            case Kind.Value:
                // onupdate is sent only by ValueTo here, where iTween also sends it for moves,
                // scales and shakes; onupdatetarget is not read.
                string upd = t.args["onupdate"] as string;
                if (upd != null) t.go.SendMessage(upd, t.vfrom + (t.vto - t.vfrom) * e);
                break;
            case Kind.Scale:
                tr.localScale = t.from + (t.to - t.from) * e;
                break;
            case Kind.Move:
                SetPos(t, t.path != null ? PathPoint(t.path, e) : t.from + (t.to - t.from) * e);
                break;
            case Kind.Shake:
                float k = p >= 1f ? 0f : 1f - p;
                SetPos(t, t.from + new Vector3(t.to.x * k * Rnd(), t.to.y * k * Rnd(), 0f));
                break;
        }
    }

    /// <summary>
    /// Offsets come from one generator seeded with 1 and never reseeded, where iTween draws them
    /// from Unity's Random.
    /// </summary>
    static float Rnd() { return (float)(rnd.NextDouble() * 2.0 - 1.0); }

    static void SetPos(Tween t, Vector3 v)
    {
        if (t.local) t.go.transform.localPosition = v;
        else t.go.transform.position = v;
    }

    // A Catmull-Rom curve through the points in order, each segment taking an equal share of the time.
    static Vector3 PathPoint(Vector3[] p, float e)
    {
        int n = p.Length - 1;
        if (n < 1) return p[0];
        float u = e * n;
        int i = Math.Max(0, Math.Min((int)Math.Floor(u), n - 1));
        u -= i;
        Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], d = p[Math.Min(i + 2, n)];
        return new Vector3(Cr(a.x, b.x, c.x, d.x, u), Cr(a.y, b.y, c.y, d.y, u), Cr(a.z, b.z, c.z, d.z, u));
    }

    static float Cr(float a, float b, float c, float d, float u)
    {
        return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * u * u + (3f * b - a - 3f * c + d) * u * u * u);
    }

    // Fraction of the way from start to end at time fraction x (0..1).
    static float Ease(EaseType type, float x)
    {
        const float s = 1.70158f;
        float y = 1f - x;
        switch (type)
        {
            case EaseType.easeInQuad: return x * x;
            case EaseType.easeOutQuad: return 1f - y * y;
            case EaseType.easeInOutQuad: return x < 0.5f ? 2f * x * x : 1f - 2f * y * y;
            case EaseType.easeInCubic: return x * x * x;
            case EaseType.easeOutCubic: return 1f - y * y * y;
            case EaseType.easeInOutCubic: return x < 0.5f ? 4f * x * x * x : 1f - 4f * y * y * y;
            case EaseType.easeOutQuint: return 1f - y * y * y * y * y;
            case EaseType.easeInSine: return 1f - (float)Math.Cos(x * Math.PI / 2);
            case EaseType.easeOutSine: return (float)Math.Sin(x * Math.PI / 2);
            case EaseType.easeInOutSine: return (1f - (float)Math.Cos(x * Math.PI)) / 2f;
            case EaseType.easeInExpo: return x <= 0f ? 0f : (float)Math.Pow(2, 10 * x - 10);
            case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * x);
            case EaseType.easeOutCirc: return (float)Math.Sqrt(1f - y * y);
            case EaseType.easeInBack: return x * x * ((s + 1f) * x - s);
            case EaseType.easeOutBack: return 1f - y * y * ((s + 1f) * y - s);
            case EaseType.easeOutBounce:
                if (x < 1f / 2.75f) return 7.5625f * x * x;
                if (x < 2f / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
                if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
                x -= 2.625f / 2.75f;
                return 7.5625f * x * x + 0.984375f;
            default: return x;
        }
    }
}
