// Stand-in for the Unity engine: sound, rendering, contact and UI text components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        /// <summary>Stands in for the speaker: prints the clip's name.</summary>
        public void Play() => Console.WriteLine("Sound: " + clip.name);
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.GetValueOrDefault(name);
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) => gameObject = other;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
