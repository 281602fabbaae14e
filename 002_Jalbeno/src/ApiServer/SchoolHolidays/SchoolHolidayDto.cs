/*
 * School holiday record sent to clients: name, first and last day, codes, and whether the theatre
 * is closed.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer.SchoolHolidays;

public class SchoolHolidayDto
{
    public int SchoolHolidaysId { get; set; }

    public string Name { get; set; }

    public DateOnly StartDate { get; set; }

    public DateOnly EndDate { get; set; }

    public string Code { get; set; }

    public string RegionCode { get; set; }

    public bool TheatreIsClosed { get; set; }
}
