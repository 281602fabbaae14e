using System;
using System.Collections.Generic;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Custom order of enum values with their display texts (see Tools.EnumOrderAttribute).
    /// </summary>
    public interface IEnumComparer : IComparer<KeyValuePair<Enum, string>>
    {
    }
}
