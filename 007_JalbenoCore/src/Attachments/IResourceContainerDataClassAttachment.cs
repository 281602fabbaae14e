/*
 * Declares the KnownFileType categories that GetFileType returns. It also declares the resource
 * container attachment, which can point to a resource object container as well.
 */
using System.ComponentModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Attachments;

/// <summary>
/// Names are shown through LocalizedEnumConverter; Unknown comes first and has the value 0.
/// </summary>
[TypeConverter(typeof(LocalizedEnumConverter))]
public enum KnownFileType
{
    Unknown,
    Document,
    Workbook,
    Text,
    Picture,
    Pdf
}

public interface IResourceContainerDataClassAttachment : IDataClassAttachment, ICategorizableDataClassAttachment
{
    int ResourceContainerId { get; }
    int Sort { get; set; }
    ts_DataResourceContainer ResourceContainer { get; }
    ts_DataResourceObjectContainer ResourceObjectContainer { get; set; }
    /// <summary>
    /// Nullable, so an attachment need not be linked to any resource object container.
    /// </summary>
    int? ResourceObjectContainerId { get; set; }
}
