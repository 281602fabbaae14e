using System;
using System.Reflection;
using System.Resources;

namespace Jalbeno.Framework.Localization
{
    /// <summary>
    /// The display name of a member: the text of the resource key in the given resource class, the key itself where there is
    /// no such text or no resource class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Enum)]
    public class LocalizedNameAttribute : Attribute
    {
        private readonly Type m_resourceType;

        public LocalizedNameAttribute(string key, Type resourceType = null)
        {
            Key = key;
            m_resourceType = resourceType;
        }

        public string Key { get; }

        public string Name
        {
            get
            {
                var manager = m_resourceType?.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as ResourceManager;
                return manager?.GetString(Key) ?? Key;
            }
        }
    }
}
