namespace Jalbeno.Core.Services
{
    /// <summary>
    /// How an absence planning rule plans, read from the stored int of
    /// <see cref="Jalbeno.Core.Interfaces.AbsencePlaningParameter.PlaningModeValue"/>: None plans nothing; up to
    /// SimpleMinimum the rule's day count is planned per week, higher values fill every free day.
    /// </summary>
    public enum AbsencePlaningModes
    {
        None = 0,
        SimpleMinimum = 1,
    }
}
