using System;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>The untimely-break bonuses in the variant the Minodex formula computes.</summary>
    [Serializable]
    public class MinodexUntimelyBreakSettings : UntimelyBreakSettings
    {

    }
}
