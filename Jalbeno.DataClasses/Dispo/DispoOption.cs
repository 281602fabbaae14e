namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Fixed values of the scheduling options.</summary>
    public static class DispoOption
    {
        /// <summary>The cast position whose preparation start offset is a role's required set-up time (the first position).</summary>
        public const int RequiredSetupTime = 1;
    }
}
