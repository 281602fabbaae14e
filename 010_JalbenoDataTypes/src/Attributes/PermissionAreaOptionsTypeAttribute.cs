using System;

namespace Jalbeno.DataTypes.Attributes;

/// <summary>
/// OptionsType is set through the constructor; it can't be set from outside this class.
/// </summary>
public class PermissionAreaOptionsTypeAttribute : Attribute
{
    public PermissionAreaOptionsTypeAttribute()
    {
    }

    public PermissionAreaOptionsTypeAttribute(Type optionsType)
    {
        OptionsType = optionsType;
    }

    public Type OptionsType
    {
        get;
        private set;
    }
}
