using System.Collections.Generic;
using Jalbeno.Framework.ExpressionEvaluator;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Cache für Expressions. Diese müssen nur einmalig aufgebaut werden, danach sind sie cachebar
    /// </summary>
    public class ExpressionCache
    {
        /// <summary>
        /// Standardcache
        /// </summary>
        public static ExpressionCache Default { get; } = new ExpressionCache();

        /// <summary>
        /// Keyed by the exact expression text. Entries are never removed, so the cache grows with
        /// each distinct text.
        /// </summary>
        private readonly Dictionary<string, Expression> m_expressions = new Dictionary<string, Expression>();
        private readonly object m_expressionsSync = new object();

        /// <summary>
        /// The private constructor means Default is the only instance.
        /// </summary>
        private ExpressionCache()
        {
        }


        /// <summary>
        /// Gibt eine vorhandene Expression aus oder erstellt eine neue und fügt sie hinzu.
        /// </summary>
        /// <param name="expressionText"></param>
        /// <returns></returns>
        public Expression GetOrAddExpression(string expressionText)
        {
            // The dictionary is read and written under the lock only: two threads that both missed
            // the lookup would otherwise both call Add, and the second Add throws on the duplicate key.
            lock (m_expressionsSync)
            {
                if (m_expressions.TryGetValue(expressionText, out Expression expression))
                    return expression;

                // Parsing happens while the lock is held, so threads that miss the cache wait for
                // each other here.
                expression = new Expression(expressionText);
                m_expressions.Add(expressionText, expression);
                return expression;
            }
        }
    }
}
