namespace Jalbeno.Framework
{
    /// <summary>
    /// Apply or reject action of a check item; returns false if the action failed.
    /// </summary>
    public delegate bool PerformActionEventHandler<T>(object sender, PerformActionEventArgs<T> e);
}
