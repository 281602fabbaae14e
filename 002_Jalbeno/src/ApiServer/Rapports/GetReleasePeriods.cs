/*
 * Immutable record pairing a department id with a year, compared by value rather than by
 * reference.
 */
namespace Jalbeno.ApiServer.Rapports;

public record GetReleasePeriods(int DepartmentId, int Year);
