using System;

namespace Jalbeno.DataClasses.AttributeClasses
{
    /// <summary>
    /// Names, on a report type, the provider of its mail-merge converters: the provider's type name (assembly-qualified
    /// outside its assembly) and the string it is configured with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MailMergeInfoProviderAttribute : Attribute
    {
        public MailMergeInfoProviderAttribute(string providerTypeName, string configuration = null)
        {
            ProviderTypeName = providerTypeName;
            Configuration = configuration;
        }

        public string ProviderTypeName { get; }
        public string Configuration { get; }
    }
}
