/*
 * Exposes one personal-status record as named text fields and as sub-converters for its related
 * objects, through the Fields, SubConverter and FieldNamePrefix overrides. Each constructor sets a
 * reporting period and, where it can, the full status list, then calls
 * CreateFieldsAndSubConverters. That method builds lambdas that capture the instance and read
 * those values whenever a field is evaluated. Plain fields read the record directly. Entitlement
 * and scheduled-day fields go through a lazily resolved IPersStateService, and they return an
 * empty string when no full status list is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Field and sub-converter names are matched without regard to case, and the fields share the
    /// "persstatus." prefix returned by FieldNamePrefix.
    /// </summary>
    public class PersStatusConverter : ConverterBase<ts_DataPersStatus>
    {
        /// <summary>
        /// Built by each instance, so the field lambdas read that instance's state below.
        /// </summary>
        private Dictionary<string, IConverterField> m_fields;

        /// <summary>
        /// Maps a name prefix ending in a dot to a factory that builds the converter for a related
        /// object of the status. Each factory accepts a null status and still returns a converter
        /// rather than null.
        /// </summary>
        private Dictionary<string, Func<ts_DataPersStatus, IConverter>> m_subConverter;

        /// <summary>
        /// Full status list passed to the service by the entitlement and scheduled-day fields. When
        /// it is null, those fields return an empty string and never call the service.
        /// </summary>
        [CanBeNull]
        private IEnumerable<ts_DataPersStatus> m_allPersStatus;

        /// <summary>
        /// Resolves IPersStateService from Dependency only on the first read of Value, so a
        /// converter whose service-backed fields are never evaluated does no resolution. Every read
        /// of Value sits behind the m_allPersStatus null check.
        /// </summary>
        private Lazy<IPersStateService> m_persStateConverter;

        /// <summary>
        /// These three are set by each constructor for its own instance.
        /// </summary>
        private Zeitraum m_dateTimePeriod;

        public PersStatusConverter([CanBeNull]ts_DataPersStatus data) : base(data)
        {
            // The single-record constructor leaves both the service and the full list null, so
            // every service-backed field of this instance yields an empty string.
            m_persStateConverter = null;
            m_allPersStatus = null;
            // With BaseDatePeriod as the reporting period, startTime, endTime, times and
            // creditableDaysCount are judged against that period.
            m_dateTimePeriod = ts_DateTime.BaseDatePeriod;
            CreateFieldsAndSubConverters();
        }

        public PersStatusConverter([CanBeNull]IList<ts_DataPersStatus> persStatusList, Zeitraum dateTimePeriod, [CanBeNull]IEnumerable<ts_DataPersStatus> allPersStatus) : base(persStatusList)
        {
            // The caller supplies the full list here. The service is still resolved only when a
            // service-backed field first runs.
            m_persStateConverter = new Lazy<IPersStateService>(() => Dependency.Resolve<IPersStateService>());
            m_allPersStatus = allPersStatus;
            m_dateTimePeriod = dateTimePeriod;
            CreateFieldsAndSubConverters();
        }

        public PersStatusConverter([CanBeNull]IList<ts_DataPersStatus> persStatusList, Zeitraum dateTimePeriod) : base(persStatusList)
        {
            m_persStateConverter = new Lazy<IPersStateService>(() => Dependency.Resolve<IPersStateService>());
            // The full list is loaded only when the requested period lies inside BaseDatePeriod
            // and a connection is open, and the load is filtered to that same period. Otherwise
            // the list stays null; for example, with no open connection, every entitlement field
            // prints an empty string.
            m_allPersStatus = ts_DateTime.BaseDatePeriod.ContainsPeriod(dateTimePeriod) && (ts_evt.aktConnection != null) ?
                new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter { Period = dateTimePeriod }, null) : null;
            m_dateTimePeriod = dateTimePeriod;
            CreateFieldsAndSubConverters();
        }

        /// <summary>
        /// Builds both lookup tables for this instance. The lambdas read the fields above at
        /// evaluation time, not at creation. Each entitlement field calls
        /// GetStatusEntitlementByStatus again and formats one number with "n1", so 1234.56 prints
        /// as 1,234.6 under an en-US culture. startForced and endForced print a set time whatever
        /// the period. startTime, endTime and times also require that time to fall inside
        /// m_dateTimePeriod. times passes BaseDatePeriod.Start both for a missing time and for one
        /// outside the period.
        /// </summary>
        private void CreateFieldsAndSubConverters()
        {
            // Keys are compared with OrdinalIgnoreCase, so two fields whose names differ only in
            // case would make ToDictionary throw ArgumentException while the converter is being
            // constructed.
            m_fields = new List<IConverterField>
                {
                    new DynamicConverterField<ts_DataPersStatus>("appointmentSubject", (a, b) =>
                    {
                        return a.AppointmentSubject;
                    }),
                    new DynamicConverterField<ts_DataPersStatus>("statusName", (a, b) =>
                    {
                        // This field and the next three code and name fields remain available, but
                        // each carries an ObsoleteAttribute whose message points to the matching
                        // field under the absentStatus. sub-converter.
                        return a.StatusTyp.Name;
                    }) { Obsolete = new ObsoleteAttribute("use absentStatus.name") },
                    new DynamicConverterField<ts_DataPersStatus>("printStatusName", (a, b) =>
                    {
                        return a.StatusTyp.PrintName;
                    }) { Obsolete = new ObsoleteAttribute("use absentStatus.printName") },
                    new DynamicConverterField<ts_DataPersStatus>("statusCode", (a, b) =>
                    {
                        return a.StatusTyp.Code;
                    }) { Obsolete = new ObsoleteAttribute("use absentStatus.code") },
                    new DynamicConverterField<ts_DataPersStatus>("printStatusCode", (a, b) =>
                    {
                        return a.StatusTyp.PrintCode;
                    }) { Obsolete = new ObsoleteAttribute("use absentStatus.printCode") },
                    new DynamicConverterField<ts_DataPersStatus>("creditableDaysOfEntryCount",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_CreditableDaysOfEntryCount_Description, (a, b) =>
                    {
                        // "0.#" keeps at most one decimal and drops a trailing zero: 2.5 days
                        // prints as "2.5" and 3.0 days as "3". The value is the record's own Days,
                        // not clipped to the reporting period.
                        return a.Days.ToString("0.#");
                    }),
                    new DynamicConverterField<ts_DataPersStatus>("scheduledDays",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_ScheduledDays_Description, (a, b) =>
                    {
                        // Asks the service for scheduled days in the status's category up to the
                        // end of the reporting period, given the full list.
                        return m_allPersStatus != null 
                            ? m_persStateConverter.Value.GetScheduledDayUntilByCategory(m_allPersStatus, a, m_dateTimePeriod.End).ToString("0.#") 
                            : string.Empty;
                    }),
                    new DynamicConverterField<ts_DataPersStatus>("creditableDaysCount", (a, b) =>
                    {
                        // Counts only the days of the status that overlap m_dateTimePeriod. A
                        // status running past the period end therefore prints fewer days here than
                        // creditableDaysOfEntryCount does.
                        return a.GetOverlappingDaysByDateTimePeriode(m_dateTimePeriod).ToString("0.#");
                    }),
                    new DynamicConverterField<ts_DataPersStatus>("note", (a, b) =>
                    {
                        return a.Summary;
                    }),
                    new DynamicConverterField<ts_DataPersStatus>("noteOrDescription", (a, b) =>
                    {
                        // Falls back to the status type's name when the summary is null or empty,
                        // so a record without a note still prints a description.
                        return string.IsNullOrEmpty(a.Summary) ? a.StatusTyp.Name : a.Summary;
                    }),
                    new DynamicDateTimeConverterField<ts_DataPersStatus>("startForced",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_StartForced_Description, (a) => a.StartTime.HasValue ? a.Start : null, "t"),
                    new DynamicDateTimeConverterField<ts_DataPersStatus>("endForced",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_EndForced_Description, (a) => a.EndTime.HasValue ? a.End : null, "t"),
                    new DynamicDateTimeConverterField<ts_DataPersStatus>("startTime",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_StartTime_Description,
                        status => status.StartTime != null && m_dateTimePeriod.ContainsDateTime(status.Start)
                            ? status.Start
                        : null, "t"),
                    new DynamicDateTimeConverterField<ts_DataPersStatus>("endTime",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_EndTime_Description,
                        status => status.EndTime != null && m_dateTimePeriod.ContainsDateTime(status.End)
                            ? status.End
                        : null, "t"),
                    new DynamicDateTimeConverterField<ts_DataPersStatus>("startDate",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_StartDate_Description,
                        (a) => a.StartDate, "d"),
                    new DynamicDateTimeConverterField<ts_DataPersStatus>("endDate",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_EndDate_Description,
                        (a) => a.EndDate, "d"),
                    new DynamicConverterField<ts_DataPersStatus>("approvedStatusNameForced", (a, b) =>
                    {
                        // Converts every state to text, approved included. approvedStatusName
                        // below blanks the approved case.
                        return a.StatusStatus.ConvertToString();
                    }),
                    new TimesConverterField<ts_DataPersStatus>("times",
                        Jalbeno.Framework.Tools.ts_DateTime.DefaultStartTimeEndTimeSeparator,
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_To,
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_From,
                        (status) =>
                            status.StartTime == null
                                ? ts_DateTime.BaseDatePeriod.Start
                                : (!m_dateTimePeriod.ContainsDateTime(status.Start)
                                    ? ts_DateTime.BaseDatePeriod.Start : status.Start),
                        status =>
                            status.EndTime == null
                                ? ts_DateTime.BaseDatePeriod.Start
                                : (!m_dateTimePeriod.ContainsDateTime(status.End)
                                    ? ts_DateTime.BaseDatePeriod.Start : status.End)),
                    new DynamicConverterField<ts_DataPersStatus>("approvedStatusName", (a, b) =>
                    {
                        // Prints nothing for an approved status and the state's text for any
                        // other, so only statuses still open or turned down stand out.
                        return a.StatusStatus != eStatusStatus.approved
                            ? a.StatusStatus.ConvertToString()
                            : string.Empty;
                    }),
                    new DynamicConverterField<ts_DataPersStatus>("approvedStatusCode", (a, b) =>
                    {
                        // Maps four states to short resource texts. The canceled case takes a
                        // ShortText resource, while the other three take Code resources.
                        switch (a.StatusStatus)
                        {
                            case eStatusStatus.inquiry: return Jalbeno.Core.Properties.Resources.PersStatusConverter_Inquiry_Code;
                            case eStatusStatus.request: return Jalbeno.Core.Properties.Resources.PersStatusConverter_Request_Code;
                            case eStatusStatus.rejected: return Jalbeno.Core.Properties.Resources.PersStatusConverter_Rejected_Code;
                            case eStatusStatus.canceled: return Jalbeno.Core.Properties.Resources.PersStatusConverter_Canceled_ShortText;
                            default:
                                // Approved and any state not listed above print an empty string.
                                return string.Empty;
                        }
                    }),
                    new DynamicConverterField<ts_DataPersStatus>("period", (a, b) =>
                    {
                        // This field name has no trailing dot, so it stays distinct from the
                        // "period." sub-converter key and prints the record's DisplayPeriod text.
                        return a.DisplayPeriod;
                    }),
                    new DynamicDateTimeConverterField<ts_DataPersStatus>("DateOfRequest", status => status.DateOfRequest),
                    new DynamicConverterField<ts_DataPersStatus>("AccountSumToDate",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_AccountSumToDate_Description,
                        (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).ApprovedDaysToDate.ToString("n1")
                                : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("requesteddays",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_RequestedDays_Description, (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).RequestedDaysToDate.ToString("n1")
                                : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("AnnualCredit",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_AnnualCredit_Description, (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).DebitDays.ToString("n1")
                            : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("RemainingCreditTotal",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_RemainingCreditTotal_Description,
                        (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).GetRemainingDaysTotal().ToString("n1")
                            : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("RemainingCreditToDate",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_remainingCreditTodate_Description,
                        (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).GetRemainingDaysToDate().ToString("n1")
                            : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("AnnualForward",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_AnnualForward_Description, (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).AnnualForward.ToString("n1")
                            : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("AnnualEntitlement",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_AnnualEntitlement, (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).AnnualEntitlement.ToString("n1")
                            : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("AccountSum",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_AccountSum_Description, (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).ApprovedDaysTotal.ToString("n1")
                            : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("RequestedAccountSum",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_RequestedAccountSum_Description, (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).RequestedDaysTotal.ToString("n1")
                            : string.Empty),
                    new DynamicConverterField<ts_DataPersStatus>("RemainingCreditToStatusEnd",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_RequestedAccountSum_Description,
                        (a, b) => m_allPersStatus != null
                            ? m_persStateConverter.Value.GetStatusEntitlementByStatus(m_allPersStatus, a, m_dateTimePeriod).GetRemainingDaysToStatusEnd().ToString("n1")
                            : string.Empty),
                    new DynamicStringConverterField<ts_DataPersStatus>("CompensatedWeek",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_CompensatedWeek_Description, p => p.CompensationWeek == null
                            ? string.Empty 
                            : $"{p.CompensationWeek.Value.Week}. {p.CompensationWeek.Value.Year}"),
                    new DynamicBoolConverterField<ts_DataPersStatus>("IsCompensation",
                        Jalbeno.Core.Properties.Resources.PersStatusConverter_PersStatusConverter_IsCompensation_Description, p => p.IsCompensation)

                }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

            // Keys end in a dot and are compared case-insensitively. A null status still yields a
            // converter for each key: person, absentStatus and absentShift receive null, period
            // receives an empty Zeitraum, and document always gets fresh CommonDocumentData
            // whatever the status.
            m_subConverter = new Dictionary<string, Func<ts_DataPersStatus, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"person.", a => a == null ? (IConverter)new ContactConverter((Jalbeno.DataClasses.Personal.ts_DataPerson)null) : (IConverter)new ContactConverter((Jalbeno.DataClasses.Personal.ts_DataPerson)a.Person)},
                {"period.", a => a != null ? (IConverter)new PeriodConverter((Zeitraum)a.Period) : (IConverter)new PeriodConverter(new Zeitraum())},
                {"absentStatus.", a => a == null ? (IConverter)new AbsentStatusConverter(null) : (IConverter)new AbsentStatusConverter(a.StatusTyp)},
                {"absentShift.", a => a == null ? (IConverter)new ShiftTypeConverter(null) : (IConverter)new ShiftTypeConverter(a.StatusTyp)},
                {"document.", n => new CommonDocumentDataConverter(new CommonDocumentData())},
                {"contract.", GetContractConverter}
            };
        }


        /// <summary>
        /// Separates two empty cases. A missing status yields a ContractConverter over null, while
        /// a status without a contract yields an EmptyConverter.
        /// </summary>
        [NotNull]
        private static IConverter GetContractConverter([CanBeNull]ts_DataPersStatus persStatus)
        {
            if (persStatus == null)
                return new ContractConverter((Jalbeno.DataClasses.Personal.ts_DataContract)null);
            if (persStatus.Contract == null)
                return new EmptyConverter();
            return new ContractConverter((Jalbeno.DataClasses.Personal.ts_DataContract)persStatus.Contract);
        }
        /// <summary>
        /// Returns the instance's own dictionary, so any change a caller makes to it is seen by
        /// later lookups on this converter.
        /// </summary>
        public override Dictionary<string, Func<ts_DataPersStatus, IConverter>> SubConverter
        {
            get { return m_subConverter; }
        }

        public override string FieldNamePrefix
        {
            get { return "persstatus."; }
        }

        /// <summary>
        /// The field name is ignored, and every field of this converter uses SimpleCondition.
        /// </summary>
        public override Type GetConditionType(string fieldname)
        {
            return typeof(Jalbeno.Framework.Conditions.SimpleCondition);
        }

        /// <summary>
        /// Returns the dictionary built for this instance, whose lambdas read this instance's
        /// period and status list.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields
        {
            get { return m_fields; }
        }
    }
}
