using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Enum that describes the tolerance that is used to distribute the work load between persons.
	/// Please don't change the order of the enum values. These values will be used also in our other applications.
	/// </summary>
	[TypeConverter(typeof(LocalizedEnumConverter))]
	public enum TsPlaningMode
	{
		/// <summary>
		/// not plan this person
		/// </summary>
		NoPlan = 0,
		/// <summary>
		/// The minimum tolerance: involve less persons but with more load for each person
		/// </summary>
		Minimum = 1,
		/// <summary>
		/// The normal tolerance
		/// </summary>
		Balanced = 2,
		/// <summary>
		/// The maximum tolerance: involve more persons but with less load for each person
		/// </summary>
		Maximum = 3,
	}
}
