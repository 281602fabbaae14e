/*
 * Exposes a tour together with derived bonus groupings, department sums and a total. Each derived
 * value sits behind a Lazy field, so it is computed on first read and then reused, and the
 * properties only forward to those Lazy values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Tours
{
  public class TourPrintingData
  {
    public ts_DataTour Tour
    {
      get; private set;
    }

    /// <summary>
    /// Groups bonus roster entries by the pair of contract and cost unit; the stored list is handed
    /// out only as an enumerable.
    /// </summary>
    public IEnumerable<IGrouping<Tuple<ts_DataContract, DataClasses.Dispo.ts_DataCostUnit>, ts_DataBonusRosterData>> BonusesGroupedByContractCostUnit
    {
      get
      {
        return m_bonusesGroupedByContractCostUnit.Value;
      }
    }

    public IEnumerable<IGrouping<ts_DataContract, ts_DataBonusRosterData>> BonusesGroupedByContract
    {
      get
      {
        return m_bonusesGroupedByContract.Value;
      }
    }

    public IList<DepartmentBonusSum> DepartmentBonusSums
    {
      get
      {
        return m_departmentBonusSums.Value;
      }
    }

    /// <summary>
    /// The first read evaluates the Lazy total; later reads return the cached value.
    /// </summary>
    public double TotalSum
    {
      get
      {
        return m_totalSum.Value;
      }
    }

    private readonly Lazy<IList<IGrouping<ts_DataContract, ts_DataBonusRosterData>>> m_bonusesGroupedByContract;
    private readonly Lazy<IList<IGrouping<Tuple<ts_DataContract, DataClasses.Dispo.ts_DataCostUnit>, ts_DataBonusRosterData>>> m_bonusesGroupedByContractCostUnit;
    private readonly Lazy<IList<DepartmentBonusSum>> m_departmentBonusSums;
    private readonly Lazy<double> m_totalSum;
  }
}
