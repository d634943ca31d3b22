// Stand-in for the generator's web runtime: string, number and locale helpers, and the encryption of Encrypt64/Decrypt64.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace GeneXus.Utils
{
    public static class StringUtil
    {
        public static String RTrim(String s) => (s ?? "").TrimEnd();
        public static String LTrim(String s) => (s ?? "").TrimStart();
        public static int Len(String s) => (s ?? "").Length;
        public static String Lower(String s) => (s ?? "").ToLowerInvariant();
        public static String Upper(String s) => (s ?? "").ToUpperInvariant();

        // Compares as the generator does: trailing blanks don't count.
        public static int StrCmp(String a, String b) => String.CompareOrdinal(RTrim(a), RTrim(b));

        public static String Left(String s, int length) => s.Substring(0, Math.Clamp(length, 0, s.Length));
        public static String Right(String s, int length) => s.Substring(s.Length - Math.Clamp(length, 0, s.Length));

        public static String NToC(decimal value, int length, int decimals, String decimalPoint, String thousandsSeparator)
        {
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture).Replace(".", decimalPoint).PadLeft(length);
        }
    }

    public static class NumberUtil
    {
        // The number that the text starts with: "0010EENTER." gives 10; no number gives 0.
        public static decimal Val(String text, String decimalPoint)
        {
            String number = Regex.Match((text ?? "").Trim(), @"^[+-]?\d*(" + Regex.Escape(decimalPoint) + @"\d*)?").Value;
            decimal.TryParse(number.Replace(decimalPoint, "."), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value);
            return value;
        }
    }

    public class LocalUtil
    {
        /// <summary>
        /// The picture is ignored and the text comes back unchanged in this stub, whereas GeneXus's
        /// LocalUtil.Format lays the value out by the picture.
        /// </summary>
        public String Format(String value, String picture) => value;

        public decimal CToN(String text, String decimalPoint, String thousandsSeparator)
        {
            String number = (text ?? "").Replace(thousandsSeparator, "").Replace(decimalPoint, ".");
            decimal.TryParse(number, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value);
            return value;
        }
    }

    public class msglist : List<String>
    {
    }
}

namespace GeneXus.Encryption
{
    // Keys are 32 hexadecimal digits; Encrypt64 is AES in ECB mode with PKCS7 padding, in Base64.
    public static class Crypto
    {
        public static String GetServerKey() => ServerKey;
        public static String GetEncryptionKey() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

        public static String Encrypt64(String value, String key)
        {
            using Aes aes = Aes.Create();
            aes.Key = Convert.FromHexString(key);
            return Convert.ToBase64String(aes.EncryptEcb(Encoding.UTF8.GetBytes(value), PaddingMode.PKCS7));
        }

        // What can't be decrypted with the key gives "".
        public static String Decrypt64(String value, String key)
        {
            try
            {
                using Aes aes = Aes.Create();
                aes.Key = Convert.FromHexString(key);
                return Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(value), PaddingMode.PKCS7));
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException)
            {
                return "";
            }
        }

        static readonly String ServerKey = GetEncryptionKey();
    }
}
