using Jalbeno.Core.FieldConverter.Converter.Rapport;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Print
{
    public partial class RapportBuilder
    {
        /// <summary>The footer of the report's pages: the report layout keeps no footer text of its own, so the pages get the default footer (date, page numbers).</summary>
        private void CreateFooterText(RapportInfomationConverter converter, ts_DataRapport rapport)
        {
            m_document.SetDefaultFooter();
        }
    }
}
