/*
 * Converts strings to and from UTF-8 Base64 text. On any failure, each method returns its input
 * unchanged instead of throwing.
 */
using System;
using System.Text;

namespace MivoVio.HelperClasses
{
    public class Encryption
    {
        public static string ToBase64(string valueToEncrypt)
        {
            try
            {
                byte[] toEncode = System.Text.Encoding.UTF8.GetBytes(valueToEncrypt);
                string encodedString = System.Convert.ToBase64String(toEncode);
                return encodedString;
            }
            catch
            {
                //Do nothing
            }

            // Reached only when encoding throws, such as for a null input, which then comes back
            // as null.
            return valueToEncrypt;
        } //END ToBase64

        public static string FromBase64(string encryptedValue)
        {
            try
            {
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();
                // Input that is not valid Base64 throws here, so the caller gets the original text
                // back; for example "abc" has an invalid length and is returned as "abc".
                byte[] todecode_byte = System.Convert.FromBase64String(encryptedValue);
                int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                char[] decoded = new char[charCount];
                utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded, 0);
                string result = new String(decoded);
                return result;
            }
            catch
            {
                //Do nothing
            }

            return encryptedValue;
        } //END FromBase64
    }
}
