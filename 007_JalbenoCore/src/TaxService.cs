/*
 * Looks up a tax rate by type and day in the shared data cache's master tax list, returning 0 when
 * no entry matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Core
{
	public class TaxService : ITaxService
	{
		private IList<ts_DataTaxes> Taxes
		{
			get { return ts_evt.DataCache.GetMasterDataList<ts_DataTaxes_C, ts_DataTaxes>();}
		}

		public float GetTaxValue(ts_DataTaxes.TaxType taxType, DateTime day)
		{
			// The list is fetched from the cache on every call. The first entry whose type matches
			// and whose valid period contains the day is used.
			var tax = Taxes.FirstOrDefault(t => t.SalesTaxType == taxType && t.ValidPeriod.ContainsDate(day, false));
			if (tax == null)
			{
				return 0;
			}
			return tax.SalesTaxValue;
		}

		public void RefreshData()
		{
		}
	}
}
