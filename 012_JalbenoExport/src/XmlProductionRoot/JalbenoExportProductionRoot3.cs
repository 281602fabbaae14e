/*
 * Writes one indented XML file that lists each season overlapping the export period, the
 * productions played in it with their texts and optional team and default cast, and each
 * production's activities with stage, booking state, type, price group, subscriptions, press text,
 * cast and one level of sub-activities. DoExport drives the run: it opens the writer, decides
 * whether cast data is included, loads activities, their sub-activities grouped by parent and,
 * when cast is on, the per-activity casts, then hands everything to WriteProductions. The
 * m_withCast and m_casts fields are set in DoExport before any write method reads them, so the
 * write methods rely on being called from there. Each write method opens and closes its own
 * elements in pairs, so the caller finds the writer at the depth it left it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Export.Xml;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.XmlProductionRoot
{
	[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
	[ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 10)]
	public partial class JalbenoExportProductionRoot3 : ActivityExportBase
	{
		/// <summary>
		/// Cast rows of the exported activities keyed by ActivityId, built in DoExport only when
		/// cast export is on; WriteActivity reads it only while m_withCast is true, so a value left
		/// from an earlier run is not used.
		/// </summary>
		private ILookup<int, ts_DataCast> m_casts;
		/// <summary>
		/// Set at the start of every DoExport and read by the write methods to decide whether any
		/// cast or team lists are written.
		/// </summary>
		private bool m_withCast;

		/// <summary>
		/// The name of the supported export format.
		/// </summary>
		[LocalizationRequired(false)]
		public override string Name => "Jalbeno XML";

		/// <summary>Provides the supported file formats.</summary>
		public override IExportFileFormat[] SupportedExportFormats => new IExportFileFormat[]
		{
			new JalbenoXmlExportFileFormat()
		};

		/// <summary>
		/// A version string, which indicates the version of the function.
		/// </summary>
		public override string Version => "3.0";
		
		/// <summary>
		/// The revision of the provider.
		/// </summary>
		public override string Revision => "4";

		/// <summary>Die Property <c>IsObsolete</c> gibt an ob dieser Provider veraltet ist und nicht mehr verwendet werden sollte.</summary>
		public override bool IsObsolete => true;

		/// <summary>
		/// Writes the file settings.Name + ".xml" into the resolved export path and returns that
		/// single path; for a path "out" and a name "plan" the result is "out\plan.xml" on Windows.
		/// </summary>
		public override ExportResult DoExport(IPlanExport settings)
		{
			string newfile = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");

			// Disposing the writer flushes and closes the file; the root element is closed inside
			// the block so the document is complete before disposal.
			using (XmlWriter writer = GetNewWriter(newfile))
			{
				// Cast is exported only when the cast period is not empty and is not the span from
				// year 1900 to year 3000; a period from 1900 to 3000 yields false, a period ending
				// in any other year yields true.
				m_withCast = !settings.CastExportPeriod.IsEmpty && (settings.CastExportPeriod.Start.Year != 1900 || settings.CastExportPeriod.End.Year != 3000);
				writer.WriteComment("Export by Jalbeno, Provider " + FullName + "." + Revision);
				writer.WriteStartElement("Jalbeno");
				writer.WriteAttributeString("Format", Name);
				writer.WriteAttributeString("Version", Version);
				// The "s" format gives a sortable local timestamp without a time zone offset.
				writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
				writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);

				WriteSettings(writer, settings, m_withCast);

				// One filter object is shared by both loads, and the order matters:
				// GetActivityData sets WithSubActivities to false and the preloads first, and the
				// sub-activity query then needs the loaded activities as its parents.
				var activityfilter = GetActivityFilter(settings.ExportPeriod);

				var activities = GetActivityData(activityfilter);

				// The filter is changed in place, so the sub-activity load keeps the preloads
				// GetActivityData set.
				activityfilter.WithSubActivities = true;
				activityfilter.ParentActivities = activities;
				var subactivities = GetSubActivities(activityfilter);

				if (m_withCast)
				{
					// Casts are limited to the loaded activities and to published, public rows.
					var basiccasts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter(activities)
					{
						OnlyPublished = true,
						OnlyPublic = true
					});
					
					// Roles and persons are loaded before the lookup is built because
					// WriteCastList and WriteCast read Role and Person on every row.
					basiccasts.LoadRoles();
					basiccasts.LoadPersons(PersonPreload.DefaultNoPicture);
					// An ILookup returns an empty sequence for an activity id without casts, so
					// WriteActivity needs no key check.
					m_casts = basiccasts.ToLookup(n => n.ActivityId);
				}

				WriteProductions(writer, activities.LoadStuecke(true, true, true), activities, subactivities, settings);

				writer.WriteEndElement();
			}

			return new ExportResult { ExportedFiles = new[] { newfile } };
		}

		/// <summary>
		/// Groups the filtered activities by their ParentActivity; WriteSubActivities later finds a
		/// group only if the top-level activity equals that key under ts_DataActivity's equality.
		/// </summary>
		private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
		{
			return (from a in new ts_DataActivity_C(ts_evt.aktConnection, filter) group a by a.ParentActivity).ToDictionary(a => a.Key, a => a.ToList());
		}

		/// <summary>
		/// Records the period as yyyy-MM-dd dates and the cast decision as "true" or "false".
		/// </summary>
		private static void WriteSettings(XmlWriter writer, IPlanExport settings, bool withCast)
		{
			writer.WriteStartElement("Exportsettings");
			writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
			writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
			// Boolean.ToString yields "True" or "False", lowered here to the XML spelling.
			writer.WriteElementString("WithCast", withCast.ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Builds the Seasons tree: for each overlapping season, every production whose Seasons
		/// contain it, with its own parts, casts and the activities that fall into that season. The
		/// progress counter rises once per written Production element, so a production in two
		/// seasons is counted twice.
		/// </summary>
		private void WriteProductions(XmlWriter writer, ts_DataProduction_C productions, IEnumerable<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings)
		{
			var maxcount = productions.Count;
			var cnt = 0;
			ReportProgress(cnt, maxcount);

			// The empty default lets the per-production Where calls below run when cast is off;
			// WriteProductionPart then writes no lists anyway.
			IEnumerable<ts_DataBasicCast> basicCasts=Enumerable.Empty<ts_DataBasicCast>();
			if (m_withCast)
			{
				// Only child productions of production parts are queried, so a production's own
				// basic casts are included only when it appears as the child of one of its parts.
				// The trailing Where is deferred and runs again each time the sequence is
				// enumerated per production and part.
				basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection,
				                                    new BasicCastFilter
				                                    {
				                                    	Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),
				                                    	OnlyPublished = true,
				                                    	Productions = productions.SelectMany(p => p.ProductionParts.Select(pp => pp.ChildProduction)).Distinct()
				                                    }).Where(aa => aa.Role.Publish && !aa.IsSecret);
			}

			writer.WriteStartElement("Seasons");
			// Seasons are fetched again here with the same period used for the cast filter.
			foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod))
			{
				writer.WriteStartElement("Season");
				writer.WriteAttributeString("SeasonName", season.Name);
				writer.WriteStartElement("Productions");

				foreach (var production in productions.Where(n => n.Seasons.Contains(season)))
				{
					ReportProgress(++cnt, maxcount);
					writer.WriteStartElement("Production");
					writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
					writer.WriteAttributeString("Title", production.OriginalTitle);

					writer.WriteStartElement("Genre");
					writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
					writer.WriteAttributeString("GenreName", production.Genre.Name);
					writer.WriteEndElement();

					// Narrows the basic casts to this production in this season; the sequence
					// stays deferred until WriteProductionPart enumerates it.
					var productioncasts =
						basicCasts.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season));

					WriteProductionPart(writer, production, productioncasts, m_withCast);

					// Parts whose child is the production itself are skipped, and the rest are
					// ordered by Sort; the query is deferred and runs once for Any and again for
					// the loop.
					var productionparts =
						production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId)
							.OrderBy(n => n.Sort);


					// No ProductionParts element is written for a production without real parts.
					if (productionparts.Any())
					{
						writer.WriteStartElement("ProductionParts");

						foreach (var part in productionparts)
						{
							writer.WriteStartElement("Production");
							writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
							writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
							writer.WriteAttributeString("Sort", part.Sort.ToString());

							// Each part gets the basic casts of its own child production in the
							// same season.
							var partC = basicCasts.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season));

							WriteProductionPart(writer, part.ChildProduction, partC, m_withCast);

							writer.WriteEndElement();
						}

						writer.WriteEndElement();
					}

					// Only activities of this production whose date lies in this season's period
					// are written, so an activity in two overlapping seasons appears under each.
					WriteActivities(writer, activities.Where(n => n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date, false)), subactivities);
					writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModified.ToString("s"));
					writer.WriteEndElement();
				}
				// Closes Productions and then Season, in the reverse order of opening.
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the descriptive texts of a production, skipping empty ones, and, when cast is on,
		/// a ProductionTeamCastList and a DefaultCastList, both written even if empty. Team members
		/// each get their own Role element ordered by role Pos; other basic casts are grouped by
		/// role, so two casts of one role become one Role element with two DefaultCast children.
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

			if (withCast)
			{
				writer.WriteStartElement("ProductionTeamCastList");
				foreach (var pr in team.Where(n => n.Role.IsProductionTeam).OrderBy(n => n.Role.Pos))
				{
					WriteProductionTeam(writer, pr);
				}
				writer.WriteEndElement();

				writer.WriteStartElement("DefaultCastList");
				foreach (var grp in team.Where(n => !n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(n => n.Key.Pos))
				{
					WriteBasicCastAll(writer, grp.Key, grp.ToList());
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes an Activities element, present even when no activity matches, and skips null
		/// entries.
		/// </summary>
		private void WriteActivities([NotNull] XmlWriter writer, [NotNull] IEnumerable<ts_DataActivity> activities, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
		{
			writer.WriteStartElement("Activities");

			foreach (var activity in activities.Where(n => n != null))
			{
				WriteActivity(writer, activity, subactivities);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one Activity element; the child order is stage, booking status, type, price
		/// group, subscriptions, press text, cast list, casted scenes, production parts,
		/// sub-activities and the closing values. The casts come from m_casts, so DoExport must
		/// have built the lookup when cast is on.
		/// </summary>
		private void WriteActivity([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
		{
			writer.WriteStartElement("Activity");
			writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString());
			writer.WriteAttributeString("Start", activity.Start.ToString("s"));
			writer.WriteAttributeString("End", activity.End.ToString("s"));
			writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
			// PublishVK becomes IsBookable and PublishWeb becomes IsPublished, both lowercased.
			writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
			writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());

			// ExActivityId is written only when AuffDetails exist and carry a non-empty
			// ExterneSpielplanID.
			if (activity.AuffDetails != null && !String.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
			{
				writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
			}

			writer.WriteStartElement("Stage");
			writer.WriteAttributeString("StageId", activity.LocationId.ToString());
			writer.WriteAttributeString("StageName", activity.Stage.Name);
			writer.WriteEndElement();

			// BookingStatus is written only when a SaleState is present.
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
			// IsPerformance is "true" only for the Performance category.
			writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
			writer.WriteEndElement();

			WritePriceGroup(writer, activity.EffectivPriceCategory);
			WriteSubscriptions(writer, activity.Subscriptions);
			WritePresstext(writer, activity);

			// Stays empty when cast is off or the lookup was never built.
			var productioncasts = Enumerable.Empty<ts_DataCast>();
			if (m_withCast && m_casts != null)
			{
				productioncasts = m_casts[activity.ActivityId];
			}

			// The activity's own CastList holds only roles of its own production; casts of child
			// productions are written under ProductionParts from the same sequence.
			WriteCastList(writer, productioncasts.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast);

			// Called regardless of m_withCast.
			JalbenoExportProductionRoot10.WriteCastedScenesData(writer, activity.CastedScenes);

			WriteProductionParts(writer, productioncasts, activity);

			// Top-level activities pass the dictionary; nested ones are written with null, so
			// sub-activities go only one level deep.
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
		/// Writes nothing when there is no dictionary, no entry for this activity or a null list;
		/// an empty list still yields an empty SubActivities element.
		/// </summary>
		private void WriteSubActivities([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity, [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
		{
			if (subactivities == null) return;
			List<ts_DataActivity> sa;
			if (!subactivities.TryGetValue(activity, out sa)) return;
			if (sa != null) WriteSubActivities(writer, sa);
		}

		/// <summary>
		/// Mirrors the production-level parts per activity: self-parts skipped, ordered by Sort,
		/// but with a Title attribute instead of ProductionTitle and no Sort attribute. Each part's
		/// cast list is filtered to roles of its child production.
		/// </summary>
		private void WriteProductionParts(XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity)
		{
			var productionparts =
				activity.Production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId)
					.OrderBy(n => n.Sort);

			if (productionparts.Any())
			{
				writer.WriteStartElement("ProductionParts");

				foreach (var part in productionparts)
				{
					writer.WriteStartElement("Production");
					writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString());
					writer.WriteAttributeString("Title", part.ChildProduction.OriginalTitle);
					// With cast off WriteCastList writes nothing, so each part carries only its id
					// and title.
					WriteCastList(writer, casts.Where(n => n.Role.ProductionId == part.ChildProductionId), m_withCast);
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes the activity's press text; when it is empty or marked NotInPress, only a virtual
		/// production writes its ArtisticNote as Title, and any other production writes nothing.
		/// </summary>
		private static void WritePresstext([NotNull] XmlWriter writer, [NotNull] ts_DataActivity activity)
		{
			var pressetext = activity.Pressetext;

			if (pressetext.IsEmpty() || pressetext.NotInPress)
			{
				if (activity.Production.ProductionType == ProductionType.Virtuell)
				{
					writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
					return;	// wenn es eine virtuelle Produktion ist, dann muss der Pressetext trotzdem erfasst werden
				}

				// sonst wird dieser einfach betrachtet, als gäbe es keinen Pressetext
			}
			else
			{
				writer.WriteElementStringIfNotEmpty("Title", pressetext.OriginalTitle);
				writer.WriteElementStringIfNotEmpty("Writer", pressetext.Creator);
				writer.WriteElementStringIfNotEmpty("Text1", pressetext.L10);
				writer.WriteElementStringIfNotEmpty("Text2", pressetext.L20);
				writer.WriteElementStringIfNotEmpty("Text3", pressetext.L30);
				writer.WriteElementStringIfNotEmpty("Text4", pressetext.L40);
				writer.WriteElementStringIfNotEmpty("Text5", pressetext.L50);
				writer.WriteElementStringIfNotEmpty("Text6", pressetext.L60);
				writer.WriteElementStringIfNotEmpty("Text7", pressetext.L70);
			}
		}

		/// <summary>
		/// An empty list produces no Subscriptions element.
		/// </summary>
		private static void WriteSubscriptions([NotNull] XmlWriter writer, [NotNull] IList<ts_DataActivitySubscription> activitySubscriptions)
		{
			if (activitySubscriptions.Count == 0) return;

			writer.WriteStartElement("Subscriptions");

			foreach (var subs in activitySubscriptions)
			{
				writer.WriteStartElement("Subscription");
				writer.WriteAttributeString("SubscriptionId", subs.zuAboNr.ToString());
				writer.WriteAttributeString("Name", subs.Subscription.LongName);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// A missing price category produces no PriceGroup element.
		/// </summary>
		private static void WritePriceGroup([NotNull] XmlWriter writer, [CanBeNull] ts_DataPriceCategory pricegroup)
		{
			if (pricegroup == null) return;

			writer.WriteStartElement("PriceGroup");
			writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString());
			writer.WriteAttributeString("Code", pricegroup.ShortName);
			writer.WriteAttributeString("Range", pricegroup.Name);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes nested activities with a null dictionary, which stops the recursion after one
		/// level.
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
		/// Writes only published roles that are not production team, ordered by role Pos and then
		/// CastOrderIndex; two casts at the same Pos with indexes 2 and 1 come out as 1 then 2.
		/// With cast off no CastList element is written.
		/// </summary>
		private static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast)
		{
			if (withCast)
			{
				writer.WriteStartElement("CastList");

				foreach (var cast in casts
					.Where(n => !n.Role.IsProductionTeam && n.Role.Publish)
					.OrderBy(n => n.Role.Pos).ThenBy(n => n.CastOrderIndex))
				{
					WriteCast(writer, cast);
				}

				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Rows missing a role, a person or a role type produce no Role element at all.
		/// </summary>
		private static void WriteCast(XmlWriter writer, ts_DataCast cast)
		{
			if (cast.Role == null || cast.Person == null || cast.Role.RoleType == null) return;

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
			WriteCast(writer, cast.Person, cast.CastOrderIndex);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one production team role; the person is added only when the entry is not secret,
		/// always with 1 as its order value.
		/// </summary>
		private static void WriteProductionTeam(XmlWriter writer, ts_DataBasicCast pr)
		{
			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", pr.Role.Pos.ToString());
			writer.WriteAttributeString("GroupSort", pr.Role.Plakat.ToString());
			writer.WriteAttributeString("AlternateGroupSort", pr.Role.Leporello.ToString());
			writer.WriteAttributeString("RoleId", pr.Role.RoleId.ToString());
			writer.WriteAttributeString("RoleName", pr.Role.RoleExport);
			writer.WriteAttributeString("IsStarRole", pr.Role.IsStarRole.ToString().ToLower());
			writer.WriteAttributeString("CategoryId", pr.Role.RoleTypeId.ToString());

			if (pr.Role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", pr.Role.RoleCategory.Name);
			}

			if (!pr.IsSecret)
			{
				WriteCast(writer, pr.Person, 1);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one default cast entry; AlternateNo comes from the group position, and "N0"
		/// formats the understudy rank with the current culture's group separators, so 1234 becomes
		/// "1,234" under en-US.
		/// </summary>
		private static void WriteBasicCast(XmlWriter writer, ts_DataPerson person, int understudyPosition, int index)
		{
			writer.WriteStartElement("DefaultCast");
			writer.WriteAttributeString("AlternateNo", index.ToString());
			writer.WriteAttributeString("UnderstudyRank", understudyPosition.ToString("N0"));
			writer.WriteAttributeString("PersonId", person.PersonId.ToString());
			writer.WriteAttributeString("PersonName", person.LastName);
			writer.WriteAttributeString("PersonFirstname", person.FirstName);
			writer.WriteAttributeString("PersonSearchname", person.KeyName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one Role element with the role attributes, then a DefaultCast child for each
		/// entry in list order without further sorting.
		/// </summary>
		private static void WriteBasicCastAll(XmlWriter writer, ts_DataRole role, IList<ts_DataBasicCast> pr)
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

			foreach (var basiccast in pr)
			{
				WriteBasicCast(writer, basiccast.Person, basiccast.UnderstudyPosition, basiccast.GroupPosition);
			}

			writer.WriteEndElement(); // Role
		}

		/// <summary>
		/// Changes the given filter in place to exclude sub-activities and to preload production,
		/// parents, stage calendar week, status and price category, then loads the activities.
		/// </summary>
		private static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter)
		{
			filter.WithSubActivities = false;
			filter.Preload = ActivityFilter.PreLoading.Production | ActivityFilter.PreLoading.Parents | ActivityFilter.PreLoading.StageCalendarWeek | ActivityFilter.PreLoading.ActivityStatus | ActivityFilter.PreLoading.PriceCategory;

			return new ts_DataActivity_C(ts_evt.aktConnection, filter);
		}

		/// <summary>
		/// Builds the activity filter for the period from nine combined base categories and
		/// excludes locked activities.
		/// </summary>
		[NotNull]
		private static ActivityFilter GetActivityFilter(Zeitraum period)
		{
			return new ActivityFilter(period)
			{
				BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.cPremiere | ts_DataActivityType_C.ts_BaseCategorys.cImmediate | ts_DataActivityType_C.ts_BaseCategorys.cPerformance | ts_DataActivityType_C.ts_BaseCategorys.cRehearsal | ts_DataActivityType_C.ts_BaseCategorys.cRepetition | ts_DataActivityType_C.ts_BaseCategorys.cService | ts_DataActivityType_C.ts_BaseCategorys.cMeeting | ts_DataActivityType_C.ts_BaseCategorys.cAppointment | ts_DataActivityType_C.ts_BaseCategorys.cGeneric,
				WithLocked = false
			};
		}

		/// <summary>
		/// Creates the target directory first because XmlWriter.Create throws when it is missing;
		/// an existing file is overwritten, and output is indented with four spaces.
		/// </summary>
		private static XmlWriter GetNewWriter(string fileName)
		{
			ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
			return XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true, IndentChars = "    " });
		}	
	}
}
