/*
 * Stores which department to work on and which of three shifts to show. In XML the department is
 * written as its id, and -1 stands for no department.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.BedarfsPlan
{
	/// <summary>
	/// Contains data how the we want to work on theater works plans.
	/// </summary>
	public class VelmetraWorksSettings
	{
		[XmlIgnore]
		public ts_DataDepartment Department { get; set; }

		[XmlAttribute(AttributeName = "Department")]
		public int DepartmentXml
		{
			set
			{
				// -1 maps to null, so null written as -1 reads back as null.
				if (value == -1)
				{
					Department = null;
					return;
				}

				// The cache result is assigned as it is, whatever it returns for an unknown id.
				Department = ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDepartment_C, ts_DataDepartment>(value);
			}
			get
			{
				if (Department == null)
				{
					return -1;
				}
				else
				{
					return Department.DepartmentId;
				}
			}
		}

		public bool ShowShift1 { set; get; }
		public bool ShowShift2 { set; get; }
		public bool ShowShift3 { set; get; }
	}
}
