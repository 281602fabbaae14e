namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of an account that may count every day, also days without a shift.</summary>
    public interface IEveryDayCountingTimeAccountSettings
    {
        bool CountEveryDay { get; }
    }
}
