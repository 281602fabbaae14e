/*
 * Computes a contract fee figure as text for document fields, in two variants, one over the
 * contract model and one over the engagement model, which follow the same steps. Each GetValue
 * resolves a TotalFeeConverterFieldSettings and picks the rehearsal calculation mode. It then asks
 * the model for costs, foreign tax or solidarity surcharge, and either formats the result with
 * "N2" or returns an empty string. The settings classes keep inner option objects in the base
 * Settings slot and can be filled by key from FieldConverterParameters. The Word variant can also
 * write its options back out as a field format string.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Contract;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
  public class TotalFeeConverterField : ConverterFieldBase<ContractConverterModel>
  {
    public override string Name => "totalFee";
    public override Type WordSettingsType => typeof(TotalFeeConverterFieldWordConverterFieldSettings);
    public override Type SettingsType => typeof(TotalFeeConverterFieldSettings);

    /// <summary>
    /// Settings are resolved in order: a TotalFeeConverterFieldSettings passed directly, then a new
    /// one parsed from FieldConverterParameters, then defaults when the parameter is null or of any
    /// other type. Net is costs minus tax minus soli, e.g. 1000 - 150 - 8.25 = 841.75, formatted
    /// with two decimals in the current culture. When tax and soli sum to exactly 0, Net returns an
    /// empty string even if costs are nonzero. For any output, a value of exactly 0 is returned
    /// empty only when NullIfNoTax is set. An unlisted Output value throws.
    /// </summary>
    public override string GetValue(ContractConverterModel data , IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
      TotalFeeConverterFieldSettings settings = parameter as TotalFeeConverterFieldSettings;

      if (parameter is FieldConverterParameters fcp)
      {
        settings = new TotalFeeConverterFieldSettings(fcp);
      }

      if (settings == null)
      {
        settings = new TotalFeeConverterFieldSettings();
      }

      RehearsalCalculation rehearsalCalc = settings.XmlSettings.RehearsalByCast
                                             ? RehearsalCalculation.ByCast
                                             : RehearsalCalculation.ByRehearsalCountFromContract;

      bool noTaxes = false;
      double value;
      switch (settings.XmlSettings.Output)
      {
        case TotalFeeOutputValue.Fee:
          value = data.GetCosts( rehearsalCalc );
          break;
        case TotalFeeOutputValue.ForeignerTax:
          value = data.GetForeignTax( rehearsalCalc );
          break;
        case TotalFeeOutputValue.Soli:
          value = data.GetForeignerSoli( rehearsalCalc );
          break;
        case TotalFeeOutputValue.Net:
          value = data.GetCosts( rehearsalCalc );
          double tax = data.GetForeignTax( rehearsalCalc );
          double soli = data.GetForeignerSoli( rehearsalCalc );
          noTaxes = tax + soli == 0;
          value = value - tax - soli;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      if (noTaxes || (value == 0 && settings.XmlSettings.NullIfNoTax))
      {
        return string.Empty;
      }

      return value.ToString( "N2" );
    }


    public override string Description => Resources.TotalFeeConverterField_Description;
  }


  public class TotalFeeEngagementConverterField : ConverterFieldBase<ContractEngagementConverterModel>
  {
    public override string Name => "totalFee";
    public override Type WordSettingsType => typeof(TotalFeeConverterFieldWordConverterFieldSettings);
    public override Type SettingsType => typeof(TotalFeeConverterFieldSettings);


    /// <summary>
    /// Applies the same settings resolution, calculation and empty-result rules as the contract
    /// variant, here to the engagement model's costs, tax and soli; both fields share the name
    /// "totalFee".
    /// </summary>
    public override string GetValue( ContractEngagementConverterModel data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary )
    {
      TotalFeeConverterFieldSettings settings = parameter as TotalFeeConverterFieldSettings;

      if (parameter is FieldConverterParameters fcp)
      {
        settings = new TotalFeeConverterFieldSettings( fcp );
      }

      if (settings == null)
      {
        settings = new TotalFeeConverterFieldSettings();
      }

      RehearsalCalculation rehearsalCalc = settings.XmlSettings.RehearsalByCast
                                             ? RehearsalCalculation.ByCast
                                             : RehearsalCalculation.ByRehearsalCountFromContract;

      bool noTaxes = false;
      double value;
      switch (settings.XmlSettings.Output)
      {
        case TotalFeeOutputValue.Fee:
          value = data.GetCosts( rehearsalCalc );
          break;
        case TotalFeeOutputValue.ForeignerTax:
          value = data.GetForeignTax( rehearsalCalc );
          break;
        case TotalFeeOutputValue.Soli:
          value = data.GetForeignerSoli( rehearsalCalc );
          break;
        case TotalFeeOutputValue.Net:
          value = data.GetCosts( rehearsalCalc );
          double tax = data.GetForeignTax( rehearsalCalc );
          double soli = data.GetForeignerSoli( rehearsalCalc );
          noTaxes = tax + soli == 0;
          value = value - tax - soli;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      if (noTaxes || ( value == 0 && settings.XmlSettings.NullIfNoTax ))
      {
        return string.Empty;
      }

      return value.ToString( "N2" );
    }

    public override string Description => Resources.TotalFeeEngagementConverterField_Description_TotalFee;
  }


  /// <summary>
  /// Plain option bag held in the Settings slot: the rehearsal mode, which figure to output, and
  /// whether a zero result prints as empty.
  /// </summary>
  public class TotalFeeConverterFieldInnerSettings
  {
    public bool RehearsalByCast { get; set; }
    public TotalFeeOutputValue Output { get; set; }
    public bool NullIfNoTax { get; set; }
  }
  
  
  public class TotalFeeConverterFieldSettings : ConverterFieldSettingBase
  {
    /// <summary>
    /// Starts from default options via this(), then overrides each option only when its key is
    /// present and its value parses. A missing or malformed value leaves the default. For example,
    /// a token "net" for Output selects Net because the enum parse ignores case.
    /// </summary>
    public TotalFeeConverterFieldSettings( FieldConverterParameters fcp ) : this()
    {
      Seperator = fcp.Separator;
      if (fcp.Parameters.TryGetValue( "RehearsalByCast", out string rehearsalByCastToken ) && bool.TryParse( rehearsalByCastToken, out bool rehearsalByCastValue ))
      {
        XmlSettings.RehearsalByCast = rehearsalByCastValue;
      }

      if (fcp.Parameters.TryGetValue( "Output", out string outputToken ) && Enum.TryParse( outputToken, true, out TotalFeeOutputValue outputValue ))
      {
        XmlSettings.Output = outputValue;
      }

      if (fcp.Parameters.TryGetValue( "NullIfNoTax", out string nullifnotaxToken ) && bool.TryParse( nullifnotaxToken, out bool nullifnotaxValue ))
      {
        XmlSettings.NullIfNoTax = nullifnotaxValue;
      }
    }
    
    
    public TotalFeeConverterFieldSettings()
    {
      XmlSettings = new TotalFeeConverterFieldInnerSettings();
    }


    /// <summary>
    /// Reads and writes through the base Settings slot; the getter yields null if that slot holds a
    /// different type.
    /// </summary>
    public TotalFeeConverterFieldInnerSettings XmlSettings
    {
      get => Settings as TotalFeeConverterFieldInnerSettings;
      [UsedImplicitly]
      set => Settings = value;
    }

    public override bool HasInnerSettings => true;
  }


  public class TotalFeeConverterFieldWordInnerSettings
  {
    public bool RehearsalByCast { get; set; }
    public TotalFeeOutputValue Output { get; set; }
    public bool NullIfNoTax { get; set; }
  }


  public class TotalFeeConverterFieldWordConverterFieldSettings : ConverterFieldSettingBase, IFieldFormatBuilder
  {
    /// <summary>
    /// Parses the same three keys by the same rules as TotalFeeConverterFieldSettings, but into the
    /// Word inner options.
    /// </summary>
    public TotalFeeConverterFieldWordConverterFieldSettings( FieldConverterParameters fcp ) : this()
    {
      Seperator = fcp.Separator;
      if (fcp.Parameters.TryGetValue( "RehearsalByCast", out string rehearsalByCastToken ) && bool.TryParse( rehearsalByCastToken, out bool rehearsalByCastValue ))
      {
        XmlSettings.RehearsalByCast = rehearsalByCastValue;
      }

      if (fcp.Parameters.TryGetValue( "Output", out string outputToken ) && Enum.TryParse( outputToken, true, out TotalFeeOutputValue outputValue ))
      {
        XmlSettings.Output = outputValue;
      }

      if (fcp.Parameters.TryGetValue( "NullIfNoTax", out string nullifnotaxToken ) && bool.TryParse( nullifnotaxToken, out bool nullifnotaxValue ))
      {
        XmlSettings.NullIfNoTax = nullifnotaxValue;
      }
    }
    
    
    public TotalFeeConverterFieldWordConverterFieldSettings()
    {
      XmlSettings = new TotalFeeConverterFieldWordInnerSettings();
    }


    public TotalFeeConverterFieldWordInnerSettings XmlSettings
    {
      get => Settings as TotalFeeConverterFieldWordInnerSettings;
      [UsedImplicitly]
      set => Settings = value;
    }

    public override bool HasInnerSettings => true;


    /// <summary>
    /// Emits one "§Key_Value" token per option. RehearsalByCast and NullIfNoTax are written only
    /// when true, while Output is always written. For example, by-cast with Net output and
    /// NullIfNoTax off gives "§RehearsalByCast_True§Output_Net". Returns an empty string when no
    /// inner options are set.
    /// </summary>
    public string ToFieldFormatString()
    {
      TotalFeeConverterFieldWordInnerSettings settings = XmlSettings;
      if (settings == null)
      {
        return string.Empty;
      }

      var sb = string.Empty;
      if (settings.RehearsalByCast)
      {
        sb += $"§RehearsalByCast_{settings.RehearsalByCast.ToString()}";
      }

      sb += $"§Output_{settings.Output.ToString()}";
      if (settings.NullIfNoTax)
      {
        sb += $"§NullIfNoTax_{settings.NullIfNoTax.ToString()}";
      }

      return sb;
    }
  }
}
