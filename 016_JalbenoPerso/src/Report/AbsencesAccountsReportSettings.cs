/*
 * Pairs the persisted absences-accounts report setting, a string of selected account ids, with an
 * in-memory model that maps each time account to a selection flag and carries a counting-algorithm
 * switch.
 */
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.C5;
using System.Xml.Serialization;

namespace Jalbeno.Perso.Report
{
    [SettingsInfo("AbsencesAccountsReport", "Settings")]
    [XmlRoot]
    public class AbsencesAccountsReportSettings
    {
        [XmlElement]
        public string SelectedAccountIds { get; set; }
    }

    public class AbsencesAccountsReportSettingsModel
    {
        /// <summary>
        /// Created once in the constructor and exposed without a setter, so callers fill this same
        /// dictionary.
        /// </summary>
        private readonly HashDictionary<ts_DataTimeAccount, bool> m_accounts;

        public AbsencesAccountsReportSettingsModel()
        {
            m_accounts = new HashDictionary<ts_DataTimeAccount, bool>();
        }

        public HashDictionary<ts_DataTimeAccount, bool> Accounts
        {
            get { return m_accounts; }
        }

        public bool UseBrokenCountAlgorithm { get; set; }
    }
}
