using System;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Export
{
    /// <summary>
    /// Assigns an export page to an activity export.
    /// </summary>
    [BaseTypeRequired(typeof(IActivityExport))]
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    [MeansImplicitUse]
    public class ExportPageAttribute : Attribute
    {
        public ExportPageAttribute(string pageTypeName) : this(pageTypeName, 0) { }

        public ExportPageAttribute(string pageTypeName, int orderIndex)
        {
            m_pageTypeName = pageTypeName;
            m_lazyPageType = new Lazy<Type>(() => Type.GetType(pageTypeName, false));
            OrderIndex = orderIndex;
        }

        /// <summary>
        /// Type of this export page
        /// </summary>
        private Lazy<Type> m_lazyPageType;
        /// <summary>
        /// Nothing in this class sets these members, so PageType would throw on a null lazy value
        /// unless they are assigned.
        /// </summary>
        private string m_pageTypeName;

        /// <summary>
        /// Name of the type of this export page
        /// </summary>
        public string PageTypeName => m_pageTypeName;

        /// <summary>
        /// Type of this export page
        /// </summary>
        public Type PageType => m_lazyPageType.Value;

        /// <summary>
        /// Order index of this export page
        /// </summary>
        public int OrderIndex { get; private set; }
    }
}
