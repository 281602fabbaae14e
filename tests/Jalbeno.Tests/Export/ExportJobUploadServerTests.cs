/*
 * Runs an end-to-end check of the scheduled export job against a local FTP server process that the
 * test starts itself. The test picks a free loopback port, starts the server with a temporary home
 * directory and waits until it accepts connections. It then stores a CSV export whose folder, zip
 * and upload settings are set by name on the change-tracker entry. Next it creates and triggers a
 * ScheduleExport job through the job routes, polls the FTP home for the uploaded zip and compares
 * the zip's entries with the files left in the export folder. The finally block stops the server
 * and removes both temporary directories whether or not the assertions pass.
 */
using System.Diagnostics;
using System.IO.Compression;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using Jalbeno.Core.FileTransfer.Ftp;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.FileTransfer;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;
using Jalbeno.Tests.Server;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalbeno.Tests.Export;

/// <summary>
/// The export job of a stored CSV v2.2 export writes into the export's folder, packs a zip and uploads it to an FTP
/// server (Debian's python3-pyftpdlib, installed by .ci/ftp.sh) on 127.0.0.1.
/// </summary>
[Collection(ServerFactory.Collection)]
public class ExportJobUploadServerTests(ServerFactory factory)
{
    [Fact]
    public async Task TheExportJobWritesItsFilesAndZipIntoTheFolderAndUploadsTheZip()
    {
        // The random eight-character suffix keeps this run's export name, folders and zip name
        // apart from other runs that share the database.
        var tag = "expftp-" + Guid.NewGuid().ToString("N")[..8];
        var folder = Directory.CreateTempSubdirectory(tag).FullName;
        var ftpHome = Directory.CreateTempSubdirectory(tag + "-ftp").FullName;
        // Binding port 0 lets the operating system choose a free loopback port; the listener is
        // stopped right after the number is read so that the FTP process can bind that same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // The server gets the temporary directory as its home and write permission through -w; the
        // user name and password passed here must match the upload settings stored below, or the
        // upload cannot log in.
        using var ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3",
            ["-m", "pyftpdlib", "-i", "127.0.0.1", "-p", port.ToString(), "-d", ftpHome, "-u", "jalbeno", "-P", "ftp-secret", "-w"])
            { RedirectStandardError = true, RedirectStandardOutput = true })!;
        // Reading both redirected streams asynchronously keeps the child's output buffers drained
        // so the process does not stall on a full pipe.
        ftp.BeginErrorReadLine();
        ftp.BeginOutputReadLine();
        try
        {
            // Polls up to 50 times, 100 ms apart (about five seconds), until a TCP connect
            // succeeds; if it never does, the loop simply ends and the test goes on.
            for (var i = 0; i < 50 && !await CanConnect(port); i++) await Task.Delay(100);
            int exportId;
            using (var scope = factory.Services.CreateScope())
            {
                var ctx = scope.ServiceProvider.GetRequiredService<JalbenoContext>();
                var export = new PlanExport
                {
                    PlanExportBez = tag, ExportClass = "Jalbeno - CSV v2.2", ValueSeparator = ";",
                    ExportPeriodStart = new DateOnly(2091, 9, 1), ExportPeriodEnd = new DateOnly(2091, 11, 30),
                };
                ctx.Add(export);
                // As an administrator stores them: the folder (with its trailing separator), the zip and upload settings as
                // XML, the password encrypted.
                var entry = ctx.Entry(export);
                entry.Property("ExportPfad").CurrentValue = folder + Path.DirectorySeparatorChar;
                // With ZipFiles set, the job packs the written files into tag.zip inside the same
                // folder, which the assertions below look for both there and on the server.
                entry.Property("ZipSettings").CurrentValue = Serialization.Serialize(new ZipSettings { ZipFiles = true, ZipName = tag + ".zip" });
                // Server carries host and port in one string, and Directory names the remote
                // subdirectory, so the upload lands under ftpHome/exports; the password is stored
                // encrypted with ts_Crypto.
                entry.Property("FileTransferSettings").CurrentValue = Serialization.Serialize(new FileTransferSettings
                {
                    UploadFile = true, FileTransferProviderId = FtpFileTransferProvider.FileTransferProviderId, Server = $"127.0.0.1:{port}",
                    Directory = "exports", UserName = "jalbeno", Password = ts_Crypto.Encrypt("ftp-secret"),
                });
                await ctx.SaveChangesAsync();
                // The key is read only after SaveChangesAsync, once the database has assigned it,
                // and the scope ends before any HTTP call.
                exportId = export.PlanExportId;
            }
            var (client, jobId) = await ExportServerTests.CreateExportJobAsync(factory, tag, exportId);
            (await client.PostAsJsonAsync(ExportServerTests.JobRoute + "trigger-once", new { jobId })).EnsureSuccessStatusCode();

            var uploaded = Path.Combine(ftpHome, "exports", tag + ".zip");
            // Waits for the upload in up to 60 one-second polls; if the zip never arrives,
            // ZipFile.OpenRead below fails the test.
            for (var i = 0; i < 60 && !File.Exists(uploaded); i++) await Task.Delay(1000);
            // Only file names are kept, so the comparison with the zip's entry names ignores the
            // folder path.
            var files = Directory.GetFiles(folder).Select(Path.GetFileName).ToList();
            Assert.Contains("exportSettings.txt", files);
            Assert.Contains("metaData.xml", files);
            Assert.Contains(tag + ".zip", files);
            // The zip must hold exactly the folder's other files, compared as sorted lists, which
            // is why the zip itself is removed from the expected side.
            using (var zip = ZipFile.OpenRead(uploaded))
                Assert.Equal(files.Where(f => f != tag + ".zip").Order(), zip.Entries.Select(e => e.FullName).Order());
            (await client.PostAsJsonAsync(ExportServerTests.JobRoute + "delete", new { jobId })).EnsureSuccessStatusCode();
        }
        finally
        {
            // Kill and then wait so that the server process has ended before its home directory is
            // deleted.
            ftp.Kill();
            await ftp.WaitForExitAsync();
            Directory.Delete(folder, true);
            Directory.Delete(ftpHome, true);
        }
    }

    /// <summary>
    /// Returns true once a connection to the loopback port succeeds and false on a SocketException,
    /// which lets the polling loop above wait for the server to start listening.
    /// </summary>
    private static async Task<bool> CanConnect(int port)
    {
        using var tcp = new TcpClient();
        try { await tcp.ConnectAsync(IPAddress.Loopback, port); return true; }
        catch (SocketException) { return false; }
    }
}
