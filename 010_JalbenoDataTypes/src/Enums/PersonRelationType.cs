/*
 * Int16-backed relation kinds between persons, numbered 0 to 6 without gaps; Contracted is the
 * default value.
 */
using System;
using System.ComponentModel;
using Jalbeno.DataTypes.Tools;

namespace Jalbeno.DataTypes.Enums
{
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum PersonRelationType : Int16
    {
        Contracted= 0,
        ContactPerson = 1,
        Partner = 2,
        Other = 3,
        Guardian = 4,
        Employee = 5,
        Employer = 6

    }

}
