/*
 * Writes one indented XML file listing the productions that have activities in the export period,
 * each with its seasons and its performances, and the cast of each performance. DoExport opens the
 * writer and writes the root element and the settings block. It then loads the activities and
 * groups their cast entries by activity before handing everything to WriteProductions.
 * WriteProductions calls WriteActivities for each production, and WriteActivities calls WriteCast
 * for each cast entry. All of them write into the single XmlWriter in nesting order, so each start
 * element must be matched by its end element before the next sibling is written.
 */
namespace Jalbeno.Export.XmlProductionRoot;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Xml;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

/// <summary>
/// Links this provider to two settings pages, each named by an assembly-qualified type name string.
/// </summary>
[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)] 
[ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 10)]
public class JalbenoExportProductionRoot : ActivityExportBase
{
	/// <inheritdoc />
	[LocalizationRequired(false)]
	public override string Name => "Jalbeno XML";
	/// <inheritdoc />
	public override string Version => "1.1";
	/// <inheritdoc />
	public override string Revision => "3";
	/// <inheritdoc />
	public override bool IsObsolete => true;

	/// <inheritdoc />
	public override ExportResult DoExport(IPlanExport settings)
	{
		// The file is named after the export settings and placed in the resolved export folder, so
		// a setting named "Weekly" yields "Weekly.xml" there.
		var fileName = Path.Combine(settings.GetResolvedExportPath(), $"{settings.Name}.xml");

		// Disposing the writer at the end of the using block flushes and closes the file before
		// the result lists it as exported.
		using (var writer = GetNewWriter(fileName))
		{
			writer.WriteComment($"Export by Jalbeno, Provider {this.FullName}.{this.Revision}");
			writer.WriteStartElement("Jalbeno");
			writer.WriteAttributeString("Format", this.Name);
			writer.WriteAttributeString("Version", this.Version);
			// The "s" format gives a sortable local timestamp such as yyyy-MM-ddTHH:mm:ss with no
			// time zone offset.
			writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
			writer.WriteAttributeString("CreatedBy", DataClasses.Global.ts_evt.Security.User.FullUserName);

			WriteSettings(writer, settings);

			// The activities are loaded for ExportPeriod, while the next line filters them by
			// CastExportPeriod, so the two periods can differ.
			var activities = GetActivityData(settings.ExportPeriod);

			// Only this filtered list feeds the cast lookup; the full activity list is still
			// written as performances.
			var filteredActivities = activities.Where(n => settings.CastExportPeriod.ContainsDate(n.Date, false)).ToList();

			// GroupBy yields one group per activity, so ToDictionary cannot meet a duplicate key.
			// A performance outside the cast period finds no entry and gets an empty Casts
			// element.
			var castOrProductionTeamsDictionary = CastOrProductionTeamExportModel.GetCast(DataClasses.Global.ts_evt.aktConnection, filteredActivities)
				.GroupBy(n => n.Activity).ToDictionary(n => n.Key, n => n.ToList());

			// The productions are derived from the loaded activities, and the unfiltered
			// activities are passed along to be matched to them by ProductionId.
			WriteProductions(writer, activities.LoadStuecke(true, false, true), activities, castOrProductionTeamsDictionary, settings);

			writer.WriteEndElement();
		}

		return new ExportResult { ExportedFiles = new[] { fileName } };
	}

	private static void WriteSettings(XmlWriter writer, IPlanExport settings)
	{
		writer.WriteStartElement("Exportsettings");

		writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
		writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));

		writer.WriteEndElement();
	}

	private void WriteProductions(XmlWriter writer, ts_DataProduction_C productions, IEnumerable<ts_DataActivity> activities,
								  Dictionary<ts_DataActivity, List<CastOrProductionTeamExportModel>> casts, IPlanExport settings)
	{
		// Progress runs from 0 to the production count, so three productions report 0, 1, 2 and 3.
		var total = productions.Count;
		var current = 0;

		ReportProgress(current, total);

		writer.WriteStartElement("Productions");

		foreach (var production in productions)
		{
			// The counter is pre-incremented so that the last production reports current equal to
			// total.
			ReportProgress(++current, total);

			writer.WriteStartElement("Production");

			writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
			writer.WriteAttributeString("Title", production.OriginalTitle);

			writer.WriteElementStringIfNotEmpty("Language", production.Language);

			writer.WriteStartElement("Genre");
			writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString());
			writer.WriteAttributeString("GenreName", production.Genre.Name);
			writer.WriteEndElement();

			writer.WriteElementStringIfNotEmpty("Writer", production.Creator);
			writer.WriteElementStringIfNotEmpty("Text1", production.L10);
			writer.WriteElementStringIfNotEmpty("Text2", production.L20);
			writer.WriteElementStringIfNotEmpty("Text3", production.L30);
			writer.WriteElementStringIfNotEmpty("Text4", production.L40);
			writer.WriteElementStringIfNotEmpty("Text5", production.L50);
			writer.WriteElementStringIfNotEmpty("Text6", production.L60);
			writer.WriteElementStringIfNotEmpty("Text7", production.L70);

			writer.WriteStartElement("Seasons");

			// Only seasons whose period overlaps the export period are listed. The Seasons element
			// is written even when none match.
			foreach (var season in production.Seasons.Where(n => n.Period.OverlapsWith(settings.ExportPeriod)).ToList())
			{
				writer.WriteStartElement("Season");
				writer.WriteAttributeString("SeasonName", season.Name);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();


			writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModifiedOnWholeProduction.ToString("s"));

			// Performances are matched to this production by ProductionId; a production without
			// matches gets an empty Performances element.
			WriteActivities(writer, activities.Where(n => n.ProductionId == production.ProductionId), casts);

			writer.WriteEndElement();
		}

		writer.WriteEndElement();
	}

	private void WriteActivities(XmlWriter writer, IEnumerable<ts_DataActivity> activities,
								 Dictionary<ts_DataActivity, List<CastOrProductionTeamExportModel>> castDict)
	{
		writer.WriteStartElement("Performances");

		foreach (var activity in activities)
		{
			writer.WriteStartElement("Performance");

			writer.WriteAttributeString("PerformanceId", activity.ActivityId.ToString());
			writer.WriteAttributeString("Date", activity.Date.ToString("yyyy-MM-dd"));
			writer.WriteAttributeString("Start-Time", activity.Start.Time().ToString("HH:mm:ss"));
			writer.WriteAttributeString("End-Time", activity.End.Time().ToString("HH:mm:ss"));
			writer.WriteAttributeString("Title", activity.OriginalTitle);
			writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
			// bool.ToString gives "True" or "False", and ToLower turns this into the XML boolean
			// spelling "true" or "false".
			writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString().ToLower());
			writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString().ToLower());

			writer.WriteStartElement("Stage");
			writer.WriteAttributeString("StageId", activity.LocationId.ToString());
			writer.WriteAttributeString("StageName", activity.Stage.Name);
			writer.WriteEndElement();

			// BookingStatus is written only when both the details and their sale state exist,
			// because both are dereferenced for the attributes.
			if (activity.AuffDetails != null && activity.AuffDetails.SaleState != null)
			{
				writer.WriteStartElement("BookingStatus");
				writer.WriteAttributeString("BookingStatusId", activity.AuffDetails.SaleStateId.ToString());
				writer.WriteAttributeString("BookingStatusName", activity.AuffDetails.SaleState.Name);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("EventType");
			writer.WriteAttributeString("EventTypeId", activity.ActivityTypeId.ToString());
			writer.WriteAttributeString("EventTypeName", activity.ActivityType.Name);
			writer.WriteAttributeString("EventTypePublishName", activity.ActivityType.PrintName);
			writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
			writer.WriteEndElement();

			// PriceCategory is omitted when no effective price category is set.
			if (activity.EffectivPriceCategory != null)
			{
				writer.WriteStartElement("PriceCategory");
				writer.WriteAttributeString("PriceCategoryId", activity.EffectivPriceCategory.PriceCategoryId.ToString());
				writer.WriteAttributeString("PriceCategoryCode",
											activity.EffectivPriceCategory.ShortName);
				writer.WriteEndElement();
			}

			// Unlike Seasons and Casts, the Subscriptions element is left out entirely when the
			// list is empty.
			if (activity.Subscriptions.Count > 0)
			{
				writer.WriteStartElement("Subscriptions");

				foreach (var subscription in activity.Subscriptions)
				{
					writer.WriteStartElement("Subscription");
					writer.WriteAttributeString("SubscriptionId", subscription.zuAboNr.ToString());
					writer.WriteAttributeString("SubscriptionName", subscription.Subscription.Name);
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}


			writer.WriteElementStringIfNotEmpty("Title", activity.OriginalTitle);

			var pressetext = activity.Pressetext;

			// Press texts are written only when the text is not marked NotInPress and has content;
			// otherwise the performance carries no Writer or Text elements.
			if (!pressetext.NotInPress && !pressetext.IsEmpty())
			{
				writer.WriteElementStringIfNotEmpty("Writer", pressetext.Creator);
				writer.WriteElementStringIfNotEmpty("Text1", pressetext.L10);
				writer.WriteElementStringIfNotEmpty("Text2", pressetext.L20);
				writer.WriteElementStringIfNotEmpty("Text3", pressetext.L30);
				writer.WriteElementStringIfNotEmpty("Text4", pressetext.L40);
				writer.WriteElementStringIfNotEmpty("Text5", pressetext.L50);
				writer.WriteElementStringIfNotEmpty("Text6", pressetext.L60);
				writer.WriteElementStringIfNotEmpty("Text7", pressetext.L70);
			}


			// A nested Production element holds the Casts of this performance. The two end
			// elements after the loop close Casts first and then Production.
			writer.WriteStartElement("Production");
			writer.WriteAttributeString("ProductionId", activity.ProductionId.ToString());
			writer.WriteAttributeString("Title", activity.Production.OriginalTitle);
			writer.WriteStartElement("Casts");

			if (castDict.TryGetValue(activity, out var castsForActivity))
			{
				// Cast entries are written in ascending CastOrderIndex order, and OrderBy keeps
				// entries with equal indexes in their original order.
				foreach (var cast in castsForActivity.OrderBy(n => n.CastOrderIndex))
				{
					WriteCast(writer, cast);
				}
			}

			writer.WriteEndElement();
			writer.WriteEndElement();



			writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s"));

			writer.WriteEndElement();
		}

		writer.WriteEndElement();
	}

	private void WriteCast(XmlWriter writer, CastOrProductionTeamExportModel cast)
	{
		// Role, Person and RoleType are all dereferenced below, so an entry missing any of them is
		// dropped instead of failing the export.
		if (cast.Role == null || cast.Person == null || cast.Role.RoleType == null)
		{
			// skipping invalid casts
			return;
		}

		writer.WriteStartElement("Cast");

		// The attributes take their values from both the role and its role type, and the actor
		// flag comes from RoleType.IsSoli.
		writer.WriteAttributeString("RoleName", cast.Role.RoleExport);
		writer.WriteAttributeString("LeadingTeamId", cast.Role.RoleTypeId.ToString());
		writer.WriteAttributeString("LeadingTeamRoleName", cast.Role.RoleType.Name);
		writer.WriteAttributeString("IsStarRole", cast.Role.IsStarRole.ToString().ToLower());
		writer.WriteAttributeString("IsProductionTeam", cast.Role.IsProductionTeam.ToString().ToLower());
		writer.WriteAttributeString("IsActor", cast.Role.RoleType.IsSoli.ToString().ToLower());

		// The order index repeats the value used to sort the entries in WriteActivities.
		writer.WriteAttributeString("Ordernumber", cast.CastOrderIndex.ToString());

		writer.WriteAttributeString("ArtistId", cast.Person.PersonId.ToString());
		writer.WriteAttributeString("Salutation", cast.Person.DataAnrede.Name);
		writer.WriteAttributeString("Name", cast.Person.LastName);
		writer.WriteAttributeString("Firstname", cast.Person.FirstName);

		writer.WriteEndElement();
	}

	private static ts_DataActivity_C GetActivityData(Zeitraum period)
	{
		// The filter limits the load to the listed base categories and sets WithLocked to false.
		// It also preloads the price, location, cast, title, press and process data that the
		// writers read later.
		ts_DataActivity_C result = new(DataClasses.Global.ts_evt.aktConnection, new(period)
		{
			BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Theater |
					 ts_DataActivityType_C.ts_BaseCategorys.Concert |
					 ts_DataActivityType_C.ts_BaseCategorys.Tour |
					 ts_DataActivityType_C.ts_BaseCategorys.Workshop |
					 ts_DataActivityType_C.ts_BaseCategorys.Veranstaltung |
					 ts_DataActivityType_C.ts_BaseCategorys.Diverses |
					 ts_DataActivityType_C.ts_BaseCategorys.Probe |
					 ts_DataActivityType_C.ts_BaseCategorys.Damenwahl |
					 ts_DataActivityType_C.ts_BaseCategorys.Evening,
			WithLocked = false,
			Preload = ActivityFilter.PreLoading.Base |
					  ActivityFilter.PreLoading.PriceData |
					  ActivityFilter.PreLoading.LocationData |
					  ActivityFilter.PreLoading.CastData |
					  ActivityFilter.PreLoading.TitleData |
					  ActivityFilter.PreLoading.PressData |
					  ActivityFilter.PreLoading.OutstationsProcesses

		}, (ts_DataUser)null);

		return result;
	}

	private static XmlWriter GetNewWriter(string fileName)
	{
		// The target folder is created first, because XmlWriter.Create fails when the directory
		// does not exist.
		ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));

		// Output is indented with four spaces per nesting level.
		var xmlSettings = new XmlWriterSettings { Indent = true, IndentChars = "    " };

		var result = XmlWriter.Create(fileName, xmlSettings);

		return result;
	}

	/// <inheritdoc />
	public override IExportFileFormat[] SupportedExportFormats
	{
		get
		{
			// A new array holding the single XML file format is built on each access.
			return new IExportFileFormat[] { new JalbenoXmlExportFileFormat() };
		}
	}
}
