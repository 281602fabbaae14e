/*
 * Gives typed access to the base Settings as FieldConverterParameters, the type
 * RapportSumConverterField reads; the getter returns null for any other settings object.
 */
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Framework.Aspose;

namespace Jalbeno.Perso.Rapport
{
	public class RapportSumConverterFieldSettings : ConverterFieldSettingBase
	{
		public FieldConverterParameters XmlSettings
		{
			get => Settings as FieldConverterParameters;
			set => Settings = value;
		}
	}
}
