using System.Globalization;

using Jalbeno.Core.FieldConverter.ConverterFields.Base;

using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Tools;

using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

using JoinToStringOptions = Jalbeno.Framework.Extensions.JoinToStringOptions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// ConverterField for an List with a given Converter
	/// </summary>
	/// <typeparam name="TData">Type of Base-Class</typeparam>
	/// <typeparam name="TConverterListData">Type of List Items</typeparam>
	/// <typeparam name="TConverter">Type of Converter for List Items</typeparam>
	public class DynamicListConverterField<TData,TConverterListData, TConverter> : ConverterFieldBase<TData> where TConverterListData: class where TConverter : IConverter<TConverterListData>
	{
		/// <summary>
		/// All constructors end here; the shorter overloads wrap their functions and ignore the
		/// settings dictionary.
		/// </summary>
		private readonly Func<TData, IDictionary<string, object>, IEnumerable<TConverterListData>> m_getListFunction;
		private readonly Func<TData, IEnumerable<TConverterListData>, IDictionary<string, object>, IConverter> m_getConverterFunction;
		private readonly Func<TConverterListData, string[], bool> m_equalsItemFunction;


		/// <summary>
		/// Lets a subclass take over aggregation; when a handler sets Handled, its Value is
		/// returned unchanged.
		/// </summary>
		protected event ProcessAggregateParameterEventHandler ProcessAggregateParameter;
		protected delegate void ProcessAggregateParameterEventHandler(ProcessAggregateParameterEventArgs args);
		protected class ProcessAggregateParameterEventArgs : EventArgs
		{
			public bool Handled;
			public string Value;
			public ListFieldParameter ListFieldParameter;
			public IEnumerable<TConverterListData> ListData;
		}

		/// <summary>
		/// Lets a subclass replace the filtered list before aggregation; whatever ListData it
		/// leaves behind is used.
		/// </summary>
		protected event ProcessCustomFilterParametersEventHandler ProcessCustomFilterParameters;
		protected delegate void ProcessCustomFilterParametersEventHandler(ProcessCustomFilterParametersEventArgs args);
		protected class ProcessCustomFilterParametersEventArgs : EventArgs
		{
			public IEnumerable<TConverterListData> ListData;
			public FieldConverterParameters Parameters { get; set; }
		}


        /// <summary>
        /// Creates an new instance of DynamicFieldConverterField
        /// </summary>
        /// <param name="name">name of Field</param>
        /// <param name="getListFunction">func with an item or null as param and returns an IEnumerable (List) of Items used by Converter, output: IEnumerable (List)</param>
        /// <param name="getConverterFunction">func with an item or null and an equal output of getListFunction, which returns an Converter, output: Converter</param>
        /// <param name="equalsItemFunction">func with an Item and an string array, returns an bool, if item in list</param>
        public DynamicListConverterField([NotNull] string name, [NotNull] Func<TData, IEnumerable<TConverterListData>> getListFunction, [NotNull] Func<TData, IEnumerable<TConverterListData>, IConverter> getConverterFunction, [NotNull] Func<TConverterListData, string[], bool> equalsItemFunction)
			: this(name, null, getListFunction, getConverterFunction, equalsItemFunction)
		{
		}

		/// <summary>
		/// Creates an new instance of DynamicFieldConverterField
		/// </summary>
		/// <param name="name">name of Field</param>
		/// <param name="description">description of Field</param>
		/// <param name="getListFunction">func with an item or null as param and returns an IEnumerable (List) of Items used by Converter, output: IEnumerable (List)</param>
		/// <param name="getConverterFunction">func with an item or null and an equal output of getListFunction, which returns an Converter, output: Converter</param>
		/// <param name="equalsItemFunction">func with an Item and an string array, returns an bool, if item in list</param>
		// ReSharper disable once TooManyDependencies
		public DynamicListConverterField([NotNull] string name, [LocalizationRequiredAttribute, CanBeNull] string description, [NotNull] Func<TData, IEnumerable<TConverterListData>> getListFunction, [NotNull] Func<TData, IEnumerable<TConverterListData>, IConverter> getConverterFunction, [NotNull] Func<TConverterListData, string[], bool> equalsItemFunction)
			: this(name, description,
				(data, _) => getListFunction(data),
				(data, convList,_) => getConverterFunction(data, convList),
				equalsItemFunction)
		{
		}

		/// <summary>
		/// Creates an new instance of DynamicFieldConverterField with a settings dictionary as parameter for the getList and getConverter Methods
		/// </summary>
		/// <param name="name">Name of the field</param>
		/// <param name="description">Description of the Field</param>
		/// <param name="getListFunction">getList Method</param>
		/// <param name="getConverterFunction">getConverter Method</param>
		/// <param name="equalsItemFunction">"equalsItem" Method</param>
		public DynamicListConverterField([NotNull] string name, [LocalizationRequiredAttribute, CanBeNull] string description, [NotNull] Func<TData, IDictionary<string, object>, IEnumerable<TConverterListData>> getListFunction, [NotNull] Func<TData, IEnumerable<TConverterListData>, IDictionary<string, object>, IConverter> getConverterFunction, [NotNull] Func<TConverterListData, string[], bool> equalsItemFunction)
		{
			Name = name;
			Description = description;
			m_getListFunction = getListFunction;
			m_getConverterFunction = getConverterFunction;
			m_equalsItemFunction = equalsItemFunction;
		}

		public override string Name { get; }

		/// <summary>
		/// Type of inner Settings
		/// </summary>
		public override Type SettingsType => typeof(DynamicListConverterFieldSettings<TConverter, TConverterListData>);


		/// <summary>
		/// Get Value, with support of inner settings
		/// </summary>
		/// <param name="data">Object to use</param>
		/// <param name="parameter">settings or FieldConverterParameters</param>
		/// <param name="settingsDictionary">Data of the Sub-Settings of the Settings that contain this ConverterField</param>
		public override string GetValue(TData data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
		{
			if (parameter is DynamicListConverterFieldSettings<TConverter, TConverterListData> settings)
			{
				return ValueViaConverterFieldSetting(data, settings, settingsDictionary);
			}
			if(parameter is FieldConverterParameters fieldParameters)
			{
				return GetValueConfiguredByFieldConverterParameters(data, fieldParameters, settingsDictionary);
			}

			// Unknown setting types produce an empty string rather than an error.
			return string.Empty;
		}

		[CanBeNull]
		protected virtual IEnumerable<TConverterListData> GetListData(TData data, [CanBeNull] IDictionary<string, object> settingsDictionary)
		{
			return m_getListFunction(data, settingsDictionary);
		}

		private string ValueViaConverterFieldSetting(TData data, DynamicListConverterFieldSettings<TConverter, TConverterListData> settings, IDictionary<string, object> settingsDictionary)
		{
			var listData = GetListData(data, settingsDictionary);
			if (listData == null) return string.Empty;
			// A null result means the output function already produced the final text in
			// alternateReturn.
			listData = FilterListDataByOutputFunction(settings.XmlSettings, listData, out string alternateReturn);
			
			if (listData == null)
			{
				return alternateReturn;
			}

			return GetValueViaConverterFieldSetting(data, settings, settingsDictionary, listData);
		}

		protected string GetValueViaConverterFieldSetting(TData data, IConverterFieldSetting settings, [CanBeNull] IDictionary<string, object> settingsDictionary, IEnumerable<TConverterListData> listData)
		{
			var converter = m_getConverterFunction(data, listData, settingsDictionary);
			// The converter receives the outer settings so nested fields can read them.
			converter.SettingsDictionary = settingsDictionary;
			return ConverterTools.GetValueViaConverterFieldSetting(settings, converter);
		}

		[CanBeNull]
		protected IEnumerable<TConverterListData> FilterListDataByOutputFunction(DynamicListConverterFieldInnerSettings settings, IEnumerable<TConverterListData> listdata, out string alternateReturn)
		{
			if (!string.IsNullOrEmpty(settings.ItemFilter))
			{
				// Filter codes are split on '|'; the split is deferred and repeats for every item
				// enumerated.
				listdata = listdata.Where(l => m_equalsItemFunction(l, settings.ItemFilter.Split('|')));
			}
			switch (settings.OutputFunction)
			{
				case OutputFunction.Count:
					// Count is formatted with "N0" in the current culture, so 1234 may appear as
					// "1,234"; the parameter path uses invariant digits instead.
					alternateReturn = listdata.Count().ToString("N0");
					return null;
				case OutputFunction.First:
					{
						// Entries are reference types, so a null first item is read as an empty
						// list; an empty list gives an empty string, not an empty converter.
						var first = listdata.FirstOrDefault(); 
						if (first != null)
						{
							listdata = new[] { first };
						}
						else
						{
							alternateReturn = string.Empty;
							return null;
						}
					}
					break;
				case OutputFunction.Last:
					{
						var last = listdata.LastOrDefault();
						if (last != null)
						{
							listdata = new[] { last };
						}
						else
						{
							alternateReturn = string.Empty;
							return null;
						}
					}
					break;
			}

			// No output function, or one not listed, keeps the whole filtered list.
			alternateReturn = string.Empty;
			return listdata;
		}

        private string GetValueConfiguredByFieldConverterParameters([CanBeNull] TData data, [NotNull] FieldConverterParameters parameters, IDictionary<string, object> settingsDictionary)
		{
			// A null record or null list gives an empty string before any filter or handler runs.
			if (data == null) return string.Empty;
			var listData = GetListData(data, settingsDictionary);
			if (listData == null) return string.Empty;

			var fieldParameter = ListFieldParameter.ExtractFromFieldConverterParameters(parameters);
			var filteredListData = FilterListByParameters(listData, fieldParameter);

			// Order matters: the item filter, then the list filter, then custom filters, then
			// aggregation, then count or join.
			if (ProcessCustomFilterParameters != null)
			{
				var args = new ProcessCustomFilterParametersEventArgs{ ListData = filteredListData, Parameters = parameters };
				ProcessCustomFilterParameters?.Invoke(args);
				filteredListData = args.ListData;
			}

			if (ProcessAggregateParameter != null)
			{
                var args = new ProcessAggregateParameterEventArgs()
				{
					ListData = filteredListData,
					ListFieldParameter = fieldParameter
				};
				ProcessAggregateParameter?.Invoke(args);
				if (args.Handled)
				{
					return args.Value;
				}
			}

			// Count uses invariant digits with no grouping, e.g. "1234".
			if (fieldParameter.CountOnly) 	return filteredListData.Count().ToString(CultureInfo.InvariantCulture);	
				
            return GetEvaluatedValue(data, filteredListData, fieldParameter);
		}

		private IEnumerable<TConverterListData> FilterListByParameters(IEnumerable<TConverterListData> listData, ListFieldParameter fieldParameters)
		{
			listData = ApplyItemFilter(listData, fieldParameters);
			return ApplyListFilter(listData, fieldParameters.Filter);
		}

		private IEnumerable<TConverterListData> ApplyItemFilter(IEnumerable<TConverterListData> listData, ListFieldParameter fieldParameters)
		{
			string[] itemFilterValues;
			if (!string.IsNullOrEmpty(fieldParameters.ItemFilter))
			{
				itemFilterValues = fieldParameters.ItemFilter.Split('|');
				listData = listData.Where(d => m_equalsItemFunction(d, itemFilterValues));
			}

			return listData;
		}

		private string GetEvaluatedValue(TData data, IEnumerable<TConverterListData> filteredListData, ListFieldParameter fieldParameters)
		{
            // A fresh empty dictionary is passed here, not the caller's settings dictionary.
            var converter = m_getConverterFunction(data, filteredListData, new Dictionary<string, object>());

            if (converter == null)
            {
                return string.Empty;
            }

			// Null or empty entries are left out of the join, so no doubled separators appear.
			var joinToStringOptions = JoinToStringOptions.UnknownToEmpty 
			                          | JoinToStringOptions.SkipNullOrEmptyEntries; 
			if (fieldParameters.DistinctOutput){ joinToStringOptions |= JoinToStringOptions.MakeDistinct;}
			
			var innerSeparator = fieldParameters.Separator;
			var dataFormat = fieldParameters.DataFormat;

			return ConverterTools.GetEvaluateStringValue(converter, innerSeparator, dataFormat, joinToStringOptions);
        }

		private IEnumerable<TConverterListData> ApplyListFilter([NotNull] IEnumerable<TConverterListData> listData, [CanBeNull] string filter)
		{
			// A null or empty filter keeps the list unchanged.
			if (string.IsNullOrEmpty(filter)) return listData;

			var first = false;
			var last = false;
			var filterParas = filter.Split('|');

            var palleAusgefüllt = false;
			// Materialised once so each filter term works on the same full snapshot.
			var listDataList = listData.ToList();
			var temp = (IEnumerable<TConverterListData>)listDataList;
			foreach (var filterPara in filterParas)
			{
				// Whichever of "first" and "last" comes first wins; the other is then ignored.
				// "first|last" picks the first item.
				if ("first".EqualsIC(filterPara))
				{
					if (last == false) first = true;
				}
				else if ("last".EqualsIC(filterPara))
				{
					if (first == false) last = true;
				}
				else
				{
					var filteredData = ApplyListFilterItem(listDataList, filterPara);
					// Results of several terms are concatenated, so an item matching two terms
					// appears twice; if only "first" or "last" are given, the whole list is kept.
					if (palleAusgefüllt)
					{
						temp = temp.Concat(filteredData);
					}
					else
					{
						temp = filteredData;
						palleAusgefüllt = true;
					}
				}
			}

			// First or last is taken from the combined result, after all other terms are applied.
			if (first)
			{
				var firstItem = temp.FirstOrDefault();
				return firstItem != null ? new[] { firstItem } : Array.Empty<TConverterListData>();
			}
			if (last)
			{
				var lastItem = temp.LastOrDefault();
				return lastItem != null ? new[] { lastItem } : Array.Empty<TConverterListData>();
			}

			return temp;
		}

		/// <summary>
		/// By default every term returns the whole list; subclasses override this to filter by a
		/// term.
		/// </summary>
		protected virtual IEnumerable<TConverterListData> ApplyListFilterItem(IEnumerable<TConverterListData> filteredData, string filterValue)
		{
			return filteredData;
		}

		[CanBeNullAttribute]
		public override string Description { get; }
	}
}
