/*
 * Hands the base converter an enum type and this project's resource manager.
 */
namespace Jalbeno.DataTypes.Tools;

using Framework.Localization;

class LocalizedEnumConverter: ResourceEnumConverter
{
	public LocalizedEnumConverter(Type t)
		: base(t, Properties.Resources.ResourceManager)
	{
	}
}
