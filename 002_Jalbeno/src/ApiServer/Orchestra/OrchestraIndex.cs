/*
 * Plain data shapes for an orchestra index grid: a range of days, one header row of activity
 * cells, and named body rows marking instruments, each holding cells with a value, a color and an
 * activity flag.
 */
namespace Jalbeno.ApiServer.Orchestra;

public class Cell {
    public bool HasActivityInPeriod { get; set; }
    public string Value { get; set; }
    public string Color { get; set; }
}

public class ActivityCell {
    public bool HasActivityInPeriod { get; set; }
    public string Value { get; set; }
}

/// <summary>
/// A run of consecutive days from Start; Count is unsigned, so it cannot be negative.
/// </summary>
public class Days {
    public DateOnly Start { get; set; }
    public uint Count { get; set; }
}
public class ActivityRow {
    public List<Cell> Cells { get; set; }
}

public class Row
{
    public string Name { get; set; }
    public bool IsInstrument { get; set; }
    public List<Cell> Cells { get; set; }
}
public class OrchestraIndex {
    public Days Days { get; set; }
    public IEnumerable<Row> BodyRows { get; set; }
    public ActivityRow HeaderRow { get; set; }
}
