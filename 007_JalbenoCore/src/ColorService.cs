/*
 * Wraps one system color setting as an editable data object. SystemColor reads the current and
 * default color from an IColorService when it is built, writes Color back on Save, and resets the
 * type to its default on Delete. ColorAttribute carries a default color, given as a known color or
 * as ARGB parts.
 */
using System;
using System.Drawing;
using Jalbeno.DataClasses;
using Jalbeno.DataTypes;

namespace Jalbeno.Core
{
    public class SystemColor : IDataClass
    {
        private readonly IColorService m_colorService;
        public SystemColor(SystemColorType type, IColorService colService)
        {
            m_colorService = colService;
            // Color is read once here. Edits to the property stay local until Save, and later
            // changes made inside the service are not seen.
            Color = colService.GetSystemColor(type);
            SystemColorType = type;
            DefaultColor = colService.GetSystemColorDefault(type);
        }

        public Color DefaultColor { get; }

        public Color Color { get; set; }

        public SystemColorType SystemColorType { get; }

        /// <summary>
        /// Save always reports success with an empty message, whatever the service does with the
        /// value.
        /// </summary>
        public bool Save(out string message)
        {
            m_colorService.SetSystemColor(SystemColorType, Color);
            message = string.Empty;
            return true;
        }

        public bool IsNew
        {
            get { return false; }
        }

        public bool IsDirty
        {
            // Because IsDirty is always true, a caller that saves only dirty objects will save
            // this one every time.
            get { return true; }
        }

        /// <summary>
        /// Delete removes nothing; it asks the service to restore the type's default. The Color
        /// property on this object keeps its old value.
        /// </summary>
        public bool Delete()
        {
            m_colorService.SetSystemColorDefault(SystemColorType);
            return true;
        }

        public void RejectChanges()
        {
        }
    }

    /// <summary>
    /// Exposes default color
    /// </summary>
    public class ColorAttribute : Attribute
    {
        public ColorAttribute(KnownColor color)
        {
            DefCol = Color.FromKnownColor(color);
        }

        /// <summary>
        /// Each of a, r, g and b must be in 0–255, or Color.FromArgb throws ArgumentException.
        /// </summary>
        public ColorAttribute(int a, int r, int g, int b)
        {
            DefCol = Color.FromArgb(a, r, g, b);
        }

        public Color DefCol { get; set; }
    }
}
