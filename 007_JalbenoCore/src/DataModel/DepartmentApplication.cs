using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.DataModel;

/// <summary>
///     Repräsentiert die Antwort einer Abteilung auf die gestellte Personalanfrage.
/// </summary>
public class DepartmentApplication
{
    /// <summary>
    /// The list is kept as given, not copied, so later changes by the caller show up in the counts
    /// and sums.
    /// </summary>
    public DepartmentApplication(ts_DataDepartment department, Zeitraum period,
        IList<Tuple<ts_DataContract, double>> contractsWithValue)
    {
        Period = period;
        Department = department;
        ContractsWithValue = contractsWithValue;
    }

    /// <summary>
    ///     Der Zeitraum den die Bewerbung umfasst.
    /// </summary>
    public Zeitraum Period { get; }

    /// <summary>
    ///     Abteilung, von der die Bewerbung kommt, sprich die Person, die sie vorschlägt.
    /// </summary>
    public ts_DataDepartment Department { get; }

    /// <summary>
    ///     Liste mit Personen mit den von der Abteilung geplanten Anwesenheitsdauern, änhelich eines historischen Vertrages.
    /// </summary>
    private IList<Tuple<ts_DataContract, double>> ContractsWithValue { get; }

    /// <summary>
    ///     Anzahl der vorgeschlagenen Personen.
    /// </summary>
    public int PersonsCount => ContractsWithValue.Count;

    /// <summary>
    ///     Gibt die Summe aller Personenanwesenheitsdauern in Stunden zurück.
    /// </summary>
    /// <returns>Summe in Stunden.</returns>
    public double ValueSum()
    {
        // An empty list gives 0.
        return ContractsWithValue.Sum(n => n.Item2);
    }

    /// <summary>
    ///     Gibt eine Liste der selektierten Personen mit den ihnen zugeschriebenen geschätzten Anwesenheitsdauern zurück.
    /// </summary>
    /// <returns>String-Liste mit den Personennachnamen und Stundenangaben.</returns>
    public string PersonListWithValue()
    {
        // Hours show one to two decimals, for example 7.5 as "7.5" and 7.25 as "7.25"; each
        // contract needs a Person.
        return ContractsWithValue.JoinToString(", ", n => $"{n.Item1.Person.LastName} ({n.Item2:0.0#})");
    }
}
