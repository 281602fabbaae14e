/*
 * Holds one work area's id and name with a selected flag.
 */
namespace Jalbeno.ApiServer.Orchestra;

public class WorkAreaFilterItem
{
    public int WorkAreaId { get; set; }
    public string WorkAreaName { get; set; }
    public bool IsSelected { get; set; }
}
