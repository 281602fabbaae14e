// Stand-in for Aspose.Words.BorderCollection (paid library, not served): the borders of a paragraph or cell.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Aspose.Words
{
    public class BorderCollection : IEnumerable<Border>
    {
        private Dictionary<BorderType, Border> m_borders = new Dictionary<BorderType, Border>();

        public Border this[BorderType borderType]
        {
            get
            {
                if (!m_borders.TryGetValue(borderType, out var border)) m_borders[borderType] = border = new Border();
                return border;
            }
        }

        public Border Left => this[BorderType.Left];
        public Border Right => this[BorderType.Right];
        public Border Top => this[BorderType.Top];
        public Border Bottom => this[BorderType.Bottom];
        public Border Horizontal => this[BorderType.Horizontal];

        public LineStyle LineStyle { get => Left.LineStyle; set { foreach (var b in Sides()) b.LineStyle = value; } }
        public double LineWidth { get => Left.LineWidth; set { foreach (var b in Sides()) b.LineWidth = value; } }
        public Color Color { get => Left.Color; set { foreach (var b in Sides()) b.Color = value; } }

        private IEnumerable<Border> Sides() => new[] { Left, Right, Top, Bottom };


        internal BorderCollection Copy() => new BorderCollection { m_borders = m_borders.ToDictionary(p => p.Key, p => p.Value.Copy()) };

        public IEnumerator<Border> GetEnumerator() => Sides().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
