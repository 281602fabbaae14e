/*
 * Sends validation mails through the given mailer service, taking subjects, bodies and flags from
 * IValidationSettings. NotifyNextValidator starts from a validation status and a converter, and
 * NotifyCreator mails the creating user; both report through an OperationResult.
 */
using Jalbeno.Core.Interfaces;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.DataClasses.Interfaces;

namespace Jalbeno.Core.Mailing
{
    public interface INotificationService
    {
        OperationResult NotifyNextValidator(IConverter converter, [NotNull] IMailerService mailerService, [NotNull] IValidationSettings settings, IValidationStatus status);

        OperationResult NotifyCreator(Jalbeno.DataClasses.Security.ts_DataUser creator, [NotNull] IMailerService mailerService, [NotNull] IValidationSettings settings);
    }
}
