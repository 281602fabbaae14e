/*
 * Wraps one role for a per-scene view: the constructor indexes the role's scene entries and,
 * optionally, its job steps by scene id, and GetText turns one scene's entry and steps into cell
 * text. GetRoles and FilterRoles pick the roles to show, CreateModels builds one model per role
 * and attaches its cast list when one exists, and Save writes the role back, reporting any error.
 */
using System.Collections.Generic;
using System.Linq;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Role;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Productions.Models;

using System.Drawing;

public class RoleSceneModel
{
	public static readonly Color PreparationColor = Color.PowderBlue;
	public const string CastChar = "X";
	public const string SilentCastChar = "O";

	private readonly ts_DataRole m_role;

	public RoleSceneModel(ts_DataRole role, bool withJobs = true)
	{
		m_role = role;
		// Single throws if the role has two entries for one scene, so each scene id must map to at
		// most one entry.
		RoleSceneBySceneId = role.RoleScene
			.GroupBy(n => n.SceneId)
			.ToDictionary(n => n.Key, n => n.Single());

		// Without jobs, RoleJobStepsBySceneId stays null, so readers must check it.
		if (!withJobs)
			return;

		// Job steps with no scene id are left out of the index.
		var groupedJobSteps = from n in role.RoleJobStep
			where n.SceneId.HasValue
			group n by n.SceneId.Value
			into n
			select new { Key = n.Key, Value = n.ToList() };
		RoleJobStepsBySceneId = groupedJobSteps.ToDictionary(n => n.Key, n => n.Value);
	}

	public string RoleName => m_role.Name;

	public ts_DataRole Role => m_role;

	public static string GetText(ts_DataRoleScene rcs, List<ts_DataRoleJobStep>? steps, bool withCostume)
	{
		string s = string.Empty;
		if (rcs != null)
		{
			// A null entry leaves the marker empty; otherwise silent scenes show O and the rest X.
			s = rcs.IsSilent ? SilentCastChar : CastChar;
		}

		if (withCostume)
		{
			if (rcs != null)
			{
				if (rcs.Costume != null)
				{
					s = s.AddLine(rcs.Costume.Name);
				}

				s = s.AddLine(rcs.Note);
			}

			if (steps != null)
			{
				// Each step gives one line: its description, or its category name when the
				// description is empty.
				s = s.AddLine(steps.JoinToString("\n", n => n.Description == string.Empty ? n.RoleJobStepCategory.Name : n.Description));
			}
		}

		return s;
	}

	public Dictionary<int, List<ts_DataRoleJobStep>> RoleJobStepsBySceneId
	{
		get;
	}

	public Dictionary<int, ts_DataRoleScene> RoleSceneBySceneId
	{
		get;
	}

	public bool CanWriteRoleScenario
	{
		get { return ts_evt.Security.User.CanWriteRoleScenario(Role.OwnerGroup); }
	}

	public IList<ScenarioCast>? ScenarioCast { get; set; }

	public OperationResult Save()
	{
		string error;
		if (m_role.Save(out error))
			return OperationResult.Succeeded();
		return OperationResult.Failed(error);
	}

	public static IList<RoleSceneModel> CreateModels(IEnumerable<ts_DataRole> roles,
		[CanBeNull] Dictionary<ts_DataRole, List<ScenarioCast>> cast, bool withJobs)
	{
		List<RoleSceneModel> models = new List<RoleSceneModel>();
		foreach (var role in roles)
		{
			RoleSceneModel rs = new RoleSceneModel(role, withJobs);
			List<ScenarioCast> rc;
			// A null map, or a role missing from it, leaves ScenarioCast null.
			if (cast != null && cast.TryGetValue(role, out rc))
				rs.ScenarioCast = rc;

			models.Add(rs);
		}

		return models;
	}

	public static IEnumerable<ts_DataRole> GetRoles(ts_DataProduction production,
		HashSet<ts_DataOwnerGroup>? ownerGroupFiler)
	{
		return production.Roles.Where(role => FilterRoles(role, ownerGroupFiler));
	}

	public static bool FilterRoles(ts_DataRole role, HashSet<ts_DataOwnerGroup>? ownerGroupFiler)
	{
		// A null filter keeps every soli or collective role, whatever its owner group.
		return (role.RoleType.IsSoli || role.RoleType.IsCollective) &&
		       (ownerGroupFiler == null || ownerGroupFiler.Contains(role.OwnerGroup));
	}
}
