namespace Jalbeno.ApiServer.Orchestra;

/// <summary>
/// Department, time range, output format and, where given, the work areas for a cast printout.
/// </summary>
public class PrintCastRequest
{
    public int DepartmentId { get; set; }
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
    public PrintFileFormat FileFormat { get; set; }
    public List<int>? WorkAreaIds { get; set; }
}
