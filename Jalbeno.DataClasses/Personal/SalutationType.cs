/*
 * Each kind has a fixed number, so renumbering changes how stored salutations are read.
 */
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>Kind of a salutation (Salutations.SalutationType).</summary>
    public enum SalutationType
    {
        Single = 0,
        Mann = 1,
        Frau = 2,
        Company = 3,
        Eheg1 = 4,
        Lpart1 = 5,
    }
}
