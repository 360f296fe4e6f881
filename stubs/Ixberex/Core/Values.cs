// Working replacement of the Ixberex framework's value types (EInt, EFloat, Vector2Int), written from their callers.
namespace Ixberex
{
    /// <summary>
    /// An int field of a table row (plain: no in-memory protection).
    /// </summary>
    public struct EInt
    {
        private int m_Value;

        public static implicit operator EInt(int value)
        {
            EInt result;
            result.m_Value = value;
            return result;
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }
    }

    /// <summary>
    /// A float field of a table row (plain: no in-memory protection).
    /// </summary>
    public struct EFloat
    {
        private float m_Value;

        public static implicit operator EFloat(float value)
        {
            EFloat result;
            result.m_Value = value;
            return result;
        }

        public static implicit operator float(EFloat value)
        {
            return value.m_Value;
        }
    }

    /// <summary>
    /// A pair of ints: grid sizes and cell indices.
    /// </summary>
    [System.Serializable]
    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public void Set(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
