using System.Collections.Generic;
using System.IO;

namespace Jalbeno.Framework.Converter.Interfaces
{
    public interface IImageConverterField<in T> : IImageConverterField
    {
        /// <summary>The image of the field, or null when there is none.</summary>
        Stream GetImageStream(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary, IConverterContext converterContext);
    }
}
