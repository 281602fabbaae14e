/*
 * Exposes a price category's short name and name as text fields under the "prices." prefix. The
 * fields come from one static table shared by all instances and are looked up ignoring case. An
 * instance can wrap a list of categories, a single category, or none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
	public class PriceGroupConverter : ConverterBase<ts_DataPriceCategory>, IConverter
	{
		/// <summary>
		/// "priceRange" returns the same Name as "name" and is marked obsolete in its favour. Both
		/// fields carry the price-range description text.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> FieldsLookup =
			new List<IConverterField>
				{
					new DynamicConverterField<ts_DataPriceCategory>("shortName", Properties.Resources.PriceGroupConverter_FieldDescription_ShortName,
					                                                (a, b) => a.ShortName),
					new DynamicConverterField<ts_DataPriceCategory>("name", Properties.Resources.PriceGroupConverter_FieldDescription_PriceRange,
					                                                (a, b) => a.Name),
					new DynamicConverterField<ts_DataPriceCategory>("priceRange", Properties.Resources.PriceGroupConverter_FieldDescription_PriceRange,
					                                                (a, b) => a.Name)
					{
						Obsolete = new ObsoleteAttribute("use Name")
					},
				}.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

		public PriceGroupConverter(IList<ts_DataPriceCategory> data)
			: base(data)
		{
		}

		/// <summary>A converter over one missing price category, for listing the fields.</summary>
		public PriceGroupConverter() : this((ts_DataPriceCategory)null) { }

		/// <summary>
		/// The cast on null in the parameterless constructor selects this overload rather than the
		/// list one.
		/// </summary>
		public PriceGroupConverter([CanBeNull] ts_DataPriceCategory data)
			: base(data)
		{
		}

		public override string FieldNamePrefix => "prices.";

		public override Dictionary<string, IConverterField> Fields => FieldsLookup;
	}
}
