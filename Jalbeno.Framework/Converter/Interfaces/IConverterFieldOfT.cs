/*
 * A typed converter field that computes its text value from one data item of type T.
 */
using System.Collections.Generic;

namespace Jalbeno.Framework.Converter.Interfaces
{
    public interface IConverterField<in T> : IConverterField
    {
        string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary);
    }
}
