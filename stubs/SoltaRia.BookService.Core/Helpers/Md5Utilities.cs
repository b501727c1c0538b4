// Stand-in for the book-service library's Md5Utilities: written from its callers here.
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SoltaRia.BookService.Core.Helpers
{
    public static class Md5Utilities
    {
        /// <summary>
        /// The lower-case hex MD5 of the string's UTF-8 bytes.
        /// </summary>
        public static string CreateMD5FromString(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }
    }
}
