/*
 * Turns groups of contract/role tuples keyed by a work area into mail-merge fields. One static
 * lookup, shared by all instances, holds the single field "persons", and the field prefix is
 * "workareacastgroup.". The "persons" field lists the distinct persons of the group's contracts,
 * ordered by today's contract-department sort key. The "workarea." sub-converter passes the
 * group's key to a work-area converter, or an empty converter when the contracts have no work
 * area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
	public class CastWorkAreaGroupConverter : ConverterBase<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>>
	{
		private static readonly Dictionary<string, Framework.Converter.Interfaces.IConverterField> FieldsLookup;

		static CastWorkAreaGroupConverter()
		{
			// Keyed by field name ignoring case, so "Persons" and "persons" find the same field;
			// two fields with one name would make ToDictionary throw. Contracts without a person
			// are dropped, and sorting comes before Distinct.
			FieldsLookup = new Framework.Converter.Interfaces.IConverterField[]
			{
				new Core.FieldConverter.ConverterFields.DynamicPersonlistConverterField<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>>(data => data.Where(d => d.Item1.Person != null).OrderBy(d => d.Item1.GetContractDepartment(Framework.Tools.Date.Today)?.SortKey).Select(d => d.Item1.Person).Distinct(), "persons", string.Empty)
			}.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
		}

		/// <summary>Without data: for the list of fields (mail merge).</summary>
		public CastWorkAreaGroupConverter() : base((IList<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>>)null) { }

		public CastWorkAreaGroupConverter(IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>> data)
			: base(data)
		{ }

		public CastWorkAreaGroupConverter([CanBeNull] IList<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>> data)
			: base(data)
		{ }

		public CastWorkAreaGroupConverter([CanBeNull] IEnumerable<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>> data)
			: base(data)
		{ }

		public override string FieldNamePrefix => "workareacastgroup.";

		public override Dictionary<string, Framework.Converter.Interfaces.IConverterField> Fields => FieldsLookup;

		/// <summary>
		/// A null group and a group whose key is null are handled apart: the first still gets a
		/// work-area converter (over null), the second only an empty converter.
		/// </summary>
		private Framework.Converter.Interfaces.IConverter GetWorkAreaConverter(IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>> data)
		{
			//There is no workarea
			if (data == null)
			{
				return new WorkAreaConverter((ts_DataWorkArea)null);
			}

			//There are contracts without workarea
			if (data.Key == null)
			{
				return new EmptyConverter();
			}

			return new WorkAreaConverter(data.Key);
		}

		/// <summary>
		/// A new dictionary is built on each get; its only entry routes the "workarea." prefix to
		/// GetWorkAreaConverter.
		/// </summary>
		public override Dictionary<string, Func<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>, Framework.Converter.Interfaces.IConverter>> SubConverter => new Dictionary<string, Func<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>, Framework.Converter.Interfaces.IConverter>>
		{
			{ "workarea.", GetWorkAreaConverter }
		};
	}
}
