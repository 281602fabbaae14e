using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// Holds the information for one cast position (eg. TechnicalDirector for Season 99/00).
    /// </summary>
    public class BasicCastPositionData
    {
        /// <summary>
        /// Gets the season.
        /// </summary>
        /// <value>The season.</value>
        public ts_DataSeason Season { get; }

        /// <summary>
        /// Gets or sets the basic cast.
        /// </summary>
        /// <value>The casts.</value>
        public IList<ts_DataCast> Casts { get; set; }

        /// <summary>
        /// Gets the position.
        /// (Used mostly when there are more than one casts for a role, eg. three Toilette-helper)
        /// </summary>
        /// <value>The position.</value>
        public int Position { get; }

        /// <summary>
        /// Gets the role.
        /// </summary>
        /// <value>The role.</value>
        [NotNull]
        public ts_DataRole Role { get; }

        /// <summary>
        /// Gets the role_season or null if not existent.
        /// </summary>
        /// <value>The role_season.</value>
        [CanBeNull]
        public ts_DataRole_Season RoleSeason { get; private set; }

        /// <summary>
        /// Gets the basic cast.
        /// </summary>
        /// <value>The BasicCast.</value>
        [CanBeNull]
        public IList<ts_DataBasicCast> BasicCast { get; }

        public BasicCastPositionData([NotNull] ts_DataRole role, int position, [CanBeNull] IList<ts_DataBasicCast> basicCast, ts_DataSeason season, [CanBeNull] ts_DataRole_Season roleSeason)
        {
            Role = role;
            Position = position;
            BasicCast = basicCast;
            Season = season;
            RoleSeason = roleSeason;
        }
        
        /// <summary>
        /// Gets or sets the fee of the role_season.
        /// </summary>
        /// <value>The fee of the role_season.</value>
        public double? Fee
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.Fee;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    // Created only in memory; it is stored only when Save is called.
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.Fee = value;
            }
        }

        /// <summary>
        /// Gets or sets the overnight costs.
        /// </summary>
        /// <value>The overnight costs.</value>
        public double? OvernightCostsFlat
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.OvernightFeeFlat;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.OvernightFeeFlat = value;
            }
        }

        /// <summary>
        /// Gets or sets the overnight costs.
        /// </summary>
        /// <value>The overnight costs.</value>
        public double? OvernightCostsPerformance
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.OvernightFeePerformance;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.OvernightFeePerformance = value;
            }
        }

        /// <summary>
        /// Gets or sets the travel costs.
        /// </summary>
        /// <value>The travel costs.</value>
        public double? TravelCostsFlat
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.TravelFeeFlat;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.TravelFeeFlat = value;
            }
        }

        /// <summary>
        /// Null means no role season exists yet; setting null stores false.
        /// </summary>
        public bool? AddDues
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.AddDues;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.AddDues = value != null && (bool)value;
            }
        }

        public bool? AddAgencyPercent
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.AddAgencyPercent;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.AddAgencyPercent = value != null && (bool)value;
            }
        }

        /// <summary>
        /// Gets or sets the travel costs.
        /// </summary>
        /// <value>The travel costs.</value>
        public double? TravelCostsPerformance
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.TravelFeePerformance;
                }
                
                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.TravelFeePerformance = value;
            }
        }

        /// <summary>
        /// Gets or sets the rehearsal fee flat.
        /// </summary>
        /// <value>
        /// The rehearsal fee flat.
        /// </value>
        public double? RehearsalFeeFlat
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.RehearsalFeeFlat;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.RehearsalFeeFlat = value;
            }
        }

        /// <summary>
        /// Gets or sets the fee note.
        /// </summary>
        /// <value>The fee note.</value>
        public string FeeNote
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.FeeNote;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.FeeNote = value;
            }
        }

        /// <summary>
        /// Gets or sets the note.
        /// </summary>
        /// <value>The note.</value>
        public string Note
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.Note;
                }

                return null;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.Note = value;
            }
        }

        /// <summary>
        /// Gets or sets the show count (EnsembleCount).
        /// </summary>
        /// <value>The show count.</value>
        public int EnsembleCount
        {
            get
            {
                if (RoleSeason != null)
                {
                    return RoleSeason.EnsembleCount;
                }

                // With no role season the count reads as 0, the same as an explicit zero.
                return 0;
            }

            set
            {
                if (RoleSeason == null)
                {
                    RoleSeason = CreateNewRoleSeason(Role);
                }

                // Save the value
                RoleSeason.EnsembleCount = value;
            }
        }

        /// <summary>
        /// False when no role season exists.
        /// </summary>
        public bool RoleNotNeeded => RoleSeason != null && RoleSeason.RoleNotNeeded;

        /// <summary>
        /// Creates the new role_season.
        /// </summary>
        /// <param name="role">The role.</param>
        [NotNull]
        private ts_DataRole_Season CreateNewRoleSeason([NotNull] ts_DataRole role)
        {
            // The new role season is tied to this position's role and season, so unsaved edits for
            // different seasons stay separate.
            ts_DataRole_Season roleSeason = ts_evt.DataCache.GetDataNew<ts_DataRole_Season_C, ts_DataRole_Season>();
            roleSeason.Role = role;
            roleSeason.Season = Season;

            return roleSeason;
        }

        /// <summary>
        /// Equalses the specified data.
        /// </summary>
        /// <param name="obj">The data.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two position entries are equal when role and position match; season and casts are
            // not compared.
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }

            BasicCastPositionData data = (BasicCastPositionData)obj;

            if (!data.Role.Equals(Role) || !data.Position.Equals(Position))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplying by -1 changes the position part so the hash differs from a plain
                // Role ^ Position; for position 2 it uses -2. Equal objects still get equal
                // hashes.
                return Role.GetHashCode() ^ Position.GetHashCode() * (-1); // to be sure, that a Cast and a BasicCast will create different Hashes.
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public void Save()
        {
            // Does nothing when no figure has been set, so untouched positions create no rows.
            RoleSeason?.Save();
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Role.ShortName;
        }

        /// <summary>
        /// Read from the role each time, not from the role season, so it holds even when no role
        /// season exists.
        /// </summary>
        public bool IsRoleFeeLocked => ts_DataRole_Season.IsRoleLocked(Role);
    }
}
