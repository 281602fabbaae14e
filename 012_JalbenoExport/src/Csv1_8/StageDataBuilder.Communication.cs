using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_8
{
    public partial class StageDataBuilder
    {
        /// <summary>The stage person's first contact entry of the medium (business ones only with commercialOnly).</summary>
        private static string GetCommunicationData(ts_DataLocation data, ts_DataCommunicationType.KomTyp communicationType, bool commercialOnly)
            => ExportHelper.GetCommunicationData(data, communicationType, commercialOnly);
    }
}
