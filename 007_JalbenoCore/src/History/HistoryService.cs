/*
 * Central history logic. It writes cast change rows, decides whether to ask the user for a change
 * note, loads cast and activity history as one list, and stores per-user acknowledgements.
 * Settings are read once in the constructor, and default values are persisted if none exist.
 * Callers change the shared HistorySettings object and call SaveHistorySettings to write that same
 * instance back. Logging and note prompts both pass the same gates: history active, a date within
 * the configured limit, and a module check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.History;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Word;

namespace Jalbeno.Core.History
{
    [UsedImplicitly]
    public class HistoryService : IHistoryService
    {
        private readonly ISettingsService m_settingsService;

        /// <summary>
        /// Same instance for the service's lifetime. Edits made through the HistorySettings
        /// property only persist after SaveHistorySettings.
        /// </summary>
        private readonly HistorySettings m_settings;

        public HistoryService(ISettingsService settingsService)
        {
            m_settingsService = settingsService;
            m_settings = LoadHistorySettings();
        }

        /// <inheritdoc />
        public HistorySettings HistorySettings => m_settings;

        /// <inheritdoc />
        public void AcknowledgeChangesForCurrentUser(IHistoryEntry historyEntry)
        {
            // Without a logged-in security user, nothing is stored.
            var user = ts_evt.Security?.User;
            // Already acknowledged entries and entries without a stored row get no second confirmation.
            if (user == null || historyEntry.IsAcknowledged || historyEntry.IsNew)
            {
                return;
            }

            // A new confirmation row links the entry's category and id to the current user.
            var confirmation = ts_evt.DataCache.GetDataNew<ts_dataHistoryConfirmations_C, ts_dataHistoryConfirmations>();
            confirmation.Table = historyEntry.AcknowledgeCategory;
            // Each known entry type supplies its own Id. Any other IHistoryEntry implementation
            // throws an ArgumentException carrying its type name.
            confirmation.XHID = historyEntry switch
            {
                CastHistoryEntry c => c.Id,
                ActivityHistoryEntry a => a.Id,
                _ => throw new ArgumentException(historyEntry.GetType().Name, nameof(historyEntry))
            };
            confirmation.UserId = user.UserID;
            // A failed save throws with the data layer's message, and the entry keeps its previous
            // acknowledgement state.
            if (confirmation.Save(out var message) is false)
            {
                throw new Exception(message);
            }

            // Assigning through the setter clears the entry's cached IsAcknowledged, so it reads
            // true afterwards.
            historyEntry.AcknowledgeEntryForCurrentUser = confirmation;
        }

        /// <inheritdoc />
        public void AcknowledgeAllChangesForCurrentUser(ts_DataActivity activity)
        {
            // The filter is limited to this activity. Cast entries come first, then activity
            // entries, enumerated lazily. Already acknowledged entries are skipped by
            // AcknowledgeChangesForCurrentUser. A failing save stops the loop, and earlier entries
            // stay confirmed.
            var filter = new HistorySettingsFilter { Activity = activity };
            var entries = new ts_DataCastHistory_C(ts_evt.aktConnection, filter.GetCastHistoryFilter()).Select(e => (IHistoryEntry)new CastHistoryEntry(e))
                .Concat(new ts_DataActivityHistory_C(ts_evt.aktConnection, filter.GetActivityHistoryFilter()).Select(e => new ActivityHistoryEntry(e)));
            foreach (var entry in entries)
            {
                AcknowledgeChangesForCurrentUser(entry);
            }
        }

        /// <summary>
        /// Returns the stored global setting when one exists. Otherwise it builds defaults:
        /// performance prompts on, rehearsal prompts off and 365 for both limits. It copies the
        /// three rehearsal flags kept in RehearsalHistorySettings, then stores the result so later
        /// starts load it directly.
        /// </summary>
        private HistorySettings LoadHistorySettings()
        {
            var historySettings = m_settingsService.GetGlobalSetting<HistorySettings>();
            if (historySettings != null)
            {
                return historySettings;
            }

            historySettings = new HistorySettings
            {
                AskForCommentOnPerformanceActivityStateChange = true,
                AskForCommentOnRehearsalActivityStateChange = false,
                IsHistoryActive = true,
                AskForCommentOnPerformanceCastChangeOrRemoval = true,
                AskForCommentOnPerformanceCancelOrRemoval = true,
                AskForCommentOnPerformanceStartChange = true,
                AskForCommentOnPerformanceStageChange = true,
                AskForCommentOnPerformanceActivityTypeChange = true,
                AskForCommentOnRehearsalStartChange = false,
                AskForCommentOnRehearsalStageChange = false,
                AskForCommentOnRehearsalActivityTypeChange = false,
                AskForCommentOnPerformanceCreation = true,
                SaveHistoryOfCastUpTo = 365,
                SaveHistoryOfActivitiesUpTo = 365
            };

            var oldSettings = m_settingsService.GetGlobalSettingOrNew<RehearsalHistorySettings>();

            historySettings.AskForCommentOnRehearsalCancelOrRemoval = oldSettings.AskForCommentOnRehearsalCancelOrRemoval;
            historySettings.AskForCommentOnRehearsalCastChangeOrRemoval = oldSettings.AskForCommentOnRehearsalCastChangeOrRemoval;
            historySettings.AskForCommentOnRehearsalCreation = oldSettings.AskForCommentOnRehearsalCreation;

            m_settingsService.SetGlobalSetting(historySettings);
            return historySettings;
        }

        public DateTime HistoryOfCastUpTo
        {
            get
            {
                // Values above 20000000 go to ConvertIntToDate, except when the last two digits
                // are 32 or more, which yields today. Smaller values are day offsets from today.
                // For example, the default 365 gives today plus 365 days.
                if(m_settings.SaveHistoryOfCastUpTo > 20000000)
                {
                    if (m_settings.SaveHistoryOfCastUpTo % 100 >= 32)
                    {
                        return DateTime.Today;
                    }

                    return Framework.Tools.ts_DateTime.ConvertIntToDate(m_settings.SaveHistoryOfCastUpTo);
                }

                return DateTime.Today.AddDays(m_settings.SaveHistoryOfCastUpTo);
            }
        }

        public DateTime HistoryOfActivitiesUpTo
        {
            get
            {
                // Same rule as HistoryOfCastUpTo, applied to SaveHistoryOfActivitiesUpTo.
                if (m_settings.SaveHistoryOfActivitiesUpTo > 20000000)
                {
                    if (m_settings.SaveHistoryOfActivitiesUpTo % 100 >= 32)
                    {
                        return DateTime.Today;
                    }

                    return Framework.Tools.ts_DateTime.ConvertIntToDate(m_settings.SaveHistoryOfActivitiesUpTo);
                }

                return DateTime.Today.AddDays(m_settings.SaveHistoryOfActivitiesUpTo);
            }
        }

        /// <inheritdoc />
        public (Document document, ts_DataMailingList mailingList) CreateHistoryChangeInformation([NotNull] ts_DataActivity activity, ts_DataActivityHistory historyEntry, ts_DataTemplate template)
        {
            // The converter supplies merge fields for the activity and history entry pair.
            var convert = new HistoryChangeInformationConverter(Tuple.Create(activity, historyEntry));

            Document templateDocument;

            // The template stream is disposed as soon as the new document has been created from
            // it.
            using (var templateStream = Dependency.Resolve<IDocumentOutputService>().GetTemplateStream(template, true))
            {
                templateDocument =
                    WordTools.CreateNewDocumentFromTemplate(templateStream);
            }

            // Fills the document's merge fields from the converter. The merged document is
            // returned with the template's mailing list.
            WordTools.ExecuteMailMerge(templateDocument, new FieldConverterDataSource(convert));

            return (templateDocument, template.MailingList);
        }

        /// <inheritdoc />
        public void RefreshAknowledgeForEntries(List<IHistoryEntry> entries, HistoryViewSettings settings)
        {
            var activityHistory = entries.OfType<ActivityHistoryEntry>();

            var activityFilter = settings.GetActivityHistoryFilter();

            activityFilter.PreLoadConfirmations = true;
        }

        /// <summary>Fragt nach, ob ein Änderungskommentar für die letzte Besetzungsänderung für den aktuelle Benutzer eingetragen werden soll.</summary>
        [CanBeNull]
        public bool AskHistoryCastNote(bool isPublic, DateTime date, string description, CastChange castChange)
        {
            // Returns false when nothing changed. Otherwise the module comes from the new cast's
            // role owner group.
            if(castChange.IsChange is false)
            {
                return false;
            }

            return AskHistoryCastNote(isPublic, date, description, castChange.NewCast.Role.OwnerGroup.Modul);
        }

        /// <summary>
        /// Checks run in order: history inactive, date past HistoryOfCastUpTo, then a module
        /// without the Aktion flag, where a null module passes. Finally isPublic picks the
        /// performance or rehearsal flag. For example, isPublic true, today's date, a null module
        /// and the performance flag on gives true.
        /// </summary>
        public bool AskHistoryCastNote(bool isPublic, DateTime date, string description, ts_Module? modul)
        {
            if(m_settings.IsHistoryActive is false)
            {
                return false;
            }

            if(date > HistoryOfCastUpTo)
            {
                return false;
            }

            if(modul != null && modul.Value.HasFlag(ts_Module.TS_Modul_Aktion) is false)
            {
                return false;
            }

            if ((isPublic && HistorySettings.AskForCommentOnPerformanceCastChangeOrRemoval) ||
                (isPublic is false && HistorySettings.AskForCommentOnRehearsalCastChangeOrRemoval))
            {
                return true;
            }

            return false;
        }

        public void LogCastChanges(XHMode mode, [NotNull] ts_DataCast newCast, [CanBeNull] ts_DataCast oldCast, string changeNote)
        {
            if (HistorySettings.IsHistoryActive is false)
            {
                return;
            }

            if(newCast.Activity.Date > HistoryOfCastUpTo)
            {
                return;
            }

            // Casts in modules without the Aktion flag are logged only in modify mode.
            if(newCast.Role.OwnerGroup.Modul.HasFlag(ts_Module.TS_Modul_Aktion) is false && mode != XHMode.TS_XHMode_mod)
            {
                return;
            }

            var historyEntry = ts_evt.DataCache.GetDataNew<ts_DataCastHistory_C, ts_DataCastHistory>();

            historyEntry.SetCast(newCast);

            historyEntry.XHMode = mode;

            historyEntry.Note = changeNote;

            // Only performance activities whose role owner group module equals exactly Aktion, not
            // just includes it, are marked relevant.
            historyEntry.XHRelevant = newCast.Activity.ActivityType.IsPerformance && newCast.Role != null && newCast.Role.OwnerGroup.Modul == ts_Module.TS_Modul_Aktion;

            // A cancelled cast is always logged as a deletion, replacing the mode that was passed
            // in.
            historyEntry.XHMode = newCast.IsCanceled ? XHMode.TS_XHMode_del : mode;

            // Delete and new store the person's KeyName. Modify stores "old -> new" and the old
            // person id, but only when oldCast is given. Manual mode throws
            // NotImplementedException.
            switch (historyEntry.XHMode)
            {
                case XHMode.TS_XHMode_del:
                    historyEntry.XHDetails = newCast.Person.KeyName;
                    historyEntry.OldPersonId = newCast.PersonId;
                    break;
                case XHMode.TS_XHMode_mod:
                    if(oldCast != null)
                    {
                        historyEntry.XHDetails = $"{oldCast.Person.KeyName} -> {newCast.Person.KeyName}";
                        historyEntry.OldPersonId = oldCast.PersonId;
                    }
                    
                    break;
                case XHMode.TS_XHMode_new:
                    historyEntry.XHDetails = newCast.Person.KeyName;
                    break;
                case XHMode.TS_XHMode_man:
                    throw new NotImplementedException();
            }

            // A failed save throws with the data layer's message.
            if (historyEntry.Save(out var message) is false)
            {
                throw new Exception(message);
            }
        }

        public void SaveHistorySettings()
        {
            // Persists the shared instance, including any edits made through the HistorySettings
            // property.
            m_settingsService.SetGlobalSetting(m_settings);
        }

        /// <inheritdoc />
        public IEnumerable<IHistoryEntry> LoadHistoryEntries(HistoryViewSettings historyViewSettings)
        {
            var castHistory = GetCastHistory(historyViewSettings);
            var activityHistory = GetActivityHistory(historyViewSettings);

            // Newest first by CreatedOn. Sorting reads both sources fully on the first
            // enumeration.
            return castHistory.Concat(activityHistory).OrderByDescending(d => d.CreatedOn);
        }

        private static IEnumerable<IHistoryEntry> GetCastHistory([CanBeNull]HistoryViewSettings historyViewSettings)
        {
            // A null settings object or an activities-only view yields no cast entries. Otherwise
            // the filter from the settings queries the current connection.
            if (historyViewSettings == null ||
                historyViewSettings.Source == CastOrActivities.OnlyActivities)
            {
                return Enumerable.Empty<IHistoryEntry>();
            }

            var data = new ts_DataCastHistory_C(ts_evt.aktConnection, historyViewSettings.GetCastHistoryFilter());

            return data.Select(e => new CastHistoryEntry(e));
        }

        private static IEnumerable<IHistoryEntry> GetActivityHistory([CanBeNull]HistoryViewSettings historyViewSettings)
        {
            // A null settings object or a casts-only view yields no activity entries.
            if (historyViewSettings == null ||
                historyViewSettings.Source == CastOrActivities.OnlyCasts)
            {
                return Enumerable.Empty<IHistoryEntry>();
            }

            var data = new ts_DataActivityHistory_C(ts_evt.aktConnection, historyViewSettings.GetActivityHistoryFilter());

            return data.Select(e => new ActivityHistoryEntry(e));
        }
    }
}
