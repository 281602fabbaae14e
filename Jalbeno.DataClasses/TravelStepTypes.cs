namespace Jalbeno.DataClasses
{
    /// <summary>The kind of a travel step type (TravelStepTypes.TravelStep).</summary>
    public enum TravelStepTypes
    {
        Train = 0,
        Flight = 1,
        Taxi = 2,
        Hotel = 3,
    }
}
