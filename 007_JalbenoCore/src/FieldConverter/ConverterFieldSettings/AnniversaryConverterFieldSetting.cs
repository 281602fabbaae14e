/*
 * Settings of an anniversary field. The constructor installs an
 * AnniversaryConverterFieldInnerSettings, and XmlSettings exposes it typed, returning null through
 * the as cast if Settings holds another type.
 */
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.FieldConverter.Settings;
using Jalbeno.Core.Localization;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
	public class AnniversaryConverterFieldSetting : ConverterFieldSettingBase
	{
		public AnniversaryConverterFieldSetting()
		{
			Settings = new AnniversaryConverterFieldInnerSettings();
		}

		public AnniversaryConverterFieldInnerSettings XmlSettings
		{
			get => Settings as AnniversaryConverterFieldInnerSettings;
			set => Settings = value;
		}
	}
}
