/*
 * Generates TypeScript type files and an api.ts client for the front end from chosen .NET types
 * and the server's endpoints. RenderTypescriptClientApi takes the output directory from the
 * command-line arguments. Outside development it stops unless forced; otherwise it gathers types
 * and endpoints into a GeneratorBuilder and writes both outputs into that directory.
 */
using Microsoft.FSharp.Core;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Serilog;
using Log = Serilog.Log;
using System.Linq;
using TinyTypeGen;
using static Absents.GeneralQueries;
using static Absents.Queries;
using Jalbeno.Data.Models;

namespace Jalbeno.AppServer.Startup
{
    public static class TypeScriptGenerator
    {
        private static string GetTypescriptTargetPath(string[] args)
        {
            // Each argument maps to the index after it if it is the flag, else -1; when no flag is
            // found FirstOrDefault yields 0, which a real i + 1 can never be.
            var optionIndexForTypescriptTargetPath = args.Select((v, i) => v == "--only-write-frontend-types" ? i + 1 : -1)
                .FirstOrDefault(v => v != -1);
            // Zero means the flag is absent, and an index equal to the length means the flag came
            // last with no value; both fall back to the relative default. For example,
            // ["--only-write-frontend-types", "out"] gives index 1 and the path "out".
            var typeTargetPath = (optionIndexForTypescriptTargetPath != 0 && optionIndexForTypescriptTargetPath < args.Length)
                ? args[optionIndexForTypescriptTargetPath]
                : "../react-client/src/@client";
            return typeTargetPath;
        }
        public static void RenderTypescriptClientApi(WebApplication app, string[] args, bool forceRender = false)
        {
            var typeTargetPath = GetTypescriptTargetPath(args);
            Log.Logger.Information("Base path for client code generation " + typeTargetPath);
            if (!app.Environment.IsDevelopment() && !forceRender)
            {
                Log.Logger.Information("Skip rendering typescript client (neither development nor 'forced' parameter set)");
                return;
            }

            var builder = new GeneratorBuilder();
            builder.AddTypes(typeof(FSharpResult<,>), typeof(UserSearch), typeof(GetMyApprovalsRequest), typeof(TextTileConfig),
                typeof(ActivityTileConfig), typeof(Jalbeno.Services.BackgroundJobs.ExchangeJobDto), typeof(Jalbeno.Services.BackgroundJobs.LogCleanupJobDto),
                typeof(Microsoft.AspNetCore.Mvc.ProblemDetails));
            // Endpoints come from two sources: the first item of each tuple in
            // Absents.Endpoints.allEndpoints, and those discovered from the application's
            // services.
            builder.AddEndpoints(Absents.Endpoints.allEndpoints.Select(v => v.Item1).ToArray());
            var endpoints = AspNetCore.getEndpoints(app.Services);
            builder.AddEndpoints(endpoints.ToArray());
            var generator = builder.Build();
            // The callback puts a "// @ts-nocheck" header at the start of each rendered type file,
            // and the call below does the same for api.ts.
            generator.RenderTypesToDirectory(typeTargetPath + '/', 
                FuncConvert.FromFunc((TsGen.TsModule tsModule, System.Text.StringBuilder stringBuilder) => stringBuilder.Insert(0, "// @ts-nocheck\r\n\n").ToString()));
            generator.RenderApiToFile(typeTargetPath + "/api.ts", 
                FuncConvert.FromFunc((System.Text.StringBuilder stringBuilder) => stringBuilder.Insert(0, "// @ts-nocheck\r\n\n").ToString()));
        }
        
    }
}
