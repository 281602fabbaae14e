using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Formulas.Models
{
    /// <summary>
    /// A roster formula: it is reset, calculated over a model (casts or shifts per contract of a period) with the
    /// parameter of its configuration, and then gives a value and a colour per key (a contract, a roster row).
    /// </summary>
    public interface IFormula
    {
        void Reset();
        void Calculate(object model, object formulaParameter);
        object GetValue(object key);
        BackAndForeColor GetFormat(object key, object formulaParameter);
        /// <summary>Explains the value of the key (shown with the sum); empty when there is nothing to add.</summary>
        string InformationText(object key) => string.Empty;
    }
}
