/*
 * Service around change history: it logs cast changes, asks for history notes, loads entries for
 * given view settings, records acknowledgements for the current user, holds and saves history
 * settings, and builds an Aspose.Words document with a mailing list for an activity's history
 * entry.
 */
using Aspose.Words;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.History;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.History
{
    public interface IHistoryService
    {
        void AcknowledgeChangesForCurrentUser([NotNull] IHistoryEntry historyEntry);
        void AcknowledgeAllChangesForCurrentUser([NotNull] ts_DataActivity activity);
        HistorySettings HistorySettings
        {
            get;
        }

        /// <summary>
        /// Takes the new and the old cast together with the mode, so a change is recorded as a
        /// before and after pair.
        /// </summary>
        void LogCastChanges(XHMode mode, ts_DataCast newCast, ts_DataCast oldCast, string changeNote);

        /// <summary>
        /// The two overloads differ only in their last argument: an optional module or a
        /// CastChange.
        /// </summary>
        bool AskHistoryCastNote(bool isPublic, System.DateTime data, string description, ts_Module? modul);
        bool AskHistoryCastNote(bool isPublic, System.DateTime data, string description, CastChange castChange);
        void SaveHistorySettings();
        System.Collections.Generic.IEnumerable<IHistoryEntry> LoadHistoryEntries(HistoryViewSettings historyViewSettings);
        System.DateTime HistoryOfCastUpTo
        {
            get;
        }
        System.DateTime HistoryOfActivitiesUpTo
        {
            get;
        }

        (Document document, ts_DataMailingList mailingList) CreateHistoryChangeInformation(ts_DataActivity activity, ts_DataActivityHistory historyEntry, ts_DataTemplate template);
    }
}
