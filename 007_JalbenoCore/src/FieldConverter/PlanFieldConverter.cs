/*
 * Exposes a plan layout, paired with a Zeitraum, as named text fields under the "Plan." prefix. A
 * shared static table maps field names to accessors, ignoring case: "name" reads the layout's
 * name, field1 to field5 each return the period together with the matching layout field, and
 * "period" returns the period with a placeholder that carries the requested pattern. Each instance
 * copies this table and adds the fields its caller supplies. The sub-converter table for the
 * "period." and "document." prefixes is shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
	public class PlanFieldConverter: ConverterBase<Tuple<ts_DataPlanLayout, Zeitraum>>
	{
		/// <summary>
		/// Built once at type initialization. ToDictionary throws if two names are equal ignoring
		/// case, so every name in this list must stay unique.
		/// </summary>
		[NotNull]
		private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
		{
			new ConverterFields.DynamicConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>(
				"name",
				(a, b) => a.Item1.Name),
			new ConverterFields.DynamicPeriodConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>(
				"field1",
				(con, b) => Tuple.Create(con.Item2, con.Item1.Field1)),
			new ConverterFields.DynamicPeriodConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>(
				"field2",
				(con, b) => Tuple.Create(con.Item2, con.Item1.Field2)),
			new ConverterFields.DynamicPeriodConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>(
				"field3",
				(con, b) => Tuple.Create(con.Item2, con.Item1.Field3)),
			new ConverterFields.DynamicPeriodConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>(
				"field4",
				(con, b) => Tuple.Create(con.Item2, con.Item1.Field4)),
			new ConverterFields.DynamicPeriodConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>(
				"field5",
				(con, b) => Tuple.Create(con.Item2, con.Item1.Field5)),
			new ConverterFields.DynamicPeriodConverterField<Tuple<ts_DataPlanLayout, Zeitraum>>("period", "-",
				                                                                                    (a, b) => Tuple.Create(a.Item2, $"[period:{b.Pattern}]")),
		}.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Each entry builds a new converter on every call. "period." wraps the tuple's Zeitraum.
		/// "document." never reads the tuple's content: a null tuple yields a converter over null
		/// data, and any other tuple yields one over a fresh CommonDocumentData.
		/// </summary>
		[NotNull]
		private static readonly Dictionary<string, Func<Tuple<ts_DataPlanLayout, Zeitraum>, IConverter>> SubConverterLookup =
			new Dictionary<string, Func<Tuple<ts_DataPlanLayout, Zeitraum>, IConverter>>
			{
				{ "period.", a => new PeriodConverter(a.Item2) }, 
				{ 
					"document.",
					settings => settings == null
						            ? new CommonDocumentDataConverter(null)
						            : new CommonDocumentDataConverter(new CommonDocumentData())
				}
			};

		/// <summary>
		/// The shared fields plus the further fields of this instance.
		/// </summary>
		[NotNull]
		private readonly Dictionary<string, IConverterField> m_fields;

		/// <summary>
		/// furtherFields must not be null, because Where throws ArgumentNullException on a null
		/// source.
		/// </summary>
		public PlanFieldConverter(Tuple<ts_DataPlanLayout, Zeitraum> data, IEnumerable<IConverterField> furtherFields)
			: base(data)
		{
			// Each instance adds its further fields to its own copy of FieldsLookup; names already
			// present are skipped, so the first registration wins and Add never throws on
			// duplicates.
			m_fields = new Dictionary<string, IConverterField>(FieldsLookup, StringComparer.OrdinalIgnoreCase);
			foreach (var converterField in furtherFields.Where(converterField => !m_fields.ContainsKey(converterField.Name)))
				m_fields.Add(converterField.Name, converterField);
		}

		public override string FieldNamePrefix => "Plan.";

		/// <summary>
		/// Returns the per-instance table, so fields added through the constructor stay local to
		/// this converter. SubConverter, by contrast, returns the shared static table.
		/// </summary>
		public override Dictionary<string, IConverterField> Fields => m_fields;
		public override Dictionary<string, Func<Tuple<ts_DataPlanLayout, Zeitraum>, IConverter>> SubConverter => SubConverterLookup;
	}
}
