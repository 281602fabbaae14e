/*
 * Immutable positional record that pairs a source person id with a target person id.
 */
namespace Jalbeno.ApiServer.Attachments
{
    public record MoveAttachmentsRequest(int FromPersonId, int ToPersonId);
}
