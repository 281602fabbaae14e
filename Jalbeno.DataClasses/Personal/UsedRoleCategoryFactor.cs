namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Which factor of the role's category (RoleCategory.PerformanceFeeFactor or RehearsalFeeFactor) scales a fee rule's fee; None: unscaled.</summary>
    public enum UsedRoleCategoryFactor
    {
        None = 0,
        PerformanceFee = 1,
        RehearsalFee = 2,
    }
}
