using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.DataModel
{
    /// <summary>
    /// Read-only row for a person's repertoire. Save, Delete and RejectChanges do nothing, and the
    /// row is never new or dirty.
    /// </summary>
    public class RepertoireItem : IDataClass
    {
        [CanBeNull]
        private ts_DataWorkVersionRoleRepertoire m_workRepertoire;
        private int? m_understudyPosition;

        public RepertoireItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepertoireItem"/> class.
        /// </summary>
        /// <param name="repertoire">The repertoire of person / role.</param>
        public RepertoireItem(ts_DataBasicCast repertoire)
        {
            this.Repertoire = repertoire;
            // DateSource records which constructor filled the row and so which fields carry data.
            this.DateSource = RepertoireDataSources.BasicCast;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepertoireItem"/> class.
        /// </summary>
        /// <param name="role">The role.</param>
        /// <param name="repertoire">The repertoire of a work.</param>
        public RepertoireItem(ts_DataRole role, ts_DataWorkVersionRoleRepertoire repertoire)
        {
            // WorkRepertoire is set before Role, and its setter does not read Role, so the order
            // of these two lines does not change the result.
            this.WorkRepertoire = repertoire;
            this.Role = role;
            this.DateSource = RepertoireDataSources.WorkRepertoire;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepertoireItem"/> class.
        /// </summary>
        /// <param name="repertoire">The repertoire of a work.</param>
        public RepertoireItem(ts_DataWorkVersionRoleRepertoire repertoire)
        {
            this.WorkRepertoire = repertoire;
            this.DateSource = RepertoireDataSources.WorkRepertoire;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepertoireItem"/> class.
        /// </summary>
        /// <param name="lastPerformanceDate">The last performance date.</param>
        /// <param name="nextPerformanceDate">The next performance date.</param>
        public RepertoireItem(DateTime? lastPerformanceDate, DateTime? nextPerformanceDate)
        {
            this.LastPerformanceDate = lastPerformanceDate;
            this.NextPerformanceDate = nextPerformanceDate;
            this.DateSource = RepertoireDataSources.Cast;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepertoireItem"/> class.
        /// </summary>
        /// <param name="performanceCast">The performance cast.</param>
        public RepertoireItem([NotNull] IList<ts_DataCast> performanceCast)
        {
            // Assumes the list is sorted by activity date: the last cast before today and the
            // first cast from today on are taken.
            var lastCast = performanceCast.LastOrDefault(n => n.Activity.Date < DateTime.Today);
            var nextCast = performanceCast.FirstOrDefault(n => n.Activity.Date >= DateTime.Today);

            // Null dates appear as the "none" text in Info.
            this.LastPerformanceDate = lastCast?.Activity.Date;

            this.NextPerformanceDate = nextCast?.Activity.Date;

            this.DateSource = RepertoireDataSources.Cast;
        }

        /// <summary>
        /// Gets or sets the date source.
        /// </summary>
        /// <value>
        /// The date source.
        /// </value>
        public RepertoireDataSources DateSource { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        public int? UnderstudyPosition
        {
            get { return m_understudyPosition; }
            set
            {
                m_understudyPosition = value;
                // KnownBy is looked up again only when a position is set; setting null keeps the
                // old value.
                if (m_understudyPosition != null)
                {
                    // Takes the first category whose understudy position matches, limited to the
                    // role's module when a role is set.
                    this.KnownBy = ts_evt.DataCache
                        .GetMasterDataList<ts_DataRepertoireCategory_C, ts_DataRepertoireCategory>().FirstOrDefault(
                            n => (this.Role == null || n.ShowInModul == this.Role.OwnerGroup.Modul)
                                 && n.UnderstudyPosition == this.UnderstudyPosition)?.Name;
                }
            }
        }

        /// <summary>
        /// Gets or sets the role.
        /// </summary>
        /// <value>
        /// The role.
        /// </value>
        [CanBeNull, Required]
        public ts_DataRole Role { get; set; }

        /// <summary>
        /// Gets or sets the production.
        /// </summary>
        /// <value>
        /// The production.
        /// </value>
        [CanBeNull]
        public ts_DataProduction Production { get { return this.Role?.Production; } }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get
            {
                if (this.Production != null)
                {
                    return this.Production.Title;
                }

                // Without a production the title comes from the work version; it is null if any
                // link in the chain is missing.
                return this.WorkRepertoire?.WorkRole?.WorkVersion?.WorkTitle;
            }
        }

        /// <summary>
        /// Gets the name of the role.
        /// </summary>
        /// <value>
        /// The name of the role.
        /// </value>
        public string RoleName
        {
            get
            {
                if (this.Role != null)
                {
                    return this.Role.ShortName;
                }

                return this.WorkRepertoire?.WorkRole?.Name;
            }
        }

                /// <summary>
        /// Gets a value indicating whether this instance is inactive.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is inactive; otherwise, <c>false</c>.
        /// </value>
        public bool? Inactive
        {
            get
            {
                return this.Production?.Abgespielt;
            }
        }

        /// <summary>
        /// Gets the last performance date.
        /// </summary>
        /// <value>
        /// The last performance date.
        /// </value>
        public DateTime? LastPerformanceDate { get; }

        /// <summary>
        /// Gets the next performance date.
        /// </summary>
        /// <value>
        /// The next performance date.
        /// </value>
        public DateTime? NextPerformanceDate { get; }

        /// <summary>
        /// Gets the person.
        /// </summary>
        /// <value>
        /// The person.
        /// </value>
        public ts_DataPerson Person { get; set; }

        /// <summary>
        /// Gets the information.
        /// </summary>
        /// <value>
        /// The information.
        /// </value>
        public string Info
        {
            get
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                string lastText = this.LastPerformanceDate.HasValue ? this.LastPerformanceDate.Value.ToShortDateString() : Properties.Resources.RepertoireItem_NoneText;
                // ReSharper disable once AssignNullToNotNullAttribute
                string nextText = this.NextPerformanceDate.HasValue ? this.NextPerformanceDate.Value.ToShortDateString() : Properties.Resources.RepertoireItem_NoneText;

                // KnownBy is appended in brackets after the last and next dates.
                return string.Format(Properties.Resources.RepertoireItem_InfoFormat, lastText, nextText).AddWithBrackets(this.KnownBy);
            }
        }

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        /// <value>
        /// The note.
        /// </value>
        public string Note { get; set; }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>
        /// The level.
        /// </value>
        public string Level { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the known by.
        /// </summary>
        /// <value>
        /// The known by.
        /// </value>
        public string KnownBy { get; set; }

        /// <summary>
        /// Gets the repertoire of the person as basic cast.
        /// </summary>
        /// <value>
        /// The repertoire.
        /// </value>
        [CanBeNull]
        public ts_DataBasicCast Repertoire { get; }

        /// <summary>
        /// Gets the work repertoire.
        /// </summary>
        /// <value>
        /// The work repertoire.
        /// </value>
        public ts_DataWorkVersionRoleRepertoire WorkRepertoire
        {
            get
            {
                return m_workRepertoire;
            }
            set
            {
                m_workRepertoire = value;
                // Each assignment overwrites the fields from the new repertoire; a null repertoire
                // sets them to null.
                this.KnownBy = m_workRepertoire?.RepertoireCategoryId?.Name;
                this.City = m_workRepertoire?.Theater?.KeyName;
                this.Language = m_workRepertoire?.LanguageCode;
                // Adding an empty string turns the nullable year into text, so a missing year
                // gives an empty string.
                this.Level = m_workRepertoire?.LastPerformanceYear + string.Empty;
                // Note is appended to rather than replaced, so setting this property twice keeps
                // both descriptions.
                this.Note = this.Note.Add(m_workRepertoire?.Description, " / ");
            }
        }

        public bool Save(out string message)
        {
            message = string.Empty;
            return true;
        }

        public bool IsNew => false;

        public bool IsDirty => false;

        public bool Delete()
        {
            return false;
        }

        public bool IsRepertoire
        {
            get
            {
                // Always false, even when the row was built from a basic cast.
                return false;
            }
        }

        public bool IsWorkRepertoire
        {
            get { return m_workRepertoire != null; }
        }

        public void RejectChanges()
        {
        }
    }
}
