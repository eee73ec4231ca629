// Stand-in for the iTween tweening plugin: no registry serves it, so this small replacement, written
// from its callers, holds what they call. Each tween is a component on the tweened object that runs
// each frame on scaled time and calls onstart, onupdate and oncomplete by SendMessage.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutQuad, easeInOutSine, easeOutExpo }
    public enum LoopType { none, pingPong }

    const float DefaultTime = 1;
    const EaseType DefaultEase = EaseType.easeOutExpo;

    public string type;
    public float time = DefaultTime;
    public EaseType easeType = DefaultEase;
    public LoopType loopType;
    public float elapsed;
    public Hashtable args;
    Vector3[] path;
    float fromAlpha, toAlpha, fromVolume, toVolume, fromPitch, toPitch;
    bool reverse, stopped;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));

    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = Launch(target, "move", args);
        tween.path = args.Contains("path")
            ? ((Vector3[])args["path"]).ToArray()
            : new[] { target.transform.position, (Vector3)args["position"] };
    }

    public static void FadeTo(GameObject target, float alpha, float time) => FadeTo(target, Hash("alpha", alpha, "time", time));

    /// <summary>Fades the alpha of the object's GUIText or GUITexture.</summary>
    public static void FadeTo(GameObject target, Hashtable args)
    {
        var tween = Launch(target, "fade", args);
        tween.fromAlpha = Element(target)?.color.a ?? 0;
        tween.toAlpha = Convert.ToSingle(args["alpha"]);
    }

    /// <summary>Changes the volume and pitch of the object's AudioSource.</summary>
    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        var tween = Launch(target, "audio", Hash("time", time));
        var source = target.audio;
        tween.fromVolume = source.volume;
        tween.fromPitch = source.pitch;
        tween.toVolume = volume;
        tween.toPitch = pitch;
    }

    /// <summary>Stops every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (var tween in Tweens(target)) tween.End();
    }

    void End()
    {
        stopped = true;
        Destroy(this);
    }

    static iTween[] Tweens(GameObject target) => target.GetComponents<iTween>();

    /// <summary>A new tween of a kind replaces the one of that kind that is running.</summary>
    static iTween Launch(GameObject target, string type, Hashtable args)
    {
        foreach (var running in Tweens(target).Where(t => t.type == type)) running.End();
        var tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = args;
        if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
        // Only an EaseType value is taken here, and a string throws, whereas iTween also accepts
        // the ease type's name as a string.
        if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
        // Only a string is taken here, and a LoopType value throws, whereas iTween accepts either
        // form and also supports looping without reversing.
        if (args.Contains("looptype")) tween.loopType = (LoopType)Enum.Parse(typeof(LoopType), (string)args["looptype"], true);
        return tween;
    }

    static GUIElement Element(GameObject target) => (GUIElement)target.guiText ?? target.guiTexture;

    void Start() => Callback("onstart");

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        bool finished = elapsed >= time;
        float t = time <= 0 ? 1 : Math.Min(elapsed / time, 1);
        Apply(Ease(reverse ? 1 - t : t));
        Callback("onupdate");
        if (!finished) return;
        if (loopType == LoopType.none)
        {
            End();
            Callback("oncomplete");
            return;
        }
        elapsed = 0;
        if (loopType == LoopType.pingPong) reverse = !reverse;
    }

    void Apply(float t)
    {
        if (type == "move") transform.position = PointOnPath(t);
        else if (type == "fade" && Element(gameObject) != null)
        {
            var element = Element(gameObject);
            var color = element.color;
            color.a = fromAlpha + (toAlpha - fromAlpha) * t;
            element.color = color;
        }
        else if (type == "audio" && audio != null)
        {
            audio.volume = fromVolume + (toVolume - fromVolume) * t;
            audio.pitch = fromPitch + (toPitch - fromPitch) * t;
        }
    }

    /// <summary>The point at that fraction of the path's length.</summary>
    Vector3 PointOnPath(float t)
    {
        float total = 0;
        for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
        float along = total * t;
        for (int i = 1; i < path.Length; i++)
        {
            float length = Vector3.Distance(path[i - 1], path[i]);
            if (along <= length || i == path.Length - 1)
                return length <= 0 ? path[i] : Vector3.Lerp(path[i - 1], path[i], along / length);
            along -= length;
        }
        return path[path.Length - 1];
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeOutQuad: return -t * (t - 2);
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos((float)Math.PI * t) - 1);
            default: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t); // easeOutExpo
        }
    }

    void Callback(string name)
    {
        if (!args.Contains(name)) return;
        // Only oncomplete can go to another object, and the message carries no value, whereas
        // iTween also honours onstarttarget and onupdatetarget and sends the matching params
        // value.
        var target = name == "oncomplete" && args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
        target.SendMessage((string)args[name], null, SendMessageOptions.DontRequireReceiver);
    }
}
