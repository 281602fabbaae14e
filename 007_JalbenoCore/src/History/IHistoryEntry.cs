/*
 * Common view over cast and activity history rows, used by HistoryService to list, sort by
 * CreatedOn, acknowledge and save entries from both tables through one type.
 */
using System;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using static Jalbeno.DataClasses.ts_dataHistoryConfirmations;

namespace Jalbeno.Core.History
{
    public interface IHistoryEntry : IDataClass
    {

        string CreatedBy {get;}

        DateTime CreatedOn { get; }

        XHMode EntryType { get; }

        string Note { get; set; }

        string WhoWasChangedSummary { get; }

        string WhatWasChangedSummary { get; }

        DateTime ObservedObjectsDate { get; }

        bool IsRelevant { get; set; }

        HistoryTable HistoryType { get; }

        bool Highlight { get; }

        /// <summary>
        /// Implementations cache this on first read and read it again after
        /// AcknowledgeEntryForCurrentUser is set.
        /// </summary>
        bool IsAcknowledged { get; }

        HistoryTable AcknowledgeCategory { get; }

        /// <summary>
        /// HistoryService assigns the saved confirmation here after storing it.
        /// </summary>
        ts_dataHistoryConfirmations AcknowledgeEntryForCurrentUser { get; set; }
    }
}
