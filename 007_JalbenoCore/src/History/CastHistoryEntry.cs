/*
 * Presents one cast history data row as an IHistoryEntry. Most members read straight through to
 * the row, and Note and IsRelevant write back into it. The creator name is taken once, when the
 * object is built. The who summary is the row's Description, read lazily. The what summary is the
 * raw XHDetails with no tag replacement. Acknowledgement is cached until a confirmation is
 * assigned. Equality and hashing delegate to the wrapped row.
 */
using System;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using static Jalbeno.DataClasses.ts_dataHistoryConfirmations;

namespace Jalbeno.Core.History
{
    public class CastHistoryEntry : IHistoryEntry
    {
        private readonly ts_DataCastHistory m_castHistoryEntry;

        private readonly Lazy<string> m_whoWasChangedSummary;

        /// <summary>
        /// Null means not yet computed. The IsAcknowledged getter fills it.
        /// </summary>
        private bool? m_isAcknowledged;

        public CastHistoryEntry(ts_DataCastHistory castHistoryEntry)
        {
            m_castHistoryEntry = castHistoryEntry;

            m_whoWasChangedSummary = new Lazy<string>(GetWhoWasChangedSummary);
            // Read once here from UserCreate. It stays null when there is no creating user; unlike
            // activity entries, it does not fall back to a Windows user name.
            CreatedBy = castHistoryEntry.UserCreate?.FullUserName;
        }

        /// <summary>
        /// Runs at most once, on the first WhoWasChangedSummary read, so later edits to Description
        /// do not show.
        /// </summary>
        private string GetWhoWasChangedSummary()
        {
            return m_castHistoryEntry.Description;
        }

        #region Object Methods

        protected bool Equals(CastHistoryEntry other)
        {
            // Two wrappers around the same data row compare equal. GetHashCode follows the same
            // row.
            return m_castHistoryEntry.Equals(other.m_castHistoryEntry);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Only the exact same runtime type can be equal.
            if (obj.GetType() != GetType()) return false;
            return Equals((CastHistoryEntry)obj);
        }

        public override int GetHashCode()
        {
            return m_castHistoryEntry.GetHashCode();
        }

        public static bool operator ==(CastHistoryEntry left, CastHistoryEntry right)
        {
            // object.Equals handles nulls on either side before it calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(CastHistoryEntry left, CastHistoryEntry right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <inheritdoc />
        public string CreatedBy { get; private set; }

        /// <inheritdoc />
        public DateTime CreatedOn => m_castHistoryEntry.CreateAt;

        /// <inheritdoc />
        public XHMode EntryType => m_castHistoryEntry.XHMode;

        /// <inheritdoc />
        public string Note { get => m_castHistoryEntry.Note; set => m_castHistoryEntry.Note = value; }

        /// <inheritdoc />
        public string WhoWasChangedSummary => m_whoWasChangedSummary.Value;

        /// <inheritdoc />
        public string WhatWasChangedSummary => m_castHistoryEntry.XHDetails;

        /// <inheritdoc />
        public DateTime ObservedObjectsDate => m_castHistoryEntry.Date;

        /// <inheritdoc />
        public bool IsRelevant { get => m_castHistoryEntry.XHRelevant; set => m_castHistoryEntry.XHRelevant = value; }

        /// <inheritdoc />
        public HistoryTable HistoryType => ts_dataHistoryConfirmations.HistoryTable.TS_xorder;

        /// <inheritdoc />
        public bool Highlight => m_castHistoryEntry.IsPerformance;

        /// <inheritdoc />
        public bool IsAcknowledged
        {
            get
            {
                if (m_isAcknowledged.HasValue is false)
                {
                    // Computed once from the loaded confirmation; assigning a confirmation later
                    // clears the cached result.
                    m_isAcknowledged = AcknowledgeEntryForCurrentUser != null;
                }

                return m_isAcknowledged.Value;
            }
        }

        /// <inheritdoc />
        public HistoryTable AcknowledgeCategory => ts_dataHistoryConfirmations.HistoryTable.TS_xorder;

        /// <inheritdoc />
        public ts_dataHistoryConfirmations AcknowledgeEntryForCurrentUser
        {
            get => m_castHistoryEntry.ConfirmationCurrentUser;
            set
            {
                m_castHistoryEntry.ConfirmationCurrentUser = value;
                m_isAcknowledged = null;
            }
        }

        /// <inheritdoc />
        public int Id => m_castHistoryEntry.XHID;

        /// <inheritdoc />
        public bool Save(out string message)
        {
            // Delegates to the wrapped row; failure details come back in message.
            return m_castHistoryEntry.Save(out message);
        }

        /// <inheritdoc />
        public bool IsNew => m_castHistoryEntry.IsNew;

        /// <inheritdoc />
        public bool IsDirty => m_castHistoryEntry.IsDirty;

        /// <inheritdoc />
        public bool Delete()
        {
            // Delete and RejectChanges act directly on the wrapped row.
            return m_castHistoryEntry.Delete();
        }

        /// <inheritdoc />
        public void RejectChanges()
        {
            m_castHistoryEntry.RejectChanges();
        }
    }
}
