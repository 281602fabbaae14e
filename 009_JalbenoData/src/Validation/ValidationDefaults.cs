namespace Jalbeno.Data.Validation
{
    public static class ValidationDefaults
    {
        /// <summary>
        /// Anchored only at the end with $, so a match requires a valid tail, not a fully valid
        /// string.
        /// </summary>
        public const string SimpleText_Regex = @"[\p{L}\p{N}:;.,#!?'""()+ \-_\s]+$"; // Only letters, numbers, colons, semicolons, dots, commas, hash, exclamation and question marks, single and double quotes, round brackets, plus sign, space, dash, underscore
        public const string SimpleText_ErrorMessage = "InvalidRegex_SimpleText";

        /// <summary>
        /// Holds the same text as SimpleTextLength_ErrorMessage.
        /// </summary>
        public const string MaxLength1000_ErrorMessage = "InvalidLength_1000";
        public const int SimpleTextLength = 1000;
        public const string SimpleTextLength_ErrorMessage = "InvalidLength_1000";

        /// <summary>
        /// Maximum length of a search string.
        /// </summary>
        public const int SearchStringLength = 50;
    }
}
