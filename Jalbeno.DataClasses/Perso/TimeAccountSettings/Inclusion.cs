namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Whether a filter rule takes in or leaves out what it matches.</summary>
    public enum Inclusion
    {
        Include = 0,
        Exclude = 1,
    }
}
