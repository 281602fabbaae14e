/*
 * Presents the roles of a production as a converter field by delegating name, settings type,
 * description and value to a RoleConverterFieldBase built with the given name. GetValue hands over
 * the production's Roles together with the unchanged setting and dictionary.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
  /// <summary>
  /// converterfield zum generischen holen der Rollen einer Produktion
  /// </summary>
  public class RoleConverterField : ConverterFieldBase<ts_DataProduction>
  {
    private readonly RoleConverterFieldBase m_base;

    public RoleConverterField(string name)
    {
      m_base = new RoleConverterFieldBase(name);
    }

    /// <inheritdoc />
    public override string Name
    {
      get { return m_base.Name; }
    }

    /// <inheritdoc />
    public override Type SettingsType
    {
      get { return m_base.SettingsType; }
    }

    [CanBeNull]
    public override string GetValue(ts_DataProduction data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
      // The production is dereferenced directly, so data must not be null.
      return m_base.GetValue(data.Roles, parameter, settingsDictionary);
    }

    /// <inheritdoc />
    public override string Description
    {
      get { return m_base.Description; }
    }
  }
}
