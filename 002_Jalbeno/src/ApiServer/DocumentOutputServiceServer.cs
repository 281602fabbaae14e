/*
 * Saves documents and finds report templates on the server: saving runs the caller's handler on a
 * sanitized path and turns any exception into a reported Failed result, and template lookup
 * searches the cached master-data list by report type.
 */
using System;
using System.Linq;

using Jalbeno.Core;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.ApiServer
{
	public class DocumentOutputServiceServer : DocumentOutputServiceCore
	{
		public DocumentOutputServiceServer(IMessageService messageService, ITemplateAttachmentToolsService templateAttachmentToolsService)
			: base(messageService, templateAttachmentToolsService)
		{
		}

		public override FileOperationResult SaveDocumentInternal(ts_FileTools.FileFormat format, string document, string templateOrExtension, FileOperationHandler fileOperationHandler, bool forceAutoOpen = false, IntPtr? ownerHandle = null,
			bool randomizeFileName = true)
		{
			// The handler receives this sanitized path, and the same path is recorded with any
			// error, so the two always match.
			document = document.GetSafeFilePath();
			try
			{
				fileOperationHandler(document);
				return FileOperationResult.Successful;
			}
			catch (Exception ex)
			{
				// The exception is tagged with the path and shown through the message service
				// instead of being rethrown, so callers must check the returned result.
				ex.AddAdditionalData("filepath", document);
				m_messageService.ShowError("Save document failed", ex);
				return FileOperationResult.Failed;
			}
		}

		public override OperationResult<ts_DataTemplate> GetTemplateResult(tsReportType reportType, ts_Module module, params ts_FileTools.FileFormat?[] format)
		{
			// If several cached templates share a report type, the first one in list order wins;
			// if none matches, the result is a failure that names the type.
			ts_DataTemplate template = ts_evt.DataCache.GetMasterDataList<ts_DataTemplate_C, ts_DataTemplate>().FirstOrDefault(n => n.ReportType == reportType);
			if (template != null)
				return OperationResult.Succeeded(template);
			return OperationResult.Failed<ts_DataTemplate>(string.Format("No template for {0}", reportType.ConvertToString()));
		}
	}
}
