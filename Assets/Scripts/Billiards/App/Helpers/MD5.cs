using System.Text;

namespace Assets.Scripts.Billiards.App.Helpers
{
    public static class MD5
    {
        /// <summary>
        /// The MD5 hash of the text's UTF-8 bytes as 32 lower-case hex digits.
        /// </summary>
        public static string Md5Sum(string text)
        {
            var hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text));
            var result = new StringBuilder();
            foreach (var b in hash)
                result.Append(b.ToString("x2"));
            return result.ToString();
        }
    }
}
