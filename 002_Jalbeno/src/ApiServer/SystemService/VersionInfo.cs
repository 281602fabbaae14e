using System.Diagnostics;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.ApiServer.SystemService;

// This is a small library of types used by the server to report information to clients, such as the database
// version, the server version, etc.

public record VersionInfo(FileVersionInfo FileVersionInfo, BuildInfo BuildInfo);
