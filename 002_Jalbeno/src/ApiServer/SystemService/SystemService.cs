/*
 * Exposes service information under api/service-info, and every endpoint allows anonymous callers.
 * GET db pairs the compiled-in schema version with the version row stored in the database. GET
 * returns the assembly version and the global title setting. POST clear-cache triggers a cache
 * reset.
 */
using System.Diagnostics;
using System.Reflection;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataTypes;
using Jalbeno.Shared.Contracts;
using Attribute = System.Attribute;

namespace Jalbeno.ApiServer.SystemService;

[ApiController]
[Route("api/service-info")]
public class SystemService : ISystemService
{
  private JalbenoContext _ctx;

  public SystemService(JalbenoContext ctx)
  {
    _ctx = ctx;
  }

  [HttpGet("db"), AllowAnonymous]
  public async Task<DbInfo> GetSystemInfo()
  {
    var generatedDbContextSchemaVersion = GeneratedDbContextSchemaVersion.Instance;

    Nvdata currentDbVersion = null;
    string dbError = null;

    try
    {
      // SingleAsync fails when no row or more than one row has ByModulScript equal to 1; that
      // failure is caught below instead of failing the request.
      currentDbVersion = await _ctx.Nvdata.SingleAsync(v => v.ByModulScript == 1);
    }
    catch (Exception ex)
    {
      // On failure, CurrentDbVersion stays null and the error text with its stack trace goes back
      // in DbError.
      dbError = ex.Message + System.Environment.NewLine + ex.StackTrace;
    }

    return new DbInfo
    {
      GeneratedDbContextSchemaVersion = generatedDbContextSchemaVersion,
      CurrentDbVersion = currentDbVersion,
      DbError = dbError
    };
  }

  [AllowAnonymous]
  [HttpGet]
  public GetServiceInfoResponse GetServiceInfo()
  {
    // Reads the assembly version of the assembly containing this class, not its file version.
    var serviceVersion = Assembly.GetAssembly(GetType()).GetName().Version.ToString();
    // The "MainTitel" value of the "DBSetting" global setting is returned to clients as Tag.
    var appName = ts_DataSetting_C.GetGlobalSetting<string>("DBSetting", "MainTitel");
    var databaseIdentifier = GetDatabaseIdentifier();

    return new GetServiceInfoResponse
    {
      ServiceVersion = serviceVersion,
      Tag = appName,
      DatabaseIdentifier = databaseIdentifier
    };
  }

  [AllowAnonymous]
  [HttpPost("clear-cache")]
  public void ClearCache()
  {
    ts_evt.aktConnection = ts_evt.aktConnection;
    ts_evt.ClearCache();
  }

  string GetDatabaseIdentifier()
  {
    return "";
  }
}
