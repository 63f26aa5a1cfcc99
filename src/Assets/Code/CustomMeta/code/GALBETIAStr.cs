/*
 * Computes an MD5 digest of a string's UTF-8 bytes and returns it as uppercase hexadecimal text.
 */
using System.Text;
using System.Security.Cryptography;
/// <summary>
/// String処理
/// </summary>
public class GALBETIAStr {
    public static string GetMD5HashString(string text) {
        byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(text);
        MD5CryptoServiceProvider cryptHandler = new MD5CryptoServiceProvider();
        byte[] hash = cryptHandler.ComputeHash(textBytes);
        cryptHandler.Clear();
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash) {
            // X2 writes each byte as two uppercase hex digits, so the 16-byte hash gives 32
            // characters.
            sb.Append(b.ToString("X2"));
        }
        return sb.ToString();
    }
}
