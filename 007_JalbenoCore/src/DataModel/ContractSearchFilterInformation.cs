using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.DataModel;

/// <summary>
///     Daten für den Vertragssucheingabeweg
/// </summary>
public class ContractSearchFilterInformation
{
    /// <summary>
    ///     Wenn true Dann Verträge (History und normale Verträge) einbeziehen
    /// </summary>
    public bool ShowContractsToEdit { get; set; }
}
