namespace Jalbeno.Framework.Tools
{
    public static class ts_String
    {
        // In this order, as Jalbeno.Core's ConverterTools: "\r\n" before "\n" and "\r", the doubled forms before the single ones.
        private static readonly (string Code, string Text)[] s_whitespaceCodes =
        {
            ("\\r\\n", "\r\n"), ("\\n", "\r\n"), ("\\r", "\r\n"), ("\\\\v", "\v"), ("\\v", "\v"), ("\\t", "\t"), ("\\\\s", " "), ("\\s", " "),
        };

        /// <summary>The codes \n, \r, \t, \v and \s typed in field settings as the characters they stand for (line breaks as CR LF).</summary>
        public static string DecodeWhitespaceCodes(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            foreach (var (code, replacement) in s_whitespaceCodes)
                text = text.Replace(code, replacement);
            return text;
        }
    }
}
