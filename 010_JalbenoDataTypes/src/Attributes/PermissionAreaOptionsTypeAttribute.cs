using System;

namespace Jalbeno.DataTypes.Attributes;

/// <summary>
/// OptionsType can be set only from inside this class.
/// </summary>
public class PermissionAreaOptionsTypeAttribute : Attribute
{
    public Type OptionsType
    {
        get;
        private set;
    }
}
