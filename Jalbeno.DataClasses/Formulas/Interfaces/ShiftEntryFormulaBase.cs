using System;
using Jalbeno.DataClasses.Formulas.Models;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>
    /// Base of the formulas over roster entries: remembers the period of the model it was last calculated over,
    /// which the sum cell shows.
    /// </summary>
    public abstract class ShiftEntryFormulaBase : IEntryFormula
    {
        /// <summary>The period of the last calculation.</summary>
        public Zeitraum Period { get; protected set; }

        public abstract Zeitraum GetPeriod(DateTime date, ts_DataDepartment department);
        public abstract void Reset();

        public void Calculate(object model, object formulaParameter)
        {
            var calculationModel = (ShiftEntryFormulaCalculationModel)model;
            Period = calculationModel.Period;
            Calculate(calculationModel, formulaParameter);
        }

        protected abstract void Calculate(ShiftEntryFormulaCalculationModel model, object formulaParameter);
        public abstract object GetValue(object key);
        public abstract BackAndForeColor GetFormat(object key, object formulaParameter);
    }
}
