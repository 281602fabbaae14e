/*
 * Exposes a work area's name and note as case-insensitive named fields, and its department through
 * a "department." sub-converter. The static tables are built once and returned through the
 * overridden properties. The constructors forward one work area, a list or a sequence to
 * ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter
{
	public class WorkAreaConverter : ConverterBase<ts_DataWorkArea>
	{
    private const string ConverterField_Name = "name";
    private const string ConverterField_Note = "note";
    private const string SubConverter_Department = "department.";

    

    /// <summary>
    /// A null work area still yields a DepartmentConverter, built over a null department, so
    /// lookups under this prefix always get a converter instead of null.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataWorkArea, IConverter>> m_subConverter =
      new Dictionary<string, Func<ts_DataWorkArea, IConverter>>( StringComparer.OrdinalIgnoreCase )
        {
          {
            SubConverter_Department, workarea => workarea == null ? new DepartmentConverter( (ts_DataDepartment) null ) : new DepartmentConverter( workarea.Department ) // In case the workArea is dependent on Workshifts and there is no workArea selected!
          }
        };


    /// <summary>
    /// Each lambda ignores its second argument and reads the property straight off the work area.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> m_fieldLookup = new List<IConverterField>
      {
        new DynamicConverterField<ts_DataWorkArea>( ConverterField_Name, ( workarea, b ) => workarea.Name ),
        new DynamicConverterField<ts_DataWorkArea>( ConverterField_Note, ( workarea, b ) => workarea.Note )
      }.ToDictionary( a => a.Name, StringComparer.OrdinalIgnoreCase );


    
    public WorkAreaConverter([CanBeNull] ts_DataWorkArea data)
			: base( data )
		{
		}

    public WorkAreaConverter(IList<ts_DataWorkArea> data)
      : base( data )
    {
    }

    public WorkAreaConverter(IEnumerable<ts_DataWorkArea> data)
      : base( data )
    {
    }


    public override string FieldNamePrefix => "workarea.";
    public override Dictionary<string, IConverterField> Fields => m_fieldLookup;
    public override Dictionary<string, Func<ts_DataWorkArea, IConverter>> SubConverter => m_subConverter;
  }
}
