/*
 * Base output service that keeps the three known compatibility modes keyed by Id and picks the
 * current one from ts_evt.DocumentCompatibilityModeId each time it is asked. It saves documents by
 * wrapping exporter lookup in a FileOperationHandler. Dialog-driven saves go through
 * SaveDocumentInternal, which subclasses implement, while silent and explicit-path saves invoke
 * the handler directly and report exceptions through the message service. Template content is read
 * either from the attachment store or from the template's file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Jalbeno.Core.Attachments;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
	[UsedImplicitly]
	public abstract class DocumentOutputServiceCore : IDocumentOutputService
	{
		protected readonly IMessageService m_messageService;
		protected readonly ITemplateAttachmentToolsService m_templateAttachmentToolsService;
		/// <summary>
		/// Built once in the constructor; ToDictionary throws if two modes share an Id.
		/// </summary>
		protected readonly Dictionary<string, IDocumentCompatibilityMode> m_documentCompatibilityModesLookup;

		public DocumentOutputServiceCore(IMessageService messageService,
			ITemplateAttachmentToolsService templateAttachmentToolsService)
		{
			var documentCompatibilityModes = new IDocumentCompatibilityMode[]
			{
					new Office2007To2013CompatibilityMode(),
					new Office97To2003CompatibilityMode(),
					new OpenOfficeCompatibilityMode()
			};
			m_documentCompatibilityModesLookup = documentCompatibilityModes.ToDictionary(m => m.Id);
			m_messageService = messageService;
			m_templateAttachmentToolsService = templateAttachmentToolsService;
		}

		public IDocumentCompatibilityMode GetCurrentCompatibilityMode()
		{
			// Looked up on every call, so a change to the global Id takes effect on the next save.
			// An Id that matches no mode yields null.
			if (m_documentCompatibilityModesLookup.TryGetValue(ts_evt.DocumentCompatibilityModeId, out var mode))
				return mode;

			return null;
		}

		public FileOperationResult SaveDocument(ts_FileTools.FileFormat format, string fileNameAndPath, TsDocument document, bool forceAutoOpen = false, IntPtr? ownerHandle = null,
			bool randomizeFileName = true)
		{
			// The mode and exporter are resolved when the handler runs, from the extension of the
			// name it is given, which can differ from fileNameAndPath. With no exporter for that
			// extension, nothing is written and no error is raised here.
			var fileOperationHandler = new FileOperationHandler(name => {
				var compatibilityMode = GetCurrentCompatibilityMode();
				var templateExtension = document.TemplateExtension;
				var exporter = compatibilityMode.GetExporter(format, System.IO.Path.GetExtension(name), templateExtension);
				exporter?.Save(document, name);
			});
			return SaveDocumentInternal(format, fileNameAndPath, document.TemplateExtension, fileOperationHandler, forceAutoOpen, ownerHandle, randomizeFileName);
		}
		public FileOperationResult SaveDocumentWithPath(string fileNameAndPath, FileOperationHandler fileOperationHandler)
		{
			// The path is made safe before the handler sees it, and that adjusted path is the one
			// recorded in the error data.
			fileNameAndPath = ts_FileTools.GetSafeFilePath(fileNameAndPath);
			try
			{
				fileOperationHandler.Invoke(fileNameAndPath);
				return FileOperationResult.Successful;
			}
			catch (Exception e)
			{
				e.AddAdditionalData("filepath", fileNameAndPath);
				m_messageService.ShowError("Save document failed", e);
				return FileOperationResult.Failed;
			}
		}

		public FileOperationResult SaveDocument(ts_FileTools.FileFormat format, string fileNameAndPath, FileOperationHandler fileOperationHandler, bool forceAutoOpen = false,
			IntPtr? ownerHandle = null, bool randomizeFileName = true)
		{
			// No template hint is passed, so SaveDocumentInternal receives null for it.
			return SaveDocumentInternal(format, fileNameAndPath, null, fileOperationHandler, forceAutoOpen, ownerHandle, randomizeFileName);
		}
		/// <summary>
		/// Writes to the given path with no dialog; it counts as successful only if an exporter ran
		/// and the file exists afterwards.
		/// </summary>
		public FileOperationResult SilentSaveTsDocument(ts_FileTools.FileFormat format, string fileNameAndPath, TsDocument document)
		{
			// Set inside the handler so that a missing exporter counts as failure even though no
			// exception occurs.
			var saved = false;
			var fileOperationHandler = new FileOperationHandler(name => {
				var compatibilityMode = GetCurrentCompatibilityMode();
				var templateExtension = document.TemplateExtension;
				var exporter = compatibilityMode.GetExporter(format, System.IO.Path.GetExtension(name), templateExtension);
				exporter?.Save(document, name);
				saved = exporter != null;
			});

			try
			{
				fileOperationHandler.Invoke(fileNameAndPath);
				if (saved && File.Exists(fileNameAndPath)) return FileOperationResult.Successful;
				return FileOperationResult.Failed;
			}
			catch (Exception e)
			{
				e.AddAdditionalData("filepath", fileNameAndPath);
				m_messageService.ShowError("Save document failed", e);
				return FileOperationResult.Failed;
			}
		}

		[CanBeNull]
		public Stream GetTemplateStream(ts_DataTemplate template, bool makeLocalCopy = true)
		{
			// The attachment route is used only when the template has an attachment Id and the
			// attachment service is configured. Each failure there shows its message and returns
			// null instead of throwing.
			if (template.AttachmentId.HasValue && m_templateAttachmentToolsService.IsConfigured())
			{
				var getAttachmentResult = m_templateAttachmentToolsService.GetAttachment(template);
				if (!getAttachmentResult.Success)
				{
					m_messageService.ShowError(getAttachmentResult.Message);
					return null;
				}
				var attachment = getAttachmentResult.ReturnValue;
				var res = m_templateAttachmentToolsService.GetAttachmentData(attachment, makeLocalCopy);
				if (!res.Success)
				{
					m_messageService.ShowError(res.Message);
					return null;
				}
				return res.ReturnValue;
			}

			// A file-based template that fails validation throws instead of returning null.
			if (!template.IsFileValid(out var msg))
				throw new tsDataVorlagenException(msg);

			var stream = WordTools.GetStream(template.FileNameAndPath);

			// Without a local copy, the caller receives the open file stream and must dispose it.
			if (!makeLocalCopy)
				return stream;

			// The file contents are copied into memory and the file stream is disposed, releasing
			// the file. Position is reset so readers start at the beginning.
			var localCopyStream = new MemoryStream();
			using (stream)
			{
				stream.CopyTo(localCopyStream);
				localCopyStream.Position = 0;
			}

			return localCopyStream;
		}
		public abstract FileOperationResult SaveDocumentInternal(ts_FileTools.FileFormat format, string document, [CanBeNull] string templateOrExtension, FileOperationHandler fileOperationHandler, bool forceAutoOpen = false, IntPtr? ownerHandle = null,
		  bool randomizeFileName = true);

		public abstract OperationResult<ts_DataTemplate> GetTemplateResult(tsReportType reportType, ts_Module module, params ts_FileTools.FileFormat?[] format);
	}
}
