using Jalbeno.Core.PlanGenerator;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Service responsible for preparing data for schedule output documents.
/// </summary>
public interface IPlanService
{
    /// <summary>
    /// Generiert die Inhalte des Plans in Form von Plan Control Elementen für einen Converter.
    /// </summary>
    /// <param name="content">Inhalt der Plan Elemente enthält.</param>
    /// <param name="converter">The converter.</param>
    /// <returns>Gibt eine Liste mit TS-Dokumenten Elementen zurück.</returns>
    [CanBeNull]
    IList<IElement> CreateElements<T>(
        [NotNull] IPlanContent content,
        [NotNull] IConverter<T> converter,
        TsDocument doc,
        [NotNull] IPlanGeneratorExtender extender,
        [NotNull] IPlan plan);
}
