using System;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>A header line written above each group of a calendar plan; Text may hold converter fields.</summary>
    [Serializable]
    public class GroupHeader
    {
        public string Text { get; set; }
        public FontInfo Font { get; set; }
    }
}
