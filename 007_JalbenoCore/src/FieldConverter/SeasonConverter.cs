/*
 * Maps one season, a list or a sequence of seasons onto converter fields under the "season."
 * prefix, through a static lookup that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter;

public class SeasonConverter : ConverterBase<ts_DataSeason>
{
	public SeasonConverter([CanBeNull] ts_DataSeason data) : base(data)
	{ }

	public SeasonConverter(IList<ts_DataSeason> data) : base(data)
	{ }

	public SeasonConverter(IEnumerable<ts_DataSeason> data) : base(data)
	{ }

	/// <inheritdoc />
	public override string FieldNamePrefix => "season.";

	/// <summary>
	/// This lookup uses the default comparer, so keys are case-sensitive: "start" matches and
	/// "Start" does not. Only the name field checks for a null season and returns an empty string.
	/// </summary>
	private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
	{
		new DynamicConverterField<ts_DataSeason>("name", (season, _) => season == null ? String.Empty : season.Name),
		new DynamicDateTimeConverterField<ts_DataSeason>("start", season => season.Start),
		new DynamicDateTimeConverterField<ts_DataSeason>("end", season => season.Ende),
		new DynamicPeriodConverterField<ts_DataSeason>("period", (season, _) => Tuple.Create(season.Period, season.Name)),
	}.ToDictionary(a => a.Name);

	/// <inheritdoc />
	public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;
}
