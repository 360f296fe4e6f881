/*
 * Shortens large BigInteger amounts to one decimal place with a B, M or K suffix, choosing the
 * largest unit the value reaches. Values below 1000 are printed whole.
 */
using Ixberex;
namespace SydaTia.Game
{
	public class StringHelper
	{
        static BigInteger THOUSAND = new BigInteger(1000);
        static BigInteger MILLION = new BigInteger(1000000);
        static BigInteger BILLION = new BigInteger(1000000000);
        public StringHelper()
		{

        }

        public static string FormatBigMoney(BigInteger num)
        {
            if (num >= BILLION)
            {
                return GetString(num, BILLION, "B");
            }

            if (num >= MILLION)
            {
                return GetString(num, MILLION, "M");
            }

            if (num >= THOUSAND)
            {
                return GetString(num, THOUSAND, "K");
            }
            return num.ToString();
        }

        static string GetString(BigInteger num, BigInteger unit, string symbol)
        {
            // Each division drops its remainder, so the result is truncated, not rounded. For
            // 1,234,567 with unit MILLION this gives 1, then 234,567 / 100,000 = 2, so "1.2M". For
            // 1,999 it gives "1.9K".
            return string.Concat(num / unit, ".", num % unit / (unit / 10), symbol);
        }
    }
}
