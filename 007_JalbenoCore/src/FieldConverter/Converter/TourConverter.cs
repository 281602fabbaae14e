/*
 * Exposes a tour to the field-conversion framework through a prefix, a static table of formatted
 * tour fields and static tables of factories that build converters for objects reached from the
 * tour. There are two factory tables, the full one and a copy lacking the tourinventory. entry,
 * and each instance picks one by its excludeInventory flag whenever SubConverter is read. The
 * static constructor trims that copy after the field initializers have filled both tables, and all
 * tables are shared by every instance. Keys in every table are compared ignoring case.
 */
namespace Jalbeno.Core.FieldConverter.Converter
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalbeno.Core.FieldConverter.ConverterFields;
    using Jalbeno.Core.FieldConverter.Converter.Payment;
    using Jalbeno.Core.FieldConverter.Converter.Tours;
    using Jalbeno.Core.Properties;
    using Jalbeno.DataClasses;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.DataClasses.Personal;
    using Jalbeno.DataClasses.Security;
    using Jalbeno.DataClasses.Tours;
    using Jalbeno.Framework.Annotations;
    using Jalbeno.Framework.Converter.Interfaces;
    using Jalbeno.DataClasses.Dispo;

    /// <summary>
    /// The field table keys IternalId exactly as spelled, so templates must use that spelling. Date
    /// and time fields use standard .NET formats: g for short date with short time, d for short
    /// date only and t for short time only, so 14:30 prints as 2:30 PM under en-US with t.
    /// HasStartTime and HasEndTime report whether the nullable StartTime and EndTime hold a value,
    /// so a template can test before printing them. members wraps the tour's TourContracts in a
    /// TourMemberConverter, and the last lambda of that field returns true for any input.
    /// </summary>
    public class TourConverter : ConverterBase<ts_DataTour>
    {
        /// <summary>
        /// Chooses the table SubConverter returns: true gives the copy without tourinventory.,
        /// false the full table. Only the two-argument constructor sets it; the single-tour
        /// constructor passes false, and the list and sequence constructors leave the default
        /// false, so a converter built over many tours always keeps the inventory entry. Because
        /// the choice is made on each read of SubConverter rather than by copying, it costs no
        /// allocation per instance.
        /// </summary>
        private readonly bool m_excludeInventory;

        /// <summary>Gets a 'static' contextsensitiv dictionary.</summary>
        /// <value>The field lookup for tours.</value>
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
                                                                           {
                                                                               new DynamicConverterField<ts_DataTour>(
                                                                                   "title",
                                                                                   Resources.TourConverter_Title_Description,
                                                                                   (data,
                                                                                     settings,
                                                                                     dict) => data.Title),
                                                                               new DynamicConverterField<ts_DataTour>(
                                                                                   "description",
                                                                                   Resources.TourConverter_Description_Description,
                                                                                   (data,
                                                                                     settings,
                                                                                     dict) => data.Description),
                                                                               new DynamicNumberConverterField<ts_DataTour>(
                                                                                   "IternalId",
                                                                                   Resources.TourConverter_InternalId_Description,
                                                                                   data => data.TourId,
                                                                                   "N2"),
                                                                               new DynamicDateTimeConverterField<ts_DataTour>(
                                                                                   "Start",
                                                                                   Resources.TourConverter_Start_Description,
                                                                                   data => data.DisplayStart,
                                                                                   "g"),
                                                                               new DynamicDateTimeConverterField<ts_DataTour>(
                                                                                   "End",
                                                                                   Resources.TourConverter_End_Description,
                                                                                   data => data.DisplayEnd,
                                                                                   "g"),
                                                                               new DynamicDateTimeConverterField<ts_DataTour>(
                                                                                   "StartDate",
                                                                                   Resources.TourConverter_StartDate_Description,
                                                                                   data => data.StartDate,
                                                                                   "d"),
                                                                               new DynamicDateTimeConverterField<ts_DataTour>(
                                                                                   "EndDate",
                                                                                   Resources.TourConverter_EndDate_Description,
                                                                                   data => data.EndDate,
                                                                                   "d"),
                                                                               new DynamicDateTimeConverterField<ts_DataTour>(
                                                                                   "StartTime",
                                                                                   Resources.TourConverter_StartTime_Description,
                                                                                   data => data.StartTime,
                                                                                   "t"),
                                                                               new DynamicDateTimeConverterField<ts_DataTour>(
                                                                                   "EndTime",
                                                                                   Resources.TourConverter_EndTime_Description,
                                                                                   data => data.EndTime,
                                                                                   "t"),
                                                                               new DynamicBoolConverterField<ts_DataTour>(
                                                                                   "HasStartTime",
                                                                                   Resources.TourConverter_HasStartTime_Description,
                                                                                   data => data.StartTime.HasValue),
                                                                               new DynamicBoolConverterField<ts_DataTour>(
                                                                                   "HasEndTime",
                                                                                   Resources.TourConverter_HasEndTime_Description,
                                                                                   data => data.EndTime.HasValue),
                                                                               new DynamicConverterField<ts_DataTour>(
                                                                                   "UserName",
                                                                                   Resources.TourConverter_UserName_Description,
                                                                                   (data,
                                                                                     settings,
                                                                                     dict) =>data.UserCreate.UserName),
                                                                               new DynamicDateTimeConverterField<ts_DataTour>(
                                                                                   "CreateDate",
                                                                                   Resources.TourConverter_CreateDate_Description,
                                                                                   data => data.CreateAt,
                                                                                   "d"),
                                                                               new DynamicConverterField<ts_DataTour>(
                                                                                   "Period",
                                                                                   Resources.TourConverter_Period_Description,
                                                                                   (data,
                                                                                     settings,
                                                                                     dict) => data.DisplayPeriod),
                                                                               new DynamicConverterField<ts_DataTour>(
                                                                                   "TourType",
                                                                                   Resources.TourConverter_Period_Description,
                                                                                   (data,
                                                                                     settings,
                                                                                     dict) => data.TourType.ConvertToString()),
                                                                               new DynamicConverterField<ts_DataTour>(
                                                                                   "note",
                                                                                   Resources.TourConverter_Note_Description,
                                                                                   (tour,
                                                                                     setting) => tour.Note),
                                                                                new DynamicConverterField<ts_DataTour>(
                                                                                   "status",
                                                                                   Resources.TourConverter_Status_Description,
                                                                                   (tour,
                                                                                     setting) => tour.Status.Name),
                                                                                new DynamicActivityConverterField<ts_DataTour>(
                                                                                    "Activities",
                                                                                    ws => ws.Activities),
                                                                                new DynamicListConverterField<ts_DataTour, ts_DataTourContract, TourMemberConverter>(
                                                                                    "members",
                                                                                    rule => rule.TourContracts,
                                                                                    (rule,
                                                                                     types) => new TourMemberConverter(types),
                                                                                    (typ,
                                                                                     strings) => true)
                                                                           }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        ///     Gets the sub converter function lookup.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataTour, IConverter>> m_subConverterFunctions =
            new Dictionary<string, Func<ts_DataTour, IConverter>>(StringComparer.OrdinalIgnoreCase)
                {
                    {
                        "DefaultCostUnit.",
                        tour => tour == null
                                             ? new CostUnitConverter((ts_DataCostUnit)null)
                                             : new CostUnitConverter(tour.CostUnit)
                    },
                    {
                        "costUnit.",
                        tour => tour == null
                                    ? new CostUnitConverter((ts_DataCostUnit)null)
                                    : new CostUnitConverter(tour.CostUnit)
                    },
                    {
                        "budgetItem.",
                        tour => tour == null
                                    ? new BudgetItemConverter(null)
                                    : new BudgetItemConverter(tour.BudgetItem)
                    },
                    {
                        "organizer.",
                        tour => tour != null
                                    ? tour.Contact != null ? new ContactConverter(tour.Contact) : new EmptyConverter()
                                    : new ContactConverter((ts_DataPerson)null)
                    },
                    {
                        "Document.",
                        tour => new CommonDocumentDataConverter(new CommonDocumentData())
                    },
                    {
                        "owner.",
                        tour => tour == null
                                    ? new OwnerGroupConverter((ts_DataOwnerGroup)null)
                                    : new OwnerGroupConverter(tour.OwnerGroup)
                    },
                    {
                        "paymentcurrency.",
                        tour => tour != null
                              ? tour.PaymentCurrency != null
                                    ? new CurrencyConverter(tour.PaymentCurrency)
                                    : new EmptyConverter
                                          {
                                              CutstomFieldResults = new Dictionary<string, string>
                                                                        {
                                                                            { "symbol", ts_evt.CurrencySymbol },
                                                                            { "name", ts_evt.CurrencyName },
                                                                            { "isoCode", ts_evt.CurrencyISOCode }
                                                                        }
                                          }
                              : new CurrencyConverter(null)
                    },
                    {
                        "period.",
                        tour => tour != null ? new PeriodConverter(tour.Period) : new PeriodConverter(default)
                    },
                    {
                        "tourinventory.",
                        tour => tour == null
                                    ? new TourInventoryConverter((TourInventoryList)null)
                                    : new TourInventoryConverter(tour.TourInventory)
                    }
                };

        /// <summary>
        /// Built from m_subConverterFunctions by the Dictionary copy constructor, which needs the
        /// full table to exist already. C# runs static field initializers in textual order, so this
        /// declaration must stay below the full table; moved above it, the copy would receive null
        /// and the type would fail to initialize. The comparer is passed again so lookups in the
        /// copy also ignore case, since the copy constructor is given its own comparer here. The
        /// copy holds the same factory delegates as the full table, not new ones.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataTour, IConverter>>
            m_subConverterFunctionsWithoutInventory = new Dictionary<string, Func<ts_DataTour, IConverter>>(
                m_subConverterFunctions,
                StringComparer.OrdinalIgnoreCase);

        /// <summary>
        ///     Initializes class.
        /// </summary>
        static TourConverter()
        {
            // Static field initializers finish before this body runs, so the copy already holds
            // every entry and only its inventory key is dropped; the full table keeps it. The
            // remaining factories are common to both: DefaultCostUnit. and costUnit. both wrap
            // tour.CostUnit, organizer. and paymentcurrency. return EmptyConverter when the tour
            // lacks a Contact or PaymentCurrency, and Document. ignores the tour and wraps a fresh
            // CommonDocumentData. For a tour without a payment currency, that EmptyConverter is
            // given CutstomFieldResults mapping symbol, name and isoCode to the ts_evt values.
            m_subConverterFunctionsWithoutInventory.Remove("tourinventory.");
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourConverter" /> class.
        /// </summary>
        /// <param name="data">
        ///     The data.
        /// </param>
        /// <param name="excludeInventory">
        ///     The exclude inventory.
        /// </param>
        public TourConverter([CanBeNull] ts_DataTour data, bool excludeInventory)
            : base(data)
        {
            // Stored once and readonly afterwards, so a converter keeps the table it chose for its
            // whole life. A null tour is accepted here; the factories check for null and then
            // build their converter over an empty value, for example PeriodConverter over default
            // or BudgetItemConverter over null, rather than reading members of the tour.
            m_excludeInventory = excludeInventory;
        }


        /// <summary>
        ///     Initializes a new instance of the <see cref="TourConverter" /> class.
        /// </summary>
        /// <param name="data">
        ///     The data.
        /// </param>
        public TourConverter([CanBeNull] ts_DataTour data)
            : this(data, false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourConverter" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public TourConverter(IList<ts_DataTour> data)
            : base(data)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TourConverter" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public TourConverter(IEnumerable<ts_DataTour> data)
            : base(data)
        {
        }

        #region Properties

        /// <summary>Gets the name of the field name prefix.</summary>
        /// <value>The name of the field name prefix.</value>
        public override string FieldNamePrefix => "tour.";

        /// <summary>Gets the fields.</summary>
        /// <value>The fields.</value>
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        /// <summary>
        ///     Gets the sub converter.
        /// </summary>
        public override Dictionary<string, Func<ts_DataTour, IConverter>> SubConverter =>
            this.m_excludeInventory ? m_subConverterFunctionsWithoutInventory : m_subConverterFunctions;
        #endregion
    }
}
