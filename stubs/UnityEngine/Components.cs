// Stands in for the Unity engine: the components, assets and services that the game's scripts
// call. Each keeps what the scripts set, so that it can be read back; nothing is drawn, simulated,
// opened or quit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public Material material;
        public bool useWorldSpace = true;
        public Color startColor;
        public Color endColor;
        public float startWidth = 1f;
        public float endWidth = 1f;

        public int positionCount
        {
            get { return positions.Length; }
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetVertexCount(int count)
        {
            Array.Resize(ref positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float mass = 1f;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    /// <summary>
    /// A contact that the host's part reports, standing in for the physics engine.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; private set; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Component
    {
        /// <summary>
        /// The states that Play was given, in order.
        /// </summary>
        public readonly List<string> played = new List<string>();

        public void Play(string stateName)
        {
            played.Add(stateName);
        }
    }

    /// <summary>
    /// There is no browser or process to act on here: OpenURL and Quit print and keep the request.
    /// </summary>
    public static class Application
    {
        public static readonly List<string> openedURLs = new List<string>();

        /// <summary>
        /// The folder that the host's part chooses for saved data.
        /// </summary>
        public static string persistentDataPath { get; set; }

        public static bool quitRequested { get; internal set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
            openedURLs.Add(url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit requested");
            quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
