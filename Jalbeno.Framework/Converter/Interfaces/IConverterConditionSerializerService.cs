using System;
using System.Collections.Generic;
using Jalbeno.Framework.Conditions;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Stores the conditions of a plan content as text and reads them back.</summary>
    public interface IConverterConditionSerializerService
    {
        /// <summary>The conditions of the given condition type read from the text; empty or null text gives null.</summary>
        List<ICondition> GetSettingsObject(string settings, Type conditionType);

        string GetSettingsString(IEnumerable<ICondition> conditions, Type conditionType);
    }
}
