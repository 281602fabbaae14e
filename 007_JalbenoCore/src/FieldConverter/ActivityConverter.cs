/*
 * Turns an activity record into named text fields for conversion output. A static table of field
 * definitions is built once for the type. Two per-instance collections hold factories that hand
 * related objects to their own converters: a case-insensitive prefix table (status, type, stage,
 * users, production, parent activity and others) and an ordered list of direct sub-converters.
 * Every data-taking constructor passes the data to the base class, then builds the prefix table
 * first and the direct list second. The overrides at the end expose the static table and both
 * collections to the base class. Each factory accepts a possibly null activity and then returns a
 * converter over no data; an activity lacking the related object mostly yields an empty converter.
 * SetPreLoadings separately maps requested field names to loading flags for the activity filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.FieldConverter.Converter.JourneyTimetable;
using Jalbeno.Core.FieldConverter.Converter.Payment;
using Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter;
using Jalbeno.Core.History;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Timetable;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Measures;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter;

/// <summary>
/// Klasse zur Konvertierung einer Aufgabe.
/// </summary>
public class ActivityConverter : ConverterBase<ts_DataActivity>
{
    #region Private Felder

    /// <summary>
    /// Die Konvertierungs-Funktionen.
    /// </summary>
    private static Dictionary<string, IConverterField> m_fieldsLookup;

    /// <summary>
    /// Die Feldliste mit denen aus Basis-Konvertern.
    /// </summary>
    private List<Func<ts_DataActivity, IConverter>> m_directSubConverter;

    /// <summary>
    /// Die Konvertierungsfunktionen dieser Klasse.
    /// </summary>
    private Dictionary<string, Func<ts_DataActivity, IConverter>> m_subConverter;

    #endregion

    #region constructor

    /// <summary>
    /// Initializes static members of the <see cref="ActivityConverter"/> class.
    /// </summary>
    static ActivityConverter()
    {
        // The lookup is static, so the field definitions are built once and shared by every
        // instance; the only per-instance state is the two sub-converter collections.
        CreateMainFunctions();
    }

    /// <summary>
    /// Erzeugt die neue Instanz.
    /// </summary>
    /// <param name="data">Das Datenobjekt.</param>
    /// <param name="excludeProductionSubConverter">Die Instanz für mit <see langword="true"/> wird ohne
    /// Produktions-Sub-Konverter erwugt.</param>
    /// <param name="exludeParentConverter">Ein Wert, der angibt, ob kein Converter für die Eltern erzeugt wird.</param>
    public ActivityConverter([CanBeNull] ts_DataActivity data, bool excludeProductionSubConverter, bool exludeParentConverter) :
        base(data)
    {
        // The prefix table must exist before SetNoOutputStages or the SubConverter override is
        // used. Both flags trim entries from that table, while only the production flag also
        // changes the direct list.
        InitializeSubConverter(excludeProductionSubConverter, exludeParentConverter);
        InitializeDirectSubConverter(excludeProductionSubConverter);
    }

    /// <summary>
    /// Erzeugt einen Konverter ohne Aktivität (für die Feldliste).
    /// </summary>
    public ActivityConverter() : this((ts_DataActivity)null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivityConverter"/> class.
    /// </summary>
    /// <param name="data">Das Datenobjekt.</param>
    public ActivityConverter([CanBeNull] ts_DataActivity data)
        : base(data)
    {
        // Both collections are built with default flags, so this instance includes the production
        // and parent-activity prefixes and the obsolete production entry in the direct list.
        InitializeSubConverter();
        InitializeDirectSubConverter();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivityConverter"/> class.
    /// </summary>
    /// <param name="data">Das Datenobjekt.</param>
    public ActivityConverter(IList<ts_DataActivity> data)
        : base(data)
    {
        // The list goes to the base class unchanged; the sub-converter setup matches the
        // single-item constructor.
        InitializeSubConverter();
        InitializeDirectSubConverter();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ActivityConverter"/> class.
    /// </summary>
    /// <param name="data">Das Datenobjekt.</param>
    public ActivityConverter(IEnumerable<ts_DataActivity> data)
        : base(data)
    {
        // Same setup as the list constructor, with the sequence handed to the base class.
        InitializeSubConverter();
        InitializeDirectSubConverter();
    }

    /// <summary>
    /// Liefert einen Konverter zu den Produktionen.
    /// </summary>
    /// <param name="activity">Die Aktivität.</param>
    /// <returns>Der Produktions-Konverter.</returns>
    [NotNull]
    private static IConverter GetProductionConverter([CanBeNull] ts_DataActivity activity)
    {
        // A null activity still yields a production converter, over no production and the base
        // date period, so the NotNull promise holds on both paths.
        if (activity == null)
        {
            return new ProductionConverter((ts_DataProduction)null, ts_DateTime.BaseDatePeriod);
        }
        // When the activity's period maps to a season, the production converter is scoped to the
        // whole season period; when no season is found it uses the activity's own period.
        var season = ts_DataSeason_C.GetSeasonFromPeriod(activity.Period);
        Zeitraum p = season == null ? activity.Period : season.Period;
        return new ProductionConverter(activity.Production, p);
    }

    /// <summary>
    /// Initialisiert die Sub-Konvertieungsfunktionen
    /// </summary>
    /// <param name="excludeProductionSubConverter">
    /// Die Instanz für mit <see langword="true"/> wird ohne Produktions-Sub-Konverter erwugt.</param>
    /// <param name="excludeParentActivtyConverter">Ein Wert, der angibt, ob die Eltern Aktivität nicht 
    /// aufgenommen wird.</param>
    private void InitializeSubConverter(bool excludeProductionSubConverter = false,
        bool excludeParentActivtyConverter = false)
    {
        // Each key is a field-name prefix ending in a dot, matched ignoring case, and each value
        // is a factory that receives the current activity, which may be null.
        m_subConverter = new Dictionary<string, Func<ts_DataActivity, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {
                "status.", a => CreateActivityStatusConverter(a)
            },
            {
                "specialStatus.",
                a => CreateActivityStatusConverter(a, x => x.ActivityStatus.IsSpecialStatus)
            },
            {
                "cancelStatus.", a => CreateActivityStatusConverter(a, x => x.ActivityStatus.IsCancelStatus)
            },
            { "activityType.", CreateActivityTypeConverter },
            { "costUnit.", CreateCostUnitConverter },
            { "budgetItem.", CreateBudgetItemConverter },
            {
                "stage.", a => CreateStageConverter(a)
            },
            {
                "userCreate.",
                a =>
                {
                    // SuggestKeyOnly is set on both the null-data and the real user converter, so
                    // the flag does not depend on whether an activity is present.
                    var converter = a == null ? new UserConverter(null) : new UserConverter(a.UserCreate);
                    converter.SuggestKeyOnly = true;
                    return converter;
                }
            },
            {
                "userModified.",
                a =>
                {
                    // Same pattern as the creator entry, reading the user who last modified the
                    // activity.
                    var converter = a == null ? new UserConverter(null) : new UserConverter(a.UserModified);
                    converter.SuggestKeyOnly = true;
                    return converter;
                }
            },
            {
                "gueststage.", a =>
                {
                    // All three branches set SuggestKeyOnly on whatever converter they return.
                    IConverter result;
                    if (a == null)
                    {
                        // Without an activity, a stage converter over no location is returned.
                        result = new StageConverter((ts_DataLocation)null);
                        result.SuggestKeyOnly = true;
                        return result;
                    }
                    // A stage whose Locality is anything but None goes through the normal stage
                    // factory. A stage with Locality None gives an empty converter with empty
                    // text, so guest-stage fields stay blank for it.
                    if (a.Stage.Locality != ts_DataLocation.ts_Locality.None)
                    {
                        result = CreateStageConverter(a);
                        result.SuggestKeyOnly = true;
                        return result;
                    }
                    result = new EmptyConverter(string.Empty);
                    result.SuggestKeyOnly = true;
                    return result;
                }
            },
            {
                "DayInfo.", a =>
                {
                    // For a real activity, a schedule is built from the activity's date, a period
                    // made from that date, the calendar day looked up by the start time, and an
                    // empty personal-status list.
                    return a == null
                        ? new DateInfoConverter((ScheduleData)null)
                        : new DateInfoConverter(new ScheduleData(a.Date, new Zeitraum(a.Date),
                            ts_evt.BasicCache.GetCalenderDay(a.Start), new List<ts_DataPersStatus>()));
                }
            },
            {
                "presalestate.", a => a == null
                    ? (IConverter)new PreSaleStateConverter((ts_DataSaleState)null)
                    : CreatePreSaleConverter(a.AuffDetails?.SaleState)
            }
        };

        // A converter created for a parent activity passes true here. Its own table then has no
        // "parentactivity." entry, so parent fields resolve only one level up.
        if (!excludeParentActivtyConverter)
        {
            m_subConverter["parentactivity."] = CreateParentActivityConverter;
        }
        // The production prefix is added only when not excluded. The same flag also drops the
        // obsolete production entry from the direct list.
        if (!excludeProductionSubConverter)
        {
            m_subConverter["production."] = GetProductionConverter;
        }
    }

    /// <summary>
    /// Creates the parent activity converter.
    /// </summary>
    /// <param name="activity">The activity.</param>
    /// <returns>The converter.</returns>
    private IConverter CreateParentActivityConverter([CanBeNull] ts_DataActivity activity)
    {
        // A null activity gives a parent converter without data. That converter excludes its own
        // parent prefix but keeps the production prefix.
        if (activity == null)
        {
            return new ActivityConverter(null, false, true);
        }
        
        // An activity without a parent yields an empty converter rather than one over null data.
        if (activity.ParentActivity == null)
        {
            return new EmptyConverter();
        }

        return new ActivityConverter(activity.ParentActivity, false, true);
    }

    /// <summary>
    /// Creates the pre sale converter.
    /// </summary>
    /// <param name="status">The status.</param>
    /// <returns>The converter.</returns>
    private IConverter CreatePreSaleConverter(ts_DataSaleState status)
    {
        // The presalestate entry sends the sale state from AuffDetails here; that value is null
        // whenever AuffDetails is null. The cast on the null branch selects the single-object
        // constructor overload.
        if (status == null)
        {
            return new PreSaleStateConverter((ts_DataSaleState)null);
        }
        return new PreSaleStateConverter(status);
    }

    /// <summary>
    /// Erzeugt einen Status-Konverter zu Aktivitäten.
    /// </summary>
    /// <param name="data">Die Aktivität.</param>
    /// <param name="outputCondition">
    /// Liefert eine Funktion, die bestimmt, ob der Konverter gültig ist.</param>
    /// <returns>Der erzeuge Konverter.</returns>
    private static IConverter CreateActivityStatusConverter([CanBeNull] ts_DataActivity data,
        Func<ts_DataActivity, bool> outputCondition = null)
    {
        // A null activity gives a status converter over no status. A non-null activity whose
        // condition fails gives an empty converter. Example: for "cancelStatus." with a status
        // whose IsCancelStatus is false, the condition returns false and the result is an
        // EmptyConverter.
        if (data == null)
        {
            return new ActivityStatusConverter((ts_DataActivityStatus)null);
        }
        if (outputCondition != null && !outputCondition(data))
        {
            return new EmptyConverter();
        }
        return new ActivityStatusConverter(data.ActivityStatus);
    }

    /// <summary>
    /// Creates the type of the activity converter.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>The converter.</returns>
    private static IConverter CreateActivityTypeConverter(ts_DataActivity data)
    {
        // The cast on null selects the single-type constructor overload.
        if (data == null)
        {
            return new ActivityTypeConverter((ts_DataActivityType)null);
        }
        return new ActivityTypeConverter(data.ActivityType);
    }

    /// <summary>
    /// Creates the stage converter.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>The converter.</returns>
    private static IConverter CreateStageConverter(ts_DataActivity data,
        [CanBeNull] IEnumerable<ts_DataLocation> noOutputStages = null)
    {
        // The exclusion set is passed only by the entry that SetNoOutputStages installs. When the
        // activity's stage is in that set, the stage fields become empty text.
        if (data == null)
        {
            return new StageConverter((ts_DataLocation)null);
        }
        if (noOutputStages != null && noOutputStages.Contains(data.Stage))
        {
            return new EmptyConverter(string.Empty);
        }
        return new StageConverter(data.Stage);
    }

    /// <summary>
    /// Creates the cost unit converter.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>The converter.</returns>
    private static IConverter CreateCostUnitConverter(ts_DataActivity data)
    {
        // An activity without a cost unit yields an empty converter with empty text. The
        // null-activity case instead keeps a cost-unit converter over no data.
        if (data == null)
        {
            return new CostUnitConverter((ts_DataCostUnit)null);
        }
        if (data.CostUnit != null)
        {
            return new CostUnitConverter(data.CostUnit);   
        }
        return new EmptyConverter(string.Empty);
    }

    /// <summary>
    /// Creates the budget item converter.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>The converter.</returns>
    private static IConverter CreateBudgetItemConverter(ts_DataActivity data)
    {
        // With no activity, the budget-item converter is built over null.
        if (data == null)
        {
            return new BudgetItemConverter(null);
        }
        // This check treats a missing AuffDetails the same as a missing budget item, and both end
        // in an empty converter.
        if (data?.AuffDetails?.BudgetItem != null)
        {
            return new BudgetItemConverter(data?.AuffDetails?.BudgetItem);
        }
        return new EmptyConverter(string.Empty);
    }

    /// <summary>
    /// Initialisiert die Sub-Konvertieungsfunktionen
    /// </summary>
    /// <param name="excludeProductionSubConverter">
    /// Die Instanz für mit <see langword="true"/> wird ohne Produktions-Sub-Konverter erwugt.</param>
    private void InitializeDirectSubConverter(bool excludeProductionSubConverter = false)
    {
        // Factories are kept in order: press text, then details, then optionally production. The
        // first two are created for every activity, including null.
        m_directSubConverter = new List<Func<ts_DataActivity, IConverter>>
        {
            a => a == null ? new ActivityPresstextConverter((ts_DataActivity)null) : new ActivityPresstextConverter(a),
            a => a == null ? new ActivityDetailsConverter((ts_DataActivity)null) : new ActivityDetailsConverter(a)
        };
        if (!excludeProductionSubConverter)
        {
            // This production converter is marked obsolete with a fresh ObsoleteAttribute. The
            // "production." prefix entry gets an unmarked converter from the same factory.
            m_directSubConverter.Add(a =>
            {
                IConverter converter = GetProductionConverter(a);
                converter.Obsolete = new ObsoleteAttribute();
                return converter;
            });
        }
        
    }

    #endregion

    /// <summary>
    /// Gets the name of the field.
    /// </summary>
    /// <value>The name of the field.</value>
    public override string FieldNamePrefix => "activity.";

    #region public Methoden

    /// <summary>
    /// Rebinds the stage prefix so that any activity whose stage is in the given set converts its
    /// stage fields to empty text, while a null activity still gets a stage converter over no
    /// stage. The lambda captures the sequence itself, and each stage conversion checks against it
    /// afresh.
    /// </summary>
    public void SetNoOutputStages(IEnumerable<ts_DataLocation> values)
    {
        // Removing first avoids the exception Add throws for an existing key.
        // InitializeSubConverter always adds "stage.", so the removal normally runs.
        if (m_subConverter.ContainsKey("stage."))
        {
            m_subConverter.Remove("stage.");
        }
        m_subConverter.Add("stage.",
            a => a == null ? new StageConverter((ts_DataLocation)null) : CreateStageConverter(a, values));
    }

    /// <summary>
    /// Gets the type of the condition.
    /// </summary>
    /// <param name="fieldname">The fieldname.</param>
    /// <returns>The type of the condition if exisis.</returns>
    public override Type GetConditionType(string fieldname)
    {
        // The comparison here is case-sensitive, so "Date" skips this branch and is handled by the
        // general lookup. Any other name found among this converter's fields and descriptions maps
        // to the general activity condition; unknown names return null.
        if (fieldname == "date")
        {
            return typeof(Conditions.ActivityDateCondition);
        }
        if (this.GetFieldNamesAndDescriptions().ContainsKey(fieldname))
        {
            return typeof(Conditions.ActivityCondition);
        }
        return null;
    }

    /// <summary>
    ///Was für Daten muss vorgeladen werden, 
    ///wenn jemand mit diesem Converter EditConvertieren will?
    /// </summary>
    public override PreloadSection? DataToPreload => PreloadSection.NoPreLoadings;

    /// <summary>
    /// Liefert die nötigen Preloadings zu den angefragten Feldern.
    /// </summary>
    /// <param name="fields">Die angefragten Feldnamen.</param>
    /// <param name="isProductionPlan">Ein Wert, ob die Liste für die Planung ist.</param>
    /// <returns>Die Auflistung an Preloadings.</returns>
    public static ActivityFilter.PreLoading SetPreLoadings(HashSet<string> fields, bool isProductionPlan)
    {
        // Production, AuffDetails and the everything-else flag are always requested, and the
        // checks below only add flags. Example: fields {"activity.cast"} with isProductionPlan
        // false adds Cast, and an empty set with isProductionPlan true also adds Cast.
        var enFlags = ActivityFilter.PreLoading.NoPreLoadings |
                      ActivityFilter.PreLoading.Production |
                      ActivityFilter.PreLoading.PreLoadEverythingEllse |
                      ActivityFilter.PreLoading.AuffDetails;

        // A production plan always gets cast preloaded, whatever fields are requested.
        if (fields.Contains("cast") || fields.Contains("activity.cast") ||
            fields.Contains("dateinfo.ProductionPlanCastOverlap") || isProductionPlan)
        {
            enFlags |= ActivityFilter.PreLoading.Cast;
        }
        // Each remaining check accepts the field name with or without the "activity." prefix and
        // adds one flag. Note that technicalTasks maps to the ActivityJob flag.
        if (fields.Contains("departmentinformation") || fields.Contains("activity.departmentinformation"))
        {
            enFlags |= ActivityFilter.PreLoading.DepartmentInformations;
        }
        if (fields.Contains("activityhistory") || fields.Contains("activity.activityhistory"))
        {
            enFlags |= ActivityFilter.PreLoading.ActivityHistory;
        }
        if (fields.Contains("productionNo") || fields.Contains("activity.productionNo"))
        {
            enFlags |= ActivityFilter.PreLoading.ProductionNo;
        }
        if (fields.Contains("resourceObjects") || fields.Contains("activity.resourceObjects"))
        {
            enFlags |= ActivityFilter.PreLoading.ResourceObjects;
        }
        if (fields.Contains("technicalTasks") || fields.Contains("activity.technicalTasks"))
        {
            enFlags |= ActivityFilter.PreLoading.ActivityJob;
        }
        if (fields.Contains("parentactivity") || fields.Contains("activity.parentactivity"))
        {
            enFlags |= ActivityFilter.PreLoading.ParentActivity;
        }

        // Fields not named in any check add nothing, so the base flags are the minimum result.
        return enFlags;
    }
    #endregion

    #region Creating Methods

    /// <summary>
    /// Erzeugt die Hauptkonvertierungsfunktionen.
    /// </summary>
    private static void CreateMainFunctions()
    {
        // Start and end times are passed on only when the activity's print flags are set;
        // otherwise the base period start is returned in their place. These two lambdas are shared
        // by the start, end and times fields.
        Func<ts_DataActivity, DateTime?> startTimeFunction = paras => paras.PrintStartTime ? paras.Start : ts_DateTime.BaseDatePeriod.Start;
        Func<ts_DataActivity, DateTime?> endTimeFunction = paras => paras.PrintEndTime ? paras.End : ts_DateTime.BaseDatePeriod.Start;

        // The list is turned into a case-insensitive name-keyed dictionary. Two fields with the
        // same name, differing only in case, would make ToDictionary throw during static
        // initialization of the type.
        m_fieldsLookup = new List<IConverterField>
        {
            new DynamicDateTimeConverterField<ts_DataActivity>("date", Resources.ActivityConverter_Date_Description,
                paras => paras.Date, "d"),
            new DynamicConverterField<ts_DataActivity>("seasonName",
                Resources.ActivityConverter_SeasonName_Description,
                (data, s) =>
            {
                // An activity without a season prints as empty text.
                if (data.Season == null)
                {
                    return string.Empty;
                }

                return data.Season.Name;
            }),
            new TimesConverterField<ts_DataActivity>("start", Resources.ActivityConverter_Start_Description, startTimeFunction),
            new TimesConverterField<ts_DataActivity>("end", Resources.ActivityConverter_End_Description, endTimeFunction),
            new TimesConverterField<ts_DataActivity>("startForced",
                paras => paras.Start),
            new TimesConverterField<ts_DataActivity>("endForced", paras => paras.End),
            new SubscriptionsConverterField(),
            new DynamicConverterField<ts_DataActivity>("typeNameShort", Resources.ActivityConverter_TypeNameShort_Description,
                (data, s) => string.IsNullOrEmpty(data.ActivityType.ShortName)
                    ? string.Empty
                    : data.ActivityType.ShortName.AddWithSpace(data.ProbenNr())),
            new DynamicConverterField<ts_DataActivity>("typeNameLong", Resources.ActivityConverter_TypeNameLong_Description,
                (data, s) =>
            string.IsNullOrEmpty(data.ActivityType.Name)
                ? string.Empty
                : data.ActivityType.Name.AddWithSpace(data.ProbenNr())),
            new DynamicConverterField<ts_DataActivity>("typeShort",
                Resources.ActivityConverter_CreateMainFunctions_TypeShort_Description,
                (data, s) => string.IsNullOrEmpty(data.ActivityType.ShortPrintName)
                    ? string.Empty
                    : data.ActivityType.ShortPrintName.AddWithSpace(data.ProbenNr())),
            new DynamicConverterField<ts_DataActivity>("typeLong", Resources.ActivityConverter_TypeLong_Description,
                (data, s) => string.IsNullOrEmpty(data.ActivityType.PrintName)
                    ? string.Empty
                    : data.ActivityType.PrintName.AddWithSpace(data.ProbenNr())),
            new DynamicConverterField<ts_DataActivity>("typeShort_en",
                Resources.ActivityConverter_TypeShortEn_Description,
                (data, s) => string.IsNullOrEmpty(data.ActivityType.ShortNameEN)
                    ? string.Empty
                    : data.ActivityType.ShortNameEN.AddWithSpace(data.ProbenNr())),
            new DynamicConverterField<ts_DataActivity>("typeLong_en", Resources.ActivityConverter_TypeLongEn_Description,
                (data, s) => string.IsNullOrEmpty(data.ActivityType.NameEN)
                    ? string.Empty
                    : data.ActivityType.NameEN.AddWithSpace(data.ProbenNr())),
            new DynamicConverterField<ts_DataActivity>("subscription", Resources.ActivityConverter_Subscription_Description,
                (paras, a) =>
            paras.SubscriptionsString),
            new DynamicConverterField<ts_DataActivity>("numberinternal", Resources.ActivityConverter_NumberInternal_Description,
                (paras, a) =>
            paras.ActivityId.ToString()),
            new DynamicConverterField<ts_DataActivity>("internalId", Resources.ActivityConverter_NumberInternal_Description, (paras, a) =>
                paras.ActivityId.ToString()),
            new DynamicConverterField<ts_DataActivity>("note", Resources.ActivityConverter_Note_Description,
                (paras, a) =>
            paras.BemerkungOnly),
            new DynamicConverterField<ts_DataActivity>("noteLong", Resources.ActivityConverter_NoteLong_Description,
                (paras, a) => paras.LongNote),
            new DynamicConverterField<ts_DataActivity>("noteTechnical",
                Resources.ActivityConverter_NoteTechnical_Description,
                (paras, a) => paras.TechnicalNote),
            new CastConverterField(),
            new DynamicConverterField<ts_DataActivity>("holiday", Resources.ActivityConverter_Holiday_Description,
                (paras, a) =>
            {
                // The holiday is looked up for the activity's date and prints as empty text when
                // none is found.
                var holiday = ts_evt.BasicCache.GetHoliday(paras.Date);
                return holiday == null ? string.Empty : holiday.Name;
            }),
            new ProductionNoConverterField(),
            new AnniversaryConverterField(),
            new PriceGroupConverterField(),
            new DynamicConverterField<ts_DataActivity>("specialVariantCode",
                (paras, a) => paras.Variant.IsVariante ? paras.Variant.Code : string.Empty),
            new DynamicEnumConverterField<ts_DataActivity>("state",
                Resources.ActivityConverter_State_Description, a => a.ActivityStatus.Status)
                {Obsolete = new ObsoleteAttribute("status.statustype")},
            new DynamicStringConverterField<ts_DataActivity>("status",
                Resources.ActivityConverter_Status_Description, a => a.ActivityStatus.PrintName),
            new DynamicStringConverterField<ts_DataActivity>("statusName",
                Resources.ActivityConverter_StatusName_Description, a => a.ActivityStatus.Name),
            new DynamicStringConverterField<ts_DataActivity>("specialState", string.Empty,
                a => a.ActivityStatus.IsSpecialStatus ? a.ActivityStatus.Name : string.Empty){
                    Obsolete = new ObsoleteAttribute("specialStatusName")},
            new DynamicStringConverterField<ts_DataActivity>("specialStatus", Resources.ActivityConverter_SpecialStatus_Description,
                a => a.ActivityStatus.IsSpecialStatus ? a.ActivityStatus.PrintName : string.Empty),
            new DynamicStringConverterField<ts_DataActivity>("specialStatusName",
                Resources.ActivityConverter_SpecialStatusName_Description,
                a => a.ActivityStatus.IsSpecialStatus ? a.ActivityStatus.Name : string.Empty),
            new DynamicStringConverterField<ts_DataActivity>("cancelState", string.Empty,
                a => a.ActivityStatus.IsCancelStatus ? a.ActivityStatus.Name : string.Empty){
                    Obsolete = new ObsoleteAttribute("cancelStatusName")},
            new DynamicStringConverterField<ts_DataActivity>("cancelStatus",
                Resources.ActivityConverter_CancelStatus_Description,
                a => a.ActivityStatus.IsCancelStatus ? a.ActivityStatus.PrintName : string.Empty),
            new DynamicStringConverterField<ts_DataActivity>("cancelStatusName",
                Resources.ActivityConverter_CancelStatusName_Description,
                a => a.ActivityStatus.IsCancelStatus ? a.ActivityStatus.Name : string.Empty),
            new DynamicBoolConverterField<ts_DataActivity>("isCanceled", paras => paras.IsCanceled),
            new DynamicConverterField<ts_DataActivity>("productionCode", Resources.ActivityConverter_ProductionCode_Description,
                (paras, a) => paras.ProductionCode),
            new DynamicConverterField<ts_DataActivity>("productionCodeFormatted",
                Resources.ActivityConverter_ProductionCode_Description,
                (paras, a) => paras.ProductionCodeFormatted),
            new DynamicConverterField<ts_DataActivity>("pureTitle", Resources.ActivityConverter_PureTitle,
                (paras, a) => paras.PureTitle),
            new DynamicConverterField<ts_DataActivity>("pureTitelFormatted", Resources.ActivityConverter_PureTitleFormatted,
                (paras, a) => paras.PureTitleFormatted),
            new DynamicConverterField<ts_DataActivity>("title", Resources.ActivityConverter_Title_Description, (paras, a) => paras.Title),
            new DynamicConverterField<ts_DataActivity>("titleFormatted", Resources.ActivityConverter_Title_Description, (paras, a) => paras.TitleFormatted),
            new DynamicConverterField<ts_DataActivity>("specialTitle", Resources.ActivityConverter_SpecialTitle_Description, GetSpecialTitle),
            new DynamicConverterField<ts_DataActivity>("titleIfPerformance", Resources.ActivityConverter_TitleIfPerformance_Description,
                (paras, a) => paras.ActivityType.IsPublic ? paras.Title : string.Empty),
            new DynamicConverterField<ts_DataActivity>("titleIfRehearsal",
                Resources.ActivityConverter_TitleIfRehearsal_Description,
                (paras, a) => !paras.ActivityType.IsPublic ? paras.Title : string.Empty),
            new DynamicConverterField<ts_DataActivity>("titleOrOriginal", Resources.ActivityConverter_TitleOrOrignial_Description,
                (paras, a) => paras.ActivityType.IsPublic ? paras.OriginalTitle : paras.Title),
            new DynamicConverterField<ts_DataActivity>("originalTitle",
                Resources.ActivityConverter_OriginalTitle_Description,
                (paras, a) => paras.OriginalTitle),
            new DynamicConverterField<ts_DataActivity>("alternativeTitle",
                Resources.ActivityConverter_AlternativeTitle_Description,
                (paras, a) => paras.AlternativeTitle),
            new DynamicTimeSpanConverterField<ts_DataActivity>("duration",
                Resources.ActivityConverter_Duration_Description, act => act.End - act.Start),
            new TimesConverterField<ts_DataActivity>("times", ts_DateTime.DefaultStartTimeEndTimeSeparator,
                ts_DateTime.DefaultEndTimeOnlyPrefix, string.Empty, startTimeFunction, endTimeFunction),
            new TimesConverterField<ts_DataActivity>("timesPublished", ts_DateTime.DefaultStartTimeEndTimeSeparator,
                ts_DateTime.DefaultEndTimeOnlyPrefix,
                string.Empty,
                n =>
            {
                // A non-empty press text not marked NotInPress decides through its PublicStartTime
                // flag. Otherwise the production's PublicStartTime flag decides. When the chosen
                // flag is false, the base period start is returned instead of the real start.
                var presstext = n.Pressetext;
                return (presstext.IsEmpty() || presstext.NotInPress ? n.Production.PublicStartTime : presstext.PublicStartTime) ? n.Start : ts_DateTime.BaseDatePeriod.Start;
            },
                n =>
                {
                    // The end time follows the same rule, using the PublicEndTime flags of the
                    // press text or the production.
                    var presstext = n.Pressetext;
                    return (presstext.IsEmpty() || presstext.NotInPress ? n.Production.PublicEndTime : presstext.PublicEndTime) ? n.End : ts_DateTime.BaseDatePeriod.Start;
                }),
            new ActivityFieldDataConverterField(),
            new ActivityHistoryConverterField("activityHistory", string.Empty, GetActivityHistory),
            new ActivityHistoryConverterField("castHistory", string.Empty, GetCastHistory),
            new SubActivityConverterField(),
            new ActivityTimeFlowConverterField("timeFlow", n => new ActivityTimeflowModel(n).ToList(), GetTimeFlowConverter, (a, s) => true),
            new JourneyTimeTableConverterField("JourneyTimetables",
                act => act.JourneyTimetables.OrderBy(jt => jt, new ts_DataJourneyTimetable.DefaultComparer()),
                (activity, tts) => new JourneyTimetableConverter(tts),
                (a, b) => a.JourneyGroup != null && (a.JourneyGroup.Name.EqualsAnyIC(b) ||
                                                     a.JourneyGroup.ShortName.EqualsAnyIC(b))),
            new DynamicConverterField<ts_DataActivity>("stageRehearsalNumber",
                Resources.ActivityConverter_StageRehearsalNumber_Description,
                (paras, a) => paras.GetStageRehearsalNumber()),
            new ActivityDepartmentInformationField("departmentInformation",
                Resources.ActivityConverter_DepartmentInformationDescription),
            new ActivityCostsListConverterField<ts_DataActivity>("costs", activity => activity.Costs,
                (activity, costs) => new CostActivityConverter(costs),
                (budget, items) => budget.Cost.Name.EqualsAnyIC(items)),
            new DynamicNumberConverterField<ts_DataActivity>("numberOfSeats",
                Resources.ActivityConverter_NumberOfSeats_Description,
                auff => auff.EffectivPlaces, "N2"),
            new DynamicConverterField<ts_DataActivity>("numberOfSubscribers", (sub, s) => 
                sub.Subscriptions.Sum(n => n.Subscription.Places ?? 0).ToString("N0")),
            new ActivityResourceObjectsListConverterField<ts_DataActivity>("resourceObjects",
                Resources.ActivityConverter_CreateMainFunctions_ResourceObjects_Description,
                activity => activity.ResourceObjects,
                (activity, resourceObjects) => new ActivityResourceObjectsConverter(resourceObjects),
                (resourceObject, items) => resourceObject.ResourceObject.Resource.Name.EqualsAnyIC(items)),
            new TechnicalTaskListConverterField<ts_DataActivity>("technicalTasks",
                auff => auff.GetActivityJobs(), GetTechchnicalTaskConverterFunction,
                (aufgabe, strings) => strings.Contains(aufgabe.RoleType.ShortName)),
            new DynamicConverterField<ts_DataActivity>("isInternal", Resources.ActivityConverter_IsInternal_Description,
                (paras, a) => (!paras.ActivityType.IsPublic).ToString())
                {Obsolete = new ObsoleteAttribute("Use activitytype.IsInternal")},
            new ActivityContentConverterField<ts_DataActivity>("content",
                Resources.ActivityConverter_Content_Description, GetScenes, GetScenesConverter, ScenesFilterFunction),
            new DynamicDateTimeConverterField<ts_DataActivity>("lastModifiedOn", string.Empty,
                a => ((ts_DataClass) a).LastModified > ts_DateTime.BaseDatePeriod.Start
                    ? ((ts_DataClass) a).LastModified
                    : (DateTime?)null, "g"),
            new DynamicStringConverterField<ts_DataActivity>("assignedMeasureTypes",
                ClientMailerService_SR.ActivityConverter_CreateMainFunctions_AssignedMeasureTypes_Description,
                n => n.Measuretypes.Count > 0
                    ? n.Measuretypes.OrderBy(o => o.MeasureType.Name).JoinToString(", ", a => a.MeasureType.Name)
                    : string.Empty),
            new DynamicListConverterField<ts_DataActivity, ts_DataMeasureType, StaffMeasureTypeConverter>(
                "MeasureTypes", data => data.Measuretypes.Select(n => n.MeasureType), GetMeasureTypeConverter,
                (type, strings) => true)
        }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Liefert den Measuretype-Konverter.
    /// </summary>
    /// <param name="arg1">The argument1.</param>
    /// <param name="arg2">The argument2.</param>
    /// <returns>The converter.</returns>
    private static IConverter GetMeasureTypeConverter(ts_DataActivity arg1, IEnumerable<ts_DataMeasureType> arg2)
    {
        // A null activity gives a measure-type converter over no data.
        if (arg1 == null)
        {
            return new StaffMeasureTypeConverter((ts_DataMeasureType)null);
        }

        // The sequence is materialized once so it can be counted and then handed over whole; an
        // empty list gives an empty converter.
        var staffs = arg2.ToList();
        if (staffs.Count == 0)
        {
            return new EmptyConverter();
        }
            
        return new StaffMeasureTypeConverter(staffs);
    }

    /// <summary>
    /// Gets the time flow converter.
    /// </summary>
    /// <param name="arg1">The argument1.</param>
    /// <param name="arg2">The argument2.</param>
    /// <returns>The converter.</returns>
    private static IConverter GetTimeFlowConverter(ts_DataActivity arg1, IEnumerable<ActivityTimeFlowElement> arg2)
    {
        // A null activity gives a time-flow element converter over no data.
        if (arg1 == null)
        {
            return new ActivityTimeFlowElementConverter((ActivityTimeFlowElement)null);
        }

        // The chunks are materialized once; zero chunks give an empty converter, otherwise all
        // chunks go to one converter.
        var chunks = arg2.ToList();
        if (chunks.Count == 0)
        {
            return new EmptyConverter();
        }

        return new ActivityTimeFlowElementConverter(chunks);
    }

    /// <summary>
    /// Scenes the filter function.
    /// </summary>
    /// <param name="section">The section.</param>
    /// <param name="strings">The strings.</param>
    /// <returns><c>true</c>, wenn der Inhalt davon enthalten ist.</returns>
    private static bool ScenesFilterFunction(IActivityContentDescriptor section, string[] strings)
    {
        // Every content section passes, whatever strings the field supplies, so the content field
        // keeps all scenes.
        return true;
    }

    /// <summary>
    /// Gets the scenes converter.
    /// </summary>
    /// <param name="arg1">The argument1.</param>
    /// <param name="arg2">The argument2.</param>
    /// <returns>The converter.</returns>
    private static IConverter GetScenesConverter(ts_DataActivity arg1, IEnumerable<IActivityContentDescriptor> arg2)
    {
        // A null activity gives a scene converter over no content.
        if (arg1 == null)
        {
            return new ActivitySceneConverter((IActivityContentDescriptor)null);
        }

        // Scenes are materialized once; an empty list gives an empty converter instead of a scene
        // converter.
        var scenes = arg2.ToList();
        if (scenes.Count == 0)
        {
            return new EmptyConverter();
        }

        return new ActivitySceneConverter(scenes);
    }

    /// <summary>
    /// Gets the scenes.
    /// </summary>
    /// <param name="arg">The argument.</param>
    /// <returns>The scenes.</returns>
    [CanBeNull]
    private static IEnumerable<IActivityContentDescriptor> GetScenes(ts_DataActivity arg)
    {
        // A null activity returns null rather than an empty sequence, as the CanBeNull attribute
        // allows.
        if (arg == null)
        {
            return null;
        }
        // Only a performance with no cast scenes falls back to scenes derived from the
        // production's time flow. Any other activity returns its cast scenes, even when that list
        // is empty.
        if (arg.CastedScenes.Count == 0 && arg.ActivityType.IsPerformance)
        {
            return GetVirtualScenes(arg);
        }

        return arg.CastedScenes;
    }

    /// <summary>
    /// Liefert die virtuellen Szenen.
    /// </summary>
    /// <param name="tsDataActivity">Die Aktivität.</param>
    /// <returns>Die virtuellen Szenen.</returns>
    private static IEnumerable<IActivityContentDescriptor> GetVirtualScenes(ts_DataActivity tsDataActivity)
    {
        // With no time-flow entries the method returns an empty list, not null.
        var list = new List<VirtualScene>();
        if (tsDataActivity.Production.ProductionTimeFlows.Count > 0)
        {
            // Each virtual scene receives the running sum of the earlier durations as its start
            // offset. Example: durations 30, 45 and 20 give offsets 0, 30 and 75.
            var startDur = 0;
            foreach (var dataProductionTimeFlow in tsDataActivity.Production.ProductionTimeFlows)
            {
                var vs = new VirtualScene(dataProductionTimeFlow, tsDataActivity, startDur);
                startDur += dataProductionTimeFlow.Duration;
                list.Add(vs);
            }
        }

        return list;
    }

    /// <summary>
    /// Liefert den Konverter für die technische Aufgaben.
    /// </summary>
    /// <param name="activity">Die Aktivität.</param>
    /// <param name="technicalTasks">Die technischen Aufgaben.</param>
    /// <returns>Der Konverter.</returns>
    private static IConverter GetTechchnicalTaskConverterFunction([CanBeNull] ts_DataActivity activity,
        IEnumerable<ActivityJob> technicalTasks)
    {
        // A null activity or a null task sequence gives a task converter over no data. A non-empty
        // sequence goes whole to one converter, and an empty one gives an empty converter.
        if (activity == null || technicalTasks == null)
        {
            return new TechnicalTaskConverter((ActivityJob)null);
        }
        if (technicalTasks.Any())
        {
            return new TechnicalTaskConverter(technicalTasks);
        }
        return new EmptyConverter();
    }

    /// <summary>
    /// Liefert den Untertitel.
    /// </summary>
    /// <param name="data">Die Daten.</param>
    /// <param name="settings">Die Einstellungen</param>
    /// <returns>Den Untertitel.</returns>
    private static string GetSpecialTitle(ts_DataActivity data, IConverterFieldSetting settings)
    {
        // Only productions of type MagazzinoMuseo show the artistic note as the special title;
        // every other type prints empty text.
        if (data.Production.ProductionType == ProductionType.MagazzinoMuseo)
        {
            return data.ArtisticNote;
        }

        return string.Empty;
    }

    /// <summary>
    /// Liefert die Historie.
    /// </summary>
    /// <param name="act">Die Aktivität.</param>
    /// <param name="settingsDict">Die dynamischen Parameter.</param>
    /// <param name="settings">Die Einstellungen nach die aufgelöst werden soll.</param>
    /// <returns>Die Historie.</returns>
    private static IEnumerable<IHistoryEntry> GetActivityHistory(ts_DataActivity act, IDictionary<string, object> settingsDict, HistorySettingsFilter settings)
    {
        // The settings object passed in is modified: its Date and Activity are overwritten before
        // the filter is built, so the caller's object now refers to this activity.
        var since = GetHistoryDateFromSettingsDictionary(settingsDict);
        settings.Date = since;
        settings.Activity = act;
            
        // The query runs on the aktConnection held by ts_evt. Select defers wrapping each record
        // as an ActivityHistoryEntry until the result is enumerated.
        return new ts_DataActivityHistory_C(ts_evt.aktConnection, settings.GetActivityHistoryFilter())
                .Select(data => new ActivityHistoryEntry(data));
    }

    /// <summary>
    /// Liefert die Historie.
    /// </summary>
    /// <param name="act">Die Aktivität.</param>
    /// <param name="settingsDict">Die dynamischen Parameter.</param>
    /// <param name="settings">Die Einstellungen nachdem aufgelöst wird.</param>
    /// <returns>Die Historie.</returns>
    private static IEnumerable<IHistoryEntry> GetCastHistory(ts_DataActivity act, IDictionary<string, object> settingsDict, HistorySettingsFilter settings)
    {
        // Same steps as the activity history, including overwriting Date and Activity on the
        // passed settings. Here the filter comes from GetCastHistoryFilter and the records become
        // cast history entries.
        var since = GetHistoryDateFromSettingsDictionary(settingsDict);
        settings.Date = since;
        settings.Activity = act;
        return new ts_DataCastHistory_C(ts_evt.aktConnection, settings.GetCastHistoryFilter())
            .Select(data => new CastHistoryEntry(data));
    }

    /// <summary>
    /// Liefert das Datum aus den Einstllungen.
    /// </summary>
    /// <param name="settings">Die Einstellungen.</param>
    /// <returns>Das Datum.</returns>
    private static DateTime GetHistoryDateFromSettingsDictionary(IDictionary<string, object> settings)
    {
        object arr;
        // The HistorySince entry counts only when its value is a DateTime. A missing key, a null
        // value or a value of another type all fall back to the base period start; for example, a
        // string stored under HistorySince yields that start.
        if (settings.TryGetValue("HistorySince", out arr))
        {
            return (arr as DateTime?) ?? ts_DateTime.BaseDatePeriod.Start;
        }

        return ts_DateTime.BaseDatePeriod.Start;
    }

    #endregion

    #region Overrides of ConverterBase<ts_DataActivity>

    /// <summary>
    /// Liefert die Konvertierungs-Funktionen.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

    /// <summary>
    /// Liefert die Feldlisten mit denen aus Basis-Konvertern.
    /// </summary>
    protected override List<Func<ts_DataActivity, IConverter>> DirectSubConverter => m_directSubConverter;

    /// <summary>
    /// Liefert die Konverter der Unterobjekte.
    /// </summary>
    public override Dictionary<string, Func<ts_DataActivity, IConverter>> SubConverter => m_subConverter;

    /// <summary>
    /// Gets the collection converter.
    /// </summary>
    /// <returns>The Collection Converter.</returns>
    public override IDictionary<string, Func<IConverter>> GetChildConverter()
    {
        // A new dictionary is built on every call, with the JourneyTimetables key matched ignoring
        // case.
        return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {
                "JourneyTimetables", GetTimetableConverter
            }
        };
    }

    /// <summary>
    /// Gets the timetable converter.
    /// </summary>
    /// <returns>The timetable converter.</returns>
    [NotNull]
    private IConverter GetTimetableConverter()
    {
        // The base class's current item is read when the factory runs, not when the dictionary is
        // built. Its timetables are sorted with the same default comparer as the JourneyTimetables
        // field. Without a current item, the converter wraps null.
        if (CurrentItem != null)
        {
            return new JourneyTimetableConverter(
                CurrentItem.JourneyTimetables.OrderBy(jt => jt, new ts_DataJourneyTimetable.DefaultComparer()));
        }
        return new JourneyTimetableConverter((ts_DataJourneyTimetable)null);
    }

    #endregion
}
