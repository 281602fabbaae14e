/*
 * Describes a command that is run for one person and a period, and exposes a non-null localized
 * caption, a permission flag and a sort key.
 */
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
  public interface ICreateCashCommand
  {
    [NotNull]
    [LocalizationRequired]
    string Caption { get; }

    bool HasPermission { get; }
    int Sort { get; }
    CreateCashCommandResult Run([NotNull] ts_DataPerson person, Zeitraum period);

    bool CreateMultipleCashCommands { get; }
  }
}
