/*
 * Abstract base for converter fields that deliver an image as a stream instead of text. Subclasses
 * supply the name, description, settings type and the stream itself. The Word settings type and
 * preload section default to null, and new-settings setup does nothing by default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
	public abstract class ImageConverterField<T> : IImageConverterField<T>
	{
		#region Contructors

		protected ImageConverterField()
		{
		}

		#endregion

		#region IConverterField Members

		[NotNull]
		[Localizable(false)]
		public abstract string Name { get; }

		[CanBeNull]
		public abstract Type SettingsType { get; }

		[CanBeNull]
		public abstract Stream GetImageStream(T data, IConverterFieldSetting parameter, [CanBeNull] IDictionary<string, object> settingsDictionary,
			[NotNull] IConverterContext converterContext);

		[CanBeNull]
		public abstract string Description { get; }

		public virtual void InitializeNewSettings([NotNull] IConverterFieldSetting settings)
		{
		}

		[CanBeNull]
		public virtual Type WordSettingsType => null;

		public virtual PreloadSection? DataToPreload => null;

		public ObsoleteAttribute Obsolete { get; set; }

		public Importance SuggestionImportance { get; set; }

		#endregion

		/// <summary>
		/// Returns Name, so a field prints as its name.
		/// </summary>
		public override string ToString() => Name;
	}
}
