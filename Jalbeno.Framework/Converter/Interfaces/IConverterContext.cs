using System;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Gives converters and their fields the application's services.</summary>
    public interface IConverterContext : IServiceProvider
    {
    }
}
