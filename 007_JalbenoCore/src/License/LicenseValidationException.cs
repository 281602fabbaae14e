/*
 * Exception with the three usual constructors, raised when a license signature fails verification;
 * ImportLicense turns it into a failed result.
 */
namespace Jalbeno.Core.License
{
    using System;
    using Framework.Annotations;

    public class LicenseValidationException : Exception
    {
        public LicenseValidationException()
        {
        }

        public LicenseValidationException([CanBeNull, LocalizationRequired] string message)
            : base(message)
        {
        }

        public LicenseValidationException([CanBeNull, LocalizationRequired] string message, [CanBeNull] Exception inner)
            : base(message, inner)
        {
        }
    }
}
