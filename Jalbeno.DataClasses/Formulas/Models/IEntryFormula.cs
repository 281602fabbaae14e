using System;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas.Models
{
    /// <summary>A formula over the roster entries of a period that it derives from a summation date (e.g. the week or month up to it).</summary>
    public interface IEntryFormula : IFormula
    {
        Zeitraum GetPeriod(DateTime date, ts_DataDepartment department);
    }
}
