/*
 * Attribute that tags an element with a ts_Module value, which may combine flags.
 */
using System;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.DataTypes.Attributes;

public class TS_ModuleAttribute : System.Attribute
{
    public TS_ModuleAttribute(ts_Module module)
    {
        this.Module = module;
    }

    public ts_Module Module { get; set; }
}
