/*
 * Turns a mixed list of appointments, either MasterPlanActivityModel or ts_DataPersStatus matched
 * by exact type, into field values. Each value comes from an ActivityConverter or a
 * PersStatusConverter, depending on the current item. A few static dynamic fields (overlapping
 * cast, overlapping persons, available persons) are served straight from the activity model. Field
 * names with no known prefix are treated as activity fields. OnMoveNext has to run for each item
 * so that m_currentConverter and the matching sub-converter stay in step with the current
 * appointment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan;

public class AppointmentConverter : ConverterBase<IAppointment>
{
    private readonly ActivityConverter m_activityConverter;
    private readonly PersStatusConverter m_persStatusConverter;
    /// <summary>
    /// Holds the caller's list, or a new empty one, so CurrentItem can detect the single-null
    /// placeholder list.
    /// </summary>
    private readonly IList<IAppointment> m_appointments;

    /// <summary>
    /// Merged field map that is built on first use of Fields and never rebuilt afterwards.
    /// </summary>
    private Dictionary<string, IConverterField> m_fields;
    /// <summary>
    /// Shared by all instances, with case-insensitive names.
    /// </summary>
    static private Dictionary<string, IConverterField> FieldsDictionary;

    /// <summary>
    /// Set by OnMoveNext to whichever sub-converter handled the current appointment; null before
    /// the first move.
    /// </summary>
    private IConverter m_currentConverter;
    /// <summary>
    /// Filled only by SetNoOutputStages, which also forwards the stages to the activity converter.
    /// </summary>
    private IEnumerable<ts_DataLocation> m_noOutputStages;

    static AppointmentConverter()
    {
        // ToDictionary throws during type initialization if two fields share a name, compared
        // case-insensitively.
        FieldsDictionary = new List<IConverterField>
        {
            new DynamicCastConverterField<MasterPlanActivityModel>((a, _) => a.OverlappingCast ?? new List<ts_DataCast>(0), a => a.Activity, "overlappingCast",Resources.AppointmentConverter_OverlappingCastDescription),
            new DynamicCastConverterField<MasterPlanActivityModel>((a, _) => a.OverlappingPossibleCast ?? new List<ICast>(0), a => a.Activity, "overlappingPossibleCast", "Überschneidende Besetzungen/Standardbesetzungen (laut Einstellung)."),
            new DynamicPersonlistConverterField<MasterPlanActivityModel>(a => a.OverlappingPersons ?? new List<ts_DataPerson>(), "overlappingPersons",Resources.AppointmentConverter_OverlappingPersonsDescription),
            new AvailablePersonConverterField("availablePerson", model => model.AvailablePersons, GetAvailablePersonConverter),
        }
       .ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Has three outcomes: a null model gives a converter over one null person, an empty sequence
    /// gives an EmptyConverter, and otherwise the persons are materialized once and wrapped.
    /// </summary>
    private static IConverter GetAvailablePersonConverter(MasterPlanActivityModel arg1, IEnumerable<MasterPlanActivityModel.AvailablePerson> arg2)
    {
        if (arg1 == null)
        {
            return new AvailablePersonConverter((MasterPlanActivityModel.AvailablePerson)null);
        }

        var list = arg2.ToList();
        if (list.Count == 0)
        {
            return new EmptyConverter();
        }

        return new AvailablePersonConverter(list);
    }

    /// <summary>
    /// A null list is treated as empty, both for the base class and for this class.
    /// </summary>
    public AppointmentConverter([CanBeNull] IList<IAppointment> appointments, Zeitraum dateTimePeriod, [CanBeNull] IEnumerable<ts_DataPersStatus> allPersStates) :
        base(appointments ?? new List<IAppointment>())
    {
        if (appointments == null)
        {
            appointments = new List<IAppointment>();
        }

        m_appointments = appointments;
        // In placeholder mode, one null item, both sub-converters are built over a null item and
        // advanced once right away. In the normal case they advance only through OnMoveNext.
        if (appointments.Count == 1 && appointments[0] == null)
        {
            m_activityConverter = new ActivityConverter((ts_DataActivity)null);
            m_activityConverter.SetNoOutputStages(m_noOutputStages);
            m_activityConverter.MoveNext();
            m_persStatusConverter = new PersStatusConverter(new List<ts_DataPersStatus> { null }, dateTimePeriod);
            m_persStatusConverter.MoveNext();
        }
        else
        {
            // Uses exact type checks and skips nulls, so subclasses and null entries are not
            // counted. For example, three entries with one null and two activities give 2 ≠ 3, and
            // the check below throws.
            var activities = appointments.Where(app => app != null && app.GetType() == typeof(MasterPlanActivityModel)).Cast<MasterPlanActivityModel>().Select(a => a.Activity).ToList();
            var persStates = appointments.Where(app => app != null && app.GetType() == typeof(ts_DataPersStatus)).Cast<ts_DataPersStatus>().ToList();
            if (appointments.Count != activities.Count + persStates.Count)
            {
                throw new ArgumentException("appointments enthält unbekannte Typen", nameof(appointments));
            }

            m_activityConverter = new ActivityConverter(activities.ToList());
            m_activityConverter.SetNoOutputStages(m_noOutputStages);
            // The full set of person states is passed only in the normal case, not in placeholder
            // mode.
            m_persStatusConverter = new PersStatusConverter(persStates, dateTimePeriod, allPersStates);
        }
    }

    public void SetNoOutputStages(IEnumerable<ts_DataLocation> stages)
    {
        m_noOutputStages = stages;
        m_activityConverter?.SetNoOutputStages(stages);
    }

    protected override bool InternalGetValue(IAppointment data, string fieldName, out string fieldValue, string pattern, [CanBeNull] object parameters)
    {
        // Dynamic fields are checked first and only produce a value for activity models; any other
        // item yields false with an empty value.
        if (FieldsDictionary.TryGetValue(fieldName, out var dynamicFields))
        {
            if (data is not MasterPlanActivityModel model)
            {
                fieldValue = string.Empty;
                return false;
            }

            if (dynamicFields is not IConverterField<MasterPlanActivityModel> newCastField)
            {
                fieldValue = string.Empty;
                return false;
            }

            IConverterFieldSetting settings;
            // Null or string parameters are deserialized into settings for the field. Any other
            // object is cast, and it becomes null if it is not an IConverterFieldSetting.
            if (parameters == null || parameters is string)
            {
                settings = ConverterTools.ConverterFieldSettingsSerializerService.GetSettingsObject(parameters?.ToString(), newCastField);
            }
            else
            {
                settings = parameters as IConverterFieldSetting;
            }

            // A non-empty pattern overrides the settings' pattern, but only if settings exist.
            if (settings != null && !string.IsNullOrEmpty(pattern))
            {
                settings.Pattern = pattern;
            }

            fieldValue = newCastField.GetValue(model, settings, SettingsDictionary);
            return true;
        }

        // A name without the person-status prefix, "dateinfo" or the activity prefix gets the
        // activity prefix, so "title" is resolved as an activity field.
        if (!fieldName.StartsWith(m_persStatusConverter.FieldNamePrefix, StringComparison.OrdinalIgnoreCase) &&
            !fieldName.StartsWith("dateinfo", StringComparison.OrdinalIgnoreCase) &&
            !fieldName.StartsWith(m_activityConverter.FieldNamePrefix, StringComparison.OrdinalIgnoreCase))
        {
            fieldName = m_activityConverter.FieldNamePrefix + fieldName;
        }

        // Before the first move there is no current converter, so the base class resolves the
        // value.
        if (m_currentConverter != null)
        {
            return m_currentConverter.GetValue(fieldName, out fieldValue, pattern, parameters);
        }

        return base.InternalGetValue(data, fieldName, out fieldValue, pattern, parameters);
    }

    protected override void OnMoveNext([CanBeNull] IAppointment data)
    {
        // A null item returns early, skips base.OnMoveNext and leaves the previous current
        // converter in place.
        if (data == null)
        {
            return;
        }

        // Each sub-converter's list keeps the relative order of its own type from the
        // appointments, so advancing only the matching converter keeps both aligned with mixed
        // sequences.
        if (data.GetType() == typeof(MasterPlanActivityModel))
        {
            m_activityConverter.MoveNext();
            m_currentConverter = m_activityConverter;
        }
        else if (data.GetType() == typeof(ts_DataPersStatus))
        {
            m_persStatusConverter.MoveNext();
            m_currentConverter = m_persStatusConverter;
        }

        // The sub-converter uses the same settings as this converter.
        m_currentConverter.SettingsDictionary = SettingsDictionary;
        base.OnMoveNext(data);
    }

    [CanBeNull]
    public override IAppointment CurrentItem
    {
        get
        {
            // In placeholder mode no item is ever returned.
            if (m_appointments.Count == 1 && m_appointments[0] == null)
            {
                return null;
            }

            // Until the first move m_currentConverter is null, so this returns the person-status
            // converter's item.
            return m_currentConverter == m_activityConverter ? m_activityConverter.CurrentItem : m_persStatusConverter.CurrentItem;
        }
    }

    public override Type GetConditionType(string fieldname)
    {
        // Only names with the person-status prefix go to that converter; every other name goes to
        // the activity converter.
        if (fieldname.StartsWith(m_persStatusConverter.FieldNamePrefix, StringComparison.OrdinalIgnoreCase))
        {
            return m_persStatusConverter.GetConditionType(fieldname);
        }

        return m_activityConverter.GetConditionType(fieldname);
    }

    public override string FieldNamePrefix => "appointment.";

    public override Dictionary<string, IConverterField> Fields
    {
        get
        {
            if (m_fields == null)
            {
                // Merges the static dynamic fields, the activity fields without a prefix and the
                // person-status fields with their prefix. A name that appears twice, ignoring
                // case, makes ToDictionary throw.
                m_fields = FieldsDictionary.Concat(ConcatConverterFields(m_activityConverter, string.Empty, m_persStatusConverter, m_persStatusConverter.FieldNamePrefix)).ToDictionary(a => a.Key, a => a.Value, StringComparer.OrdinalIgnoreCase);
            }

            return m_fields;
        }
    }

    private Dictionary<string, IConverterField> ConcatConverterFields(IConverter converterA, string converterAPrefix, IConverter converterB, string converterBPrefix)
    {
        // Uses the default case-sensitive comparer, and Add throws if both converters produce the
        // same key.
        Dictionary<string, IConverterField> newDict = new Dictionary<string, IConverterField>();
        converterA.Fields.ForEach(a => newDict.Add(converterAPrefix + a.Key, a.Value));
        converterB.Fields.ForEach(b => newDict.Add(converterBPrefix + b.Key, b.Value));
        return newDict;
    }

    [CanBeNull]
    public override IConverterField FindField(string fieldName)
    {
        // Lookup order is: static dynamic fields, then the base class's own fields, then the
        // activity converter, then the person-status converter.
        if (FieldsDictionary.TryGetValue(fieldName, out var settedField))
        {
            return settedField;
        }

        settedField = GetConverterField(fieldName);
        if (settedField != null)
        {
            return settedField;
        }

        var data = CurrentData;
        if (data == null || data is MasterPlanActivityModel)
        {
            // Activity fields are searched when there is no current data or when the current item
            // is an activity model.
            settedField = m_activityConverter.FindField(fieldName);
            if (settedField != null)
            {
                return settedField;
            }
        }

        if (data == null || data is ts_DataPersStatus)
        {
            // This prefix check uses default culture-sensitive, case-sensitive comparison, and the
            // prefix is stripped before the lookup, so prefix + "name" is looked up as "name".
            if (fieldName.StartsWith(m_persStatusConverter.FieldNamePrefix))
            {
                settedField = m_persStatusConverter.FindField(fieldName.Substring(m_persStatusConverter.FieldNamePrefix.Length));
                if (settedField != null)
                {
                    return settedField;
                }
            }
        }

        return null;
    }

    public override IDictionary<string, string> GetFieldNamesAndDescriptions(FieldNameFilterOptions options, int currentDepth = 0)
    {
        var dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var dynamicField in FieldsDictionary)
        {
            // Entries added later overwrite earlier ones with the same key, compared
            // case-insensitively.
            dict[dynamicField.Key] = dynamicField.Value.Description;
        }

        var activityFields = m_activityConverter.GetFieldNamesAndDescriptions(options, currentDepth);
        foreach (var field in activityFields)
        {
            // Hide dayinfo -- has to be used without namespace "appointment."
            if (field.Key.StartsWith("DayInfo.", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            dict[field.Key] = field.Value;
        }

        // Only the importance filter and search depth are copied; sub-converter fields of the
        // person-status converter are left out.
        var pstatOptions = new FieldNameFilterOptions
        {
            ImportanceFilter = options.ImportanceFilter,
            SearchDepth = options.SearchDepth,
            WithSubConverter = false // Nur Felder direkt
        };
        var pStatFields = m_persStatusConverter.GetFieldNamesAndDescriptions(pstatOptions, currentDepth);
        foreach (var field in pStatFields)
        {
            // Person-status names are listed with their prefix, matching how Fields and FindField
            // resolve them.
            dict[m_persStatusConverter.FieldNamePrefix + field.Key] = field.Value;
        }

        return dict;
    }
}
