// Stand-in for the Unity engine, written for the scripts in src/: the immediate-mode GUI and the UI Text.
// Nothing is drawn: each draw is recorded with its screen rectangle for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill }

    public class GUISkin : Object { }

    public class GUIStyle
    {
        public string name;

        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public static class GUI
    {
        static Vector2 offset;
        static readonly Stack<Vector2> groups = new Stack<Vector2>();

        public static GUISkin skin;

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }

        public static void EndGroup() => offset = groups.Pop();

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) =>
            Draw("texture", position, image?.name);

        public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text);

        // True on the frame in which the host's click falls inside the button.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            var onScreen = Draw("button", position, text);
            return Engine.click is Vector2 click && onScreen.Contains(click);
        }

        static Rect Draw(string kind, Rect position, string text)
        {
            var onScreen = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
            Engine.drawn.Add((kind, onScreen, text));
            return onScreen;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
