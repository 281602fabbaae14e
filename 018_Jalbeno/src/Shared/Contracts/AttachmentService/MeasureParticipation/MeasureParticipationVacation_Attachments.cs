/*
 * Request messages and the record type for attachments of a measure participation. Requests keyed
 * by MeasureParticipationAttachmentId address a single attachment: reading or replacing its file
 * data, updating its record, deleting it or fetching it. Requests keyed by MeasureParticipationId
 * address the participation: adding a file, or checking for, listing or deleting its attachments.
 * The two requests that carry a Stream own it and release it in Dispose.
 * MeasureParticipationAttachment is the record the update request carries, and it implements the
 * shared ICommonAttachmentInfo interface.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts;


// ReSharper disable once CheckNamespace, makes control over build-in 
namespace Jalbeno.Shared.Contracts.AttachmentService.MeasureParticipation;

#region Measure_Participation_Attachment

#region GetMeasureParticipationAttachmentDataRequest 

[DataContract]
public class GetMeasureParticipationAttachmentDataRequest
{
    [DataMember(Order = 1)]
    public int MeasureParticipationAttachmentId { get; set; }

    /// <summary>
    /// Both range values are nullable, so either can be omitted; this class checks neither their
    /// sign nor that RangeFrom precedes RangeTo.
    /// </summary>
    [DataMember(Order = 2)]
    public long? RangeFrom { get; set; }

    [DataMember(Order = 3)]
    public long? RangeTo { get; set; }
}

#endregion

#region UpdateMeasureParticipationAttachmentDataRequest

[DataContract]
public class UpdateMeasureParticipationAttachmentDataRequest : IDisposable
{
    [DataMember(Order = 1)]
    public int MeasureParticipationAttachmentId { get; set; }

    [DataMember(Order = 2)]
    public string FileName { get; set; }

    [DataMember(Order = 3)]
    public Stream Stream { get; set; }

    public void Dispose()
    {
        // Disposing releases the caller's stream, so it must not be read after this request is
        // disposed; clearing the property makes repeated Dispose calls skip the null-conditional
        // call.
        Stream?.Dispose();
        Stream = null;
    }
}

#endregion

#region AddMeasureParticipationAttachment

[DataContract]
public class AddMeasureParticipationAttachmentRequest : IDisposable
{
    [DataMember(Order = 1)]
    public string FileName { get; set; }

    [DataMember(Order = 2)]
    public int MeasureParticipationId { get; set; }

    [DataMember(Order = 3)]
    public Stream Stream { get; set; }

    public void Dispose()
    {
        Stream?.Dispose();
        Stream = null;
    }
}

#endregion

#region HasMeasureParticipationAttachments

[DataContract]
public class HasMeasureParticipationAttachmentsRequest
{
    [DataMember(Order = 1)]
    public int MeasureParticipationId { get; set; }
}

#endregion

#region UpdateMeasureParticipationAttachment

[DataContract]
public class UpdateMeasureParticipationAttachmentRequest
{
    /// <summary>
    /// Carries a full attachment record rather than individual changed fields, so members the
    /// caller leaves unset are sent with their default values.
    /// </summary>
    [DataMember(Order = 1)]
    public MeasureParticipationAttachment MeasureParticipationAttachment { get; set; }
}

#endregion

#region DeleteMeasureParticipationAttachment

[DataContract]
public class DeleteMeasureParticipationAttachmentRequest
{
    [DataMember(Order = 1)]
    public int MeasureParticipationAttachmentId { get; set; }
}

#endregion

#region DeleteMeasureParticipationAttachments

/// <summary>
/// Unlike the single delete above, this request is keyed by the participation id, not by an
/// attachment id.
/// </summary>
[DataContract]
public class DeleteMeasureParticipationAttachmentsRequest
{
    [DataMember(Order = 1)]
    public int MeasureParticipationId { get; set; }
}

#endregion

#region GetMeasureParticipationAttachments

[DataContract]
public class GetMeasureParticipationAttachmentsRequest
{
    [DataMember(Order = 1)]
    public int MeasureParticipationId { get; set; }
}

#endregion

#region GetMeasureParticipationAttachment

[DataContract]
public class GetMeasureParticipationAttachmentRequest
{
    [DataMember(Order = 1)]
    public int MeasureParticipationAttachmentId { get; set; }
}

#endregion

#region MeasureParticipationAttachment

[DataContract]
public class MeasureParticipationAttachment : ICommonAttachmentInfo
{
    [DataMember(Order = 1)]
    public int MeasureParticipationAttachmentId { get; set; }

    [DataMember(Order = 2)]
    public int MeasureParticipationId { get; set; }

    [DataMember(Order = 3)]
    public string Name { get; set; }

    [DataMember(Order = 4)]
    public string OriginalFileName { get; set; }

    /// <summary>
    /// FileLength is a long, so sizes beyond the int range fit.
    /// </summary>
    [DataMember(Order = 5)]
    public long FileLength { get; set; }

    [DataMember(Order = 6)]
    public string Note { get; set; }

    /// <summary>
    /// Both timestamps are nullable and may be absent, while FileLength and Sort are value types
    /// that read 0 when never set.
    /// </summary>
    [DataMember(Order = 7)]
    public DateTime? LastModifiedOn { get; set; }

    [DataMember(Order = 8)]
    public DateTime? CreatedOn { get; set; }

    [DataMember(Order = 9)]
    public int Sort { get; set; }
}

#endregion

#endregion
