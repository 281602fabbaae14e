/*
 * Replaces every occurrence of each given character with one replacement. For example, "a;b,c"
 * with ';' and ',' mapped to '|' gives "a|b|c".
 */
using System.Text;

namespace Jalbeno.Core.Extensions
{
    public static class StringExtensions
    {
        public static string ReplaceChars(this string s, char[] separators, char newVal)
        {
            var result = new StringBuilder(s);
            foreach (char c in separators)
            {
                result.Replace(c, newVal);
            }
            return result.ToString();
        }
    }
}
