using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Settings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// Liefert die Produktionsnummer oder alle Produktionsnummern einer Produktion.
    /// </summary>
    public class ProductionNoConverterField : ConverterFieldBase<ts_DataActivity>
    {
        #region Implementation of IGenericConverterField
        
        /// <summary>
        /// Beschreibung der Spalte.
        /// </summary>
        public override string Description
        {
            get { return Properties.Resources.ProductionNoConverterField_Description; }
        }

        /// <summary>
        /// Ja nachdem, was ausgegeben werden soll, muss die folgende Klasse zur Auswertung herangezogen werden:
        /// <see cref="ProductionNoConverterFieldInnerSetting"/>
        /// </summary>
        public override Type SettingsType
        {
            get
            {
                return typeof(ProductionNoConverterFieldSetting);
            }
        }

        /// <summary>
        /// Liefert den Namen des Generischen Datenfeldes.
        /// </summary>
        public override string Name
        {
            get { return "productionno"; }
        }

        /// <summary>
        /// Liefert den vom Datenfeld geforderten Wert des Datenobjektes.
        /// </summary>
        /// <param name="data">Das Datenobjekt zu welchem der Wert benötigt wird.</param>
        /// <param name="parameter">Parameter für das Datenfeld</param>
        /// <param name="settingsDictionary">Materialize der Settings</param>
        /// <returns>Den Wert des Datenfeldes zu dem angegebenen Datenobjekt.</returns>
        public override string GetValue(ts_DataActivity data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Only rehearsals and performances carry production numbers; work processes yield an
            // empty string before any parameter is read.
            if (data.ActivityType.Category < Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal)
            {
                return string.Empty;
            }

            ProductionNoConverterFieldInnerSetting setting;
            // Inline template parameters take precedence over stored settings; the stored inner
            // setting is consulted only when the parameter is not FieldConverterParameters.
            var parameters = parameter as FieldConverterParameters;
            if (parameters != null)
            {
                setting = new ProductionNoConverterFieldInnerSetting
                {
                    Separator = parameters.Separator
                };
                // An empty or unrecognised format falls back to AllSeasons, so a typo in the
                // template never produces an empty field.
                if (string.IsNullOrEmpty(parameters.Format))
                {
                    setting.OutputStyle = ProductionNoOutputStyle.AllSeasons;
                }
                else if (parameters.Format.EqualsIC("Both") || parameters.Format.EqualsIC("Beides") || parameters.Format.EqualsIC("Everything"))
                {
                    setting.OutputStyle = ProductionNoOutputStyle.Everything;
                    // Everything joins several numbers, so it needs a separator; with none given,
                    // "/" is used, e.g. two numbers become "A/B".
                    if (string.IsNullOrEmpty(setting.Separator))
                    {
                        setting.Separator = "/";
                    }
                }
                else if (parameters.Format.Replace(" ", string.Empty).EqualsIC("AktuelleSpielzeit") || parameters.Format.Replace(" ", string.Empty).EqualsIC("CurrentSeason"))
                {
                    setting.OutputStyle = ProductionNoOutputStyle.CurrentSeason;
                }
                else
                {
                    setting.OutputStyle = ProductionNoOutputStyle.AllSeasons;
                }
            }
            else
            {
                setting = parameter.Settings as ProductionNoConverterFieldInnerSetting;
            }

            if (setting != null)
            {
                switch (setting.OutputStyle)
                {
                    case ProductionNoOutputStyle.Everything:
                        return data.GetProductionNumbers(setting.Separator);
                    case ProductionNoOutputStyle.CurrentSeason:
                        return data.GetProductionNo(true);
                    default:
                        return data.GetProductionNo(false);
                }
            }

            // Reached when the stored settings are missing or of another type; behaves like
            // AllSeasons.
            return data.GetProductionNo(false);
        }

        #endregion Implementation of IGenericConverterField
    }
}
