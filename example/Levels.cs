// The example's scenes: each level built in code the way Unity loads a scene file, with only the objects, names,
// tags, children, components and Inspector fields that the scripts look up, and blank placeholder art.
using System.IO;
using UnityEngine;

public static partial class Levels
{
    // ---- building blocks ----
    static GameObject Make(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(this GameObject g) where T : Component => g.AddComponent<T>();

    // A placeholder mesh: a renderer with a blank material.
    static GameObject Mesh(this GameObject g) { g.Add<Renderer>(); return g; }

    // A UI camera with its UniSWF overlay stage.
    static GameObject Overlay(this GameObject g) { g.Add<Camera>(); g.Add<MovieClipOverlayCameraBehaviour>(); return g; }

    static AnimationClip Clip(string name, float length = 1, params (float time, string function)[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
        return clip;
    }

    // An Animation holding these clips; the first is the default clip, played when the object starts.
    static Animation Clips(this GameObject g, params AnimationClip[] clips)
    {
        var a = g.Add<Animation>();
        foreach (var c in clips) a.AddClip(c, c.name);
        a.clip = clips[0];
        return a;
    }

    static GameObject Biped(GameObject owner)
    {
        var bip = Make("Bip001", owner);
        var neck = Make("Bip001 Neck", Make("Bip001 Spine1", Make("Bip001 Spine", Make("Bip001 Pelvis", bip))));
        Make("Bip001 Head", neck).Mesh();
        return neck;
    }

    static string Update(string file) => new System.Uri(System.IO.Path.Combine(Host.Root, "stubs", "updates", file)).AbsoluteUri;

    // ---- level 0: the title and the intro (PC build) ----
    public static void Title()
    {
        var viewcamera = Make("viewcamera", null, "viewcamera");
        viewcamera.Add<Camera>();
        var view = viewcamera.Add<viewcameraact>();
        Make("introsmi", null, "introsmi");

        var menu = Make("startmenucamera").Overlay();
        var start = menu.Add<startmenucamera>();
        start.is_pc = true;
        start.existurl = Update("urlsecond.txt");
        start.pcplayurl = Update("pcplay.txt");

        var figurestage = Make("figurestage");
        figurestage.SetActive(false);
        var ui_struggle = Make("ui_struggle").Overlay();
        ui_struggle.Add<struggle_intro>().figurestage = figurestage;
        view.introstruggle = ui_struggle;
        Make("swipepad", null, "swipepad").Add<swipepad>().ui_struggle = ui_struggle;
        TitleScenery(viewcamera);
    }

    static partial void TitleScenery(GameObject viewcamera);
}
