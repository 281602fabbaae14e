/*
 * Holds the day notes of one department for one period and saves edits to them. LoadData builds
 * the plan from either the print category set or the disposition category set and attaches each
 * loaded note to its category object. GetNote reads from that plan and can also create an unsaved
 * note in it. SaveNote writes a note inside a connection transaction and reports the transaction
 * id through TransactionAdded.
 */
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Core.DataModel;

namespace Jalbeno.Core.Services
{
    public partial class DailyNotesPlanManager
    {
        #region Private
        private readonly Zeitraum m_period;
        private readonly ts_DataDepartment m_department;
        private DailyNotesPlan m_plan;

        #endregion

        #region Events

        public event TransactionAddedEventHandler TransactionAdded;

        #endregion

        #region Properties

        public ts_DataDepartment Department => m_department;

        /// <summary>
        /// Writing needs write permission on the department's data entry. In addition, the category
        /// must belong to this department or have the User permission status.
        /// </summary>
        public bool IsWritable(ts_DataDayNoteCategory category) =>
            m_department.PermissionDataEntry == SQLRight.Write &&
            (category.Department == m_department || category.PermissionStatus == ts_DataDayNoteCategory.DayNotePermissionStatusType.User);

        public ICollection<ts_DataDayNoteCategory> Categories => m_plan.Categories;

        public Zeitraum Period => m_period;

        #endregion

        #region Methods
        private void OnTransactionAdded(int transactionId)
        {
            TransactionAdded?.Invoke(this, new TransactionAddedEventArgs(transactionId));
        }

        /// <summary>
        /// Replaces m_plan with a fresh plan; Categories, GetNote, HasNotesForCategory and HasData
        /// all read it.
        /// </summary>
        private void LoadData(bool print)
        {
            IList<ts_DataDayNoteCategory> categories = print
                ? m_department.DayNotePrintCategories()
                : m_department.DayNoteDispositionCategories();
            m_plan = new DailyNotesPlan(m_period, categories);
            // Notes whose category id is not in the chosen set are skipped. Duplicate category ids
            // in the set would make ToDictionary throw.
            Dictionary<int, ts_DataDayNoteCategory> categoriesById = categories.ToDictionary(c => c.DayNoteCategoryId);
            foreach (ts_DataDayNote note in new ts_DataDayNote_C(ts_evt.aktConnection, categories, m_period))
            {
                if (categoriesById.TryGetValue(note.DayNoteCategoryId, out ts_DataDayNoteCategory? category))
                {
                    // The note gets the same category instance the plan was built with.
                    note.Category = category;
                    m_plan.AddNote(note);
                }
            }
        }

        [ContractAnnotation("addNew:true =>notnull")]
        [CanBeNull]
        public ts_DataDayNote? GetNote(DateTime day, [NotNull] ts_DataDayNoteCategory category, bool addNew)
        {
            var note = m_plan.GetNote(day, category);
            // A new note is added to the plan only; it is stored when passed to SaveNote.
            if (note == null && addNew)
            {
                note = ts_evt.DataCache.GetDataNew<ts_DataDayNote_C, ts_DataDayNote>();
                note.Day = day;
                note.Category = category;
                m_plan.AddNote(note);
            }
            return note;
        }

        /// <summary>
        /// saves a Note
        /// </summary>
        /// <param name="note">The Day Note to save</param>
        public void SaveNote([NotNull] ts_DataDayNote note)
        {
            ts_evt.aktConnection.StartTransaction();
            // A failed save rolls the transaction back and throws with the message from Save.
            try
            {
                if (!note.Save(out string tmpStr))
                {
                    throw new ApplicationException(tmpStr);
                }
            }
            catch
            {
                ts_evt.aktConnection.EndTransaction(false);
                throw;
            }
            // On success the transaction is ended with the default argument, and the int it
            // returns is raised as the transaction id to TransactionAdded subscribers.
            OnTransactionAdded(ts_evt.aktConnection.EndTransaction());
        }

        public bool HasNotesForCategory(ts_DataDayNoteCategory category) => m_plan.HasNotesForCategory(category);

        public bool HasData() => m_plan.HasData();
        #endregion

    }
}
