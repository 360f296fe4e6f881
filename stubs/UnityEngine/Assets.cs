// Stand-in for the Unity engine's loaded asset types (TextAsset, Sprite, AudioClip, ScriptableObject): data only.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            m_Name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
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
            get { return new Bounds { size = new Vector3(1f, 1f, 0f) }; }
        }
    }

    // A silent placeholder sound.
    public class AudioClip : Object
    {
        internal AudioClip(string name)
        {
            m_Name = name;
        }
    }

    public class ScriptableObject : Object
    {
    }
}
