/*
 * Holds display and loading options for the artistic duty roster, together with a CastFormulaTools
 * instance set up to count casts per department. The single-argument constructor resolves the
 * activity department information service from the dependency container and passes it to the
 * two-argument constructor.
 */
using Jalbeno.DataClasses.Dispo;
using static Jalbeno.DataClasses.Dispo.ActivityFilter;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Formulas.Settings;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class ArtisticManagerSetting
    {
        public ArtisticManagerSetting(
              ts_DataDepartment department)
            : this(Jalbeno.Core.InversionOfControl.Dependency.Resolve<IActivityDepartmentInformationService>((string)null), department)
        {
        }

        /// <summary>
        /// Cast and absent data are included by default; the other flags start false and Production
        /// starts null.
        /// </summary>
        public bool WithCast { get; set; } = true;

        public bool WithAbsent { get; set; } = true;

        /// <summary>
        /// The department may be null; CastFormulaTools is created only here and cannot be replaced
        /// afterwards.
        /// </summary>
        public ArtisticManagerSetting(IActivityDepartmentInformationService adi, [CanBeNull] ts_DataDepartment department)
        {
            CastFormulaTools = new CastFormulaTools(adi)
            {
                CountType = CastCountType.Department,
                Department = department
            };
        }

        public bool WithNotCastBasicCast { get; set; }

        public bool ShowCanceledActivityCast { get; set; }

        public bool ShowAllCastsInPrimaryContract { get; set; }
        public PreLoading PreLoadActivityData { get; set; }
        public bool ShowNoFreeDayWarning { get; set; }

        public ts_DataProduction Production { get; set; }
        public CastFormulaTools CastFormulaTools { get; }
        public bool ShowCompensatedWeeks { get; set; }
    }
}
