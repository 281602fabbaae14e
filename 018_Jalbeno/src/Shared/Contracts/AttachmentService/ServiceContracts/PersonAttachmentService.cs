/*
 * Declares the WCF service contract for person attachments, plus two enums serialized as data
 * contracts. Unlike the other attachment contracts, it has no add operation and does include
 * MergePersons.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Jalbeno.Shared.Contracts.AttachmentService.ServiceContracts
{
    [ServiceContract]
    public interface IPersonAttachmentService
    {
        #region Person Attachments

        [OperationContract]
        GetPersonAttachmentResponse GetPersonAttachment(GetPersonAttachmentRequest request);

        [OperationContract]
        GetPersonAttachmentsResponse GetPersonAttachments(GetPersonAttachmentsRequest request);

        [OperationContract]
        GetPersonsAttachmentsResponse GetPersonsAttachments(GetPersonsAttachmentsRequest request);

        [OperationContract]
        GetPersonAttachmentDataResponse GetPersonAttachmentData(GetPersonAttachmentDataRequest request);

        /// <summary>
        /// The thumbnail call returns GetPersonAttachmentDataResponse, the same type as the full
        /// data call.
        /// </summary>
        [OperationContract]
        GetPersonAttachmentDataResponse GetPersonAttachmentThumbnailData(GetPersonAttachmentThumbnailDataRequest request);

        [OperationContract]
        DeletePersonAttachmentResponse DeletePersonAttachment(DeletePersonAttachmentRequest request);

        [OperationContract]
        UpdatePersonAttachmentResponse UpdatePersonAttachment(UpdatePersonAttachmentRequest request);

        [OperationContract]
        UpdatePersonAttachmentDataResponse UpdatePersonAttachmentData(UpdatePersonAttachmentDataRequest request);

        /// <summary>
        /// The operation is exposed under the method name MergePersons, which differs from the
        /// names of its MergePersonAttachment message types.
        /// </summary>
        [OperationContract]
        MergePersonAttachmentResponse MergePersons(MergePersonAttachmentRequest request);

        #endregion
    }

    #region Enums

    /// <summary>
    /// Because the enum carries DataContract, only values marked EnumMember can be serialized, and
    /// they travel by name. Renaming a member therefore changes the wire format even though its
    /// number stays fixed.
    /// </summary>
    [DataContract]
    public enum PublicPermission
    {
        [EnumMember]
        Intern = 0,
        [EnumMember]
        Public = 1,
        [EnumMember]
        Usable = 2
    }

    /// <summary>
    /// Follows the same serialization rules as PublicPermission. None = 0 is the default value of
    /// an unset field.
    /// </summary>
    [DataContract]
    public enum SpecialPictureUsage
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ProfilePicture = 1,
        [EnumMember]
        Portrait = 2,
        [EnumMember]
        MeasurePicture = 3,
        [EnumMember]
        Signature = 4
    }

    #endregion
}
