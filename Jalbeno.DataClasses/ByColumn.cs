namespace Jalbeno.DataClasses
{
    /// <summary>Selects the rows whose column holds the value (a foreign key, mostly).</summary>
    public sealed class ByColumn : ts_DataFilter
    {
        private readonly string m_column;
        private readonly object m_value;

        public ByColumn(string column, object value)
        {
            m_column = column;
            m_value = value;
        }

        protected internal override void Apply(ts_Query query) => query.Equal(m_column, m_value);
    }
}
