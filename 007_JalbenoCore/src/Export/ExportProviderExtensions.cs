/*
 * Formats a provider's name with its version, and builds a System.Version from the Version and
 * Revision strings.
 */
using System;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Export
{
    public static class ExportProviderExtensions
    {
        [NotNull]
        public static string GetVersionedName([NotNull] this IExportProvider provider)
        {
            return provider.Name + " v" + provider.Version;
        }
        [NotNull]
        public static string GetFullVersionedName([NotNull] this IExportProvider provider)
        {
            return provider.Name + " v" + provider.Version + "." + provider.Revision;
        }

        [NotNull]
        public static Version GetFullVersion([NotNull] this IExportProvider provider)
        {
            int majorVersion;

            if (Int32.TryParse(provider.Version, out majorVersion))
            {
                // Version "3" with Revision "12" gives 3.12. Revision must parse as a number, or
                // the Version constructor throws.
                return new Version(majorVersion + "." + provider.Revision);
            }
            // Otherwise only the first two characters are tried, so "12b" gives major 12.
            if (Int32.TryParse(provider.Version.Remove(2), out majorVersion))
            {
                return new Version(majorVersion + "." + provider.Revision);
            }
            // When neither parse succeeds, a fixed fallback version is returned.
            return new Version(0, 666);
        }
    }
}
