/*
 * Presents one activity history data row as an IHistoryEntry. Most members read straight through
 * to the row, and Note and IsRelevant write back into it. The who and what summaries are built
 * lazily, once each: the start time plus XHInfo, and XHDetails with bracketed tags replaced by
 * localized labels. The creator name is resolved once through HistoryTools. Acknowledgement is
 * cached until a new confirmation is assigned. Equality and hashing delegate to the wrapped row.
 */
using System;
using System.Text.RegularExpressions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Extensions;
using static Jalbeno.DataClasses.ts_dataHistoryConfirmations;

namespace Jalbeno.Core.History
{
    public class ActivityHistoryEntry : IHistoryEntry
    {
        /// <summary>
        /// Matches a key in square brackets that contains no space. For example, "[Start]" captures
        /// "Start", but "[note long]" is not matched and stays as written.
        /// </summary>
        private const string MatchPattern = @"(\[(?<key>[^ ]+)\])";

        private static readonly Regex RegExObject = new Regex(MatchPattern, RegexOptions.IgnoreCase);

        private readonly ts_DataActivityHistory m_activityHistoryEntry;

        /// <summary>
        /// Built on first read and then fixed for the life of this object, so later edits to
        /// VonZeit or XHInfo on the row do not show here.
        /// </summary>
        private readonly Lazy<string> m_whoWasChangedSummary;

        /// <summary>
        /// Built on first read and then fixed, so later edits to XHDetails on the row do not show
        /// here.
        /// </summary>
        private readonly Lazy<string> m_whatWasChangedSummary;

        /// <summary>
        /// Holds the resolved creator name; the lookup runs again only while this is null.
        /// </summary>
        private string m_createdBy;

        /// <summary>
        /// Acknowledgement is read once and cached; a later change to ConfirmationCurrentUser
        /// through the setter clears this value so it is read again.
        /// </summary>
        private bool? m_isAcknowledged;

        public ActivityHistoryEntry(ts_DataActivityHistory activityHistoryEntry)
        {
            m_activityHistoryEntry = activityHistoryEntry;

            m_whoWasChangedSummary = new Lazy<string>(GetWhoWasChangedSummary);
            m_whatWasChangedSummary = new Lazy<string>(GetWhatWasChangedSummary);
        }

        /// <summary>
        /// Starts from the short time string of VonZeit and combines it with XHInfo through the Add
        /// extension, passing a space as the separator.
        /// </summary>
        private string GetWhoWasChangedSummary()
        {
            var description = m_activityHistoryEntry.VonZeit.ToShortTimeString();

            var changeGroup = m_activityHistoryEntry.XHInfo;

            return description.Add(changeGroup, " ");
        }

        private string GetWhatWasChangedSummary()
        {
            var description = m_activityHistoryEntry.XHDetails;
            // Each bracketed key is swapped for ReplaceTagHandler's result. For example, "[Start]
            // 10:00" becomes the localized Start label followed by " 10:00".
            return RegExObject.Replace(description, ReplaceTagHandler);
        }

        private static string ReplaceTagHandler(Match token)
        {
            string resource;
            // The key is lowercased first, so "[START]" and "[start]" both match "start". An
            // unknown key comes back lowercased in brackets, so "[Foo]" becomes "[foo]".
            var tag = token.Groups["key"].Value.ToLower();
            switch (tag)
            {
                case "date":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_Date;
                    break;
                case "status":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_Status;
                    break;
                case "production":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_Production;
                    break;
                case "stage":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_Stage;
                    break;
                case "type":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_ActivityType;
                    break;
                case "start":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_Start;
                    break;
                case "end":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_End;
                    break;
                case "isprivate":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_IsPrivate;
                    break;
                case "variant":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_Variant;
                    break;
                case "note":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_Note;
                    break;
                case "notetechnical":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_NoteTechnical;
                    break;
                case "notelong":
                    resource = Properties.Resources.ActivityHistoryEntry_ReplaceTagHandler_NoteLong;
                    break;
                default:
                    resource = $"[{tag}]";
                    break;
            }

            return resource;
        }

        #region Object Methods

        /// <summary>
        /// Two wrappers around the same data row compare equal. GetHashCode uses the same row,
        /// which keeps hashing consistent with this.
        /// </summary>
        protected bool Equals(ActivityHistoryEntry other)
        {
            return m_activityHistoryEntry.Equals(other.m_activityHistoryEntry);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((ActivityHistoryEntry)obj);
        }

        public override int GetHashCode()
        {
            return m_activityHistoryEntry.GetHashCode();
        }

        public static bool operator ==(ActivityHistoryEntry left, ActivityHistoryEntry right)
        {
            // The static object.Equals returns true when both sides are null and false when only
            // one is, before it calls the override.
            return Equals(left, right);
        }

        public static bool operator !=(ActivityHistoryEntry left, ActivityHistoryEntry right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Interface-Implementations

        /// <inheritdoc />
        public string CreatedBy
        {
            get
            {
                // HistoryTools first uses UserCreate and falls back to matching the stored
                // XHWinUser against cached users.
                if (m_createdBy is null)
                {
                    m_createdBy = HistoryTools.GetHistoryUserName(m_activityHistoryEntry.UserCreate, m_activityHistoryEntry.XHWinUser);
                }

                return m_createdBy;
            }
        }

        /// <inheritdoc />
        public DateTime CreatedOn => m_activityHistoryEntry.CreateAt;

        /// <inheritdoc />
        public XHMode EntryType => m_activityHistoryEntry.XhMode;

        /// <inheritdoc />
        public string Note { get => m_activityHistoryEntry.XHBem; set => m_activityHistoryEntry.XHBem = value; }

        /// <inheritdoc />
        public string WhoWasChangedSummary => m_whoWasChangedSummary.Value;

        /// <inheritdoc />
        public string WhatWasChangedSummary => m_whatWasChangedSummary.Value;

        /// <inheritdoc />
        public DateTime ObservedObjectsDate => m_activityHistoryEntry.Date;

        /// <inheritdoc />
        public bool IsRelevant { get => m_activityHistoryEntry.XHRelevant; set => m_activityHistoryEntry.XHRelevant = value; }

        /// <inheritdoc />
        public HistoryTable HistoryType => ts_dataHistoryConfirmations.HistoryTable.TS_xactivity_history;

        /// <inheritdoc />
        public bool Highlight => m_activityHistoryEntry.ActivityType != null && m_activityHistoryEntry.ActivityType.IsPublic;

        /// <inheritdoc />
        public bool IsAcknowledged
        {
            get
            {
                if (m_isAcknowledged.HasValue is false)
                {
                    // Counts as acknowledged when a confirmation for the current user is attached
                    // to the row.
                    m_isAcknowledged = m_activityHistoryEntry.ConfirmationCurrentUser != null;
                }

                return m_isAcknowledged.Value;
            }
        }

        /// <inheritdoc />
        public HistoryTable AcknowledgeCategory => ts_dataHistoryConfirmations.HistoryTable.TS_xactivity_history;

        /// <inheritdoc />
        public ts_dataHistoryConfirmations AcknowledgeEntryForCurrentUser
        {
            get => m_activityHistoryEntry.ConfirmationCurrentUser;
            set
            {
                m_activityHistoryEntry.ConfirmationCurrentUser = value;
                // AcknowledgeChangesForCurrentUser assigns the saved confirmation here, and this
                // reset makes the next IsAcknowledged read report true.
                m_isAcknowledged = null;
            }
        }

        /// <inheritdoc />
        public int Id => m_activityHistoryEntry.XHID;

        /// <inheritdoc />
        public bool Save(out string message)
        {
            // Success and the message come from the wrapped row's own Save.
            return m_activityHistoryEntry.Save(out message);
        }

        /// <inheritdoc />
        public bool IsNew => m_activityHistoryEntry.IsNew;

        /// <inheritdoc />
        public bool IsDirty => m_activityHistoryEntry.IsDirty;

        /// <inheritdoc />
        public ts_DataActivityHistory Data => m_activityHistoryEntry;

        /// <inheritdoc />
        public bool Delete()
        {
            return m_activityHistoryEntry.Delete();
        }

        /// <inheritdoc />
        public void RejectChanges()
        {
            m_activityHistoryEntry.RejectChanges();
        }

        #endregion
    }
}
