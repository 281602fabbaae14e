using System;
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.MailMerge
{
    /// <summary>
    /// Stellt Converter für unterschiedliche Berichte bereit (z.B. Planungsberichte)
    /// </summary>
    public class MailMergeInfoService
    {
        /// <summary>
        /// Gibt alle durch Attribute am <paramref name="reportType" /> definierten Converter zurück
        /// </summary>
        [CanBeNull]
        public List<MailMergeInfoData> GetConverters(tsReportType reportType)
        {
            // The provider is chosen by an attribute on the enum member; a member without the
            // attribute yields null.
            var attribute = GetAttribute<MailMergeInfoProviderAttribute, tsReportType>(reportType);
            if (attribute != null)
                try
                {
                    // Any failure resolving, creating, configuring or querying the provider is
                    // swallowed and reported as null, so callers must handle null.
                    var type = Type.GetType(attribute.ProviderTypeName);
                    if (type != null)
                    {
                        // The provider type needs a public parameterless constructor.
                        var mailMergeInfoProvider = (IMailMergeInfoProvider)Activator.CreateInstance(type);
                        mailMergeInfoProvider.Configure(attribute.Configuration);
                        return mailMergeInfoProvider.GetConverters();
                    }
                }
                catch (Exception)
                {
                    // ignored
                }

            return null;
        }

        [CanBeNull]
        private static TAttribute GetAttribute<TAttribute, TEnum>(Enum enumValue)
            where TAttribute : Attribute
        {
            // The member is looked up by its name. A value that is not a named member finds no
            // member and gives null.
            var memInfo = typeof(TEnum).GetMember(enumValue.ToString());
            if (memInfo.Length == 0)
                return null;
            var attributes = memInfo[0].GetCustomAttributes(typeof(TAttribute), false);
            return attributes.Length > 0
                ? (TAttribute)attributes[0]
                : null;
        }
    }
}
