namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Productions with fixed (negative) keys that the program itself uses.</summary>
    public enum FixProductionIds
    {
        /// <summary>Rentals of a stage to others.</summary>
        Mietbelegung = -1,
    }
}
