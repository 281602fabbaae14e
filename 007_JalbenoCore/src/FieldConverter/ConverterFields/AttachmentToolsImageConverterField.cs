/*
 * Picks one image attachment of a data object and returns its content as a stream for a converter
 * field. GetImageStream gets the attachment service from the converter context and fetches the
 * object's attachments. It keeps the image attachments, narrows them with FilterAttachments and
 * opens the first one left. FilterAttachments builds its filter through CreateFilter, either from
 * raw key/value field parameters parsed by the nested ImageConverterFilter or from typed settings.
 * It then applies a category rule and an image-number rule. A missing data object, a failed
 * service call or an empty result ends in null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	/// <summary>
	/// Name and Description are fixed at construction; subclasses choose the service, data and
	/// attachment types and may override FilterAttachments.
	/// </summary>
	public abstract class AttachmentToolsImageConverterField<TService, TDataClass, TAttachment> : ImageConverterField<TDataClass>
		where TService : IAttachmentToolsService<TDataClass, TAttachment>
		where TDataClass : class, IDataClass
		where TAttachment : IDataClassAttachment
	{
		#region Constructors

		/// <summary>
		/// A field built with this constructor has an empty description.
		/// </summary>
		protected AttachmentToolsImageConverterField([Localizable(false)] string name)
			: this(name, string.Empty)
		{
		}

		protected AttachmentToolsImageConverterField([Localizable(false)] string name, [Localizable(true)] string description)
		{
			Name = name;
			Description = description;
		}

		#endregion

		public override string Name { get; }
		public override string Description { get; }

		[CanBeNull]
		public override Stream GetImageStream([CanBeNull] TDataClass data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary,
			IConverterContext converterContext)
		{
			// With no data object there is nothing to look up, so the service is not even
			// requested.
			if (data == null) return null;

			TService attachmentToolsService = converterContext.GetService<TService>();

			OperationResult<IList<TAttachment>> getAttachmentsResult = attachmentToolsService.GetAttachments(data);

			// A failed lookup and a missing list are treated the same as having no image.
			if (!getAttachmentsResult.Success || getAttachmentsResult.ReturnValue == null) return null;

			// Only attachments flagged as images reach the filter, so image numbers count image
			// attachments only.
			IEnumerable<TAttachment> attachments = getAttachmentsResult.ReturnValue.Where(a => a.IsImage);

			attachments = FilterAttachments(attachments, data, parameter, settingsDictionary, converterContext);

			TAttachment attachment = attachments.FirstOrDefault();

			return attachment != null ? GetImageStream(attachmentToolsService, attachment) : null;
		}

		protected virtual IEnumerable<TAttachment> FilterAttachments(IEnumerable<TAttachment> attachments, TDataClass data, IConverterFieldSetting parameter,
			IDictionary<string, object> settingsDictionary, IConverterContext converterContext)
		{
			IImageConverterFilter filter = CreateFilter(parameter);

			if (filter != null)
			{
				// The check is on the attachment type itself, so category rules are ignored for
				// attachment types that can't carry a category; the casts in the lambdas below
				// depend on this check.
				if (typeof(ICategorizableDataClassAttachment).IsAssignableFrom(typeof(TAttachment)))
				{
					// A category id takes precedence over a category code, and attachments without
					// a category match neither, because the null-conditional access gives null
					// there.
					if (filter.CategoryId.HasValue)
					{
						attachments = attachments.Where(a => ((ICategorizableDataClassAttachment)a).AttachmentCategory?.CategoryID == filter.CategoryId.Value);
					}
					else if (!string.IsNullOrEmpty(filter.CategoryCode))
					{
						attachments = attachments.Where(a => string.Equals(filter.CategoryCode, ((ICategorizableDataClassAttachment)a).AttachmentCategory?.Code, StringComparison.OrdinalIgnoreCase));
					}
				}

				if (filter.ImageNumber.HasValue)
				{
					// Image numbers are 1-based: number 3 skips two images, so the third comes
					// first; 0, 1 or a negative value leaves the list as it is. A number past the
					// end leaves nothing, and the caller then returns null.
					if (filter.ImageNumber.Value >= 2)
					{
						attachments = attachments.Skip(filter.ImageNumber.Value - 1);
					}
				}
			}

			return attachments;
		}

		[CanBeNull]
		static IImageConverterFilter CreateFilter(IConverterFieldSetting parameter)
		{
			// Raw field parameters take priority over typed settings.
			if (parameter is FieldConverterParameters fieldParameters)
			{
				return new ImageConverterFilter(fieldParameters.Parameters);
			}

			// Typed settings carry an image number and, for category-aware settings, a category
			// id; this path never sets a category code.
			if (parameter.Settings is ICommonImageConverterFieldSettings commonSettings)
			{
				var filter = new ImageConverterFilter { ImageNumber = commonSettings.ImageNumber };
				if (commonSettings is IImageConverterCategoryFilterSettings categorySettings)
				{
					filter.CategoryId = categorySettings.AttachmentCategory.CategoryID;
				}

				return filter;
			}

			// Null means FilterAttachments applies no filtering at all.
			return null;
		}

		[CanBeNull]
		protected virtual Stream GetImageStream([NotNull] TService attachmentToolsService, [NotNull] IEnumerable<TAttachment> attachments,
			IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary, IConverterContext converterContext)
		{
			return null;
		}

		[CanBeNull]
		static Stream GetImageStream([NotNull] TService attachmentToolsService, [NotNull] TAttachment attachment)
		{
			// A failed data fetch yields null, just like a missing attachment.
			OperationResult<Stream> attachmentDataResult = attachmentToolsService.GetAttachmentData(attachment, true);

			return attachmentDataResult.Success ? attachmentDataResult.ReturnValue : null;
		}

		#region Nested

		private class ImageConverterFilter : IImageConverterFilter
		{
			public ImageConverterFilter()
			{
			}

			public ImageConverterFilter([NotNull] IDictionary<string, string> parameters)
			{
				// NumberStyles.None accepts digits only, so "-1", " 2" or "+2" fail to parse and
				// leave ImageNumber null.
				if (parameters.TryGetValue("imageNo", out string imageNoString) && int.TryParse(imageNoString, NumberStyles.None, NumberFormatInfo.CurrentInfo, out int imageNo))
				{
					ImageNumber = imageNo;
				}

				// A category value that isn't plain digits is kept as a code: "12" becomes id 12,
				// while "+12" or "Logo" become codes.
				if (parameters.TryGetValue("category", out string categoryString))
				{
					if (int.TryParse(categoryString, NumberStyles.None, NumberFormatInfo.CurrentInfo, out int category))
					{
						CategoryId = category;
					}
					else
					{
						CategoryCode = categoryString;
					}
				}
			}

			#region IConverterFilter Members

			public int? CategoryId { get; set; }

			[CanBeNull]
			public string CategoryCode { get; set; }

			public int? ImageNumber { get; set; }

			#endregion
		}

		/// <summary>
		/// Read-only view used by FilterAttachments; a null member means that rule is not applied.
		/// </summary>
		protected interface IImageConverterFilter
		{
			int? CategoryId { get; }
			[CanBeNull]
			string CategoryCode { get; }
			int? ImageNumber { get; }
		}

		#endregion
	}
}
