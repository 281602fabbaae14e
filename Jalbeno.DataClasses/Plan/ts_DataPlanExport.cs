using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A saved schedule export (table PlanExports): which export class runs, for which period, where to. The zip and
    /// upload settings and the export's own extended settings are kept as XML.
    /// </summary>
    [ts_Table("PlanExportId", "PlanExports", "PlanExport")]
    public class ts_DataPlanExport : ts_DataBase, IPlanExport
    {
        public int PlanExportID => Get<int>("PlanExportId");
        public string Name { get => Get<string>("PlanExportBez"); set => Set("PlanExportBez", value); }
        /// <summary>The export that runs, by name and version ("Name vX.Y").</summary>
        public string ExportClass { get => Get<string>("ExportClass"); set => Set("ExportClass", value); }
        public string ExportPfad { get => Get<string>("ExportPfad"); set => Set("ExportPfad", value); }
        public bool ExportCastData { get => Get<bool>("ExportCastData"); set => Set("ExportCastData", value); }
        public int ExportFormat { get => Get<int?>("Format") ?? 0; set => Set("Format", value); }
        public bool UseNoQuotes { get => Get<bool>("UseNoQuotes"); set => Set("UseNoQuotes", value); }

        /// <summary>The first character of the stored separator; ',' when none is stored.</summary>
        public char ValueSeparator
        {
            get { var s = Get<string>("ValueSeparator"); return string.IsNullOrEmpty(s) || s[0] == '\0' ? ',' : s[0]; }
            set => Set("ValueSeparator", value.ToString());
        }

        public Zeitraum ExportPeriod => GetPeriod("ExportPeriodStart", "ExportPeriodEnd");

        /// <summary>The period of the cast data; the export period when either end is missing.</summary>
        public Zeitraum CastExportPeriod => GetValue("CastExportPeriodStart") == null || GetValue("CastExportPeriodEnd") == null
            ? ExportPeriod : GetPeriod("CastExportPeriodStart", "CastExportPeriodEnd");

        public int? MailingListId { get => Get<int?>("MailingListId"); set => Set("MailingListId", value); }
        public ts_DataMailingList Filter => MailingListId == null ? null
            : ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataMailingList_C, ts_DataMailingList>(MailingListId.Value);

        public ZipSettings ZipSettings
        {
            get => Serialization.Deserialize(Get<string>("ZipSettings"), new ZipSettings());
            set => Set("ZipSettings", Serialization.Serialize(value));
        }

        public FileTransferSettings FileTransferSettings
        {
            get => Serialization.Deserialize(Get<string>("FileTransferSettings"), new FileTransferSettings());
            set => Set("FileTransferSettings", Serialization.Serialize(value));
        }

        /// <summary>The export's own settings (XML), read and written by the export class.</summary>
        public string ExtendedFilterSettings { get => Get<string>("ExtendedFilterSettings"); set => Set("ExtendedFilterSettings", value); }

        public override string ToString() => Name;
    }
}
