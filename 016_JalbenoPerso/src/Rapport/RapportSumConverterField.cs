/*
 * Renders a report field as the sum of the RapportMatrix columns that match the configured Item,
 * by wage type number or by header text when no number is set. The settings must be
 * FieldConverterParameters. Missing settings give an empty string, as do a Variant that differs
 * from the contract's report Mappe and an Item that matches no column. The sum is formatted by a
 * named function from the static format table, by Format as a numeric format string, or else as
 * "N2".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Perso.Rapport
{
    public class RapportSumConverterField : ConverterFieldBase<RapportMatrix>
    {
        public RapportSumConverterField(string name)
            : this(name, string.Empty)
        {
        }

        public RapportSumConverterField(string name, string description)
        {
            Name = name;
            Description = description;
        }
        /// <summary>
        /// Named formats are looked up before Format is tried as a standard format string. "hh" and
        /// "eu" both keep the integer part; "mm" and "ct" turn the fraction into a number.
        /// </summary>
        static RapportSumConverterField()
        {
            m_floatFormatFunctions = new Dictionary<string, Func<double, string>>();

            m_floatFormatFunctions.Add("hh", GetIntegerPlaces());
            m_floatFormatFunctions.Add("mm", GetMinuts());
            m_floatFormatFunctions.Add("eu", GetIntegerPlaces());
            m_floatFormatFunctions.Add("ct", GetDecimalPlaces());
            m_floatFormatFunctions.Add("x100", GetMultiplyHundred());

        }

        /// <summary>
        /// Turns the fraction of an hour value into minutes: 7.5 becomes "30".
        /// </summary>
        private static Func<double, string> GetMinuts()
        {
            return (paras => ((paras - (int)paras) * 60).ToString());
        }

        /// <summary>
        /// Turns the fraction into hundredths: 12.25 becomes "25".
        /// </summary>
        private static Func<double, string> GetDecimalPlaces()
        {
            return (paras => ((paras - (int)paras) * 100).ToString());
        }

        /// <summary>
        /// The cast truncates toward zero, so -2.7 becomes "-2".
        /// </summary>
        private static Func<double, string> GetIntegerPlaces()
        {
            return (paras => ((int)paras).ToString());
        }

        private static Func<double, string> GetMultiplyHundred()
        {
            // Scales the whole value: 0.5 becomes "50".
            return (paras => (paras * 100).ToString());
        }

        private static Dictionary<string, Func<double, string>> m_floatFormatFunctions;
        public override string Name { get; }

        /// <summary>
        /// Tells the framework which settings class configures this field.
        /// </summary>
        public override Type SettingsType => typeof(RapportSumConverterFieldSettings);
        [CanBeNull]
        public override string Description { get; }

        public override string GetValue(RapportMatrix data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            return AdditionSumsFunction(data, parameter);
        }

        private static string AdditionSumsFunction(RapportMatrix data, IConverterFieldSetting parameters)
        {
            if (!(parameters.Settings is FieldConverterParameters functionDescription))
            {
                return string.Empty;
            }

            if (functionDescription.Variant != null &&
                functionDescription.Variant != data.Contract.ContractType.Rapport.Mappe)
            {
                return string.Empty;
            }
            var columns = GetColumnsOfWageType(data, functionDescription.Item);
            if (columns.Count == 0)
            {
                return string.Empty;
            }
            // Each column value is rounded to two decimals before it is added.
            var result = columns.Sum(i => GetColumnValue(data, i));
            if (!string.IsNullOrEmpty(functionDescription.Format))
            {
                // A Format that is not a key in the table is passed to double.ToString as a format
                // string.
                return m_floatFormatFunctions.TryGetValue(functionDescription.Format,
                    out Func<double, string> func)
                    ? func(result)
                    : result.ToString(functionDescription.Format);
            }
            return result.ToString("N2");
        }

        private static double GetColumnValue(RapportMatrix data, int columnId)
        {
            var column = data.Spalten[columnId];
            return System.Math.Round(Convert.ToDouble(data.GetColumnOutputValue(columnId)), 2);
        }

        /// <summary>
        /// Returns indices into Spalten. An empty filter matches no column.
        /// </summary>
        private static List<int> GetColumnsOfWageType(RapportMatrix data, string wageTypeFilter)
        {
            if (string.IsNullOrEmpty(wageTypeFilter))
            {
                return new List<int>(0);
            }

            var columns = new List<int>();
            for (var i = 0; i < data.Spalten.Length; i++)
            {
                ts_DataRapportColumn column = data.Spalten[i];
                if (string.IsNullOrEmpty(column.WageType?.Number)
                    ? column.HeaderText1 == wageTypeFilter
                    : column.WageType.Number == wageTypeFilter)
                {
                    columns.Add(i);
                }
            }
            return columns;
        }
    }
}
