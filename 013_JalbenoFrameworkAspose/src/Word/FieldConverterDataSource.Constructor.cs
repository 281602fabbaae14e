using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Aspose.Word
{
    public partial class FieldConverterDataSource
    {
        /// <param name="converter">Supplies the records and the field values.</param>
        /// <param name="tableName">The region the source fills (empty: the main document); a field named "tableName.X" is read as X.</param>
        /// <param name="converterContext">When given, image fields are read as image streams.</param>
        public FieldConverterDataSource(IConverter converter, string tableName = "", IConverterContext converterContext = null)
        {
            m_converter = converter;
            m_tableName = tableName;
            m_converterContext = converterContext;
        }
    }
}
