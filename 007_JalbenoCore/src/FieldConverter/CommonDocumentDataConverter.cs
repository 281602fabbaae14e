/*
 * Exposes CommonDocumentData to the field converter base under the "document." prefix: printdate
 * is formatted from PrintDate, page and pages yield fixed placeholder text, and names starting
 * with "author." go to a converter built for the author. Both lookup tables are static, shared by
 * all instances, and match names ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Contact;

namespace Jalbeno.Core.FieldConverter
{
	public class CommonDocumentDataConverter : ConverterBase<CommonDocumentData>
	{

		#region Static

		/// <summary>
		/// ToDictionary throws on duplicate names, so each field name must be unique regardless of
		/// case.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> FieldsLokup = new IConverterField[]
			{
				new DynamicDateTimeConverterField<CommonDocumentData>("printdate",
					c => c.PrintDate),

				new DynamicConverterField<CommonDocumentData>("page", (data, setting) => "[Page]" ),
                new DynamicConverterField<CommonDocumentData>("pages", (data, setting) => "[Pages]" )

            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

		private static readonly Dictionary<string, Func<CommonDocumentData, IConverter>> SubConverterLookup =
			new Dictionary<string, Func<CommonDocumentData, IConverter>>(StringComparer.OrdinalIgnoreCase)
			{
				{"author.", GetAuthorConverter}
			};

		/// <summary>
		/// Null data still gets a UserConverter with null, while a missing author yields an
		/// EmptyConverter showing "N/A".
		/// </summary>
		[NotNull]
		private static IConverter GetAuthorConverter([CanBeNull] CommonDocumentData commonDocumentData) {
			if (commonDocumentData == null)
				return new UserConverter(null);
			if (commonDocumentData.Author == null)
				return new EmptyConverter("N/A");
			return new UserConverter(commonDocumentData.Author);
		}

		#endregion

		#region Construction

		public CommonDocumentDataConverter([CanBeNull] CommonDocumentData data) : base(data) {
		}
		#endregion

		public override string FieldNamePrefix => "document.";

		public override Dictionary<string, IConverterField> Fields => FieldsLokup;

		public override Dictionary<string, Func<CommonDocumentData, IConverter>> SubConverter => SubConverterLookup;
		
	}
}
