/*
 * The shape of a holiday returned to clients; category, Hoch and name may be null.
 */
namespace Jalbeno.ApiServer.Holidays;

public class HolidayDto
{
    public DateOnly Date { get; set; }
    public string? Name { get; set; }
    public byte? HolidayCategory { get; set; }
    public short? Hoch { get; set; }
    public int HolidayId { get; set; }

    public string Code { get; set; }
}
