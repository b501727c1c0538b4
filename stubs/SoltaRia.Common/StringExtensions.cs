// Stand-in for SoltaRia.Common's string helpers: written from their callers here.
using System;

namespace SoltaRia.Common
{
    public static class StringExtensions
    {
        public static bool ContainsWithStringComparison(this string source, string value, StringComparison comparison)
        {
            return source != null && value != null && source.IndexOf(value, comparison) >= 0;
        }
    }
}
