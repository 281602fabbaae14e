using Jalbeno.ApiServer.VirtualTable;

namespace Jalbeno.ApiServer.Settings;

/// <summary>
/// A user's layout of a table in the web client (Mantine React Table): which columns show, their widths, their
/// order and the row density. A column missing from ColumnVisibility is visible.
/// </summary>
public class MantineReactTableSettings
{
    public MantineReactTableSettings()
    {
    }

    public MantineReactTableSettings(Dictionary<string, bool> columnVisibility, Dictionary<string, int> columnSizing,
        List<string> columnOrder, string? density)
    {
        ColumnVisibility = columnVisibility ?? new();
        ColumnSizing = columnSizing ?? new();
        ColumnOrder = columnOrder ?? new();
        Density = density;
    }

    public Dictionary<string, bool> ColumnVisibility { get; set; } = new();
    public Dictionary<string, int> ColumnSizing { get; set; } = new();
    public List<string> ColumnOrder { get; set; } = new();
    public string? Density { get; set; }

    /// <summary>The same layout of the given columns; a density that one side leaves open matches any.</summary>
    public bool Equals(MantineReactTableSettings? other, IEnumerable<ColumnDefinition> columns) =>
        Equals(other, columns.Select(c => c.AccessorKey));

    private bool Equals(MantineReactTableSettings? other, IEnumerable<string> columns)
    {
        if (other is null) return false;
        var keys = columns.ToHashSet();
        bool Visible(MantineReactTableSettings s, string k) => !s.ColumnVisibility.TryGetValue(k, out var v) || v;
        int? Size(MantineReactTableSettings s, string k) => s.ColumnSizing.TryGetValue(k, out var v) ? v : null;
        return keys.All(k => Visible(this, k) == Visible(other, k) && Size(this, k) == Size(other, k))
               && ColumnOrder.Where(keys.Contains).SequenceEqual(other.ColumnOrder.Where(keys.Contains))
               && (Density == null || other.Density == null || Density == other.Density);
    }

    public override bool Equals(object? obj) =>
        obj is MantineReactTableSettings other && Equals(other, ColumnVisibility.Keys.Concat(ColumnSizing.Keys).Concat(ColumnOrder)
            .Concat(other.ColumnVisibility.Keys).Concat(other.ColumnSizing.Keys).Concat(other.ColumnOrder));

    public override int GetHashCode() => HashCode.Combine(ColumnVisibility.Count, ColumnSizing.Count, ColumnOrder.Count, Density);
}
