using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>
    /// Reads and writes the settings of time accounts. They are stored as XML of their class (XmlSerializer), so the
    /// root element names the class: it is looked up among the loaded public classes of that name.
    /// </summary>
    public static class TimeAccountSettingsSerializer
    {
        private static readonly ConcurrentDictionary<string, Type> s_types = new ConcurrentDictionary<string, Type>();

        public static string Serialize(object settings) => settings == null ? null : Serialization.Serialize(settings.GetType(), settings);

        /// <summary>The settings stored in the XML; null when empty or of no known class.</summary>
        public static object Deserialize(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml) || !xml.TrimStart().StartsWith("<")) return null;
            string root;
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                root = reader.LocalName;
            }
            if (!s_types.TryGetValue(root, out var type) && (type = FindType(root)) != null) s_types[root] = type;
            return type == null ? null : Serialization.Deserialize(type, xml);
        }

        /// <summary>The class of that name: first in the settings namespaces here, then in any loaded assembly.</summary>
        private static Type FindType(string name)
        {
            var own = typeof(TimeAccountSettingsSerializer).Assembly;
            var type = new[] { "Jalbeno.DataClasses.Perso.TimeAccountSettings.", "Jalbeno.DataClasses.TimeAccountSettings." }
                .Select(ns => own.GetType(ns + name)).FirstOrDefault(IsSettingsClass);
            return type ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(LoadableTypes)
                .Where(t => t.IsPublic && t.Name == name && IsSettingsClass(t))
                .OrderByDescending(t => t.Namespace?.Contains("TimeAccountSettings") == true).FirstOrDefault();
        }

        private static bool IsSettingsClass(Type t)
        {
            try { return t != null && t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null; }
            catch (Exception) { return false; }
        }

        /// <summary>The types of an assembly that can be loaded (some may need assemblies not present here).</summary>
        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
            catch (Exception) { return Type.EmptyTypes; }
        }
    }
}
