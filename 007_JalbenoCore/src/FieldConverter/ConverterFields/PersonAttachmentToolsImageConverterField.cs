/*
 * Provides a person image from attachments for documents whose data pairs a person with letter
 * extras. The tuple entry point hands only the person to the base attachment image logic.
 * Filtering is narrowed by a special usage taken from stored settings or from a "SpecialType"
 * parameter. When a usage is given, only the first attachment with that usage is kept; otherwise
 * the base filtering applies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public class PersonAttachmentToolsImageConverterField : AttachmentToolsImageConverterField<IPersonAttachmentToolsService, ts_DataPerson, IPersonDataClassAttachment>,
		IImageConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>>
	{
		public PersonAttachmentToolsImageConverterField([Localizable(false)] string name) : this(name, string.Empty)
		{
		}

		public PersonAttachmentToolsImageConverterField([Localizable(false)] string name, [Localizable(true)] string description) : base(name, description)
		{
		}

		public System.IO.Stream GetImageStream(Tuple<ts_DataPerson, ZusatzDatenBrief> data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary, IConverterContext converterContext)
		{
			// A null tuple becomes a null person here instead of throwing a
			// NullReferenceException.
			return base.GetImageStream(data?.Item1, parameter, settingsDictionary, converterContext);
		}

		protected override IEnumerable<IPersonDataClassAttachment> FilterAttachments(IEnumerable<IPersonDataClassAttachment> attachments, ts_DataPerson data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary, IConverterContext converterContext)
		{
			var specialUsages = GetSpecialUsagesFilter(parameter);
			if (specialUsages != null)
			{
				// Take(1) keeps only the first match in the incoming order, and the result is
				// empty when nothing matches. Equals compares the boxed usage values.
				return attachments.Where(a => Equals(a.SpecialUsages, specialUsages)).Take(1);
			}

			return base.FilterAttachments(attachments, data, parameter, settingsDictionary, converterContext);
		}

		private static SpecialUsages? GetSpecialUsagesFilter(IConverterFieldSetting parameter)
		{
			if (parameter is PersonImageAttachmentConverterFieldSettings set)
			{
				// A stored setting without SpecialImageType returns null, so base filtering
				// applies.
				return set.XmlSettings.SpecialImageType;
			}

			if (parameter is FieldConverterParameters param)
			{
				if (param.Parameters.TryGetValue("SpecialType", out var specialTypeString))
				{
					// Enum.TryParse without ignoreCase is case-sensitive and also accepts numeric
					// strings. A value that fails to parse falls through to null.
					if (Enum.TryParse<SpecialUsages>(specialTypeString, out var specialType))
					{
						return specialType;
					}
				}
			}

			return null;
		}

		public override Type SettingsType => typeof(PersonImageAttachmentConverterFieldSettings);
	}
}
