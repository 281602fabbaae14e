/*
 * Carries a generated schema version, the stored database version record and error text, each of
 * which may be null.
 */
using Jalbeno.ApiServer.SystemService;
using Jalbeno.Data.Models;

public class DbInfo
{
    public GeneratedDbContextSchemaVersion? GeneratedDbContextSchemaVersion { get; set; }
    public Nvdata? CurrentDbVersion { get; set; }
    public string? DbError { get; set; }
}
