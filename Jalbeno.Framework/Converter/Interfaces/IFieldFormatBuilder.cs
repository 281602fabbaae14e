namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>Settings that can be written back as the inline format suffix of a field name.</summary>
    public interface IFieldFormatBuilder
    {
        /// <summary>The suffix, e.g. "§format_dd.MM.yyyy"; empty when there is nothing to add.</summary>
        string ToFieldFormatString();
    }
}
