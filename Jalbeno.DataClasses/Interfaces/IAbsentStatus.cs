using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Interfaces
{
    /// <summary>A kind of absence (a working-time type an absence is booked as) and the time account it counts on.</summary>
    public interface IAbsentStatus
    {
        string Name { get; }
        /// <summary>The short code shown in roster cells.</summary>
        string Code { get; }
        ts_DataTimeAccount TimeAccount { get; }
    }
}
