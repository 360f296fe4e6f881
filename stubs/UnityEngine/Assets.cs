// Stand-in for the Unity engine's loaded asset types (TextAsset, Sprite, AudioClip, ScriptableObject): data only.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes;
        private string m_Text;

        internal TextAsset(string name, byte[] bytes)
        {
            m_Name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        // The file as UTF-8 text, without a byte order mark.
        public string text
        {
            get
            {
                if (m_Text == null)
                {
                    int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                    m_Text = Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
                }
                return m_Text;
            }
        }
    }

    // A blank placeholder picture: one world unit square, nothing to draw.
    public class Sprite : Object
    {
        internal Sprite(string name)
        {
            m_Name = name;
        }

        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)); }
        }
    }

    // A silent placeholder sound.
    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            m_Name = name;
        }

        public float length
        {
            get { return 0f; }
        }
    }

    public class ScriptableObject : Object
    {
    }
}
