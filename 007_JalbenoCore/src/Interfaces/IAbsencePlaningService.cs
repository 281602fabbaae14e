/*
 * Declares two ways to build absence-planning models over a Zeitraum: from contracts, a Date and a
 * department, or from persons and a DateTime.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Core.Interfaces
{
    public interface IAbsencePlaningService
    {
        /// <summary>
        /// The contract variant takes a single department, a Date fix date and a settings
        /// parameter. The person variant takes a DateTime.
        /// </summary>
        IList<IAbsencePlaningModel> CalculateAbsenceModelsByContract(List<DataClasses.Personal.ts_DataContract> contracts, Framework.Tools.Zeitraum period, Framework.Tools.Date fixDate, AbsenceCalculationSettings parameter, DataClasses.Perso.ts_DataDepartment department);
        IList<IAbsencePlaningModel> CalculateAbsenceModelsByPerson(IEnumerable<DataClasses.Personal.ts_DataPerson> persons, Framework.Tools.Zeitraum period, DateTime fixDate, AbsenceCalculationSettings settings);
    }
}
