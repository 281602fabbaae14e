/*
 * Makes a person permission record available to field conversion: its id, its write-permission
 * flag and a comma-joined list of localized option flag names. An "ownergroup." sub-converter
 * passes the record's module group on to OwnerGroupConverter. Both lookups are static,
 * case-insensitive and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
	public class PersonPermissionConverter : ConverterBase<ts_DataPersonPermission>
	{
		/// <summary>
		/// The "0" pattern writes the id as a plain integer with no group separators or decimals,
		/// for example 1234 gives "1234".
		/// </summary>
		private static readonly Dictionary<string, IConverterField> FieldLookup =
			new List<IConverterField>
			{
				new DynamicNumberConverterField<ts_DataPersonPermission>("id", data => data.PersonPermissionId, "0"),

				new DynamicBoolConverterField<ts_DataPersonPermission>("hasWritePermission", tuple => tuple.HasWritePermission),

				new DynamicConverterField<ts_DataPersonPermission>("optionFlag", (data, setting) => GetOptionFlags(data.OptionsFlag)),
			}.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Keys end in a dot, so they act as prefixes for fields that belong to the nested
		/// converter.
		/// </summary>
		private static Dictionary<string, Func<ts_DataPersonPermission, IConverter>> SubConverterLookup =
			new Dictionary<string, Func<ts_DataPersonPermission, IConverter>>(StringComparer.OrdinalIgnoreCase)
			{
				{ "ownergroup.", GetOwnergroupConverter},
			};

		/// <summary>
		/// A null record still gets an OwnerGroupConverter, built over a null group. A record with
		/// no module group gets an EmptyConverter instead.
		/// </summary>
		private static IConverter GetOwnergroupConverter(ts_DataPersonPermission data)
		{
			if (data == null)
				return new OwnerGroupConverter(data?.ModulGroup);

			return data.ModulGroup == null ? (IConverter)new EmptyConverter() : new OwnerGroupConverter(data.ModulGroup);
		}

		/// <summary>
		/// Takes the flags set in the enum value, localizes them and joins the localized texts with
		/// ", ". For example, two set flags give "First, Second" in their localized form.
		/// </summary>
		private static string GetOptionFlags(ContactDataPermission permissionFlag)
		{
			var helper = permissionFlag.GetSelectedEnumValues();
			var result = ts_Tools.GetLocalizedEnumValues(helper.ToArray())
				.ToDictionary(k => k.Key, k => k.Value)
				.JoinToString(", ", n => n.Value);
			return result;
		}


		public PersonPermissionConverter([CanBeNull]ts_DataPersonPermission data) : base(data)
		{
		}

		public PersonPermissionConverter([CanBeNull]IList<ts_DataPersonPermission> data) : base(data)
		{
		}

		public PersonPermissionConverter([CanBeNull]IEnumerable<ts_DataPersonPermission> data) : base(data)
		{
		}

		public override string FieldNamePrefix => "personpermission.";
		public override Dictionary<string, IConverterField> Fields => FieldLookup;

		public override Dictionary<string, Func<ts_DataPersonPermission, IConverter>> SubConverter => SubConverterLookup;
	}
}
