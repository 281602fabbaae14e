/*
 * Id and display name of one plan export, as listed to clients.
 */
namespace Jalbeno.ApiServer.ScheduleExport;

public record SimpleScheduleExport(int ScheduleExportId, string Name);
