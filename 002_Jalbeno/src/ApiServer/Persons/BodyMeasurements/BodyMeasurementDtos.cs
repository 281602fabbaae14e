/*
 * Holds a nested data shape that pairs one body measurement record with a list of dates.
 */
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Persons.BodyMeasurements;

public class BodyMeasurementDtos
{
    public class InitialAddData
    {
        public BodyMeasurement BodyMeasurementData { get; set; }
        public List<DateTime> MeasuredDays { get; set; }
    }
}
