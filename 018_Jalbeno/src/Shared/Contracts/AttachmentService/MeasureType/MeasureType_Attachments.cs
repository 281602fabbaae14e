/*
 * Request messages and the record type for attachments of a measure type. They repeat the measure
 * participation contracts member for member, with MeasureTypeId and MeasureTypeAttachmentId as the
 * keys. Single-attachment requests take the attachment id; add, has, list and bulk delete requests
 * take the measure type id. Stream-carrying requests dispose their stream in Dispose.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts;


// ReSharper disable once CheckNamespace, makes control over build-in 
namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureType;


#region GetMeasureTypeAttachmentData

[DataContract]
public class GetMeasureTypeAttachmentDataRequest
{
    [DataMember(Order = 1)]
    public int MeasureTypeAttachmentId { get; set; }

    /// <summary>
    /// RangeFrom and RangeTo are optional nullable values with no bounds or ordering enforced in
    /// this class.
    /// </summary>
    [DataMember(Order = 2)]
    public long? RangeFrom { get; set; }

    [DataMember(Order = 3)]
    public long? RangeTo { get; set; }
}

#endregion

#region UpdateMeasureTypeAttachmentData

[DataContract]
public class UpdateMeasureTypeAttachmentDataRequest : IDisposable
{
    [DataMember(Order = 1)]
    public int MeasureTypeAttachmentId { get; set; }

    [DataMember(Order = 2)]
    public string FileName { get; set; }

    /// <summary>
    /// The stream is not copied here; the request holds the caller's stream and closes it on
    /// Dispose.
    /// </summary>
    [DataMember(Order = 3)]
    public Stream Stream { get; set; }

    public void Dispose()
    {
        // Clearing Stream after disposing it means a second Dispose call finds null and has no
        // effect.
        Stream?.Dispose();
        Stream = null;
    }
}

#endregion

#region AddMeasureTypeAttachment

[DataContract]
public class AddMeasureTypeAttachmentRequest : IDisposable
{
    [DataMember(Order = 1)]
    public string FileName { get; set; }

    /// <summary>
    /// FileName precedes MeasureTypeId in Order, the reverse of the id-then-name layout in the
    /// update data request above.
    /// </summary>
    [DataMember(Order = 2)]
    public int MeasureTypeId { get; set; }

    [DataMember(Order = 3)]
    public Stream Stream { get; set; }

    public void Dispose()
    {
        Stream?.Dispose();
        Stream = null;
    }
}

#endregion

#region HasMeasureTypeAttachments

[DataContract]
public class HasMeasureTypeAttachmentsRequest
{
    [DataMember(Order = 1)]
    public int MeasureTypeId { get; set; }
}

#endregion

#region UpdateMeasureTypeAttachment

[DataContract]
public class UpdateMeasureTypeAttachmentRequest
{
    /// <summary>
    /// The whole MeasureTypeAttachment record travels in one member, so any field left unset goes
    /// out as its default value.
    /// </summary>
    [DataMember(Order = 1)]
    public MeasureTypeAttachment MeasureTypeAttachment { get; set; }
}

#endregion

#region DeleteMeasureTypeAttachment

[DataContract]
public class DeleteMeasureTypeAttachmentRequest
{
    [DataMember(Order = 1)]
    public int MeasureTypeAttachmentId { get; set; }
}

#endregion

#region DeleteMeasureTypeAttachments

[DataContract]
public class DeleteMeasureTypeAttachmentsRequest
{
    /// <summary>
    /// Keyed by the measure type id rather than an attachment id, which separates this request from
    /// the single delete above.
    /// </summary>
    [DataMember(Order = 1)]
    public int MeasureTypeId { get; set; }
}

#endregion

#region GetMeasureTypeAttachments

[DataContract]
public class GetMeasureTypeAttachmentsRequest
{
    [DataMember(Order = 1)]
    public int MeasureTypeId { get; set; }
}

#endregion

#region GetMeasureTypeAttachment

[DataContract]
public class GetMeasureTypeAttachmentRequest
{
    [DataMember(Order = 1)]
    public int MeasureTypeAttachmentId { get; set; }
}

#endregion

#region MeasureTypeAttachment

/// <summary>
/// Has the same nine members in the same Order as MeasureParticipationAttachment, apart from the
/// two id names. Both implement ICommonAttachmentInfo, so keep them aligned when adding members.
/// </summary>
[DataContract]
public class MeasureTypeAttachment : ICommonAttachmentInfo
{
    [DataMember(Order = 1)]
    public int MeasureTypeAttachmentId { get; set; }

    [DataMember(Order = 2)]
    public int MeasureTypeId { get; set; }

    [DataMember(Order = 3)]
    public string Name { get; set; }

    [DataMember(Order = 4)]
    public string OriginalFileName { get; set; }

    [DataMember(Order = 5)]
    public long FileLength { get; set; }

    [DataMember(Order = 6)]
    public string Note { get; set; }

    /// <summary>
    /// Both timestamps are nullable and may arrive empty; Sort is a plain int and reads 0 when not
    /// set.
    /// </summary>
    [DataMember(Order = 7)]
    public DateTime? LastModifiedOn { get; set; }

    [DataMember(Order = 8)]
    public DateTime? CreatedOn { get; set; }

    [DataMember(Order = 9)]
    public int Sort { get; set; }
}

#endregion
