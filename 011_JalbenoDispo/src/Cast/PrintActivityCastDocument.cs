/*
 * Builds Word cast sheets for activities from Aspose templates and saves them to a stream or file.
 * For each activity, LoadCastData collects the roles, grouped by production id, and the cast
 * entries. If the roles span more than one production, the multi-part template is used; otherwise
 * the single-part one. Templates that contain a "tablestart:partsdata" field get one filled copy
 * with parts merged inline; other templates get one copy per production part. Each copy is filled
 * by a series of region mail merges, then a final plain merge. The documents for all activities
 * are appended onto the first one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using static Jalbeno.DataClasses.Module;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Plan.ActivityCastPlan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Document = Aspose.Words.Document;
using FieldConverterDataSource = Jalbeno.Framework.Aspose.Word.FieldConverterDataSource;

namespace Jalbeno.Dispo.Cast;

public class PrintActivityCastDocument : IPrintActivityCast
{
	public static void CreateCastDocument(IList<ts_DataActivity> activities,
		[CanBeNullAttribute] ts_DataDepartment department, DispoActivityCastPlanSettings printSettings,
		MemoryStream memoryStream, Aspose.Words.SaveFormat format)
	{
		// Returning here matters because the private builder reads docs[0], which would throw for
		// an empty list; the stream is left unwritten.
		if (activities.Count == 0) return;

		var doc = CreateCastDocument(activities, department, printSettings);
		doc.Save(memoryStream, format);
	}

	public void CreateCastDocument(IList<ts_DataActivity> activities, [CanBeNullAttribute] ts_DataDepartment department,
		DispoActivityCastPlanSettings settings, string file)
	{
		if (activities.Count == 0) return;
		var doc = CreateCastDocument(activities, department, settings);
		WordTools.Save(doc, file);
	}

	public void CreateDocument(IList<ts_DataActivity> activities, [CanBeNullAttribute] ts_DataDepartment department,
		ts_DataPlanLayout plan, string file)
	{
		if (activities.Count == 0) return;
		// A null plan casts to null and is caught on the next line, but a layout of any other type
		// makes this cast throw.
		var castPlan = (ts_DataDispoActivityCastPlan)plan;
		// Only the single-part template is checked here, yet InitializeDocument may still choose
		// MultiPartTemplate when roles span several productions.
		if (castPlan == null || castPlan.DispoActivityCastPlanSettings.SinglePartTemplate == null) return;

		CreateCastDocument(activities, department, castPlan.DispoActivityCastPlanSettings, file);
	}

	public string GetFilename([CanBeNullAttribute] ts_DataPlanLayout plan)
	{
		var castPlan = (ts_DataDispoActivityCastPlan)plan;
		// Yields null when the plan, its settings or the template is missing.
		return castPlan?.DispoActivityCastPlanSettings?.SinglePartTemplate?.FileName;
	}

	private static Document CreateCastDocument(IList<ts_DataActivity> activities,
		[CanBeNullAttribute] ts_DataDepartment department, DispoActivityCastPlanSettings settings)
	{
		// The license is loaded before any Aspose document is opened.
		AsposeTools.LoadLicense();
		var docs = new List<Document>(activities.Count);

		foreach (var auff in activities)
		{
			var groupedRoles = LoadCastData(auff, settings, out var cast);
			// Example: roles from production 10 and from part 11 form two groups, so the activity
			// is printed with MultiPartTemplate.
			var isMultipart = groupedRoles.Count > 1;

			InitializeDocument(settings, isMultipart, out var srcDoc, out var dstDoc);

			// The template decides the layout: with a partsdata table region, all parts are merged
			// into one copy; without it, each part becomes its own copy.
			if (!srcDoc.MailMerge.GetFieldNames().Contains("tablestart:partsdata"))
				BuildDocumentWithPartsAsOwnDocuments(groupedRoles, auff, department, settings, srcDoc, dstDoc, cast);
			else
				BuildDocumentWithInlinedParts(groupedRoles, auff, department, settings, srcDoc, dstDoc, cast);

			docs.Add(dstDoc);
		}

		// docs is never empty because both public callers return early on zero activities; later
		// documents keep their own formatting.
		var dstDocSeries = docs[0];
		foreach (var doc in docs.Skip(1))
			dstDocSeries.AppendDocument(doc, Aspose.Words.ImportFormatMode.KeepSourceFormatting);

		return dstDocSeries;
	}

	private static void BuildDocumentWithInlinedParts(List<IGrouping<int, ts_DataRole>> groupedRoles,
		ts_DataActivity activity, [CanBeNullAttribute] ts_DataDepartment department,
		DispoActivityCastPlanSettings settings, Document srcDoc, Document dstDoc, IEnumerable<PossibleCast> cast)
	{
		// All groups are flattened into one role list, and true enables the partsdata region merge
		// in CreateCastDocument.
		IList<ts_DataRole> roles = groupedRoles.SelectMany(g => g).ToList();
		var data = new CastDocumentData(activity, roles, cast, activity.ProductionId, department,
			settings.WithUncastedRoles, true);

		// The template is cloned so srcDoc stays unmerged for any later use.
		var castDoc = srcDoc.Clone();
		CreateCastDocument(data, castDoc);
		WordTools.AppendDoc(dstDoc, castDoc);
	}

	private static void BuildDocumentWithPartsAsOwnDocuments(List<IGrouping<int, ts_DataRole>> groupedRoles,
		ts_DataActivity auff, [CanBeNullAttribute] ts_DataDepartment department, DispoActivityCastPlanSettings settings,
		Document srcDoc, Document dstDoc, IEnumerable<PossibleCast> cast)
	{
		if (groupedRoles.Count > 0)
		{
			// Keys are unique because groupedRoles was built by grouping on ProductionId.
			var roleGroupByProduction = groupedRoles.ToDictionary(g => g.Key, g => g);
			var productionItself = roleGroupByProduction.GetOrDefault(auff.ProductionId);

			// Output order follows Production.ProductionParts, not the order of the groups, and
			// only parts with roles produce a copy.
			foreach (var child in auff.Production.ProductionParts)
			{
				var roleGroupForChild = roleGroupByProduction.GetOrDefault(child.ChildProductionId);
				if (roleGroupForChild == null) continue;

				IEnumerable<ts_DataRole> roles = roleGroupForChild;
				// With several groups, the main production gets no copy of its own; its roles are
				// appended to every other part. Example: groups 10:{A,B} and 11:{C}, with parts 10
				// (itself) and 11, give one copy for 11 with C, A, B. With a single group, that
				// part is printed alone, even if it is the production itself.
				if (groupedRoles.Count > 1)
				{
					// Hauptproduktion wird gesondert behandelt
					if (child.IsItself) continue;

					// bei Parts beinhaltet jede Besetzung die roles der Hauptproduktion
					if (productionItself != null) roles = roles.Concat(productionItself);
				}

				var castDoc = srcDoc.Clone();
				var data = new CastDocumentData(auff, roles.ToList(), cast, child.ChildProductionId, department,
					settings.WithUncastedRoles, false);
				CreateCastDocument(data, castDoc);
				WordTools.AppendDoc(dstDoc, castDoc);
			}
		}
		else
		{
			// this is in case we have an empty table...
			var castDoc = srcDoc.Clone();
			var data = new CastDocumentData(auff, new List<ts_DataRole>(0), cast, auff.ProductionId, department,
				settings.WithUncastedRoles, false);
			CreateCastDocument(data, castDoc);
			WordTools.AppendDoc(dstDoc, castDoc);
		}
	}

	private static List<IGrouping<int, ts_DataRole>> LoadCastData(ts_DataActivity auff,
		DispoActivityCastPlanSettings settings, out IEnumerable<PossibleCast> possibleCasts)
	{
		var castFilter = new CastFilter
		{
			Period = auff.Season.Period,
			Activity = auff,
			WithCover = settings.WithCover,
			OnlyPublished = !settings.WithLooked
		};

		// Without requested casts, only the status with the aktiv id or the Leporello status is
		// kept.
		if (!settings.WithRequested)
			castFilter.CastStatus =
				ts_evt.DataCache.GetMasterDataList<ts_DataCastStatus_C, ts_DataCastStatus>().Where(cs =>
					cs.CastStatusId == (int)ts_DataCastStatus.CastStatusTyp.aktiv ||
					cs.CastStatus == ts_DataCastStatus.CastStatusTyp.Leporello);

		IList<ts_DataOwnerGroup> owners = null;
		// When RoleOwnerIds is null, Owners stays null in the role filter.
		if (settings.RoleOwnerIds != null)
			owners = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(
				settings.RoleOwnerIds);

		var roleFilter = new RoleFilter
		{
			Owners = owners,
			Production = auff.Production,
			Season = auff.Season,
			FilterBySeason = true
		};
		var roles = new ts_DataRole_C(ts_evt.aktConnection, roleFilter);

		// This runs before the SelectSort filtering, on the full role collection.
		if (settings.WithProductionTeam) roles.LoadBesetzungSoli(auff.Season);

		IList<ts_DataRole> availableRoles;
		// Programmheft keeps Publish roles and Leporello keeps PublishByLeporello roles; any other
		// value keeps every loaded role.
		if (settings.SelectAndSort == SelectSort.Programmheft)
			availableRoles = roles.Where(n => n.Publish).ToList();
		else if (settings.SelectAndSort == SelectSort.Leporello)
			availableRoles = roles.Where(n => n.PublishByLeporello).ToList();
		else
			availableRoles = roles;

		// Cast loading is restricted to the roles chosen above.
		castFilter.Roles = availableRoles;
		// The query is deferred: it runs when possibleCasts is enumerated, drops entries without a
		// role and orders by Start.
		var casts =
			from c in new ts_DataCast_C(ts_evt.aktConnection, castFilter)
			where c.Role != null
			orderby c.Start
			select c;

		// For performances with the production team, team casts from the database are replaced by
		// entries built from the team roles' basic cast.
		if (auff.ActivityType.Category == ActivityTypeCategory.Performance && settings.WithProductionTeam)
		{
			possibleCasts =
				(casts.Where(n => !n.Role.IsProductionTeam)
					.Select(n => new PossibleCast(auff, n)).Union(LeadingTeamCast(auff, roles, settings.WithLooked)));
		}
		else
		{
			possibleCasts = casts.Select(n => new PossibleCast(auff, n));
		}

		// Groups come from the roles, not from the casts, so roles without any cast still shape
		// the parts.
		return (from c in availableRoles
			group c by c.ProductionId).ToList();
	}

	private static IEnumerable<PossibleCast> LeadingTeamCast(ts_DataActivity activity, IList<ts_DataRole> roles,
		bool withLooked)
	{
		// LeadingTeamCast receives the full role collection, not the SelectSort subset. Only basic
		// cast entries whose period contains the activity's Date2 are taken.
		IEnumerable<ts_DataBasicCast> cast = roles.Where(n => n.IsProductionTeam)
			.SelectMany(n => n.BasicCast.Where(n2 => n2.Period.ContainsDate(activity.Date2)));

		// Secret entries appear only when looked-at casts are requested.
		if (!withLooked) cast = cast.Where(n => !n.IsSecret);

		return cast.Select(n => new PossibleCast(activity, n.Role, n.Person, n.GroupPosition));
	}

	private static void InitializeDocument(DispoActivityCastPlanSettings settings, bool isMultiPart, out Document srcDoc,
		out Document dstDoc)
	{
		var outputService = Dependency.Resolve<IDocumentOutputService>();
		var template = isMultiPart ? settings.MultiPartTemplate : settings.SinglePartTemplate;
		using (var stream = outputService.GetTemplateStream(template, true))
		{
			srcDoc = new Document(stream);
			// dstDoc keeps the template's styles and settings but has its sections removed, so the
			// appended copies form its whole body.
			dstDoc = srcDoc.Clone();
			dstDoc.Sections.Clear();
		}
	}

	private static void MergeCastList(IList<RoleCastOrNN> cast, Document castDoc, string field)
	{
		// Fresh handlers are created for each region merge.
		var globalHandler = new ConverterFilterMergeFieldHandler(true);
		var globalHandlerChanging = new ConverterFilterMergeFieldNodeChangingHandler();

		WordTools.MailMergeWithRegions(castDoc, field,
			() => new FieldConverterDataSource(new RoleCastOrNNConverter(cast), field), globalHandler,
			globalHandlerChanging);
	}

	private static void CreateCastDocument(CastDocumentData data, Document castDoc)
	{
		// Each category is merged twice, under its Code and under its Name, so templates may use
		// either region name.
		foreach (var category in ts_evt.DataCache.GetMasterDataList<ts_DataRoleTypeCategory_C, ts_DataRoleTypeCategory>())
		{
			MergeCastList(data.GetLeadingTeamCast(category), castDoc, "leadingteam:" + category.Code);
			MergeGroupedCastList(data.GetLeadingTeamCastGroupedByRole(category), castDoc,
				"leadingteamgroupedbyrole:" + category.Code);
			MergeCastList(data.GetLeadingTeamCast(category), castDoc, "leadingteam:" + category.Name);
			MergeGroupedCastList(data.GetLeadingTeamCastGroupedByRole(category), castDoc,
				"leadingteamgroupedbyrole:" + category.Name);
		}

		MergeCastList(data.LeadingTeam, castDoc, "leadingteam");
		MergeGroupedCastList(data.LeadingTeamGroupedByRole, castDoc, "leadingteamgroupedbyrole");

		// markers for casting (e.g. technik..)
		foreach (var owner in ts_evt.DataCache.GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>().Where(n =>
					 ArtisticModulsFlag.HasFlag(n.Modul)))
		{
			MergeCastList(data.Actors.Where(n => n.Role.OwnerGroup == owner).ToList(), castDoc,
				$"actors:{owner}");
			MergeGroupedCastList(data.ActorsGroupedByRole.Where(n => n.Key.OwnerGroup == owner).ToList(), castDoc,
				$"actorsgroupedbyrole:{owner}");
		}

		// The unprefixed regions receive every actor, whatever the owner group.
		MergeCastList(data.Actors, castDoc, "actors");
		MergeGroupedCastList(data.ActorsGroupedByRole, castDoc, "actorsgroupedbyrole");

		MergeCastList(data.Collectives, castDoc, "collectives");
		MergeGroupedCastList(data.CollectivesGroupedByRole, castDoc, "collectivesgroupedbyrole");

		// create similar to actors/collectives/leadingteam by role for work groups (eg Beleuchtung)
		MergeGroupedCastByWorkArea(data.GetCastByWorkArea, castDoc, "castGroupedByWorkArea");

		// This is true only on the inlined path, which passes true when building CastDocumentData.
		if (data.AreProductionPartsSupported)
		{
			var globalHandler = new ConverterFilterMergeFieldHandler(true);
			var globalHandlerChanging = new ConverterFilterMergeFieldNodeChangingHandler();

			WordTools.MailMergeWithRegions(castDoc, "partsdata",
				() => new FieldConverterDataSource(
					new CastDocumentDataConverter(data.ProductionPartsData), "partsdata"),
				globalHandler, globalHandlerChanging);
		}

		// remaining fields for parameters
		WordTools.ExecuteMailMerge(castDoc,
			new FieldConverterDataSource(new CastDocumentDataConverter(data), string.Empty));

		// Regions that no merge filled are removed last.
		castDoc.Accept(new RemoveEmptyRegions());
	}

	/// <summary>
	/// Fills the named region with casts grouped by work area, each entry pairing a contract with
	/// its cast.
	/// </summary>
	private static void MergeGroupedCastByWorkArea(
		IList<IGrouping<ts_DataWorkArea, Tuple<ts_DataContract, RoleCastOrNN>>> cast, Document castDoc, string field)
	{
		var globalHandler = new ConverterFilterMergeFieldHandler(true);
		var globalHandlerChanging = new ConverterFilterMergeFieldNodeChangingHandler();

		WordTools.MailMergeWithRegions(castDoc, field,
			() => new FieldConverterDataSource(new CastWorkAreaGroupConverter(cast), field), globalHandler,
			globalHandlerChanging);
	}

	/// <summary>
	/// Fills the named region with casts grouped by role, using the same handler setup as
	/// MergeCastList.
	/// </summary>
	private static void MergeGroupedCastList(IList<IGrouping<ts_DataRole, RoleCastOrNN>> castGroup, Document castDoc,
		string field)
	{
		var globalHandler = new ConverterFilterMergeFieldHandler(true);
		var globalHandlerChanging = new ConverterFilterMergeFieldNodeChangingHandler();

		WordTools.MailMergeWithRegions(castDoc, field,
			() => new FieldConverterDataSource(new RoleCastOrNNGroupConverter(castGroup), field), globalHandler,
			globalHandlerChanging);
	}
}
