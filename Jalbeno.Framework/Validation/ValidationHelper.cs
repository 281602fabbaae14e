/*
 * Checks an object against its data annotation attributes and turns the outcome into this
 * namespace's ValidationResult, whose error texts GetDialogErrorMessage joins for display.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Jalbeno.Framework.Validation
{
    public static class ValidationHelper
    {
        /// <summary>Checks the object's data annotations ([Required], [Range], ...) including all properties.</summary>
        public static ValidationResult ValidateObject(object instance)
        {
            // Qualified in full because the local ValidationResult type would otherwise be picked.
            var results = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            // With true, every property attribute is checked, not only [Required]; a null instance
            // skips validation.
            if (instance != null && Validator.TryValidateObject(instance, new ValidationContext(instance), results, true))
                return ValidationResult.Succeeded();
            // Null fails with the text "null"; an empty message list still fails, since Failed
            // adds one empty text.
            return instance == null ? ValidationResult.Failed("null") : ValidationResult.Failed(results.Select(r => r.ErrorMessage));
        }

        /// <summary>The error texts one per line, for a message box.</summary>
        public static string GetDialogErrorMessage(ValidationResult result) =>
            result == null || result.IsValid ? string.Empty : string.Join("\n", result.ValidationErrors.Where(e => !string.IsNullOrEmpty(e)));
    }
}
