/*
 * Base contract exposing the Attachment property shared by link and optional-attachment types.
 */
namespace Jalbeno.SharedData.Models
{
    public interface IHasAttachment

    {
        Attachment Attachment { get; set; }
    }
}
