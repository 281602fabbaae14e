using System;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Payment
{
    /// <summary>
    /// Stellt Methoden zum Konvertieren eines <see cref="ts_DataWageType"/>-Objektes zur Verfügung.
    /// </summary>
    public class WageTypeConverter : ConverterBase<ts_DataWageType>
    {
        /// <summary>
        /// Field names are looked up case-insensitively, so "number" and "NUMBER" resolve to the
        /// same entry; duplicate names would make ToDictionary throw during type initialization.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields
            = new IConverterField[5]
              {
                  new DynamicConverterField<ts_DataWageType>("Number", (wage, setting) => wage.Number),
                  new DynamicConverterField<ts_DataWageType>("NumberNumeric", (wage, setting) => NumberNumeric(wage.Number)),
                  new DynamicConverterField<ts_DataWageType>("Name", (wage, setting) => wage.Number),
                  new DynamicConverterField<ts_DataWageType>("InfoType", (wage, setting) => wage.InfoType),
                  new DynamicConverterField<ts_DataWageType>("Description", (wage, setting) => wage.Description)
              }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="WageTypeConverter"/>-Klasse.
        /// </summary>
        /// <param name="wageType">Das zu konvertierende <see cref="ts_DataWageType"/>-Objekt.</param>
        public WageTypeConverter([CanBeNull] ts_DataWageType wageType) : base(wageType) { }

        /// <summary>
        /// Ermittelt die führenden Ziffern einer Lohnartnummer.
        /// </summary>
        /// <param name="number">Die Lohnartnummer.</param>
        /// <returns>Die führenden Ziffern oder eine leere Zeichenfolge.</returns>
        private static string NumberNumeric(string number)
        {
            // Counts leading digits only; for "123A45" the result is "123", and for "A12" it is
            // empty because the loop stops at the first non-digit.
            int digitCount = 0;
            foreach (char character in number)
            {
                // char.IsNumber also accepts non-ASCII digits and numeric characters such as
                // superscripts, not just '0' to '9'.
                if (!char.IsNumber(character))
                    break;

                digitCount++;
            }

            // An empty or all-letter number yields string.Empty rather than null.
            return digitCount > 0 ? number.Substring(0, digitCount) : string.Empty;
        }

        /// <inheritdoc />
        public override string FieldNamePrefix => "WagetypeConverter.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => m_fields;
    }
}
