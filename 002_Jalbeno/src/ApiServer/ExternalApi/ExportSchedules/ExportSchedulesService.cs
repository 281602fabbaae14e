/*
 * Turns a stored plan export row into an Export settings record, picks the matching
 * IActivityExport provider, runs it and packs the files it wrote into an in-memory zip. GetExport
 * runs the steps in order. GetExportSettings reads and checks the row, the provider is matched by
 * name and version, and GetZip archives the produced files and then deletes them. The provider
 * writes into a timestamped folder under the system temp path.
 */
using System.IO;
using System.IO.Compression;
using Jalbeno.Core.Export;
using Jalbeno.Data;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Framework.Tools;
using Jalbeno.Export;
using Microsoft.EntityFrameworkCore;

namespace Jalbeno.ApiServer.ExternalApi.ExportSchedules;

public class ExportSchedulesService
{

    private JalbenoContext ctx;
    private IEnumerable<IActivityExport> exportProvider;

    public ExportSchedulesService(JalbenoContext ctx, IEnumerable<IActivityExport> exportProvider)
    {
        this.ctx=ctx;
        this.exportProvider=exportProvider;
    }

    public async Task<MemoryStream> GetExport(string name)
    {
        Export export = await GetExportSettings(name);

        // The provider is matched by the exact, case-sensitive string "Name vVersion". For
        // example, a provider with Name "Csv" and Version 2 matches ExportClass "Csv v2".
        IActivityExport? exportProvider = this.exportProvider.FirstOrDefault(n => $"{n.Name} v{n.Version}"==export.ExportClass);
        if (exportProvider==null)
        {
            throw new NotFoundException($"Export-Profider '{export.ExportClass}' not found");
        }
        ExportResult ergebnis = exportProvider.DoExport(export);

        return GetZip(ergebnis);
    }

    /// <summary>
    /// Each exported file goes into a zip entry named by its file name alone, so two files with the
    /// same name in different folders give duplicate entry names.
    /// </summary>
    private static MemoryStream GetZip(ExportResult res)
    {

        using (var outStream = new MemoryStream())
        {

            // leaveOpen is true so outStream stays usable after the archive is disposed. Disposing
            // the archive writes the zip's central directory, so the bytes are complete only after
            // this block.
            using (var archive = new ZipArchive(outStream, ZipArchiveMode.Create, true))
            {
                foreach (string file in res.ExportedFiles)
                {
                    archive.CreateEntryFromFile(file, Path.GetFileName(file));
                }
            }

            outStream.Seek(0, SeekOrigin.Begin);
            // Copying into a fresh MemoryStream lets the returned stream outlive the using block
            // that disposes outStream, and the copy starts at position 0.
            var outStreamNew = new MemoryStream(outStream.ToArray());

            // Files are deleted only after the archive bytes are copied. If creating an entry
            // throws, this loop is skipped and the files stay on disk.
            foreach (string file in res.ExportedFiles)
            {
                System.IO.File.Delete(file);
            }

            return outStreamNew;
        }
    }

    private async Task<Export> GetExportSettings(string name)
    {

        // Looks the export up by its label; if several rows share the name, the first one returned
        // is used.
        var settingsDb = await ctx.PlanExports.FirstOrDefaultAsync(n => n.PlanExportBez==name);

        if (settingsDb==null)
        {
            throw new NotFoundException($"Export '{name}' not found");
        }
        // A null Format becomes 0.
        Export export = new Export()
        {
            ExportCastData = settingsDb.ExportCastData,
            ExportFormat = settingsDb.Format.GetValueOrDefault(),
            UseNoQuotes = settingsDb.UseNoQuotes,
            ValueSeparator = ValueSeparator(settingsDb.ValueSeparator),
            ExportClass = settingsDb.ExportClass,
        };

        // Both export period bounds are required. Each date becomes a DateTime at midnight.
        if (settingsDb.ExportPeriodStart==null || settingsDb.ExportPeriodEnd==null)
        {
            throw new ApplicationException("No Export Period");
        }
        export.ExportPeriod=new Zeitraum(settingsDb.ExportPeriodStart.Value.ToDateTime(TimeOnly.MinValue), settingsDb.ExportPeriodEnd.Value.ToDateTime(TimeOnly.MinValue));

        // If either cast period bound is missing, the cast period falls back to the export period.
        if (settingsDb.CastExportPeriodStart==null || settingsDb.CastExportPeriodEnd==null)
        {
            export.CastExportPeriod=export.ExportPeriod;
        }
        else
        {
            export.CastExportPeriod=new Zeitraum(settingsDb.CastExportPeriodStart.Value.ToDateTime(TimeOnly.MinValue), settingsDb.CastExportPeriodEnd.Value.ToDateTime(TimeOnly.MinValue));
        }

        // The folder name has second resolution, so two exports started within the same second get
        // the same path.
        export.ExportPfad=Path.Combine(Path.GetTempPath(), "jalbeno", DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss"));
        return export;
    }

    /// <summary>
    /// Uses the first character of the stored separator and falls back to a comma when the value is
    /// null, empty or starts with a NUL character. For example, ";|" yields ';'.
    /// </summary>
    private static char ValueSeparator(string? value)
    {
        char[] array = (value??string.Empty).ToCharArray();
        if (array.Length==0||array[0]==0)
        {
            return ',';
        }
        return array[0];
    }
}

internal record Export : IPlanExport
{
    public string? ExportClass
    {
        get;
        set;
    }

    public string ExportPfad
    {
        get;
        set;
    }

    /// <summary>
    /// ZipSettings, FileTransferSettings, Name, Filter and PlanExportID have only getters and are
    /// not set by GetExportSettings, so providers see their default values.
    /// </summary>
    public ZipSettings ZipSettings
    {
        get;
    }

    public FileTransferSettings FileTransferSettings
    {
        get;
    }

    public string Name
    {
        get;
    }

    public Zeitraum ExportPeriod
    {
        get;
        set;
    }

    public Zeitraum CastExportPeriod
    {
        get;
        set;
    }

    public bool ExportCastData
    {
        get;
        set;
    }

    public ts_DataMailingList Filter
    {
        get;
    }

    public int ExportFormat
    {
        get;
        set;
    }

    public int PlanExportID
    {
        get;
    }

    public bool UseNoQuotes
    {
        get;
        set;
    }

    public char ValueSeparator
    {
        get;
        set;
    }
}
