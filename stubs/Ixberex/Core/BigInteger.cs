// Working replacement of the Ixberex framework's big integer, written from its callers (on System.Numerics.BigInteger).
using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// Immutable arbitrary-size integer (a class: callers compare it with null).
    /// </summary>
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger m_Value;

        public BigInteger(string value)
        {
            m_Value = System.Numerics.BigInteger.Parse(string.IsNullOrEmpty(value) ? "0" : value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public BigInteger(long value)
        {
            m_Value = value;
        }

        private BigInteger(System.Numerics.BigInteger value)
        {
            m_Value = value;
        }

        public static implicit operator BigInteger(int value)
        {
            return new BigInteger(value);
        }

        public static BigInteger operator +(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value + b.m_Value);
        }

        public static BigInteger operator -(BigInteger a)
        {
            return new BigInteger(-a.m_Value);
        }

        public static BigInteger operator *(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value * b.m_Value);
        }

        public static BigInteger operator /(BigInteger a, BigInteger b)
        {
            return new BigInteger(System.Numerics.BigInteger.Divide(a.m_Value, b.m_Value));
        }

        public static BigInteger operator %(BigInteger a, BigInteger b)
        {
            return new BigInteger(System.Numerics.BigInteger.Remainder(a.m_Value, b.m_Value));
        }

        public static bool operator >(BigInteger a, BigInteger b)
        {
            return a.m_Value > b.m_Value;
        }

        public static bool operator <(BigInteger a, BigInteger b)
        {
            return a.m_Value < b.m_Value;
        }

        public static bool operator >=(BigInteger a, BigInteger b)
        {
            return a.m_Value >= b.m_Value;
        }

        public static bool operator <=(BigInteger a, BigInteger b)
        {
            return a.m_Value <= b.m_Value;
        }

        public static bool operator ==(BigInteger a, BigInteger b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, b);
            }
            return a.m_Value == b.m_Value;
        }

        public static bool operator !=(BigInteger a, BigInteger b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            BigInteger other = obj as BigInteger;
            return !ReferenceEquals(other, null) && other.m_Value == m_Value;
        }

        public override int GetHashCode()
        {
            return m_Value.GetHashCode();
        }

        public override string ToString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
