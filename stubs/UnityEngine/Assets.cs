// Stand-in of the Unity engine (asset types: ScriptableObject, Texture, Sprite, Material, Shader, Font, TextAsset, AudioClip, RuntimeAnimatorController) for this build: blank placeholders holding names and plain values.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>
        /// Only the size is stored and no pixel data is allocated, whereas Unity's constructor
        /// creates a texture with pixel memory.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class Sprite : Object
    {
        private readonly Texture2D m_Texture;

        // Stand-in constructor (Unity builds sprites with Sprite.Create): a sprite over the whole texture, named after it.
        public Sprite(Texture2D texture)
        {
            m_Texture = texture;
            if (texture != null)
            {
                name = texture.name;
            }
        }

        public Texture2D texture
        {
            get { return m_Texture; }
        }
    }

    public class Material : Object
    {
        private Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
        }

        public Shader shader { get; set; }

        public void SetTexture(string name, Texture value)
        {
            m_Textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture t;
            return m_Textures.TryGetValue(name, out t) ? t : null;
        }

        internal override void OnCloned()
        {
            m_Textures = new Dictionary<string, Texture>(m_Textures);
        }
    }

    public sealed class Shader : Object
    {
        // Stand-in constructor (Unity finds shaders with Shader.Find).
        public Shader(string name)
        {
            this.name = name;
        }
    }

    public sealed class Font : Object
    {
        private Material m_Material;

        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material((Shader)null);
                    m_Material.name = "Font Material";
                }
                return m_Material;
            }
        }
    }

    public sealed class TextAsset : Object
    {
        private readonly byte[] m_Bytes;
        private readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
            m_Text = WWW.DecodeUtf8(bytes);
        }

        public string text
        {
            get { return m_Text; }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return m_Text;
        }
    }

    public sealed class AudioClip : Object
    {
        private readonly float m_Length;

        // Stand-in constructor (Unity makes clips with AudioClip.Create): a silent clip of the given length in seconds.
        public AudioClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }

        public float length
        {
            get { return m_Length; }
        }

        // Length from a RIFF/WAVE header: data chunk size / byte rate; 0 when the header can't be read.
        internal static AudioClip FromWav(string name, byte[] data)
        {
            float length = 0f;
            try
            {
                if (data.Length >= 12 && Encoding.ASCII.GetString(data, 0, 4) == "RIFF" && Encoding.ASCII.GetString(data, 8, 4) == "WAVE")
                {
                    int byteRate = 0;
                    int pos = 12;
                    while (pos + 8 <= data.Length)
                    {
                        string id = Encoding.ASCII.GetString(data, pos, 4);
                        int size = BitConverter.ToInt32(data, pos + 4);
                        if (id == "fmt " && pos + 16 <= data.Length)
                        {
                            byteRate = BitConverter.ToInt32(data, pos + 16);
                        }
                        else if (id == "data")
                        {
                            if (byteRate > 0)
                            {
                                length = (float)size / byteRate;
                            }
                            break;
                        }
                        pos += 8 + size + (size & 1);
                    }
                }
            }
            catch (ArgumentException)
            {
                length = 0f;
            }
            return new AudioClip(name, length);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController()
        {
        }
    }
}
