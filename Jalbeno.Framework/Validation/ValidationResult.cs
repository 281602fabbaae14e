using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Validation
{
    /// <summary>
    /// Outcome of a validation: valid, or the list of error texts.
    /// </summary>
    public class ValidationResult
    {
        private ValidationResult(IList<string> errors)
        {
            ValidationErrors = errors;
        }

        public bool IsValid => ValidationErrors.Count == 0;
        public IList<string> ValidationErrors { get; }

        public static ValidationResult Succeeded() => new ValidationResult(new List<string>());

        /// <summary>A failed result; without error texts it is still invalid (one empty text).</summary>
        public static ValidationResult Failed(IEnumerable<string> errors)
        {
            var list = errors?.ToList() ?? new List<string>();
            if (list.Count == 0)
                list.Add(string.Empty);
            return new ValidationResult(list);
        }

        public static ValidationResult Failed(params string[] errors) => Failed((IEnumerable<string>)errors);

        public override string ToString() => string.Join("\n", ValidationErrors);
    }
}
