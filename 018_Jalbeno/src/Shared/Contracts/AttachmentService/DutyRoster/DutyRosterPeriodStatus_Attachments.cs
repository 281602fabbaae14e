/*
 * Request messages for the attachments of a duty roster period status. They cover adding a file to
 * a status, checking whether a status has any, updating or deleting one attachment, and fetching
 * or replacing its file data. Each class is a data contract whose members are serialized in their
 * Order sequence. The two requests that carry a Stream own it and release it in Dispose.
 */
using System;
using System.IO;
using System.Runtime.Serialization;


// ReSharper disable once CheckNamespace, makes control over build-in 
namespace Jalbeno.Shared.Contracts.AttachmentService.DutyRoster;


#region GetDutyRosterPeriodStatusAttachmentDataRequest 

[DataContract]
public class GetDutyRosterPeriodStatusAttachmentDataRequest
{
    /// <summary>
    /// The Order values fix each member's place in the serialized contract, so renumbering one
    /// changes the message both sides must agree on.
    /// </summary>
    [DataMember(Order = 1)]
    public int DutyRosterPeriodStatusAttachmentId { get; set; }

    /// <summary>
    /// RangeFrom and RangeTo are nullable and may be left unset; nothing in this class bounds them
    /// or relates one to the other.
    /// </summary>
    [DataMember(Order = 2)]
    public long? RangeFrom { get; set; }

    [DataMember(Order = 3)]
    public long? RangeTo { get; set; }
}

#endregion

#region UpdateDutyRosterPeriodStatusAttachmentDataRequest

[DataContract]
public class UpdateDutyRosterPeriodStatusAttachmentDataRequest : IDisposable
{
    [DataMember(Order = 1)]
    public int DutyRosterPeriodStatusAttachmentId { get; set; }

    [DataMember(Order = 2)]
    public string FileName { get; set; }

    [DataMember(Order = 3)]
    public Stream Stream { get; set; }

    public void Dispose()
    {
        // The stream is disposed first and the reference cleared after, so a second Dispose call
        // finds null and does nothing.
        Stream?.Dispose();
        Stream = null;
    }
}

#endregion

#region AddDutyRosterPeriodStatusAttachment

[DataContract]
public class AddDutyRosterPeriodStatusAttachmentRequest : IDisposable
{
    [DataMember(Order = 1)]
    public string FileName { get; set; }

    /// <summary>
    /// Here the owning status id comes second, after FileName, whereas the update data request puts
    /// its attachment id first; the two stream requests do not share member positions.
    /// </summary>
    [DataMember(Order = 2)]
    public int DutyRosterPeriodStatusId { get; set; }

    [DataMember(Order = 3)]
    public Stream Stream { get; set; }

    public void Dispose()
    {
        Stream?.Dispose();
        Stream = null;
    }
}

#endregion

#region HasDutyRosterPeriodStatusAttachments

[DataContract]
public class HasDutyRosterPeriodStatusAttachmentsRequest
{
    [DataMember(Order = 1)]
    public int DutyRosterPeriodStatusId { get; set; }
}

#endregion

#region UpdateDutyRosterPeriodStatusAttachment

[DataContract]
public class UpdateDutyRosterPeriodStatusAttachmentRequest
{
    [DataMember(Order = 1)]
    public DutyRosterPeriodStatusAttachment DutyRosterPeriodStatusAttachment { get; set; }
}

#endregion

#region DeleteDutyRosterPeriodStatusAttachment

[DataContract]
public class DeleteDutyRosterPeriodStatusAttachmentRequest
{
    [DataMember(Order = 1)]
    public int DutyRosterPeriodStatusAttachmentId { get; set; }
}

#endregion

#region GetDutyRosterPeriodStatusAttachment

[DataContract]
public class GetDutyRosterPeriodStatusAttachmentRequest
{
    [DataMember(Order = 1)]
    public int DutyRosterPeriodStatusAttachmentId { get; set; }
}

#endregion
