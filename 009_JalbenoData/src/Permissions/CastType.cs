namespace Jalbeno.Data.Permissions;

/// <summary>Kind of a cast entry as the calendars and cast lists show it.</summary>
public enum CastType
{
    /// <summary>A cast of the activity (fest besetzt).</summary>
    RealCast,
    /// <summary>A possible cast from the basic cast, not yet confirmed.</summary>
    PossibleCast,
    /// <summary>A replacement for another cast.</summary>
    ReplacementCast,
    /// <summary>Cast by another owner group, still pending (schwebend).</summary>
    CastByOther,
    Feste = RealCast,
    Schwebend = CastByOther,
}
