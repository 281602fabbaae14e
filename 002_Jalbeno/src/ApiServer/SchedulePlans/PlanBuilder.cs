/*
 * Builds a downloadable schedule plan document for a schedule id and date period.
 * CreateActivityBasedPlanStream picks an exporter for the requested file format. GetPlan then
 * loads the plan layout, checks that the user may output it for that period, and branches on the
 * plan's runtime type. Activity-based plans are rendered into a document and saved by the
 * exporter, while daily schedules are produced by a DailyScheduleService that only receives a PDF
 * flag. The resulting stream is rewound and wrapped with a generated file name, and every service
 * is resolved from the provider the caller hands in.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Jalbeno.Core;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Documents;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Plan;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.ApiServer.SchedulePlans
{
    internal partial class PlanBuilder
    {
        private readonly ILogger<PlanBuilder> _logger;
        private readonly IServiceProvider m_provider;

        public PlanBuilder(IServiceProvider provider, ILogger<PlanBuilder> logger)
        {
            m_provider = provider;
            _logger = logger;
        }

        /// <summary>
        /// Despite its name this also serves daily schedules, because GetPlan decides the kind of
        /// plan from the loaded layout; the format defaults to xlsx.
        /// </summary>
        public DocumentFile CreateActivityBasedPlanStream(ts_DataUser? currentUser, int scheduleId, Data.DateOnlyPeriod period, int? productionId, ts_FileTools.FileFormat format = ts_FileTools.FileFormat.xlsx)
        {
            // The compatibility mode supplies both the extension and the exporter, so the two
            // match the same format; for daily plans only the extension is used later.
            var documentCompatibilityMode = m_provider.GetRequiredService<IDocumentCompatibilityMode>();
            var fileFormatExtension = documentCompatibilityMode.GetDefaultDocumentExtension(format);
            var exporter = documentCompatibilityMode.GetExporter(format, fileFormatExtension, null);

            var memoryStream = GetPlan(exporter, currentUser, scheduleId, period, productionId);
            // A null stream is reported as a missing permission, on top of the permission check
            // that GetPlan itself performs.
            if (memoryStream == null)
            {
                throw new ForbiddenException("No permission for this plan bzw Zeitraum.");
            }

            // The stream is rewound after writing so whoever returns it reads from the first byte.
            memoryStream.Seek(0, SeekOrigin.Begin);

            // The extension is appended as returned; for schedule 5 the name is "plan-5-", then
            // the start and end in round-trip "O" form (yyyy-MM-dd for DateOnly), then that
            // extension.
            var fileName = $"plan-{scheduleId}-{period.Start.ToString("O")}-{period.End.ToString("O")}{fileFormatExtension}";

            return new DocumentFile() { FileName = fileName, FileByteStream = memoryStream };
        }

        private MemoryStream GetPlan(ITsDocumentExporter exporter, ts_DataUser? currentUser, int scheduleId, Data.DateOnlyPeriod datePeriod, int? productionId)
        {
            // Looks up the layout by schedule id on the current connection; an unknown id ends in
            // NotFoundException before any permission check.
            var planData = new ts_DataPlanLayout_C(ts_evt.aktConnection, scheduleId).FirstOrDefault();
            if (planData == null)
            {
                throw new NotFoundException($"PlanId {scheduleId} not found.");
            }
            var planPermissionsService = m_provider.GetService<IPlanPermissionsSettingsService>();
            // The permission service works with the older period type, so the DateOnly period is
            // converted first and the same converted value appears in the error message.
            var datePeriodOld = datePeriod.ToDate_DateTimePeriod();
            if (!planPermissionsService.IsUserAllowedToOutputSchedule(currentUser, planData, datePeriodOld))
            {
                throw new ForbiddenException($"No permission for {planData} in period {datePeriodOld}");
            }

            // Each branch tests a distinct plan base type; any other layout type is reported as
            // not defined rather than forbidden.
            if (planData is ts_DataActivityBasedPlanBase activityBasedPlanData)
            {
                // The null-forgiving operator passes the possibly null user on as non-nullable.
                return GetActivityBasedPlan(exporter, currentUser!, activityBasedPlanData, datePeriod, productionId);
            }
            else if(planData is ts_DataDailySchedule dailyPlanData)
            {
                // The daily path ignores the exporter itself and only chooses PDF or other output
                // from whether its extension ends in "pdf", compared case-insensitively.
                var isPdf = exporter.FileExtension.EndsWith("pdf", StringComparison.CurrentCultureIgnoreCase);
                return GetDailyPlan(dailyPlanData, datePeriod, isPdf);
            }
            else
            {
                throw new NotFoundException($"Plan '{planData.Name}' (type {planData.PlanArtId}) is not defined.");
            }
        }

        private MemoryStream GetActivityBasedPlan(ITsDocumentExporter exporter, ts_DataUser currentUser, ts_DataActivityBasedPlanBase plan, Data.DateOnlyPeriod datePeriod, int? productionId)
        {
            var document = CreateActivityBasedPlanDocument(currentUser, plan, datePeriod, productionId);

            var ms = new MemoryStream();
            // Saves into a fresh in-memory stream that is left positioned at its end, which is why
            // the caller rewinds it.
            exporter.Save(document, ms, (string)null);

            return ms;
        }

        private MemoryStream GetDailyPlan(ts_DataDailySchedule plan, Data.DateOnlyPeriod datePeriod, bool pdf)
        {
            var dailyScheduleService = new DailyScheduleService(
                m_provider.GetService<Framework.Converter.Interfaces.IConverterConditionSerializerService>(),
                m_provider.GetService<Core.IColorService>(),
                m_provider.GetService<Framework.Converter.Interfaces.IConverterFieldSettingsSerializerService>(),
                m_provider.GetService<ISettingsService>(),
                m_provider.GetService<IActivityService>(),
                null,
                m_provider.GetService<IDocumentOutputService>());
                
            // The configuration starts at midnight of the period's first day and spans the
            // period's TotalDays.
            var settings = new DailySchedulePlanConfiguration();
            settings.Date = datePeriod.Start.ToDateTime(new TimeOnly());
            settings.Days = datePeriod.TotalDays;
            settings.DailySchedule = plan;

            var document = dailyScheduleService.CreateDocumentForVelmetraWeb(settings, pdf);

            return document;
        }
    }
}
