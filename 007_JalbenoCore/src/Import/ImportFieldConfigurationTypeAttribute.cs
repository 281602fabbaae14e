/*
 * Attribute naming the configuration type of an import field class, read by
 * ImportUtilities.GetFieldConfigurationType from the field's runtime type.
 */
using System;
using Jalbeno.Core.Commands;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Import
{
	[BaseTypeRequired(typeof(IConfigurable<object>))]
	public class ImportFieldConfigurationTypeAttribute : Attribute
	{
		public Type ConfigurationType { get; private set; }

		public ImportFieldConfigurationTypeAttribute([NotNull] Type configurationType)
		{
			ConfigurationType = configurationType;
		}
	}
}
