/*
 * Reads a DataTable from either a plain JSON array or an object whose records array wraps each row
 * in a record property, and hands both forms to the base DataTableConverter.
 */
namespace Jalbeno.Core.Import.DataProvider;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;

public class RecordDataTableConverter : DataTableConverter
{
    #region Public Methods and Operators

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue,
        JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            return null;
        }

        object? result;
        if (reader.TokenType == JsonToken.StartObject)
        {
            using var innerReader = new JArray(JToken.Load(reader).SelectTokens("records[*].record")).CreateReader();
            // A new JTokenReader starts at JsonToken.None, and the base converter expects to stand
            // on the array start, so the reader is advanced first.
            while (innerReader.TokenType == JsonToken.None)
            {
                innerReader.Read();
            }

            result = base.ReadJson(innerReader, objectType, existingValue, serializer);
        }
        else
        {
            result = base.ReadJson(reader, objectType, existingValue, serializer);
        }

        return result;
    }

    #endregion
}
