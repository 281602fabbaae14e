/*
 * Produces a header row and per-record value rows from caption and value-function pairs that a
 * subclass supplies once, on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Export
{
    public abstract class CsvDataBuilder<TData>
    {
        private Tuple<string, System.Func<TData, object>>[] m_functions;

        [NotNull]
        protected abstract Tuple<string, System.Func<TData, object>>[] InitializeFunctions();

        [NotNull]
        public IEnumerable<string> GetHeader()
        {
            InternalInitializeFunctions();
            return m_functions.Select(f => f.Item1);
        }

        [NotNull]
        public IEnumerable<string> GetData(TData dataSource)
        {
            InternalInitializeFunctions();
            // Evaluation is deferred until the caller enumerates the result, and a null value
            // becomes an empty string.
            return m_functions.Select(f => f.Item2(dataSource)?.ToString() ?? string.Empty);
        }

        private void InternalInitializeFunctions()
        {
            // InitializeFunctions runs only on the first call, and later calls reuse the same
            // array.
            if (m_functions == null)
            {
                m_functions = InitializeFunctions();
            }
        }
    }
}
