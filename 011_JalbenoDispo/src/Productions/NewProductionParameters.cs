/*
 * Holds the inputs for creating a production and keeps them consistent as they are edited, raising
 * PropertyChanged for most changes. Choosing a season or a work version fills in dependent fields:
 * Identifier from the season name, and titles, genre and duration from the work. A field is filled
 * only where it is empty or still holds the value taken from the previous choice, so text the user
 * typed survives. Setting OriginalTitle also derives Title when Title is empty. Validation limits
 * come from the data annotations, such as the 20-character limit on Title.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Productions
{
    public class NewProductionParameters : INotifyPropertyChanged
    {
        /// <summary>
        /// The defaults give a three-hour production starting at 19:30, until a work version with a
        /// duration replaces Duration.
        /// </summary>
        public NewProductionParameters()
        {
            Duration = new TimeSpan(3, 0, 0);
            Start = new TimeSpan(19, 30, 0);
        }

        [Display(ResourceType = typeof(Resources), Name = "ProductionFromWorkParameters_Season")]
        [Required]
        public ts_DataSeason Season
        {
            get { return m_season; }
            set
            {
                if (Equals(value, m_season))
                {
                    return;
                }

                // An Identifier equal to the old season's name counts as auto-filled and is
                // cleared so it can follow the new season; switching from season S1 to S2 turns
                // Identifier S1 into S2, while a typed identifier stays. With no old season the
                // comparison is against null, so a null Identifier is reset to empty.
                if (Identifier == m_season?.Name)
                {
                    Identifier = string.Empty;
                }

                m_season = value;

                // Only an empty Identifier is filled, so a null new season leaves it empty.
                if (m_season != null && string.IsNullOrEmpty(Identifier))
                {
                    Identifier = m_season.Name;
                }

                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_Title")]
        [StringLength(20)]
        [Required]
        public string Title
        {
            get { return m_title; }
            set
            {
                if (value == m_title)
                {
                    return;
                }

                m_title = value;
                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_OriginalTitle")]
        [StringLength(255)]
        [Required]
        public string OriginalTitle
        {
            get { return m_originalTitle; }
            set
            {
                if (value == m_originalTitle)
                {
                    return;
                }

                // Title is derived only while it is empty, via BuildTitle with 20 matching Title's
                // StringLength. This runs before the backing field changes, so Title's
                // PropertyChanged is raised before OriginalTitle's.
                if (string.IsNullOrEmpty(Title))
                {
                    Title = ts_DataWork.BuildTitle(value, 20);
                }

                m_originalTitle = value;
                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_Identifier")]
        [StringLength(12)]
        public string Identifier
        {
            get { return m_identifier; }
            set
            {
                if (Equals(value, m_identifier))
                {
                    return;
                }

                m_identifier = value;
                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_Owner")]
        [Required]
        public ts_DataOwnerGroup Owner
        {
            get { return m_owner; }
            set
            {
                if (Equals(value, m_owner))
                {
                    return;
                }

                m_owner = value;
                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_Location")]
        [CanBeNull]
        public ts_DataLocation Location
        {
            get { return m_location; }
            set
            {
                if (m_location == value)
                {
                    return;
                }

                m_location = value;
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_WorkVersion")]
        [CanBeNull]
        public ts_DataWorkVersion WorkVersion
        {
            get { return m_workVersion; }
            set
            {
                if (value == m_workVersion)
                {
                    return;
                }

                // Neue und alte Value nicht übernehmen
                if (m_workVersion != null)
                {
                    // Titles that still equal the previous work's values are treated as filled
                    // from it and cleared, so the new work can refill them; titles the user
                    // changed are kept.
                    if (OriginalTitle == m_workVersion.Work.OriginalTitle)
                    {
                        OriginalTitle = string.Empty;
                    }

                    if (Title == m_workVersion.Work.Title)
                    {
                        Title = string.Empty;
                    }
                }

                m_workVersion = value;

                // With a non-null work version, Genre always ends up as the work's genre,
                // replacing any other choice; a null version leaves Genre as it was.
                if (m_workVersion != null && Genre != m_workVersion.Work.Genre)
                {
                    Genre = m_workVersion.Work.Genre;
                }

                // Werte Setzen
                if (string.IsNullOrEmpty(OriginalTitle))
                {
                    // OriginalTitle is assigned first, and with Title empty its setter already
                    // fills Title through BuildTitle, so the Work.Title assignment below applies
                    // only if Title is still empty after that. A null version assigns null here.
                    OriginalTitle = m_workVersion?.Work.OriginalTitle;
                }

                if (string.IsNullOrEmpty(Title))
                {
                    Title = m_workVersion?.Work.Title;
                }

                // Duration is taken only when the version has one; its setter then rounds up any
                // seconds.
                if (m_workVersion?.Duration != null)
                {
                    Duration = m_workVersion.Duration.Value;
                }

                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_Duration")]
        public TimeSpan Duration
        {
            get { return m_duration; }
            set
            {
                if (value.Equals(m_duration))
                {
                    return;
                }

                // Seconds present => round up to the next full minute
                if (value.Seconds > 0)
                {
                    // For example, 2:45:30 becomes 2:46:00, and 1:59:10 becomes 2:00:00 because
                    // the TimeSpan constructor carries 60 minutes into the hour. Days and
                    // milliseconds are not carried into the new value.
                    value = new TimeSpan(value.Hours, value.Minutes + 1, 0);
                }

                m_duration = value;
                OnPropertyChanged();
            }
        }

        [Required]
        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_Start_Caption")]
        public TimeSpan Start
        {
            get { return m_start; }
            set
            {
                if (value.Equals(m_start))
                {
                    return;
                }

                m_start = value;
                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_Genre_Caption")]
        [Required]
        public ts_DataGenre Genre
        {
            get { return m_genre; }
            set
            {
                // There is no equality check here, so every assignment raises PropertyChanged,
                // including one with the same genre.
                m_genre = value;
                OnPropertyChanged();
            }
        }

        [Display(ResourceType = typeof (Resources), Name = "ProductionFromWorkParameters_RehearsalSection_Caption")]
        [Required]
        public ts_DataDailyScheduleSections RehearsalSection
        {
            get { return m_rehearsalSection; }
            set
            {
                if (Equals(value, m_rehearsalSection))
                {
                    return;
                }

                m_rehearsalSection = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this without
        /// arguments.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private ts_DataWorkVersion m_workVersion;
        private string m_originalTitle;
        private string m_title;
        private TimeSpan m_duration;
        private TimeSpan m_start;
        private ts_DataSeason m_season;
        private string m_identifier;
        private ts_DataGenre m_genre;
        private ts_DataLocation m_location;
        private ts_DataDailyScheduleSections m_rehearsalSection;
        private ts_DataOwnerGroup m_owner;
    }
}
