/*
 * Exposes a production's partners as a dynamic list field named "partner". GetListFunction reads
 * ProductionPartners, a ProductionPartnerConverter is built from the partner sequence, and an item
 * matches filter entries when EqualsAnyIC matches the partner person's KeyName against them.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Production;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class ProductionPartnerListConverterField :
		DynamicListConverterField<ts_DataProduction, ts_DataProductionPartner, ProductionPartnerConverter>
	{
		public ProductionPartnerListConverterField() : base("partner", GetListFunction,
			(production, partners) => new ProductionPartnerConverter(partners),
			(p, items) => p.Person.KeyName.EqualsAnyIC(items))
		{ }

		private static readonly Func<ts_DataProduction, IEnumerable<ts_DataProductionPartner>> GetListFunction =
			p => p.ProductionPartners;
	}
}
