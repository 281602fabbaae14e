/*
 * Holds the department and person rows of a tour export, with private helpers that resolve the
 * cost center a contract has in effect on a given date.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Tours
{
  public class TourExportData : ITourExportData
  {
    [CanBeNull]
    private static string GetCostCenterNumber( [CanBeNull] ts_DataContract contract, DateTime date )
    {
      // A null contract and a contract with no effective cost center both end up as a null number.
      ts_DataCostCenter costCenter = GetCostCenter( contract, date );
      return costCenter == null ? null : costCenter.Number;
    }

    [CanBeNull]
    private static ts_DataCostCenter GetCostCenter( [CanBeNull] ts_DataContract contract, DateTime date )
    {
      return contract == null ? null : contract.GetEffectiveCostCenter( date );
    }

    public List<ICostCenterRow> DepartmentRows { get; private set; }
    public List<IPersonRow> PersonRows { get; private set; }
  }
}
