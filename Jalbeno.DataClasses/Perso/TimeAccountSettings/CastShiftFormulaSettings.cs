using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The settings of a formula that counts casts as services: how casts count.</summary>
    [Serializable]
    public class CastShiftFormulaSettings
    {
        public CastCountType CountType { get; set; } = CastCountType.Department;
    }
}
