/*
 * Settings that check themselves and return a validation result.
 */
using Jalbeno.Framework;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Perso.Import.DutyRoster
{
    public interface IDutyRosterImportProviderSettings
    {
        ValidationResult Validate();
    }
}
