// 
// Jalbeno.Core.FieldConverter.ShiftNoteConverter
// 

#region UsingDirectives

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

#endregion

#nullable enable
namespace Jalbeno.Core.FieldConverter;

/// <summary>
/// Maps a ShiftNote to named text fields and to nested converters, presumably for template-style
/// output, through three overrides of ConverterBase&lt;ShiftNote&gt;. Field names carry the
/// "shiftnote." prefix. The field table and the sub-converter table are built once in the static
/// constructor and shared by every instance. Each sub-converter factory is chosen by a key prefix
/// such as "contract." and is then built from the current ShiftNote, which may be null. Entries
/// marked Obsolete keep old names working and carry the replacement name in their attribute
/// message.
/// </summary>
public class ShiftNoteConverter : ConverterBase<ShiftNote>
{
    /// <summary>
    /// Keys ignore case, so "EndTime" and "endTime" are the same field. ToDictionary throws on any
    /// two names that are equal ignoring case, which makes the static constructor, and so the whole
    /// type, fail.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> m_fields;
    /// <summary>
    /// Factories keyed by prefix. Each receives the ShiftNote, or null, and returns the converter
    /// for the fields after that prefix.
    /// </summary>
    private static readonly Dictionary<string, Func<ShiftNote, IConverter>> m_subConverter;

    static ShiftNoteConverter()
    {
        // Numbers use "0.#", which gives at most one decimal: 2.46 gives "2.5" and 3.0 gives "3".
        // AccountSum subtracts the note's days from the account sum, so Sum 10 and
        // CalculatableDays 2.5 give "7.5". The four obsolete aliases at the end return the same
        // values as the fields named in their ObsoleteAttribute.
        m_fields = new List<IConverterField>
        {
            new DynamicConverterField<ShiftNote>("period", (a, _) => a.GetDatePeriodString()),
            new DynamicConverterField<ShiftNote>("start", (a, _) => a.GetStartString()),
            new DynamicConverterField<ShiftNote>("end", (a, _) => a.GetEndString()),
            new DynamicDateTimeConverterField<ShiftNote>("startDate",
                Resources.PersStatusConverter_StartDate_Description,
                a => a.StartDate.ToDateTime()),
            new DynamicDateTimeConverterField<ShiftNote>("endDate",
                Resources.PersStatusConverter_EndDate_Description,
                a => a.EndDate.ToDateTime()),
            new DynamicConverterField<ShiftNote>("startTime",
                (a, _) => a.StartTime.HasValue
                    ? a.StartTime.Value.ToShortTimeString()
                    : string.Empty),
            new DynamicConverterField<ShiftNote>("EndTime",
                (a, _) => a.EndTime.HasValue
                    ? a.EndTime.Value.ToShortTimeString()
                    : string.Empty),
            new DynamicDateTimeConverterField<ShiftNote>("DateOfRequest",
                status => status.DateOfRequest?.ToDateTime()),
            new DynamicConverterField<ShiftNote>("statusName", (a, _) => a.StatusName),
            new DynamicConverterField<ShiftNote>("approvedStatusName", (a, _) => a.StatusPrintName),
            new DynamicConverterField<ShiftNote>("note", Resources.ShiftNoteConverter_ShiftNoteConverter_Note_Description,
                (a, _) => a.ApplicationText),
            new DynamicConverterField<ShiftNote>("creditableDaysCount",
                Resources
                    .ShiftNoteConverter_ShiftNoteConverter_StatusDayCount_Description,
                (a, _) => a.CalculatableDays.ToString("0.#")),
            new DynamicConverterField<ShiftNote>("AccountSum",
                Resources.ShiftNoteConverter_ShiftNoteConverter_AccountSum_Description,
                (a, _) => (a.SumItem.Sum - a.CalculatableDays).ToString("0.#")),
            new DynamicConverterField<ShiftNote>("AccountSumToDate",
                Resources.ShiftNoteConverter_ShiftNoteConverter_AccountSumToDate_Description,
                (a, _) => a.SumItem.Sum.ToString("0.#")),
            new DynamicConverterField<ShiftNote>("AnnualEntitlement",
                Resources.ShiftNoteConverter_ShiftNoteConverter_AnnualEntitlement_Description,
                (a, _) => a.SumItem.TimeAccountSum.Annual.ToString("0.#")),
            new DynamicConverterField<ShiftNote>("AnnualForward",
                Resources.ShiftNoteConverter_ShiftNoteConverter_AnnualForward_Description,
                (a, _) => a.SumItem.TimeAccountSum.Forward.ToString("0.#")),
            new DynamicConverterField<ShiftNote>("AnnualForwardToDate",
                Resources.ShiftNoteConverter_ShiftNoteConverter_AnnualForwardToDate_Description,
                (a, _) => AnnualSum(a.SumItem).ToString("0.#")),
            new DynamicConverterField<ShiftNote>("AnnualForwardSum",
                Resources.ShiftNoteConverter_ShiftNoteConverter_AnnualForwardSum_Description,
                (a, _) => AnnualResult(a.SumItem, a.CalculatableDays).ToString("0.#")),
            new DynamicConverterField<ShiftNote>("AnnualCredit",
                Resources.ShiftNoteConverter_ShiftNoteConverter_AnnualCredit__Description,
                (a, _) => a.SumItem.TimeAccountSum.Sum.ToString("0.#")),
            new DynamicConverterField<ShiftNote>("ValueToDate",
                Resources.ShiftNoteConverter_ShiftNoteConverter_ValueToDate_Description,
                (a, _) => a.SumItem.ValueFromDispo.ToString("0.#")),
            new DynamicConverterField<ShiftNote>("RemainingCreditTotal",
                Resources.ShiftNoteConverter_ShiftNoteConverter_RemainingCreditTotal_Description,
                (a, _) => a.TotalSumItem.Sum.ToString("0.#")),
            new DynamicConverterField<ShiftNote>("RemainingCreditToDate",
                Resources.ShiftNoteConverter_ShiftNoteConverter_RemainingCreditToDate_Description,
                (a, _) => a.SumItem.TimeAccountSum.Sum.ToString("0.#")),
            new DynamicConverterField<ShiftNote>("RemainingCreditToStatusEnd",
                Resources.ShiftNoteConverter_ShiftNoteConverter_RemainingCreditToStatusEnd_Description,
                (a, _) => (a.SumItem.TimeAccountSum.Sum - a.CalculatableDays).ToString("0.#")),
            new DynamicConverterField<ShiftNote>("statusName1",
                (a, _) => a.StatusName)
            {
                Obsolete = new ObsoleteAttribute("statusName")
            },
            new DynamicConverterField<ShiftNote>("statusText1", (a, _) => a.StatusPrintName)
            {
                Obsolete = new ObsoleteAttribute("approvedStatusName")
            },
            new DynamicConverterField<ShiftNote>("text",
                Resources.ShiftNoteConverter_ShiftNoteConverter_Note_Description,
                (a, _) => a.ApplicationText)
            {
                Obsolete = new ObsoleteAttribute("note")
            },
            new DynamicConverterField<ShiftNote>("statusDayCount",
                Resources
                    .ShiftNoteConverter_ShiftNoteConverter_StatusDayCount_Description,
                (a, _) => a.CalculatableDays.ToString("0.#"))
            {
                Obsolete = new ObsoleteAttribute("creditableDaysCount")
            }

        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        // "period." and "datePeriod." both build a Zeitraum from StartDate and EndDate, while
        // "dateTimePeriod." uses DateTimePeriod. A null note yields converters over default or
        // null data. "document." ignores the note's content and only tests it for null before
        // creating a new CommonDocumentData.
        m_subConverter = new Dictionary<string, Func<ShiftNote, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            { "contract.", GetContractConverter },
            { "period.", a => new PeriodConverter(a != null ? new Zeitraum(a.StartDate.ToDateTime(), a.EndDate.ToDateTime()) : default) },
            { "datePeriod.", a => new PeriodConverter(a != null ? new Zeitraum(a.StartDate.ToDateTime(), a.EndDate.ToDateTime()) : default) },
            { "dateTimePeriod.", a => new PeriodConverter(a != null ? a.DateTimePeriod : default) },
            { "absentShift1.", a => new ShiftTypeConverter(a?.Shift) },
            { "absentShift.", a => new ShiftTypeConverter(a?.Shift) },
            { "person.", GetPersonConverter },
            { "document.", settings => new CommonDocumentDataConverter(settings != null ? new CommonDocumentData() : null) },
        };
    }

    /// <summary>
    /// Both constructors only hand the data to the base class, because the field tables are static
    /// and need no per-instance setup.
    /// </summary>
    public ShiftNoteConverter(IList<ShiftNote> dataList) : base(dataList)
    {
    }

    public ShiftNoteConverter(ShiftNote data) : base(data)
    {
    }

    /// <summary>
    /// Three outcomes. A null note gives a ContractConverter over a typed null. A note without a
    /// contract gives an EmptyConverter. Otherwise the converter wraps the note's contract.
    /// </summary>
    static IConverter GetContractConverter([CanBeNull] ShiftNote? shiftNote)
    {
        if (shiftNote == null)
        {
            return new ContractConverter((ts_DataContract?)null);
        }

        if (shiftNote.Contract == null)
        {
            return new EmptyConverter();
        }

        return new ContractConverter(shiftNote.Contract);
    }

    /// <summary>
    /// Unlike GetContractConverter, this has no EmptyConverter case: the note's Person is passed on
    /// even when it is null.
    /// </summary>
    static IConverter GetPersonConverter([CanBeNull] ShiftNote? shiftNote)
    {
        if (shiftNote == null)
        {
            return new ContactConverter((ts_DataPerson?)null);
        }

        return new ContactConverter(shiftNote.Person);
    }

    /// <summary>
    /// Returns Forward + ValueFromDispo only when Forward exceeds the absolute value of
    /// ValueFromDispo, otherwise 0, so the result is never negative. For example, Forward 5 and
    /// ValueFromDispo -3 give 2, while Forward 2 and ValueFromDispo -3 give 0.
    /// </summary>
    private static double AnnualSum(SumItem su)
    {
        if (su.TimeAccountSum.Forward > Math.Abs(su.ValueFromDispo))
        {
            return su.TimeAccountSum.Forward + su.ValueFromDispo;
        }

        return 0.0;
    }

    /// <summary>
    /// Same rule as AnnualSum, but the note's days are added both to the threshold and to the
    /// result. For example, Forward 10, ValueFromDispo -3 and 2 days give 10 &gt; 5, so the result
    /// is 9. With Forward 4, the same inputs fail the test and give 0.
    /// </summary>
    private static double AnnualResult(SumItem su, double days)
    {
        if (su.TimeAccountSum.Forward > Math.Abs(su.ValueFromDispo) + days)
        {
            return su.TimeAccountSum.Forward + su.ValueFromDispo + days;
        }

        return 0.0;
    }

    #region Overrides of ConverterBase<ShiftNote>

    /// <summary>
    /// Prefix that identifies this converter's fields.
    /// </summary>
    public override string FieldNamePrefix => "shiftnote.";

    /// <summary>
    /// Returns the shared static dictionary itself, so any change made through it affects every
    /// ShiftNoteConverter.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields => m_fields;

    /// <summary>
    /// Also returns the shared static table, so changes through it reach every instance.
    /// </summary>
    public override Dictionary<string, Func<ShiftNote, IConverter>> SubConverter => m_subConverter;

    #endregion
}
