/*
 * Exposes a contract tracking entry's status name, short status name, note, deadline date and
 * tracking date as named fields under the prefix "contracttracking.". Field names ignore case. The
 * converter can be built over a single entry, a list or a sequence, and each is passed to the base
 * converter.
 */
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using System;
using System.Collections.Generic;
using System.Linq;

using T = System.Collections.Generic.Dictionary<string, object>;
using DependencyType = System.Collections.Generic.IDictionary<string, string>;

namespace Jalbeno.Core.FieldConverter
{
	public class ContractConfirmationTrackingConverter : ConverterBase<ts_DataPersContractTracking>
	{
		/// <summary>
		/// The date fields use the date-time field type, while the text fields read the status or
		/// note directly. ToDictionary throws on a duplicate name.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
		{
			new DynamicConverterField<ts_DataPersContractTracking>("statusname", (a , b) => a.ContractTrackingStatus.Name),
			new DynamicConverterField<ts_DataPersContractTracking>("statusnameshort", (a , b) => a.ContractTrackingStatus.NameShort),
			new DynamicConverterField<ts_DataPersContractTracking>("note", (a,b) => a.Note),
			new DynamicDateTimeConverterField<ts_DataPersContractTracking>("deadlinedate", a => a.DeadlineDate),
			new DynamicDateTimeConverterField<ts_DataPersContractTracking>("trackingdate", a => a.TrackingDate),
		}.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Accepts a null entry; ContractConfirmationConverter passes one when it has no
		/// confirmation.
		/// </summary>
		public ContractConfirmationTrackingConverter(ts_DataPersContractTracking data) : base(data) { }
		public ContractConfirmationTrackingConverter([CanBeNull] IList<ts_DataPersContractTracking> data) : base(data) { }
		public ContractConfirmationTrackingConverter([CanBeNull] IEnumerable<ts_DataPersContractTracking> data) : base(data) { }
		public override string FieldNamePrefix => "contracttracking.";
		public override Dictionary<string, IConverterField> Fields => FieldsLookup;
	}
}
