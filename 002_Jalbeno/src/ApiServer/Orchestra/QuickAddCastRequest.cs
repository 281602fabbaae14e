/*
 * Holds the input for quickly adding a cast entry, given by activity, contract and work area, and
 * the editable fields of a cast entry with their validation rules.
 */
using static System.Net.Mime.MediaTypeNames;
using System.ComponentModel.DataAnnotations;

namespace Jalbeno.ApiServer.Orchestra
{
    public record QuickAddCastRequest(int ActivityId, int ContractId, int WorkareaId);

    public record CastFormFields
    {
        /// <summary>
        /// RoleId defaults to null, which Required rejects, so a role must be supplied.
        /// </summary>
        [Required]
        public int? RoleId { get; init; } = null;
        public bool IsCanceled { get; init; } = false;
        public int CastOrderIndex { get; init; }
        public double? CreditableValue { get; init; }
        public bool IsReplacement { get; init; } = false;
        public bool IsCover { get; init; } = false;
        /// <summary>
        /// At most 1000 characters of letters, digits, whitespace and the listed punctuation; the
        /// error messages are keys.
        /// </summary>
        [StringLength(1000, ErrorMessage = "InvalidLength_1000"), RegularExpression(@"[\p{L}\p{N}:;.,#!?'""()+ \-_\s]+$", ErrorMessage = "InvalidRegex_SimpleText")]
        public string? Note { get; init; } = null;
    }
}
