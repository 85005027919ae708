/*
 * Produces lowercase hex MD5 digests of strings, either of the text as given or of a user name
 * joined with the current local date.
 */
using System;
using System.Text;

namespace NorveLio.Security
{
    public class Hash
    {
        public Hash() { }
        /// <summary>
        /// Hashes the UTF-8 bytes of the input and writes each byte as two lowercase hex digits,
        /// giving 32 characters; a null input throws.
        /// </summary>
        public static string MD5Hash(string input)
        {
            StringBuilder hash = new StringBuilder();
            System.Security.Cryptography.MD5CryptoServiceProvider md5provider = new System.Security.Cryptography.MD5CryptoServiceProvider();

            byte[] bytes = md5provider.ComputeHash(new UTF8Encoding().GetBytes(input));

            for (int i = 0; i < bytes.Length; i++)
            {
                hash.Append(bytes[i].ToString("x2"));
            }
            return hash.ToString();
        }
        /// <summary>
        /// Appends the year, a two-digit month and a two-digit day before hashing (month 3 becomes
        /// "03"), so the same name hashes differently once the date changes.
        /// </summary>
        public string HashUser(string slusername)
        {
            int iAno = DateTime.Now.Year;
            int iMes = DateTime.Now.Month;
            int iDia = DateTime.Now.Day;
            string sMes = iMes.ToString();
            string sDia = iDia.ToString();

            if (iMes < 10)
                sMes = sMes.PadLeft(2, '0');
            if (iDia < 10)
                sDia = sDia.PadLeft(2, '0');

            return MD5Hash(slusername + iAno.ToString() + sMes + sDia);
    
        }
    }
}
