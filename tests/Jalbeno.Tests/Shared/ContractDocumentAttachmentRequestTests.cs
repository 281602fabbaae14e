/*
 * Round-trips an update request through a DataContractSerializer in a memory buffer, checking that
 * its byte content survives writing and reading back.
 */
using System.Runtime.Serialization;
using Jalbeno.Shared.Contracts.AttachmentService.Contract;
using Xunit;

namespace Jalbeno.Tests.Shared;

public class ContractDocumentAttachmentRequestTests
{
    [Fact]
    public void TheFileContentOfADataUpdateCrossesTheServiceSerializer()
    {
        var serializer = new DataContractSerializer(typeof(UpdateContractDocumentAttachmentDataRequest));
        using var buffer = new MemoryStream();

        serializer.WriteObject(buffer, new UpdateContractDocumentAttachmentDataRequest { ContractDocumentAttachmentId = 7, FileName = "a.pdf", Stream = [1, 2, 3] });
        // Rewinds the buffer so that ReadObject starts at the written data rather than at its end.
        buffer.Position = 0;

        Assert.Equal(new byte[] { 1, 2, 3 }, ((UpdateContractDocumentAttachmentDataRequest)serializer.ReadObject(buffer)!).Stream);
    }
}
