using System.Text;

namespace Jalbeno.Framework.Extensions
{
    public static class StringBuilderExtensions
    {
        /// <summary>Appends the text as a line unless it is empty.</summary>
        public static StringBuilder AppendLineIfNotEmpty(this StringBuilder builder, string text) =>
            string.IsNullOrEmpty(text) ? builder : builder.AppendLine(text);

        /// <summary>Appends the text, on a new line if the builder holds text already; an empty text is left out.</summary>
        public static StringBuilder AppendSeparatedByLine(this StringBuilder builder, string text) => builder.AppendWithSeparator(text, System.Environment.NewLine);

        /// <summary>Appends the text, after the separator if the builder holds text already.</summary>
        public static StringBuilder AppendWithSeparator(this StringBuilder builder, string text, string separator)
        {
            if (string.IsNullOrEmpty(text))
                return builder;
            if (builder.Length > 0)
                builder.Append(separator);
            return builder.Append(text);
        }
    }
}
