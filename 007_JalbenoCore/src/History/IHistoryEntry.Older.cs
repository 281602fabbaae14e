/*
 * One history entry: who created it and when, its mode, summaries of who and what changed, the
 * date of the observed objects, its history table, and acknowledgement state for the current user.
 * Note, IsRelevant and AcknowledgeEntryForCurrentUser are settable; every other member is
 * read-only.
 */
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.History
{
    public interface IHistoryEntry : IDataClass
    {
        string CreatedBy
        {
            get;
        }
        System.DateTime CreatedOn
        {
            get;
        }
        XHMode EntryType
        {
            get;
        }
        string Note
        {
            get;
            set;
        }
        string WhoWasChangedSummary
        {
            get;
        }
        string WhatWasChangedSummary
        {
            get;
        }
        System.DateTime ObservedObjectsDate
        {
            get;
        }
        bool IsRelevant
        {
            get;
            set;
        }
        ts_dataHistoryConfirmations.HistoryTable HistoryType
        {
            get;
        }
        bool Highlight
        {
            get;
        }
        bool IsAcknowledged
        {
            get;
        }
        ts_dataHistoryConfirmations.HistoryTable AcknowledgeCategory
        {
            get;
        }
        /// <summary>
        /// Holds the current user's confirmation record for this entry and can be replaced.
        /// </summary>
        ts_dataHistoryConfirmations AcknowledgeEntryForCurrentUser
        {
            get;
            set;
        }
        int Id
        {
            get;
        }
    }
}
