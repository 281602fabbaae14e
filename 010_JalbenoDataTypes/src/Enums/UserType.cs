/*
 * Byte-backed user kinds; values 1–4 and 7–8 are unassigned, and User (0) is the default.
 */
using System.ComponentModel;
using Jalbeno.DataTypes.Tools;

namespace Jalbeno.DataTypes.Enums
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum UserType : byte
    {
        User = 0,
        WebUser = 5,
        ExternalServiceUser = 6,
        ServiceUser = 9,
        DatabaseRole = 10,
        UserGroup = 11,
    }
}
