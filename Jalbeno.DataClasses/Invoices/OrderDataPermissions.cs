using System;

namespace Jalbeno.DataClasses.Invoices
{
    /// <summary>The options of an orders permission (ts_DataPermission.OptionsFlag).</summary>
    [Flags]
    public enum OrderDataPermissions
    {
        None = 0,
        PrintOrder = 1,
    }
}
