/*
 * Holds the result report of a wage export: a summary with date, user, file name and error
 * messages, and for each person the wage lines that were exported. All values are strings ready
 * for display. Both lists are created once in the constructors and exposed for callers to fill.
 */
using System;
using System.Collections.Generic;

using Jalbeno.Perso.Export.BSO;

namespace Jalbeno.Perso.Export
{
    public class WageExportProtocol
    {
        public class ProtocolSummary
        {
            readonly IList<string> m_errors;

            public ProtocolSummary()
            {
                m_errors = new List<string>();
            }

            public DateTime ExportDate { get; set; }
            public string UserName { get; set; }
            public string FileName { get; set; }
            public IList<string> Errors
            {
                get { return m_errors; }
            }
        }

        public class PersonWageData
        {
            /// <summary>
            /// The person number and personnel number are converted to text with the current
            /// culture's default integer format.
            /// </summary>
            public PersonWageData(PersonData personData)
            {
                Name = personData.PersonName;
                Id = personData.PersonNo.ToString();
                PersonalNumber = personData.PersonalNumber.ToString();
                m_wageData = new List<WageData>();
            }

            public string Name { get; private set; }
            public string Id { get; private set; }
            public string PersonalNumber { get; private set; }

            /// <summary>
            /// The public field and the WageData property return the same list instance.
            /// </summary>
            public readonly IList<WageData> m_wageData;
            public IList<WageData> WageData
            {
                get { return m_wageData; }
            }
        }

        public class WageData
        {
            public WageData(BsoLohnartDaten data)
            {
                WageType = data.WageType;
                InfoType = data.Infotype;
                // Only positive amounts and hours are shown, with two decimals, and zero or
                // negative values become empty strings. For example, Amount 12.5 gives "12.50" in
                // a culture using a period separator, while 0 gives an empty string.
                Amount = (data.Amount > 0) ? data.Amount.ToString("N2") : string.Empty;
                NumHours = (data.NumHours > 0) ? data.NumHours.ToString("N2") : string.Empty;
                Period = data.ValidityPeriod.ToString();
            }

            public string WageType { get; private set; }
            public string InfoType { get; private set; }
            public string Amount { get; private set; }
            public string NumHours { get; private set; }
            public string Period { get; private set; }
        }

        readonly IList<PersonWageData> m_personData;
        readonly ProtocolSummary m_summary;

        public WageExportProtocol()
        {
            m_summary = new ProtocolSummary();
            m_personData = new List<PersonWageData>();
        }

        public IList<PersonWageData> PersonData
        {
            get { return m_personData; }
        }

        public ProtocolSummary Summary
        {
            get { return m_summary; }
        }
    }
}
