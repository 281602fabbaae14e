/*
 * Writes one indented XML file that lists the productions of the export period grouped by each
 * overlapping season. Each production carries its texts, optional production-team and default cast
 * lists and its production parts. Each also carries its activities in that season, with stage,
 * booking status, type, price group, subscriptions, press text, cast and sub-activities. DoExport
 * loads the activities, groups their sub-activities by parent and, when cast export is on,
 * preloads the published cast into m_casts before WriteProductions walks seasons and productions
 * and hands activities to WriteActivity. m_withCast is set at the start of every export and read
 * by the instance helpers, so it must be set before any writing starts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Xml;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;


namespace Jalbeno.Export.XmlProductionRoot
{
	[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
	[ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 10)]
	public partial class JalbenoExportProductionRoot5 : ActivityExportBase
	{
		/// <summary>
		/// Cast entries of the exported activities, keyed by ActivityId; filled only when
		/// m_withCast is true and otherwise keeps whatever an earlier export stored, which is why
		/// WriteActivity checks m_withCast as well as null.
		/// </summary>
		private ILookup<int, ts_DataCast> m_casts;
		/// <summary>
		/// Decided once per DoExport from the cast export period and read by WriteProductions,
		/// WriteActivity and WriteProductionParts.
		/// </summary>
		private bool m_withCast;

		[LocalizationRequired(false)]
		public override string Name { get { return "Jalbeno XML"; } }

		public override string Version { get { return "5.0"; } }

		public override string Revision { get { return "5"; } }

		public override bool IsObsolete { get { return true; } }

		public override ExportResult DoExport(IPlanExport settings)
		{
			// The file is named after the export and placed in the resolved export path;
			// XmlWriter.Create overwrites a file of the same name.
			var fileName = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");
			using (XmlWriter writer = GetNewWriter(fileName))
			{
				// Cast is exported only for a non-empty period whose years are not exactly 1900 to
				// 3000: a period from 1900 to 3000 gives false, while 1900 to 2030 gives true.
				m_withCast = settings.CastExportPeriod.IsEmpty == false &&
					(settings.CastExportPeriod.Start.Year != 1900 || settings.CastExportPeriod.End.Year != 3000);
				writer.WriteComment("Export by Jalbeno, Provider " + this.FullName + "." + this.Revision);
				writer.WriteStartElement("Jalbeno");
				writer.WriteAttributeString("Format", this.Name);
				writer.WriteAttributeString("Version", this.Version);
				// Local time in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss), with no offset.
				writer.WriteAttributeString("CreatedOn", System.DateTime.Now.ToString("s"));
				writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);
				WriteSettings(writer, settings, m_withCast);
				// The same filter object is used twice: GetActivityData turns sub-activities off
				// for the main query, then the filter is changed to load only the children of
				// those activities over the same period and categories.
				var filter = GetActivityFilter(settings.ExportPeriod);
				var activities = GetActivityData(filter);
				filter.WithSubActivities = true;
				filter.ParentActivities = activities;
				var subactivities = GetSubActivities(filter);
				if (m_withCast)
				{
					// Only published, public cast of the loaded activities is read; roles and
					// persons are loaded because WriteCastList and WriteCast read Role and Person
					// from every entry.
					var allKindOfCast = new ts_DataCast_C(ts_evt.aktConnection, new Jalbeno.DataClasses.Dispo.CastFilter(activities) { OnlyPublished = true, OnlyPublic = true }, null);
					allKindOfCast.LoadRoles();
					allKindOfCast.LoadPersons(PersonPreload.None);
					// Indexing an ILookup with an absent key yields an empty sequence, so an
					// activity without cast simply gets an empty CastList.
					m_casts = allKindOfCast.ToLookup(n => n.ActivityId);
				}
				// The productions passed here come from the loaded activities, so only productions
				// with at least one activity in the export period are written.
				WriteProductions(writer, activities.LoadStuecke(true, true, true), activities, subactivities, settings);

				writer.WriteEndElement();
			}
			// The result names only the one XML file written above.
			return new ExportResult { ExportedFiles = new string[] { fileName } };
		}

		private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
		{
			// Groups the loaded sub-activities by their ParentActivity object; WriteSubActivities
			// looks children up with the parent activity instance taken from the main activity
			// list.
			return new ts_DataActivity_C(ts_evt.aktConnection, filter, null).GroupBy(a => a.ParentActivity).ToDictionary(a => a.Key, a => a.ToList());
		}

		private static void WriteSettings(XmlWriter writer, IPlanExport settings, bool withCast)
		{
			writer.WriteStartElement("Exportsettings");
			writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
			writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
			// Written as "true" or "false" in lower case, independent of the current culture.
			writer.WriteElementString("WithCast", withCast.ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower());
			writer.WriteEndElement();
		}

		private void WriteProductions(XmlWriter writer, ts_DataProduction_C productions, IEnumerable<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings)
		{
			// count is the number of productions, but processed rises once per production per
			// season it belongs to, so a production in two overlapping seasons advances the
			// progress twice.
			int count = productions.Count;
			int processed = 0;
			ReportProgress(processed, count, null);
			
			IEnumerable<ts_DataBasicCast> allKindOfBasicCast = Enumerable.Empty<ts_DataBasicCast>();
			if (m_withCast)
			{
				// Basic cast is loaded once for all overlapping seasons and for every
				// ChildProduction of every part entry, including entries whose child equals the
				// parent. Roles that are not published and secret entries are dropped. The Where
				// is lazy, so it is re-run each time a team is filtered from it.
				allKindOfBasicCast = new ts_DataBasicCast_C(ts_evt.aktConnection,
					new BasicCastFilter
					{
						Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),										
						OnlyPublished = true,
						Productions = productions.SelectMany(p => p.ProductionParts.Select(pp => pp.ChildProduction)).Distinct(),
						BasicCasts = null
					}, null).Where(n => n.Role.Publish && !n.IsSecret);
			}

			writer.WriteStartElement("Seasons");
			// A production assigned to several overlapping seasons is written once under each of
			// them, with that season's team and activities.
			foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod))
			{
				writer.WriteStartElement("Season");
				writer.WriteAttributeString("SeasonName", season.Name);

				writer.WriteStartElement("Productions");
				// Matches productions to the season by Contains on the production's Seasons
				// collection.
				foreach (var production in productions.Where(n => n.Seasons.Contains(season)))
				{
					ReportProgress(++processed, count, null);

					writer.WriteStartElement("Production");
					writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
					writer.WriteAttributeString("Title", production.OriginalTitle);
					writer.WriteStartElement("Genre");
					writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
					writer.WriteAttributeString("GenreName", production.Genre.Name);
					writer.WriteEndElement();

					// Narrows the preloaded basic cast to this production in this season; the lazy
					// query is evaluated inside WriteProductionPart.
					var team = allKindOfBasicCast.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season));

					WriteProductionPart(writer, production, team, m_withCast);
					// ProductionParts
					var parts = from n in production.ProductionParts
								where n.ChildProductionId != n.ParentProductionId
								orderby n.Sort
								select n;
					// Part entries whose child equals the parent are skipped and the rest follow
					// Sort; the ProductionParts element appears only if at least one remains.
					// After the parts, the activities of this production whose Date lies in the
					// season's period are written, so one activity can appear under more than one
					// season.
					if (parts.Any())
					{
						writer.WriteStartElement("ProductionParts");
						foreach (var part in parts)
						{
							writer.WriteStartElement("Production");
							writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
							writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
							writer.WriteAttributeString("Sort", part.Sort.ToString());

							var ptTeam = allKindOfBasicCast.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season));

							WriteProductionPart(writer, part.ChildProduction, ptTeam, m_withCast);
							writer.WriteEndElement();
						}
						writer.WriteEndElement();
					}

					// Activity
					WriteActivities(writer, activities.Where(n => n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date, false)), subactivities);

					writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModified.ToString("s"));

					writer.WriteEndElement();
				}
				// Closes Productions and then Season, in that order.
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		#region Helper

		/// <summary>
		/// Writes the text fields of one production, each omitted when empty; without cast export
		/// it stops there, so no team or cast list elements appear at all.
		/// </summary>
		private static void WriteProductionPart(XmlWriter writer, ts_DataProduction production, IEnumerable<ts_DataBasicCast> team, bool withCast)
		{
			writer.WriteElementStringIfNotEmpty("Language", production.Language);
			writer.WriteElementStringIfNotEmpty("Writer", production.Creator);
			writer.WriteElementStringIfNotEmpty("Text1", production.L10);
			writer.WriteElementStringIfNotEmpty("Text2", production.L20);
			writer.WriteElementStringIfNotEmpty("Text3", production.L30);
			writer.WriteElementStringIfNotEmpty("Text4", production.L40);
			writer.WriteElementStringIfNotEmpty("Text5", production.L50);
			writer.WriteElementStringIfNotEmpty("Text6", production.L60);
			writer.WriteElementStringIfNotEmpty("Text7", production.L70);
			if (!withCast)
			{
				return;
			}
			writer.WriteStartElement("ProductionTeamCastList");
			// Groups team entries by role; the Pos ordering has no effect on output because the
			// loop below follows production.Roles, and TryGetValue leaves the list null for a role
			// without entries.
			var dicProdTeam = (from t in team where t.Role.IsProductionTeam group t by t.Role into g orderby g.Key.Pos select g).ToDictionary(n => n.Key, n => (n.ToList()));
			// Only published production-team roles of the DISPO module that belong to this very
			// production are written, each as a Role element even when nobody is cast in it.
			foreach (var role in from r in production.Roles where r.OwnerGroup.Modul == ts_Module.DISPO && r.IsProductionTeam && r.Publish && r.ProductionId == production.ProductionId select r)
			{
				dicProdTeam.TryGetValue(role, out List<ts_DataBasicCast> casts);
				WriteProductionTeam(writer, role, casts);
			}
			writer.WriteEndElement();

			writer.WriteStartElement("DefaultCastList");

			// Same grouping as above for the non-team roles, which become the default cast list.
			var dic = (from t in team where !t.Role.IsProductionTeam group t by t.Role into g orderby g.Key.Pos select g).ToDictionary(n => n.Key, n => (n.ToList()));

			foreach (var role in from r in production.Roles where r.OwnerGroup.Modul == ts_Module.DISPO && !r.IsProductionTeam && r.Publish && r.ProductionId == production.ProductionId select r)
			{
				dic.TryGetValue(role, out List<ts_DataBasicCast> basicCastEntries);
				WriteBasicCastAll(writer, role, basicCastEntries);
			}
			writer.WriteEndElement();
		}


		/// <summary>
		/// Null entries in the sequence are skipped; each remaining activity becomes one Activity
		/// element.
		/// </summary>
		private void WriteActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
		{
			writer.WriteStartElement("Activities");
			foreach (var activity in activities.Where(activity => activity != null))
			{
				WriteActivity(writer, activity, subactivities);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one activity with its attributes and child elements; the order of the calls below
		/// fixes the order of the child elements in the XML.
		/// </summary>
		private void WriteActivity([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
		{
			writer.WriteStartElement("Activity");
			writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString());
			writer.WriteAttributeString("Start", activity.Start.ToString("s"));
			writer.WriteAttributeString("End", activity.End.ToString("s"));
			writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
			// Booleans are written via ToString().ToLower(), giving "true" or "false".
			writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
			writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());
			// ExActivityId is written only when details exist and the external id is non-empty.
			if (activity.AuffDetails != null && !string.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
			{
				writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
			}

			writer.WriteStartElement("Stage");
			writer.WriteAttributeString("StageId", activity.LocationId.ToString());
			writer.WriteAttributeString("StageName", activity.Stage.Name);
			writer.WriteEndElement();
			// BookingStatus is written only when details and a sale state both exist.
			if (activity.AuffDetails != null && activity.AuffDetails.SaleState != null)
			{
				writer.WriteStartElement("BookingStatus");
				writer.WriteAttributeString("BookingStatusId", activity.AuffDetails.SaleStateId.ToString());
				writer.WriteAttributeString("BookingStatusName", activity.AuffDetails.SaleState.Name);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("ActivityType");
			writer.WriteAttributeString("ActivityTypeId", activity.ActivityTypeId.ToString());
			writer.WriteAttributeString("Name", activity.ActivityType.Name);
			writer.WriteAttributeString("PublishName", activity.ActivityType.PrintName);
			// True only for activity types whose category is Performance.
			writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
			writer.WriteEndElement();
			WritePriceGroup(writer, activity.EffectivPriceCategory);

			WriteSubscriptions(writer, activity.Subscriptions);

			WritePresstext(writer, activity);

			// Without cast export, or before any cast was loaded, casts stays empty and the cast
			// list writers receive nothing.
			IEnumerable<ts_DataCast> casts = Enumerable.Empty<ts_DataCast>();
			if (m_withCast && m_casts != null)
			{
				casts = m_casts[activity.ActivityId];
			}
			// The main cast list takes only cast whose role belongs to the activity's own
			// production; cast of child productions is written per part by WriteProductionParts.
			WriteCastList(writer, casts.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast);
			JalbenoExportProductionRoot10.WriteCastedScenesData(writer, activity.CastedScenes);
			WriteProductionParts(writer, casts, activity);
			// Sub-activities are written with a null dictionary, so only one level of children is
			// exported.
			WriteSubActivities(writer, activity, subactivities);
			if (activity.AuffDetails != null)
			{
				writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);
			}
			writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
			writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));
			writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModified.ToString("s"));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes nothing, not even an empty SubActivities element, when there is no dictionary, no
		/// entry for this activity or a null child list.
		/// </summary>
		private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
		{
			if (subactivities == null)
			{
				return;
			}
			if (!subactivities.TryGetValue(activity, out List<ts_DataActivity> children))
			{
				return;
			}
			if (children != null)
			{
				WriteSubActivities(writer, children);
			}
		}

		/// <summary>
		/// Lists the activity's production parts, skipping self entries and ordering by Sort; each
		/// part gets the cast whose role belongs to the child production. Without cast export the
		/// Production elements carry only their attributes.
		/// </summary>
		private void WriteProductionParts(XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity)
		{
			var parts = from n in activity.Production.ProductionParts where n.ChildProductionId != n.ParentProductionId
						orderby n.Sort
						select n;
			if (parts.Any())
			{
				writer.WriteStartElement("ProductionParts");
				foreach (var part in parts)
				{
					writer.WriteStartElement("Production");
					writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
					writer.WriteAttributeString("Title", part.ChildProduction.OriginalTitle);
					WriteCastList(writer, casts.Where(n => n.Role.ProductionId == part.ChildProductionId), m_withCast);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// If the press text is empty or marked NotInPress, only productions of type Event get a
		/// Title, taken from the activity's ArtisticNote; otherwise the press text fields are
		/// written, each omitted when empty.
		/// </summary>
		private static void WritePresstext([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity)
		{
			var presstext = activity.Pressetext;
			if (presstext.IsEmpty() || presstext.NotInPress)
			{
				if (activity.Production.ProductionType == ProductionType.Event)
				{
					writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
				}
				return;
			}
			writer.WriteElementStringIfNotEmpty("Title", presstext.OriginalTitle);
			writer.WriteElementStringIfNotEmpty("Writer", presstext.Creator);
			writer.WriteElementStringIfNotEmpty("Text1", presstext.L10);
			writer.WriteElementStringIfNotEmpty("Text2", presstext.L20);
			writer.WriteElementStringIfNotEmpty("Text3", presstext.L30);
			writer.WriteElementStringIfNotEmpty("Text4", presstext.L40);
			writer.WriteElementStringIfNotEmpty("Text5", presstext.L50);
			writer.WriteElementStringIfNotEmpty("Text6", presstext.L60);
			writer.WriteElementStringIfNotEmpty("Text7", presstext.L70);
		}

		/// <summary>
		/// An empty list writes no Subscriptions element.
		/// </summary>
		private static void WriteSubscriptions([NotNull] XmlWriter writer, [NotNull] IList<ts_DataActivitySubscription> activitySubscriptions)
		{
			if (activitySubscriptions.Count == 0)
			{
				return;
			}
			writer.WriteStartElement("Subscriptions");
			foreach (var activitySubscription in activitySubscriptions)
			{
				writer.WriteStartElement("Subscription");
				writer.WriteAttributeString("SubscriptionId", activitySubscription.zuAboNr.ToString());
				writer.WriteAttributeString("Name", activitySubscription.Subscription.LongName);
				writer.WriteEndElement(); //Subscription
			}
			writer.WriteEndElement(); //Subscriptions
		}

		/// <summary>
		/// A null price category writes no PriceGroup element.
		/// </summary>
		private static void WritePriceGroup([NotNull] XmlWriter writer, [CanBeNull] ts_DataPriceCategory pricegroup)
		{
			if (pricegroup == null)
			{
				return;
			}
			writer.WriteStartElement("PriceGroup");
			writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString());
			writer.WriteAttributeString("Code", pricegroup.ShortName);
			writer.WriteAttributeString("Range", pricegroup.Name);
			writer.WriteEndElement(); //PriceGroup
		}

		/// <summary>
		/// Children are written with a null dictionary, so their own sub-activities are never
		/// looked up.
		/// </summary>
		private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities)
		{
			writer.WriteStartElement("SubActivities");
			foreach (var activity in activities.Where(a => a != null))
			{
				WriteActivity(writer, activity, null);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Keeps only published non-team roles, sorted by Role.Pos and then CastOrderIndex: entries
		/// (1,2), (1,1), (2,0) come out as (1,1), (1,2), (2,0).
		/// </summary>
		private static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast)
		{
			if (!withCast)
			{
				return;
			}
			writer.WriteStartElement("CastList");
			var c = (from n in casts where !n.Role.IsProductionTeam && n.Role.Publish orderby n.Role.Pos, n.CastOrderIndex select n);
			foreach (var cast in c)
			{
				WriteCast(writer, cast);
			}
			writer.WriteEndElement();
		}

		private static void WriteCast(XmlWriter writer, ts_DataCast cast)
		{
			// An entry without role, person or role type is skipped silently, writing no Role
			// element.
			if (cast.Role == null || cast.Person == null || cast.Role.RoleType == null)
			{
				return;
			}
			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", cast.Role.Pos.ToString());
			writer.WriteAttributeString("GroupSort", cast.Role.Plakat.ToString());
			writer.WriteAttributeString("AlternateGroupSort", cast.Role.Leporello.ToString());
			writer.WriteAttributeString("RoleId", cast.Role.RoleId.ToString());
			writer.WriteAttributeString("RoleName", cast.Role.RoleExport);
			writer.WriteAttributeString("IsStarRole", cast.Role.IsStarRole.ToString().ToLower());
			writer.WriteAttributeString("CategoryId", cast.Role.RoleTypeId.ToString());
			if (cast.Role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", cast.Role.RoleCategory.Name);
			}
			// The person is written through the WriteCast overload that takes a person and the
			// cast order index.
			WriteCast(writer, cast.Person, cast.CastOrderIndex);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one production-team role with its attributes; a null entry list leaves the Role
		/// element without persons.
		/// </summary>
		private static void WriteProductionTeam(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> castEntries)
		{
			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", role.Pos.ToString());
			writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
			writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
			writer.WriteAttributeString("RoleId", role.RoleId.ToString());
			writer.WriteAttributeString("RoleName", role.RoleExport);
			writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
			writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
			if (role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
			}
			if (castEntries != null)
			{
				// Team members are written in GroupPosition order.
				foreach (var cast in from c in castEntries orderby c.GroupPosition select c)
				{
					WriteCast(writer, cast.Person, cast.GroupPosition);
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one DefaultCast element from the values collected in BasicCastSoloistExportData.
		/// </summary>
		private static void WriteBasicCast(XmlWriter writer, BasicCastSoloistExportData exportData)
		{
			writer.WriteStartElement("DefaultCast");
			writer.WriteAttributeString("Position", exportData.Position.ToString());
			writer.WriteAttributeString("AlternateNo", exportData.AlternateNo.ToString());
			writer.WriteAttributeString("UnderstudyRank", exportData.UnderstudyRank.ToString());
			writer.WriteAttributeString("PersonId", exportData.Person.PersonId.ToString());
			writer.WriteAttributeString("PersonName", exportData.Person.LastName);
			writer.WriteAttributeString("PersonFirstname", exportData.Person.FirstName);
			writer.WriteAttributeString("PersonSearchname", exportData.Person.KeyName);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Carries the person and position values from one basic cast entry to WriteBasicCast.
		/// </summary>
		private struct BasicCastSoloistExportData
		{
			public ts_DataPerson Person { get; set; }
			public int Position { get; set; }
			public int AlternateNo { get; set; }
			public int UnderstudyRank { get; set; }
		}

		/// <summary>
		/// Writes one default cast role like WriteProductionTeam, but its entries become
		/// DefaultCast elements in the order given, with no sorting.
		/// </summary>
		private static void WriteBasicCastAll(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> basicCastEntries)
		{
			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", role.Pos.ToString());
			writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
			writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
			writer.WriteAttributeString("RoleId", role.RoleId.ToString());
			writer.WriteAttributeString("RoleName", role.RoleExport);
			writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString().ToLower());
			writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString());
			if (role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
			}
			if (basicCastEntries != null)
			{
				var soloists = from n in basicCastEntries
   select new BasicCastSoloistExportData
   {
   	// AlternateNo and UnderstudyRank both take UnderstudyPosition, so they always carry the same
   	// number.
   	Person = n.Person, Position = n.GroupPosition, AlternateNo = n.UnderstudyPosition,				
   	UnderstudyRank = n.UnderstudyPosition,
   };
				foreach (var cast in soloists)
				{
					WriteBasicCast(writer, cast);
				}
			}
			writer.WriteEndElement();
		}
		#endregion Helper


		/// <summary>
		/// Changes the filter passed in (sub-activities off, production parts preloaded), which
		/// DoExport then changes again for the sub-activity query.
		/// </summary>
		private static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter)
		{
			filter.WithSubActivities = false;
			filter.Preload = ActivityFilter.PreLoading.ProductionParts;
			var activities = new ts_DataActivity_C(ts_evt.aktConnection, filter, null);
			return activities;
		}

		[NotNull]
		private static ActivityFilter GetActivityFilter(Zeitraum period)
		{
			return new ActivityFilter(period)
			{
				BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Stuecke,
				Status = null,
				WithLocked = false
			};
		}

		private static XmlWriter GetNewWriter(string fileName)
		{
			// Creates the target directory if needed, so XmlWriter.Create does not fail on a
			// missing folder.
			ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
			return XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true, IndentChars = "    " });
		}

		/// <summary>
		/// Offers a single format, JalbenoXmlExportFileFormat.
		/// </summary>
		public override IExportFileFormat[] SupportedExportFormats {
			get {
				return new IExportFileFormat[] { new JalbenoXmlExportFileFormat() };
			}
		}
	}
}
