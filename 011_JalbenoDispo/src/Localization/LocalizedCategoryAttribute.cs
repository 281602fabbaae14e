/*
 * Category attribute that resolves its value through this assembly's resource manager.
 */
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Localization
{
	internal class LocalizedCategoryAttribute : LocalizedCategoryAttributeBase
	{
		public LocalizedCategoryAttribute(string value) : base(value, Resources.ResourceManager)
		{
		}
	}
}
