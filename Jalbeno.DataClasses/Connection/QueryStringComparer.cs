namespace Jalbeno.DataClasses.Connection
{
    /// <summary>How a search text of a filter (e.g. a person's name) is compared with the column.</summary>
    public enum QueryStringComparer
    {
        /// <summary>Contains the text.</summary>
        Like,
        Equals,
        /// <summary>Sounds alike.</summary>
        Soundex,
        NotEquals,
        /// <summary>A word of the column starts with the text.</summary>
        LikeWordStart,
    }
}
