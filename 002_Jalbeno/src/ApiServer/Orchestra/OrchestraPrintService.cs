/*
 * Builds an orchestra duty-plan document for one department and date range and returns it as a
 * downloadable file. PrintCast takes the current user from the HTTP context and narrows that
 * user's permitted work areas to any requested ones. It feeds them, with the injected cast, color
 * and activity services, into a DepartmentTimePlanManager. The injected printer turns the manager
 * into a document, which is saved as PDF into a memory stream and returned as a file result.
 */
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.Documents;
using Jalbeno.Framework.Tools;
using Jalbeno.Data.Permissions;
using Jalbeno.Collective.PerformancesGroooup;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Data;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Collective;
using System;
using Jalbeno.Core.ColorServices;
using Jalbeno.DataClasses.Perso;
using Microsoft.AspNetCore.SignalR;

namespace Jalbeno.ApiServer.Orchestra
{
    public class OrchestraPrintService
    {
        IColorService _colorService;
        IActivityDepartmentInformationService _activityDepartmentInformationService;
        ICastService _castService;
        IDocumentOutputService _documentOutputService;
        Jalbeno.Collective.DepartmentTimePlan.DepartmentTimePlanPrinter _printer;
        Microsoft.AspNetCore.Http.IHttpContextAccessor _httpContextAccessor;
        UserPermissions _permissions;
        public OrchestraPrintService(IColorService colorService, IActivityDepartmentInformationService activityDepartmentInformationService,
            ICastService castService, IDocumentOutputService documentOutputService, DepartmentTimePlanPrinter printer,
            Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor,
            UserPermissions permissions)
        {
            _colorService = colorService;
            _activityDepartmentInformationService = activityDepartmentInformationService;
            _castService = castService;
            _documentOutputService = documentOutputService;
            _printer = printer;
            _httpContextAccessor = httpContextAccessor;
            _permissions = permissions;
        }

        public Microsoft.AspNetCore.Mvc.FileContentResult PrintCast(PrintCastRequest request)
        {
            var usr = _httpContextAccessor.HttpContext.GetV4User(false);
            var dept = TsDb.GetDepartment(request.DepartmentId);
            var zr = new Zeitraum(request.Start, request.End);
            // Work areas this user may see in the department, taken through the permission helper;
            // ToList makes the later filter run over this fixed list.
            var wasFilter = OrchesterDepartmentPermissionHelper.GetFilteredWorkAreas(usr, request.DepartmentId, _permissions).ToList();

            // Filter on workareas
            IEnumerable<Jalbeno.DataClasses.Perso.ts_DataWorkArea> workareaFilter;
            // A null id list keeps every permitted work area; otherwise only areas that are both
            // permitted and requested remain, so an empty list leaves none.
            if (request.WorkAreaIds != null)
            {
                workareaFilter = wasFilter.Where(v => request.WorkAreaIds.Contains(v.WorkAreaId));
            }
            else
            {
                workareaFilter = wasFilter;
            }

            // Cast members are shown in separate rows for each work area.
            var dispoSettings = new CollectivDispositionSettings
            {
                EnsembleCastDisplayStyle = Jalbeno.Collective.DepartmentTimePlan.EnsembleCastDisplayStyle.DifferentRowsForDifferentWorkareas,
            };

            DepartmentTimePlanManager dispoManager = new DepartmentTimePlanManager(dept, _castService, zr, null, dispoSettings,
                workareaFilter, false, false, false, true, false, null, null, _colorService, _activityDepartmentInformationService);

            var doc = _printer.CreateDocument(dispoManager, new EnsembleCastPrintSettings { UseWebSettings = true });

            var exporter = _documentOutputService.GetCurrentCompatibilityMode().GetSupportedExporter(request.FileFormat).FirstOrDefault();

            // Throws when the current compatibility mode offers no exporter for the requested file
            // format.
            if (exporter == null) throw new ConfigurationException("no exporter found", false);

            // Write the PDF to a MemoryStream
            var outputStream = new MemoryStream();
            new Jalbeno.Framework.Aspose.Word.TsDocumentExporter.TsDocumentToAsposeWordsPdfExporter().Save(doc, outputStream);
            // Save leaves the position at the end of the written data, so it is rewound to let the
            // result read the content from its first byte.
            outputStream.Seek(0, SeekOrigin.Begin);
            return FileUtils.GetFileContentResult(outputStream, "orchester-dienstplan.pdf", false);
        }
    }
}
