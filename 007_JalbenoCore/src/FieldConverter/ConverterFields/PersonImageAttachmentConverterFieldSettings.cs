/*
 * Wraps the person image inner settings in the common field setting base and builds them from a
 * field name. FromFieldName accepts "$" followed by a special usage name, an integer category id,
 * or a category code. It returns null when the name is empty or nothing matches.
 */
using System;
using System.Globalization;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class PersonImageAttachmentConverterFieldSettings : ConverterFieldSettingBase
	{
		/// <inheritdoc />
		public PersonImageAttachmentConverterFieldSettings()
		{
			// XmlSettings casts Settings, so it reads null if Settings is later replaced by an
			// object of another type.
			Settings = new PersonImageAttachmentConverterFieldInnerSettings();
		}

		public PersonImageAttachmentConverterFieldInnerSettings XmlSettings
		{
			get => Settings as PersonImageAttachmentConverterFieldInnerSettings;
			set => Settings = value;
		}

		[CanBeNull]
		public static PersonImageAttachmentConverterFieldSettings FromFieldName(string fieldName, IDataCache basicCache)
		{
			if (string.IsNullOrEmpty(fieldName))
				return null;
			if (fieldName.StartsWith("$"))
			{
				// The text after "$" is parsed ignoring case. If parsing fails, the method returns
				// null and does not try the text as a category code.
				if (Enum.TryParse<SpecialUsages>(fieldName.Substring(1), true, out var specialType))
				{
					// The nested initializer sets SpecialImageType on the inner settings object
					// the constructor already created.
					return new PersonImageAttachmentConverterFieldSettings { XmlSettings = { SpecialImageType = specialType } };
				}

				return null;
			}

			// Any invariant-culture integer is taken as a primary key, and an unknown key returns
			// null without trying a code. A category whose code is numeric can therefore only be
			// reached by its id.
			if (int.TryParse(fieldName, NumberStyles.Integer, CultureInfo.InvariantCulture, out var code))
			{
				var attachmentCategory = basicCache.GetDataByPrimaryKeyOrDefault<ts_DataPersonAttachmentCategory_C, ts_DataPersonAttachmentCategory>(code);
				if (attachmentCategory != null)
					return new PersonImageAttachmentConverterFieldSettings { XmlSettings = { AttachmentCategory = attachmentCategory } };
				return null;
			}

			if (!string.IsNullOrEmpty(fieldName))
			{
				// Codes are compared ordinally, ignoring case, and the first matching category in
				// list order wins.
				var attachmentCategory = basicCache.GetMasterDataList<ts_DataPersonAttachmentCategory_C, ts_DataPersonAttachmentCategory>()
					.FirstOrDefault(c => string.Equals(fieldName, c.Code, System.StringComparison.OrdinalIgnoreCase));
				if (attachmentCategory != null)
					return new PersonImageAttachmentConverterFieldSettings { XmlSettings = { AttachmentCategory = attachmentCategory } };
				return null;
			}

			return null;
		}

	}
}
