namespace Jalbeno.DataClasses.Formulas.Settings
{
    /// <summary>The period settings of an absence planning parameter (stored with the parameter's XML); the tree
    /// reads none of its values.</summary>
    public class PeriodParameter
    {
    }
}
