/*
 * Sort order for repertoire roles: by role sort, role name, leporello or placard, with RoleSort as
 * value 0.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [Flags]
    public enum RepertoireSorting
    {
        RoleSort = 0,
        RoleName = 1,
        RoleLeporello = 3,
        RolePlacard = 4
    }
}
