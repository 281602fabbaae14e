/*
 * Holds tour export rows as non-null cost-center and person row lists.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Tours {
  public interface ITourExportData {
    [NotNull]
    List<ICostCenterRow> DepartmentRows { get; }
    [NotNull]
    List<IPersonRow> PersonRows { get; }
  }
}
