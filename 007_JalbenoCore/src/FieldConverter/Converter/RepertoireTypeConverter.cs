/*
 * Exposes repertoire categories under the lower-case prefix "repertoiretype." for one category, a
 * list or any sequence. It gives their name, code and background color as fields.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter;

public class RepertoireTypeConverter : ConverterBase<ts_DataRepertoireCategory>
{
  public RepertoireTypeConverter([CanBeNull] ts_DataRepertoireCategory data) : base(data)
  {
  }

  public RepertoireTypeConverter([CanBeNull] IList<ts_DataRepertoireCategory> data) : base(data)
  {
  }

  public RepertoireTypeConverter([CanBeNull] IEnumerable<ts_DataRepertoireCategory> data) : base(data)
  {
  }

  /// <inheritdoc />
  public override string FieldNamePrefix => "repertoiretype.";

  /// <inheritdoc />
  public override Dictionary<string, IConverterField> Fields => FieldsLookup;

  /// <summary>
  /// Name and Code are plain string fields, while BackColor goes through the color field type. None
  /// of them has a description, and keys match regardless of case.
  /// </summary>
  private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
  {
    new DynamicStringConverterField<ts_DataRepertoireCategory>("Name", t => t.Name),
    new DynamicStringConverterField<ts_DataRepertoireCategory>("Code", t => t.Code),
    new DynamicColorConverterField<ts_DataRepertoireCategory>("BackColor", t => t.BackColor)
  }.ToDictionary(c => c.Name, System.StringComparer.OrdinalIgnoreCase);
}
