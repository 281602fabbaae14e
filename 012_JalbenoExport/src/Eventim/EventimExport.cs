/*
 * Writes one indented XML file named after the export settings, holding the settings, the
 * productions of the export period and their performances. DoExport opens the writer, writes a
 * root element with format, version, creation time and user, then writes settings, productions and
 * performances in that order, which fixes their order in the file. Productions and performances
 * each report progress from 0 up to their count. Cast data is loaded once, only for performances
 * inside the separate cast period, grouped by activity and looked up while each performance is
 * written. Only one file format, XML, is offered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Jalbeno.Export.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.Eventim
{
  [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
  [ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 10)]
  public class EventimExport : ActivityExportBase
  {
      [LocalizationRequired(false)]
      public override string Name
      {
          get { return "Eventim"; }
      }

      public override string Version
      {
          get { return "1.0"; }
      }

      public override string Revision
      {
          get { return "3"; }
      }

      public override ExportResult DoExport(DataClasses.Plan.IPlanExport settings)
      {
          // For a settings name of "Spring" the file becomes Spring.xml inside the resolved export
          // path; an existing file of that name is overwritten by XmlWriter.Create.
          string fileName = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");

          // Disposing the writer at the end of the using block flushes and closes the file, so the
          // returned path points to a complete document.
          using (XmlWriter writer = GetNewWriter(fileName))
          {
              writer.WriteComment("Export by Jalbeno, Provider " + this.FullName + "." + this.Revision);
              writer.WriteStartElement("Jalbeno");
              writer.WriteAttributeString("Format", this.Name);
              writer.WriteAttributeString("Version", this.Version);
              // Format "s" gives local time as yyyy-MM-ddTHH:mm:ss with no time zone offset.
              writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s"));
              writer.WriteAttributeString("CreatedBy", DataClasses.Global.ts_evt.Security.User.FullUserName);

              WriteSettings(writer, settings);
              WriteProductions(writer, settings.ExportPeriod);
              WriteActivities(writer, settings.ExportPeriod, settings.CastExportPeriod);

              writer.WriteEndElement();
          }

          return new ExportResult { ExportedFiles = new[] {fileName}};
      }

      private static void WriteSettings(XmlWriter writer, DataClasses.Plan.IPlanExport settings)
      {
          writer.WriteStartElement("Exportsettings");
          // Only the date part of the period bounds is written; times of day are dropped.
          writer.WriteElementString("Start-Date", settings.ExportPeriod.Start.ToString("yyyy-MM-dd"));
          writer.WriteElementString("End-Date", settings.ExportPeriod.End.ToString("yyyy-MM-dd"));
          writer.WriteEndElement();
      }

      private void WriteProductions(XmlWriter writer, Framework.Tools.Zeitraum period)
      {
          ts_DataProduction_C productions = GetProductionsData(period);

          int count = productions.Count;
          int i = 0;
          // Reporting 0 before the loop resets the progress display; each production then advances
          // it by one, ending at count of count.
          this.ReportProgress(i, count);

          writer.WriteStartElement("Productions");

          foreach (ts_DataProduction production in productions)
          {
              ReportProgress(++i, count);

              writer.WriteStartElement("Production");
              writer.WriteAttributeString("ProductionId", production.ProductionId.ToString());
              writer.WriteAttributeString("Title", production.OriginalTitle);
                    writer.WriteElementStringIfNotEmpty("CostUnitNo", production.CostUnit);
              writer.WriteElementStringIfNotEmpty("Language", production.LanguageCode);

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
                    // Uses the modification time of the whole production, written in the same "s"
                    // format as CreatedOn.
                    writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModifiedOnWholeProduction.ToString("s"));
              writer.WriteEndElement();
          }


          writer.WriteEndElement();
      }

      private static ts_DataProduction_C GetProductionsData(Framework.Tools.Zeitraum period)
      {
            var productions = new ts_DataProduction_C(DataClasses.Global.ts_evt.aktConnection, new ProductionFilter(){ Period=period});
            // Called before returning so that WriteProductions receives the collection with these
            // details already loaded.
            productions.LoadStueckeDetails();
            return productions;
      }

      private void WriteActivities(XmlWriter writer, Framework.Tools.Zeitraum period, Framework.Tools.Zeitraum castPeriod)
      {
          var termine = GetActivityData(period);
          // Only activities whose Date lies in castPeriod get cast loaded, so others have no
          // dictionary entry and their Infos carry no cast lines. The dictionary key is each cast
          // entry's Activity, later matched against the enumerated activity.
          var castOrProduktionTeam = CastOrProductionTeamExportModel.GetCast(
              DataClasses.Global.ts_evt.aktConnection,
              termine.Where(n => castPeriod.ContainsDate(n.Date)).ToList()).GroupBy(n => n.Activity).ToDictionary(n => n.Key, n => n.ToList());

          int count = termine.Count();
          int i = 0;
          // Progress restarts from 0 for the performances, independent of the production count
          // reported earlier.
          ReportProgress(i, count);

          writer.WriteStartElement("Performances");

          foreach (var termin in termine)
          {
              ReportProgress(++i, count);

              writer.WriteStartElement("Performance");
              writer.WriteAttributeString("PerformanceId", termin.ActivityId.ToString());
              writer.WriteAttributeString("Date", termin.Date.ToString("yyyy-MM-dd"));
              // Start and end are reduced to their time of day in 24-hour form, such as 19:30:00;
              // the date is carried separately in Date.
              writer.WriteAttributeString("Start-Time", termin.Start.Time().ToString("HH:mm:ss"));
              writer.WriteAttributeString("End-Time", termin.End.Time().ToString("HH:mm:ss"));    
              writer.WriteAttributeString("Title", termin.OriginalTitle);


              // The attribute is left out entirely when there is no external ID, rather than
              // written empty.
              if (!string.IsNullOrEmpty(termin.ExterneSpielplanID))
              {
                  writer.WriteAttributeString("ExternalPerformanceId", termin.ExterneSpielplanID);
              }
              // Boolean ToString yields "True" or "False"; lowercasing gives the XML boolean form
              // "true" or "false".
              writer.WriteAttributeString("IsBookable", termin.PublishVK.ToString().ToLower());
              writer.WriteAttributeString("IsPublished", termin.PublishWeb.ToString().ToLower());
                  writer.WriteElementStringIfNotEmpty("ProductionId", termin.ProductionId.ToString());
              
              writer.WriteStartElement("Stage");
              writer.WriteAttributeString("StageId", termin.LocationId.ToString());
              writer.WriteAttributeString("StageName", termin.Stage.Name);
              // Stage is always written, but SeatingPlan only appears inside it when one is
              // assigned.
              if (termin.SeatingPlan != null)
              {
                  writer.WriteStartElement("SeatingPlan");
                  writer.WriteAttributeString("SeatingPlanId", termin.SeatingPlan.SeatingPlanId.ToString());
                  writer.WriteAttributeString("SeatingPlanName", termin.SeatingPlan.Name);
                  writer.WriteEndElement();
              }    
              writer.WriteEndElement();
                    writer.WriteElementStringIfNotEmpty("PlanningStatus", termin.ActivityStatus.Status.ToString());
              writer.WriteStartElement("EventType");
              writer.WriteAttributeString("EventTypeId", termin.ActivityTypeId.ToString());
              writer.WriteAttributeString("EventTypeName", termin.ActivityType.Name);
              writer.WriteElementStringIfNotEmpty("EventTypePublishName", termin.ActivityType.PrintName);
              // Yields "true" only when the activity type's category is Performance, otherwise
              // "false".
              writer.WriteElementStringIfNotEmpty("IsPerformance", (termin.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString().ToLower());
              writer.WriteEndElement();

              // BookingStatus needs both the details and their sale state, so it is skipped when
              // either is missing.
              if (termin.AuffDetails != null && termin.AuffDetails.SaleState != null)
              {
                  writer.WriteStartElement("BookingStatus");
                  writer.WriteAttributeString("BookingStatusId", termin.AuffDetails.SaleStateId.ToString());
                  writer.WriteAttributeString("BookingStatusName", termin.AuffDetails.SaleState.Name);
                  writer.WriteEndElement();
              }

              if (termin.EffectivPriceCategory != null)
              {
                  writer.WriteStartElement("PriceCategory");
                  writer.WriteAttributeString("PriceCategoryId", termin.EffectivPriceCategory.PriceCategoryId.ToString());
                  writer.WriteAttributeString("PriceCategoryCode", termin.EffectivPriceCategory.ShortName);
                  writer.WriteEndElement();
              }

              if (termin.Subscriptions.Count > 0)
              {
                  writer.WriteStartElement("Subscriptions");
                  // Names are joined in collection order, for example "A, B" for two
                  // subscriptions; a child element per subscription follows with its ID and name.
                  writer.WriteAttributeString("SubscriptionNames", termin.Subscriptions.JoinToString(", ", aa => aa.Subscription.Name));
                  foreach (DataClasses.Dispo.ts_DataActivitySubscription subscription in termin.Subscriptions)
                  {
                      writer.WriteStartElement("Subscription");
                      writer.WriteAttributeString("SubscriptionId", subscription.zuAboNr.ToString());
                      writer.WriteAttributeString("SubscriptionName", subscription.Subscription.Name);
                      writer.WriteEndElement();
                  }
                  writer.WriteEndElement();
              }

              // Infos collects press text lines when the press text is not marked NotInPress and
              // not empty. Otherwise, for activities of the Performance category, it falls back to
              // the production's texts. For any other activity it starts empty. Cast lines are
              // appended afterwards in either case.
              StringBuilder infos = new StringBuilder();
              ts_DataPressetext pressetext = termin.Pressetext;
              if (!pressetext.NotInPress && !pressetext.IsEmpty())
              {
                  infos.AppendLineIfNotEmpty(pressetext.Creator).AppendLineIfNotEmpty(pressetext.L10).AppendLineIfNotEmpty(pressetext.L20).AppendLineIfNotEmpty(pressetext.L30).AppendLineIfNotEmpty(pressetext.L40).AppendLineIfNotEmpty(pressetext.L50).AppendLineIfNotEmpty(pressetext.L60).AppendLineIfNotEmpty(pressetext.L70);
              }
              else if (termin.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance)
              {
                  ts_DataProduction sket = termin.Production;
                  infos.AppendLineIfNotEmpty(sket.Creator).AppendLineIfNotEmpty(sket.L10).AppendLineIfNotEmpty(sket.L20).AppendLineIfNotEmpty(sket.L30).AppendLineIfNotEmpty(sket.L40).AppendLineIfNotEmpty(sket.L50).AppendLineIfNotEmpty(sket.L60).AppendLineIfNotEmpty(sket.L70);
              }  
              writer.WriteStartElement("Castlist");
              List<CastOrProductionTeamExportModel> luk;
              if (castOrProduktionTeam.TryGetValue(termin, out luk))
              {
                  // Cast members are ordered by CastOrderIndex, and each becomes one line such as
                  // "Hamlet: " followed by the person formatted with "R".
                  foreach (var castmember in luk.OrderBy(n => n.CastOrderIndex))
                  {
                      infos.AppendLine(castmember.Role.Name + ": " + castmember.Person.ToString("R"));
                  }
              }
              writer.WriteEndElement();

              writer.WriteElementStringIfNotEmpty("Infos", infos.ToString());
              // Uses the modification time of the whole activity, in the same "s" format as the
              // other timestamps.
              writer.WriteElementStringIfNotEmpty("ModifiedOn", termin.LastModifiedOnWholeActivity.ToString("s"));
              writer.WriteEndElement();
          }

          writer.WriteEndElement();
      }

      private static ts_DataActivity_C GetActivityData(Framework.Tools.Zeitraum period)
      {
          // Filters to performance base categories and excludes locked activities. It preloads
          // production, price category and press text, which WriteActivities reads for every
          // activity.
          return new ts_DataActivity_C(DataClasses.Global.ts_evt.aktConnection,
              new DataClasses.Dispo.ActivityFilter(period)
              {
                  BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.bc_Performance,
                  WithLocked = false,
                  Preload = DataClasses.Dispo.ActivityFilter.PreLoading.ProductionViaEvent | DataClasses.Dispo.ActivityFilter.PreLoading.PriceCategory | DataClasses.Dispo.ActivityFilter.PreLoading.Presstext
              });
      }

      private static XmlWriter GetNewWriter(string fileName)
      {
          // The target directory is created first because XmlWriter.Create throws when the
          // directory does not exist.
          ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
          // Elements are indented by four spaces per nesting level.
          return XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true, IndentChars = "    " });
      }

      public override IExportFileFormat[] SupportedExportFormats
        {
            get
            {
                // A fresh array is returned on each call, holding the single XML format.
                return new IExportFileFormat[] { new EventimExportFileFormat() };
            }
        }

        private class EventimExportFileFormat : IExportFileFormat
        {
            public string FileExtension
            {
                get { return "xml"; }
            }

            public string FileFilter
            {
                get { return Properties.Resources.EventimExportFileFormat_FileFilter; }
            }

            public int ID
            {
                get { return 1; }
            }

            public string Description
            {
                get { return Properties.Resources.EventimExportFileFormat_Description; }
            }
        }
    }
}
