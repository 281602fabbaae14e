namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class AnniversaryConverterFieldInnerSettings_SR
	{

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal AnniversaryConverterFieldInnerSettings_SR()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((resourceMan == null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jalbeno.Core.FieldConverter.ConverterFieldSettings.AnniversaryConverterFieldInnerSettings_SR", typeof(AnniversaryConverterFieldInnerSettings_SR).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string AnniversaryDescription
		{
			get
			{
				return ResourceManager.GetString("AnniversaryDescription", resourceCulture);
			}
		}

		internal static string AnniversaryDisplayFormat
		{
			get
			{
				return ResourceManager.GetString("AnniversaryDisplayFormat", resourceCulture);
			}
		}
	}
}
