/*
 * Three modes ranging from fixed to dynamic only.
 */
namespace Jalbeno.Dispo.Schedule
{
	public enum DynamicMode
	{
		IsFix,
		PreferredDynamic,
		OnlyDynamic
	}
}
