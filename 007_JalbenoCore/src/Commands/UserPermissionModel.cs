/*
 * Holds the owner-group permissions, role names and season ids that
 * SecurityService.SetUserPermissions copies onto a user. The constructor creates an empty list for
 * each, so none starts out null.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.Core.Commands
{
	[XmlRoot]
	[Serializable]
	public class UserPermissionModel
	{
		public UserPermissionModel()
		{
			Roles = new List<string>();
			Permissions = new List<PermissionModellData>();
			Seasons = new List<int>();
		}

		public List<PermissionModellData> Permissions
		{
			get;
			set;
		}

		public List<string> Roles
		{
			get;
			set;
		}

		public List<int> Seasons
		{
			get;
			set;
		}
	}
}
