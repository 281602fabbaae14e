namespace Jalbeno.Dispo.Cast.Overlapping
{
	/// <summary>
	///		CastConflictExclude
	/// </summary>
	public class CastConflictExclude
	{
		/// <summary>
		///		Getter / Setter for CastConflictExcludeId
		/// </summary>
		public int CastConflictExcludeId { get; set; }

		/// <summary>
		///		Getter / Setter for ActivityId1
		/// </summary>
		public int ActivityId1 { get; set; }

		/// <summary>
		///		Getter / Setter for ActivityId2
		/// </summary>
		public int? ActivityId2 { get; set; }

		/// <summary>
		///		Getter / Setter for PersonId
		/// </summary>
		public int? PersonId { get; set; }

		/// <summary>
		///		Getter / Setter for ConflictType
		/// </summary>
		public CastConflictType ConflictType { get; set; }

		/// <summary>
		///		Getter / Setter for AbsencePersonStatusId
		/// </summary>
		public int? AbsencePersonStatusId { get; set; }

		/// <summary>
		///		Getter / Setter for RoleId
		/// </summary>
		public int? RoleId { get; set; }

		/// <summary>
		///		Getter / Setter for Note
		/// </summary>
		public string Note { get; set; }

		/// <summary>
		///		CastConflictExclude
		/// </summary>
		public CastConflictExclude()
		{
		}

		/// <summary>
		///		Defines the possible Types of conflicts
		/// </summary>
		public enum CastConflictType
		{
			/// <summary>
			///		Person with the same role at two activities
			/// </summary>
			Overlapping = 1,
			/// <summary>
			///		Person is absent because of an absence special duty
			/// </summary>
			Absence = 2,
			/// <summary>
			///		Person has no cast in a CastShiftRolePlan activity
			/// </summary>
			NoCast = 3
		}
	}
}
