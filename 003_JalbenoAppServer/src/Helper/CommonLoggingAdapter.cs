using Common.Logging;
using Common.Logging.Simple;
using LogLevel = Common.Logging.LogLevel;

namespace Jalbeno.AppServer.Helper;

/// <summary>
/// Hands the legacy code's Common.Logging messages to the server's own log (Serilog's Log.Logger, which the services'
/// logging writes through too), under the logger's name; the server's configuration decides which levels are written.
/// </summary>
public sealed class CommonLoggingAdapter() : AbstractSimpleLoggerFactoryAdapter(LogLevel.All, false, false, false, null)
{
    protected override ILog CreateLogger(string name, LogLevel level, bool showLevel, bool showDateTime, bool showLogName, string dateTimeFormat) =>
        new Logger(name);

    private sealed class Logger(string name) : AbstractSimpleLogger(name, LogLevel.All, false, false, false, null)
    {
        // Common.Logging's levels are the flags Trace 1, Debug 2, Info 4 ... Fatal 32: their bit is Serilog's Verbose 0 ... Fatal 5.
        protected override void WriteInternal(LogLevel level, object message, Exception exception) =>
            Serilog.Log.ForContext(Serilog.Core.Constants.SourceContextPropertyName, Name)
                .Write((Serilog.Events.LogEventLevel)System.Numerics.BitOperations.Log2((uint)level), exception, "{LegacyMessage:l}", message?.ToString());
    }
}
