/*
 * Contracts for person attachments: list queries for one person or several, a lookup by attachment
 * id, and the PersonAttachment record. Besides the members the other attachment records share, a
 * person attachment has a picture usage, an owner id, an optional category and a public
 * permission.
 */
using System;
using System.Runtime.Serialization;


// ReSharper disable once CheckNamespace, makes control over build-in 
namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts;

#region Person Attachments

#region GetPersonAttachments

[DataContract]
public class GetPersonAttachmentsRequest
{
    [DataMember(Order = 1)]
    public int PersonId { get; set; }

    /// <summary>
    /// Both filters are nullable, so a caller can leave either unset.
    /// </summary>
    [DataMember(Order = 2)]
    public SpecialPictureUsage? SpecialPictureUsage { get; set; }

    [DataMember(Order = 3)]
    public int? CategoryId { get; set; }
}

#endregion

#region GetPersonsAttachments

[DataContract]
public class GetPersonsAttachmentsRequest
{
    /// <summary>
    /// PersonIds is a plain array; nothing here checks it for null, empty or repeated ids.
    /// </summary>
    [DataMember(Order = 1)]
    public int[] PersonIds { get; set; }

    [DataMember(Order = 2)]
    public SpecialPictureUsage? SpecialPictureUsage { get; set; }
    
    [DataMember(Order = 3)]
    public int? CategoryId { get; set; }
}

#endregion

#region GetPersonAttachment

[DataContract]
public class GetPersonAttachmentRequest
{
    [DataMember(Order = 1)]
    public int PersonAttachmentId { get; set; }
}

#endregion

#region PersonAttachment

[DataContract]
public class PersonAttachment : ICommonAttachmentInfo
{
    [DataMember(Order = 1)]
    public int PersonAttachmentId { get; set; }

    [DataMember(Order = 2)]
    public int PersonId { get; set; }

    [DataMember(Order = 3)]
    public string Name { get; set; }

    [DataMember(Order = 4)]
    public string OriginalFileName { get; set; }

    [DataMember(Order = 5)]
    public long FileLength { get; set; }

    [DataMember(Order = 6)]
    public string Note { get; set; }

    [DataMember(Order = 7)]
    public DateTime? LastModifiedOn { get; set; }

    [DataMember(Order = 8)]
    public DateTime? CreatedOn { get; set; }
    
    /// <summary>
    /// Unlike the nullable filter in the requests, PictureUsage is non-nullable, so every record
    /// carries a value, the type's default if never set.
    /// </summary>
    [DataMember(Order = 9)]
    public SpecialPictureUsage PictureUsage { get; set; }

    [DataMember(Order = 10)]
    public int Sort { get; set; }

    [DataMember(Order = 11)]
    public int OwnerId { get; set; }

    /// <summary>
    /// CategoryId stays nullable here, matching the optional category filter on both list requests.
    /// </summary>
    [DataMember(Order = 12)]
    public int? CategoryId { get; set; }

    [DataMember(Order = 13)]
    public PublicPermission PublicPermission { get; set; }
}

#endregion

#endregion
