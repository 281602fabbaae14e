/*
 * Value key that pairs an optional activity type with a role type. Two separately built instances
 * with the same pair compare and hash as equal, so the matrix can look a cell up with a freshly
 * created key.
 */
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.BedarfsPlan
{
	public class AuffTypABGruppe
	{
		[CanBeNull]
		public ts_DataActivityType ActivityType { get; set; }

		public ts_DataRoleType WorkAreaGroup { get; set; }

		public static bool operator ==(AuffTypABGruppe c1, AuffTypABGruppe c2) => Equals(c1, c2);

		public static bool operator !=(AuffTypABGruppe c1, AuffTypABGruppe c2) => !Equals(c1, c2);

		protected bool Equals(AuffTypABGruppe other)
		{
			return Equals(ActivityType, other.ActivityType) && Equals(WorkAreaGroup, other.WorkAreaGroup);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact type check means an instance of a subclass never equals a base instance.
			if (obj.GetType() != GetType()) return false;
			return Equals((AuffTypABGruppe) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// A null part contributes 0, and multiplying the first hash by 397 before the XOR
				// keeps two equal part hashes from cancelling to 0.
				return ((ActivityType != null ? ActivityType.GetHashCode() : 0) * 397) ^ (WorkAreaGroup != null ? WorkAreaGroup.GetHashCode() : 0);
			}
		}
	}
}
