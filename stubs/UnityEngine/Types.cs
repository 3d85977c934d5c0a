// Stand-in for the Unity engine (UnityEngine): values, rendering, physics, textures and asset bundles.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 v, float f)
        {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1f }; }
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + 2w(q x v) + 2q x (q x v)
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2f;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public override string ToString()
        {
            return "RGBA(" + r.ToString("F3") + ", " + g.ToString("F3") + ", " + b.ToString("F3") + ", " + a.ToString("F3") + ")";
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here, even one that does not exist, whereas Unity's
        /// Shader.Find returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public int renderQueue;
        public Dictionary<string, string> tags = new Dictionary<string, string>();
        public Dictionary<string, float> values = new Dictionary<string, float>();
        public List<string> keywords = new List<string>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetOverrideTag(string tag, string value)
        {
            tags[tag] = value;
        }

        public void SetFloat(string property, float value)
        {
            values[property] = value;
        }

        public void SetInt(string property, int value)
        {
            values[property] = value;
        }

        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    /// <summary>
    /// Only Acceleration is defined, with the value 5 it has in Unity; Unity also has Force,
    /// Impulse and VelocityChange.
    /// </summary>
    public enum ForceMode
    {
        Acceleration = 5
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The mode is ignored and velocity changes at once by force times Time.deltaTime;
            // Unity applies the force at the next physics step in the way the mode sets.
            velocity = velocity + force * Time.deltaTime;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // reads a PNG's size from its header
        public bool LoadImage(byte[] data)
        {
            // Only a PNG header is read, for width and height, and no pixels are kept; Unity's
            // LoadImage also takes JPG data and fills the texture with the decoded pixels.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }
    }

    public class AssetBundle : Object
    {
        // the plug-in's only bundle, "moveeditor", holds the "MoveEditor" scene, read from the stream when it loads
        public static AssetBundle LoadFromStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            // The stream's bytes are never read: any non-null stream gives the same "moveeditor"
            // bundle, whose scene is built in code, whereas Unity reads the bundle's contents from
            // the stream.
            SceneManagement.SceneManager.AddScene("MoveEditor", () =>
            {
                stream.Seek(0, SeekOrigin.Begin);
                MoveEditorScene.Build();
            });
            return new AssetBundle { name = "moveeditor" };
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        SrcAlpha = 5,
        OneMinusSrcAlpha = 10
    }

    public enum RenderQueue
    {
        Transparent = 3000
    }
}
