namespace Jalbeno.Api.External
{
    /// <summary>
    /// Represents the set of literal comparison operators used in query conditions of the API
    /// </summary>
    public enum ConditionOperator
    {
        /// <summary>
        /// This is the default value. The API server will take inspect the value of the search condition and determine which condition operator to use in the WHERE clause
        /// </summary>
        Auto,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the = operator
        /// </summary>
        Equals,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the <> operator
        /// </summary>
        NotEquals,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the < operator
        /// </summary>
        Less,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the > operator
        /// </summary>
        Greater,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the <= operator
        /// </summary>
        LessOrEquals,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the >= operator
        /// </summary>
        GreaterOrEquals,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the LIKE operator
        /// </summary>
        Like,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the NOT LIKE operator
        /// </summary>
        NotLike,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the IS NOT NULL operator
        /// </summary>
        Exists,
        /// <summary>
        /// Indicates that the constructed WHERE clause should use the IS NULL operator
        /// </summary>
        NotExists

    }
}
