using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.CashCommand;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.PerformancePoints
{
  public static partial class PerformancePointTools
  {
    # region Performance Points

    private static void UpdatePerformancePoints ([NotNull] IEnumerable<IPerformancePointMatrixData> matrixData)
    {
      foreach (var data in matrixData)
      {
        UpdatePerformancePoints (data);
      }
    }

    private static void UpdatePerformancePoints ([NotNull] IPerformancePointMatrixData matrixData)
    {
      // Multi-part productions are scored from their part productions; single-part ones use the
      // cast together with the count of non-pause time flows.
      var performancePoints = matrixData.Activity.Production.IsMultiPart
        ? GetMultiPartPerformancePoints (matrixData)
        : CalculateSinglePartPerformancePoints (matrixData.Cast, matrixData.Activity.Production.ProductionTimeFlows.Count(f => !f.IsPause));

      matrixData.PerformancePoints = performancePoints;
    }

    /// <summary>
    /// Each part is scored only from the cast whose role belongs to that part, with zero passed as
    /// the time flow count.
    /// </summary>
    private static double GetMultiPartPerformancePoints ([NotNull] IPerformancePointMatrixData matrixData)
    {
      // get a list of performance points from all part productions sorted descending
      var partProductionPerformancePoints = matrixData.Activity.Production.Productions
        .Select (production => new 
        {
          production,
          cast = matrixData.Cast.Where (c => c.Role.ProductionId == production.ProductionId).ToList()
        })
        .Select (a => CalculateSinglePartPerformancePoints (a.cast, 0))
        .OrderByDescending (p => p)
        .ToList();

      // With no part productions, First() would throw, so the result is zero.
      if (partProductionPerformancePoints.Count == 0)
      {
        return 0;
      }

      // The highest part counts in full and every other part counts half, e.g. parts scoring 4, 3
      // and 1 give 4 + (3 + 1) / 2 = 6.
      return partProductionPerformancePoints.First() + (partProductionPerformancePoints.Skip(1).Sum() / 2);
    }

    /// <summary>
    /// The score of one part: the highest points of the role categories of the casts (a person playing several roles
    /// in the part is scored by the heaviest), zero without cast or categories. The tree gives no rule for the count of
    /// time flows (acts): it does not change the score.
    /// </summary>
    private static double CalculateSinglePartPerformancePoints ([NotNull] IEnumerable<ts_DataCast> cast, int timeFlowCount)
    {
      return cast.Where (c => c.Role?.RoleCategory != null).Select (c => c.Role.RoleCategory.Points).DefaultIfEmpty (0).Max();
    }

    # endregion

    [LocalizationRequired]
    public static CashCommandValidationResult ValidateCashCommands (IEnumerable<ts_DataCashCommand> cashCommands)
    {
      var validCashCommands = new List<ts_DataCashCommand>();
      var invalidCashCommands = new List<InvalidCashCommandData>();

      foreach (var cashCommand in cashCommands)
      {
        // The invalid entry is built only when the first error is added, so IsValueCreated tells
        // whether this command had any error.
        var invalidDataObject = new Lazy<InvalidCashCommandData> (() => new InvalidCashCommandData(cashCommand));

        // check that all positions have casts
        foreach (var position in cashCommand.Positions)
        {
          if (position.Casts.Count == 0)
          {
            invalidDataObject.Value.Errors.Add (String.Format (Resources.PerformancePointTools_ValidateCashCommands_PositionHasNoCast, position.Description));
          }
          else if (position.Casts.Select (cp => cp.Cast.Activity).Distinct().Count() > 1) // check there is only one activity per position
          {
            invalidDataObject.Value.Errors.Add (String.Format (Resources.PerformancePointTools_ValidateCashCommands_PositionHasMultipleActivities, position.Description));
          }
        }

        if (invalidDataObject.IsValueCreated)
        {
          invalidCashCommands.Add (invalidDataObject.Value);
        }
        else
        {
          validCashCommands.Add (cashCommand);
        }
      }

      return new CashCommandValidationResult()
      {
        ValidCashCommands = validCashCommands, 
        InvalidCashCommands = invalidCashCommands, 
        Success = invalidCashCommands.Count == 0
      };
    }

  }
}
