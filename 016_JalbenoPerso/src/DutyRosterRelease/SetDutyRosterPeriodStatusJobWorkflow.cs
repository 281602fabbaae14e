/*
 * Holds the settings for changing a roster period status: a from and a to status, a day count, a
 * notify flag, a roster type to copy to and a mailing list. Its data-class members do nothing:
 * Save and Delete always succeed, and the object never reports itself as new or dirty.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Kontakt;

namespace Jalbeno.Perso.DutyRosterRelease
{
	public class SetDutyRosterPeriodStatusJobWorkflow : IDataClass, IDutyRosterReleaseWorkflow
	{
		public int NumberOfPassedDays { get; set; }

		public ts_DataDutyRosterPeriodStatus FromStatus { get; set; }

		public ts_DataDutyRosterPeriodStatus ToStatus { get; set; }

		public bool NotifyHeadOfDepartment { get; set; }

		public ts_DataRosterType CopyDutyRosterTarget { get; set; }

		public ts_DataMailingList MailingList { get; set; }

		public bool Save(out string message)
		{
			message = null;
			return true;
		}

		public bool IsNew => false;

		public bool IsDirty => false;

		public bool Delete()
		{
			return true;
		}

		public void RejectChanges()
		{
		}
	}
}
