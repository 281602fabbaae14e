// Stand-in for Aspose.Words.ControlChar (paid library, not served): the characters that mark structure in a document's text.
namespace Aspose.Words
{
    public static class ControlChar
    {
        public const string Cell = "\a";
        public const string Tab = "\t";
        public const string LineBreak = "\v";
        public const string ParagraphBreak = "\r";
        public const string PageBreak = "\f";
        public const string SectionBreak = "\f";
        public const string ColumnBreak = "\u000e";
        internal const char FieldStartChar = '\u0013';
        internal const char FieldSeparatorChar = '\u0014';
        internal const char FieldEndChar = '\u0015';
    }
}
