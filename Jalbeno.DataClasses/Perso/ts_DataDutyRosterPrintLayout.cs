using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A print layout of duty rosters (table DutyRosterPrintLayouts): its name and the layout settings stored as XML.</summary>
    [ts_Table("DutyRosterPrintLayoutId", "DutyRosterPrintLayouts", "DutyRosterPrintLayout")]
    public class ts_DataDutyRosterPrintLayout : ts_DataBase
    {
        public int DutyRosterPrintLayoutId => Get<int>("DutyRosterPrintLayoutId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }

        private RosterPrintLayoutSettings m_settings;
        /// <summary>The layout settings (defaults when none are stored).</summary>
        public RosterPrintLayoutSettings Settings
        {
            get => m_settings ??= (string.IsNullOrEmpty(Get<string>("LayoutSettings")) ? null
                : ts_Serialization.DeserializeFromXmlString<RosterPrintLayoutSettings>(Get<string>("LayoutSettings"))) ?? new RosterPrintLayoutSettings();
            set { m_settings = value; Set("LayoutSettings", value == null ? null : ts_Serialization.SerializeToXmlString(typeof(RosterPrintLayoutSettings), value)); }
        }

        public override string ToString() => Name;

        /// <summary>How a roster is printed with the layout.</summary>
        public class RosterPrintLayoutSettings
        {
        }
    }
}
