/*
 * Turns one absence report entry into at most three export rows. Each From method takes one of the
 * entry's type and count pairs and passes it to Create, which returns null unless a type is
 * present and its count is positive. A row takes the entry's Von to Bis range as its period, the
 * given person, and the time-account export tag of the absence type.
 */
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Report;

namespace Jalbeno.Perso.Export.Provider.AbsentData.v_1_1
{
    class AbsentExportData
    {
        [CanBeNull]
        public static AbsentExportData FromAzt1(ts_DataPerson person, UrlaubsReportData.Eintrag entry)
        {
            return Create(entry.Aztyp1, entry.Anzahl1, person, entry);
        }

        [CanBeNull]
        public static AbsentExportData FromAzt2(ts_DataPerson person, UrlaubsReportData.Eintrag entry)
        {
            return Create(entry.Aztyp2, entry.Anzahl2, person, entry);
        }

        [CanBeNull]
        public static AbsentExportData FromAzt3(ts_DataPerson person, UrlaubsReportData.Eintrag entry)
        {
            return Create(entry.Aztyp3, entry.Anzahl3, person, entry);
        }

        /// <summary>
        /// Example: a count of 0 or -1 gives null even when a type is set, while a count of 0.5
        /// with a type set gives a row with NumDays 0.5.
        /// </summary>
        [CanBeNull]
        public static AbsentExportData Create([CanBeNull]IAbsentStatus absentStatus, double absentStatusDaysCount, ts_DataPerson person, UrlaubsReportData.Eintrag entry)
        {
            if (absentStatus == null || absentStatusDaysCount <= 0)
            {
                return null;
            }

            return new AbsentExportData
            {
                AbsentStatus = absentStatus,
                NumDays = absentStatusDaysCount,
                Period = new Zeitraum(entry.Von, entry.Bis),
                Person = person,
                AdditionalData = absentStatus.TimeAccount == null ? null : absentStatus.TimeAccount.ExportTag,
            };
        }

        /// <summary>
        /// Private setters mean Person and AbsentStatus can only be set inside this class, through
        /// Create.
        /// </summary>
        [NotNull]
        public ts_DataPerson Person { get; private set; }

        [NotNull]
        public IAbsentStatus AbsentStatus { get; private set; }

        public Zeitraum Period { get; set; }

        public double NumDays { get; set; }

        [CanBeNull]
        public string AdditionalData { get; set; } 
    }
}
