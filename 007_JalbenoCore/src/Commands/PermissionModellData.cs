/*
 * XML-serializable copy of a permission's group id, options, write right, inheritance flag and
 * area. It is either filled from a ts_DataPermission or built empty, which is the form the XML
 * serializer needs; an empty instance has its area set to None.
 */
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Commands
{
	[System.Serializable]
	[System.Xml.Serialization.XmlRoot]
	public class PermissionModellData
	{
		public PermissionModellData()
		{
			PermissionArea = ts_DataPermission.ts_PermissionArea.None;
		}

		public PermissionModellData(ts_DataPermission permission)
		{
			GroupId = permission.OwnerGroupId;
			OptionsFlag = permission.OptionsFlag;
			Options = permission.Options;
			WritePermission = permission.HasWritePermission;
			PermissionArea = permission.PermissionArea;
			IsInherited = permission.IsInherited;
		}

		public int GroupId { get; set; }
		public int OptionsFlag { get; set; }
		public string Options { get; set; }
		public GroupRight WritePermission { get; set; }
		public bool IsInherited { get; set; }
		public ts_DataPermission.ts_PermissionArea PermissionArea { get; set; }
	}
}
