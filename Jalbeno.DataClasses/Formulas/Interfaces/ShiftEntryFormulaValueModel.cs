using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>The key a shift-entry formula is asked for its value with: the contract of a roster row.</summary>
    public class ShiftEntryFormulaValueModel
    {
        public ShiftEntryFormulaValueModel(ts_DataContract contract)
        {
            Contract = contract;
        }

        public ts_DataContract Contract { get; }

        public override bool Equals(object obj) => obj is ShiftEntryFormulaValueModel other && Equals(other.Contract, Contract);
        public override int GetHashCode() => Contract?.GetHashCode() ?? 0;
    }
}
