/*
 * Renders the casts that overlap a given cast as text. A data function yields the casts. GetValue
 * can narrow them to casts whose activity intersects an exact period, then sorts them and formats
 * them with PossibleCastConverter. The output is either one flat list, or groups by activity or by
 * person, each group headed by text from an ActivityConverter or ContactConverter. Performance
 * casts can be upper-cased. The non-generic subclass binds this to
 * MasterPlanData.ProductionPlanCast under the name "ProductionPlanCastOverlap".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Liefert alle Produktionsbesetzungen, die sich mit dieser Besetzung überschneiden
	/// Enthält das <paramref name="data"/> keine Produktionsbesetzungssicht, dann wird der leere String geliefert.
	/// Das Datenfeld ist nicht sortierbar, da jede Besetzung unterschiedliche Werte hat.
	/// </summary>
	public class ProductionPlanCastOverlapConverterField<T> : ConverterFieldBase<T>
	{
		public ProductionPlanCastOverlapConverterField(string name, Func<T, IList<ICast>> dataFunc, Func<T, Zeitraum> exactPeriodFunc = null)
		{
			m_name = name;
			m_func = dataFunc;
			m_exactPeriodFunc = exactPeriodFunc;
		}

		#region Implementation of IGenericConverterField

		public override string Name => m_name;

		public override Type SettingsType => typeof(ProductionPlanCastOverlapConverterFieldSettings);

		public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			if (m_func != null)
			{
				IList<ICast> list = m_func(data);
				if (list != null)
				{
					// Missing or foreign settings fall back to a new inner settings object whose
					// flags are false, so no period filter and no upper-casing apply.
					ProductionPlanCastOverlapConverterFieldInnerSettings setting = parameter.Settings as ProductionPlanCastOverlapConverterFieldInnerSettings ?? new ProductionPlanCastOverlapConverterFieldInnerSettings();

					// The filter needs both the flag and an exact-period function; the
					// MasterPlanData subclass supplies no function, so there the flag has no
					// effect.
					if (setting.OnlyActivityOverlapping && m_exactPeriodFunc != null)
					{
						Zeitraum period = m_exactPeriodFunc(data);
						list = list.Where(c => c.Activity.Period.OverlapsWith(period, PeriodComparisonType.Intersects)).ToList();
					}

					// Materialised so the upper-casing below can index list[i] alongside the split
					// items.
					list = DynamicCastConverterField<T>.OrderPossibleCast(setting.Sortings, list).ToList();

					switch (setting.CastListGrouping)
					{
						case OverlappingCastListGrouping.None:
							{
								var converter = new PossibleCastConverter(list);
								string value = ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
								if (setting.PerformanceCastInUpperCase && !string.IsNullOrEmpty(value))
								{
									// Relies on the converter producing exactly one
									// separator-joined item per cast in list order, so items[i]
									// belongs to list[i]; if a value itself contains the
									// separator (more items than casts), each cast is formatted on its own instead.
									string[] items = value.Split(new string[] { parameter.Seperator }, StringSplitOptions.None);
									// Example: two casts rendered as "A; B; C" split into three
									// items, so both casts are rendered again one at a time,
									// giving exactly two items.
									if (items.Length > list.Count)
									{
										items = list.Select(c => ConverterTools.GetValueViaConverterFieldSetting(parameter, new PossibleCastConverter(new List<ICast> { c }))).ToArray();
									}
									// After the check items.Length is at most list.Count, so
									// list[i] stays in range.
									for (int i = 0; i < items.Length; i++)
									{
										if (list[i].Activity.ActivityType.IsPerformance)
										{
											items[i] = items[i].ToUpper();
										}
									}

									value = items.JoinToString(parameter.Seperator);
								}

								return value;
							}
						case OverlappingCastListGrouping.Activity:
							{
								// GroupBy keeps first-occurrence order, so groups follow the
								// sorted position of each activity's first cast.
								IEnumerable<IGrouping<ts_DataActivity, ICast>> groupedList = list.GroupBy(p => p.Activity);
								string value = string.Empty;
								foreach (IGrouping<ts_DataActivity, ICast> subList in groupedList)
								{
									ActivityConverter activityConverter = new ActivityConverter(subList.Key);
									// The converter is advanced onto its single activity before
									// the header format is evaluated.
									activityConverter.MoveNext();
									// Each group contributes its header followed directly by its
									// cast text; GroupSeperator is handed only to Add for the
									// header.
									value = value.Add(activityConverter.EvaluateString(setting.GroupHeaderFormat), setting.GroupSeperator);
									var converter = new PossibleCastConverter(subList.ToList());
									string result = ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
									// Here upper-casing depends on the group's own activity.
									if (setting.PerformanceCastInUpperCase && subList.Key.ActivityType.IsPerformance)
									{
										result = result.ToUpper();
									}

									value += result;
								}

								return value;
							}
						case OverlappingCastListGrouping.Person:
							{
								IEnumerable<IGrouping<ts_DataPerson, ICast>> groupedList = list.GroupBy(p => p.Person);
								string value = string.Empty;
								foreach (IGrouping<ts_DataPerson, ICast> subList in groupedList)
								{
									ContactConverter contactConverter = new ContactConverter(subList.Key);
									contactConverter.MoveNext();
									value = value.Add(contactConverter.EvaluateString(setting.GroupHeaderFormat), setting.GroupSeperator);
									var converter = new PossibleCastConverter(subList.ToList());
									string result = ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
									// A person's whole group text is upper-cased if any one of
									// their casts is on a performance, even if others are not.
									if (setting.PerformanceCastInUpperCase)
									{
										IEnumerable<ICast> performanceCastList = subList.Where(cg => cg.Activity.ActivityType.IsPerformance);
										if (performanceCastList.Any())
										{
											result = result.ToUpper();
										}
									}

									value += result;
								}

								return value;
							}
						default:
							// Grouping values other than None, Activity and Person produce an
							// empty string.
							return string.Empty; // not supported value
					}
				}
			}

			// A missing data function or a null cast list also yields an empty string.
			return string.Empty;
		}

		public override string Description => Properties.Resources.ProductionPlanCastOverlapConverterField_Description;

		#endregion Implementation of IGenericConverterField

		private readonly string m_name;

		private readonly Func<T, IList<ICast>> m_func;
		/// <summary>
		/// Optional; when null the OnlyActivityOverlapping setting is ignored.
		/// </summary>
		private readonly Func<T, Zeitraum> m_exactPeriodFunc;
	}

	public class ProductionPlanCastOverlapConverterField : ProductionPlanCastOverlapConverterField<MasterPlanData>
	{
		/// <summary>
		/// Null plan data gives a null list and therefore an empty string.
		/// </summary>
		public ProductionPlanCastOverlapConverterField() : base("ProductionPlanCastOverlap", planData => planData?.ProductionPlanCast)
		{
		}
	}
}
