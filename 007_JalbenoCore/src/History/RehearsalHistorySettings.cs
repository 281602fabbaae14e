/*
 * Separate store of three rehearsal prompt flags. HistoryService reads it only to seed a newly
 * created HistorySettings.
 */
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.History
{
    [SettingsInfo("HistorySettings", "RehearsalHistorySettings")]
    public class RehearsalHistorySettings
    {
        public bool AskForCommentOnRehearsalCreation { get; set; }

        public bool AskForCommentOnRehearsalCancelOrRemoval { get; set; }

        public bool AskForCommentOnRehearsalCastChangeOrRemoval { get; set; }
    }
}
