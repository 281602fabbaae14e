/*
 * Exception with the three usual constructors, thrown while the license manager initializes when
 * the global license setting has no value.
 */
namespace Jalbeno.Core.License
{
    using System;
    using Framework.Annotations;

    public class LicenseNotFoundException : Exception
    {
        public LicenseNotFoundException()
        {
        }

        public LicenseNotFoundException([CanBeNull, LocalizationRequired] string message)
            : base(message)
        {
        }

        public LicenseNotFoundException([CanBeNull, LocalizationRequired] string message, [CanBeNull] Exception inner)
            : base(message, inner)
        {
        }
    }
}
