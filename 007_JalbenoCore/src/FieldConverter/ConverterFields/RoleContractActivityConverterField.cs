/*
 * Supplies the activities of a contract engagement to the activity field base through two
 * overrides, one driven by an inner setting plus an optional filter, the other by a field
 * parameter. Both build an ActivityFilter tied to the engagement's production and, when the field
 * was created as cast-only, to the contracted person, then query ts_DataActivity_C over
 * ts_evt.aktConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
  /// <inheritdoc />
  public class RoleContractActivityConverterField : ActivityConverterFieldBase<ContractEngagementConverterModel>
  {
    private readonly bool m_castedOnly;

    /// <summary>
    /// Uses the field name "activities" and leaves cast-only off, so activities of all persons are
    /// returned.
    /// </summary>
    public RoleContractActivityConverterField()
      : base("activities")
    {
    }

    public RoleContractActivityConverterField(string fieldName, bool castedOnly = false)
      : base(fieldName)
    {
      m_castedOnly = castedOnly;
    }

    protected override IEnumerable<ts_DataActivity> GetActivitiesBySettings(ContractEngagementConverterModel cecm, ActivityConverterFieldInnerSetting innerSetting, ActivityFilter filter)
    {
      ts_DataContractEngagement engagement = cecm.Data;

      // Cloning keeps the production, part and person changes below out of the caller's filter;
      // without a filter, one over the engagement period is started.
      ActivityFilter newFilter = (filter != null) ? (ActivityFilter)filter.Clone() : new ActivityFilter(engagement.Period);

      ts_DataProduction production = engagement.GetProduction();
      // Production is left alone only if the filter names exactly this one production; a filter
      // listing two productions, this one included, is narrowed to this production.
      if (newFilter.Productions == null || newFilter.Productions.Count() != 1 || !newFilter.Productions.Contains(production))
      {
        newFilter.Production = production;
      }
      newFilter.IncludeParentChildProductions = innerSetting.IncludeAllMultipartProductionParts;
      if (m_castedOnly)
      {
        newFilter.Persons = new[] { engagement.Contract.Person };
      }

      return new ts_DataActivity_C(ts_evt.aktConnection, newFilter);
    }

    protected override IEnumerable<ts_DataActivity> GetActivitiesByFieldConverterParameter(ContractEngagementConverterModel cecm, ActivityFieldParameter activityFieldParameter)
    {
      ts_DataContractEngagement engagement = cecm.Data;

      IList<ts_DataActivityType> activityTypes = GetActivityTypes(activityFieldParameter);

      // Unlike the settings path, this filter starts from the period alone, takes the categories
      // from the parameter and sorts by act number, then category short name.
      ActivityFilter filter = new ActivityFilter(engagement.Period)
                              {
                                  Production = engagement.GetProduction(),
                                  Categories =  activityTypes,
                                  Sort = new[] { ActivitySorting.ActsByActnoAsc, ActivitySorting.ActsByCategoryShortnameAsc }
                              };
      if (m_castedOnly)
      {
        filter.Persons = new[] { engagement.Contract.Person };
      }

      return new ts_DataActivity_C(ts_evt.aktConnection, filter);
    }

    /// <inheritdoc />
    public override string Description
    {
      get { return string.Empty; }
    }
  }
}
