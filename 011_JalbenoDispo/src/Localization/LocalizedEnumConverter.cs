/*
 * Enum type converter that resolves names for type t through this assembly's resource manager.
 */
using System;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Dispo.Localization
{
	internal class LocalizedEnumConverter : ResourceEnumConverter
	{
		public LocalizedEnumConverter(Type t) : base(t, Resources.ResourceManager)
		{
		}
	}
}
