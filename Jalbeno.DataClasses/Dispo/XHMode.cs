namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>The kind of a history entry (column XHMode of the history tables). New, Alteration and Deleted are the newer names.</summary>
    public enum XHMode : byte
    {
        TS_XHMode_new = 1,
        TS_XHMode_mod = 2,
        TS_XHMode_del = 3,
        /// <summary>An entry written by hand.</summary>
        TS_XHMode_man = 4,
        New = TS_XHMode_new,
        Alteration = TS_XHMode_mod,
        Deleted = TS_XHMode_del,
    }
}
