using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A saved wage data export: the provider, its settings (XML) and who gets the files (table WageDataExportProfiles).</summary>
    [ts_Table("WageDataExportProfileId", "WageDataExportProfiles", "WageDataExportProfile")]
    public class ts_DataWageDataExportProfile : ts_DataBase
    {
        public int WageDataExportProfileId => Get<int>("WageDataExportProfileId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>The id of the export provider.</summary>
        public string ExportProvider { get => Get<string>("ExportProvider"); set => Set("ExportProvider", value); }
        public string ExportProviderSettings { get => Get<string>("ExportProviderSettings"); set => Set("ExportProviderSettings", value); }

        /// <summary>Stored as XML; no stored value gives settings that send nothing.</summary>
        public SendMailSettings SendMailSettings
        {
            get
            {
                var xml = Get<string>("SendMailSettings");
                return (string.IsNullOrEmpty(xml) ? null : ts_Serialization.DeserializeFromXmlString<SendMailSettings>(xml)) ?? new SendMailSettings();
            }
            set => Set("SendMailSettings", value == null ? null : ts_Serialization.SerializeToXmlString(typeof(SendMailSettings), value));
        }

        public override string ToString() => Name;
    }
}
