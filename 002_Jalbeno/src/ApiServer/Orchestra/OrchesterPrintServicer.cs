/*
 * Renders a department's cast plan for a date range as a PDF and returns it as a stream. PrintCast
 * loads the department by id and wraps the request's start and end in a Zeitraum. It passes them,
 * with the injected cast, color and department information services, to a
 * DepartmentTimePlanManager. The injected DepartmentTimePlanPrinter turns that manager into a
 * document, which the current compatibility mode's PDF exporter writes out.
 */
using Jalbeno.Chor;
using Jalbeno.Collective;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;
using Jalbeno.Pdf.AbsenzenPdf;
using Jalbeno.Data;

namespace Jalbeno.ApiServer.Orchestra;

public class OrchesterPrintServicer
{
    private readonly IColorService _colorService;
    private readonly IActivityDepartmentInformationService _activityDepartmentInformationService;
    private readonly ICastService _castService;
    private readonly IDocumentOutputService _documentOutputService;
    private readonly DepartmentTimePlanPrinter _printer;

    public OrchesterPrintServicer(IColorService colorService, IActivityDepartmentInformationService activityDepartmentInformationService,
        ICastService castService, IDocumentOutputService documentOutputService, DepartmentTimePlanPrinter printer)
    {
        _colorService = colorService;
        _activityDepartmentInformationService = activityDepartmentInformationService;
        _castService = castService;
        _documentOutputService = documentOutputService;
        _printer = printer;
    }

    public Stream PrintCast(PrintCastRequest request, int userId)
    {
        var user = TsDb.GetUser(userId);
        var department = TsDb.GetDepartment(request.DepartmentId);
        var zr = new Zeitraum(request.Start, request.End);
        IEnumerable<DataClasses.Perso.ts_DataWorkArea>? workareaWithAccessPermission = null;
        // Requests the DisplayNameOnly ensemble cast style from the manager.
        var dispositionSettings = new CollectivDispositionSettings()
        {
            EnsembleCastDisplayStyle = EnsembleCastDisplayStyle.DisplayNameOnly
        };
        DepartmentTimePlanManager manager;
     
            // Of the boolean flags, only printAssignedPersonName is set to true; the work area
            // argument stays null.
            manager = new DepartmentTimePlanManager(department, _castService, zr,
                null,
                dispositionSettings,
                workareaWithAccessPermission,
                false, false, false, printAssignedPersonName: true, false,
                null,
                null,
                _colorService,
                _activityDepartmentInformationService);

        var outputStream = new MemoryStream();
        EnsembleCastPrintSettings? printSettings = null;
        var doc = _printer.CreateDocument(manager, printSettings);

        var compatibilityMode = _documentOutputService.GetCurrentCompatibilityMode();
        // First() throws InvalidOperationException if the current mode offers no PDF exporter.
        compatibilityMode.GetSupportedExporter(ts_FileTools.FileFormat.Pdf).First().Save(doc, outputStream);
        
        // Rewinds after saving so the caller reads the PDF from its first byte. The caller owns
        // the returned stream and disposes it.
        outputStream.Seek(0, SeekOrigin.Begin);
        return outputStream;
    }
}
