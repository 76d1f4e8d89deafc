// Stand-in for the UniSWF plug-in, which draws the game's Flash interface in Unity: movie clips by symbol
// (blank here: the .swf files are missing), their frames, events and stages, and the camera behaviour that
// overlays a stage. Plain, no art: only the members the scripts call, with frames, events and the stage's
// order kept for real so that the host can show and click the clips.
using System.Collections.Generic;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using UnityEngine;

namespace pumpkin.swf
{
    // The symbol library: with no .swf files, every symbol gets the same number of frames.
    public static class Library
    {
        public const int DefaultTotalFrames = 40;
    }
}

namespace pumpkin.events
{
    public delegate void EventCallback(CEvent e);

    public class CEvent
    {
        public const string ENTER_FRAME = "enterFrame";
        public string type;
        public object target;
        public CEvent(string type) { this.type = type; }
    }

    public class MouseEvent : CEvent
    {
        public const string MOUSE_DOWN = "mouseDown";
        public const string MOUSE_UP = "mouseUp";
        public MouseEvent(string type) : base(type) { }
    }

    public class EventDispatcher
    {
        readonly List<(string type, EventCallback callback)> listeners = new List<(string, EventCallback)>();
        readonly List<(string type, GameObject target, string method)> messages = new List<(string, GameObject, string)>();

        public void addEventListener(string type, EventCallback callback) => listeners.Add((type, callback));
        public void removeEventListener(string type, EventCallback callback) => listeners.Remove((type, callback));
        public void addGameObjectEventListener(string type, GameObject target, string method) => messages.Add((type, target, method));
        public void removeGameObjectEventListener(string type, GameObject target, string method) => messages.Remove((type, target, method));

        public void dispatchEvent(CEvent e)
        {
            e.target = this;
            foreach (var l in listeners.Where(l => l.type == e.type).ToList()) l.callback(e);
            foreach (var m in messages.Where(m => m.type == e.type).ToList()) if (m.target != null) m.target.SendMessage(m.method);
        }
    }
}

namespace pumpkin.display
{
    public class DisplayObject : EventDispatcher
    {
        public string name = "";
        public float x, y, scaleX = 1, scaleY = 1, alpha = 1, width = 100, height = 100;
        public bool mouseEnabled = true;
    }

    public class MovieClip : DisplayObject
    {
        int frame = 1;
        int direction = 1;
        public readonly string symbol;
        public bool looping = true;
        public bool buttonMode;
        public Color colorTransform = Color.white;

        public MovieClip(string symbolName) { symbol = symbolName.Substring(symbolName.IndexOf(':') + 1); }

        public int totalFrames => pumpkin.swf.Library.DefaultTotalFrames;
        public bool isPlaying => direction != 0;
        public int currentFrame { get => frame; set => frame = System.Math.Clamp(value, 1, totalFrames); }

        public void play() => direction = 1;
        public void stop() => direction = 0;
        public void playBackwards() => direction = -1;
        public void gotoAndStop(int f) { currentFrame = f; direction = 0; }
        public void gotoAndPlay(int f) { currentFrame = f; direction = 1; }

        internal void Advance()
        {
            if (direction == 0) return;
            int next = frame + direction;
            if (next > totalFrames) { if (looping) next = 1; else { next = totalFrames; direction = 0; } }
            if (next < 1) { next = 1; direction = 0; }
            frame = next;
        }
    }

    public class Stage : DisplayObject
    {
        readonly List<DisplayObject> children = new List<DisplayObject>();

        public IReadOnlyList<DisplayObject> shown => children;
        public float mouseX => Input.mousePosition.x;
        public float mouseY => Screen.height - Input.mousePosition.y;

        public void addChild(DisplayObject child) { children.Remove(child); children.Add(child); }
        public void removeChild(DisplayObject child) { if (child != null) children.Remove(child); }
        public DisplayObject getChildByName(string childName) => children.LastOrDefault(c => c.name == childName);

        internal void Advance()
        {
            foreach (var clip in children.OfType<MovieClip>().ToList()) clip.Advance();
            foreach (var child in children.ToList())
                if (children.Contains(child)) child.dispatchEvent(new CEvent(CEvent.ENTER_FRAME));
        }
    }
}

// The camera behaviour that overlays a stage: its stage advances while it is enabled on an active object.
public class MovieClipOverlayCameraBehaviour : MonoBehaviour
{
    public Stage stage = new Stage();

    void LateUpdate() => stage.Advance();
}
