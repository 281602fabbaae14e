/*
 * Exposes a caller-supplied function that yields resource objects for a data item as a named
 * converter field. Each GetValue call runs that function on the item, wraps the resulting sequence
 * in a ResourceObjectConverter, and lets ConverterTools pick the output through the passed field
 * setting, whose expected type is ResourceObjectsConverterFieldSetting.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
  /// <summary>
  /// converterfield zum generischen holen von ResourceObjects
  /// </summary>
  public class ResourceObjectConverterField<T> : ConverterFieldBase<T>
  {
    private readonly string m_name;
    private readonly string m_description;

    [NotNull]
    private readonly Func<T, IEnumerable<ts_DataResourceObject>> m_datafunc;

    public ResourceObjectConverterField( [NotNull] string name, string description, [NotNull] Func<T, IEnumerable<ts_DataResourceObject>> datafunc )
    {
      m_name = name;
      m_description = description;
      m_datafunc = datafunc;
    }

    /// <inheritdoc />
    public override string Name
    {
      get { return m_name; }
    }

    /// <inheritdoc />
    public override Type SettingsType
    {
      get { return typeof (ResourceObjectsConverterFieldSetting); }
    }

    [CanBeNull]
    public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
      // The function is invoked anew on every call, so the value reflects the current data and
      // nothing is kept between calls.
      ResourceObjectConverter roc = new ResourceObjectConverter(m_datafunc(data));

      return ConverterTools.GetValueViaConverterFieldSetting(parameter, roc);
    }

    /// <inheritdoc />
    public override string Description
    {
      get { return m_description; }
    }
  }
}
