// Stand-in for DevExpress.Data.Filtering.CriteriaOperator (DevExpress, not served): a filter criterion. The stand-in
// keeps the criterion's text; Parse and ToString give it back unchanged.
namespace DevExpress.Data.Filtering
{
    public class CriteriaOperator
    {
        private readonly string m_text;

        protected CriteriaOperator(string text) { m_text = text; }

        public static CriteriaOperator Parse(string criteria) => string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaOperator(criteria.Trim());

        public static string ToString(CriteriaOperator criteria) => criteria?.ToString() ?? string.Empty;

        public override string ToString() => m_text;
    }
}
