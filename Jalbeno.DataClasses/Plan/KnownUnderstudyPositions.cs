namespace Jalbeno.DataClasses.Plan
{
    /// <summary>Understudy positions of basic casts with a meaning (1 is the first basic cast).</summary>
    public static class KnownUnderstudyPositions
    {
        public const int FourthBasicCast = 4;
    }
}
