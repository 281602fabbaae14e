/*
 * Three independent bit options of a tour-data permission, with separate bits for reading and for
 * writing attachments.
 */
using System;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>Options of a tour-data permission.</summary>
    [Flags]
    public enum ToursDataPermission
    {
        None = 0,
        AddPersons = 1 << 0,
        ReadAttachments = 1 << 1,
        WriteAttachments = 1 << 2,
    }
}
