/*
 * Declares the view-level absence service. It computes status lists for contracts and departments
 * over a period, returns AbsenceCalculationSettings, and runs a calculation for persons on one
 * date that returns a string.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    public interface IAbsencePlaningViewService
    {
        IList<ts_DataPersStatus> CalculateAbsenceModels(List<ts_DataContract> contracts,
            Zeitraum periodZeitraum,
            Date date,
            IList<ts_DataDepartment> department);

        /// <summary>
        /// Two flags select the settings variant: one forces new settings, the other picks the
        /// short-term case.
        /// </summary>
        AbsenceCalculationSettings GetAbsenceCalculationSettings(bool forceNewSettings, bool isShortTerm);

        string CalculateAbsenceModelsForDate(DateTime date, IEnumerable<ts_DataPerson> persons, bool settingsOnlyNewAbsences);

        /// <summary>
        /// May return null for a given plan id.
        /// </summary>
        [CanBeNull]
        DailyScheduleAbsencePlaningSettings GetDailyScheduleSettings(int planid);
    }
}
