using System;
using System.Linq;
using System.Linq.Expressions;

namespace Jalbeno.Data;

/// <summary>
/// Provides extension methods to combine two lambda expressions into a single predicate.
/// </summary>
public static class PredicateBuilder
{
    /// <summary>
    /// Creates a predicate that evaluates to true.
    /// </summary>
    /// <typeparam name="T">The type of the input to the predicate.</typeparam>
    /// <returns>A predicate that always returns true.</returns>
    public static Expression<Func<T, bool>> True<T>()
    {
        // Neutral start value for chaining And, since true AND x equals x.
        return f => true;
    }

    /// <summary>
    /// Creates a predicate that evaluates to false.
    /// </summary>
    /// <typeparam name="T">The type of the input to the predicate.</typeparam>
    /// <returns>A predicate that always returns false.</returns>
    public static Expression<Func<T, bool>> False<T>()
    {
        // Neutral start value for chaining Or, since false OR x equals x.
        return f => false;
    }

    /// <summary>
    /// Combines two predicates with a logical OR operation.
    /// </summary>
    /// <typeparam name="T">The type of the input to the predicates.</typeparam>
    /// <param name="expr1">The first predicate.</param>
    /// <param name="expr2">The second predicate.</param>
    /// <returns>A combined predicate that evaluates to true if either <paramref name="expr1"/> or <paramref name="expr2"/> is true.</returns>
    public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
    {
        // expr2 is invoked with expr1's parameter, so both bodies share one parameter and the
        // result stays a single-argument lambda.
        var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
        // OrElse short-circuits, so expr2 is evaluated only when expr1 is false.
        return Expression.Lambda<Func<T, bool>>(Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
    }

    /// <summary>
    /// Combines two predicates with a logical AND operation.
    /// </summary>
    /// <typeparam name="T">The type of the input to the predicates.</typeparam>
    /// <param name="expr1">The first predicate.</param>
    /// <param name="expr2">The second predicate.</param>
    /// <returns>A combined predicate that evaluates to true only if both <paramref name="expr1"/> and <paramref name="expr2"/> are true.</returns>
    public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
    {
        // Same parameter sharing as Or; the query provider must be able to translate an Invoke
        // node.
        var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
        // AndAlso short-circuits, so expr2 is evaluated only when expr1 is true.
        return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
    }
}
