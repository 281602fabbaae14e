/*
 * Produces validation error text for a property of an object by reflection, either from its
 * ValidationAttributes or, for a dotted path, from the IDataErrorInfo indexer of a nested property
 * value.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Jalbeno.Core
{
    public static class DataErrorInfoHelper
    {
        public static string GetErrorText(object owner, string propertyName)
        {
            var paths = propertyName.Split('.');
            // A dotted name such as "Address.Street" is delegated: Address is read on owner, and
            // its value is asked for "Street".
            if (paths.Length > 1)
            {
                return GetErrorText(owner, paths);
            }

            var propertyInfo = owner.GetType().GetProperty(propertyName);
            if (propertyInfo == null)
                return null;

            var value = propertyInfo.GetValue(owner, null);

            var context = new ValidationContext(owner, null, null)
            {
                MemberName = propertyName
            };

            // Runs every ValidationAttribute on the property and joins the non-empty messages with
            // a space, so no failures give an empty string.
            return String.Join(" ", (propertyInfo.GetCustomAttributes(false).OfType<ValidationAttribute>().Select(x => x.GetValidationResult(value, context)).Where(x => x != null).Select(x => x.ErrorMessage).Where(x => !String.IsNullOrEmpty(x)).ToArray()));
        }

        private static string GetErrorText(object owner, string[] path)
        {
            var rest = string.Join(".", path.Skip(1));
            var propertyName = path[0];
            var propertyInfo = owner.GetType().GetProperty(propertyName);
            if (propertyInfo == null)
                return null;

            var propertyValue = propertyInfo.GetValue(owner, null);
            var dataErrorInfo = propertyValue as IDataErrorInfo;
            // A null value or one without IDataErrorInfo yields empty text, while an unknown
            // property yields null.
            if (dataErrorInfo == null)
                return string.Empty;
            return dataErrorInfo[rest];
        }
    }
}
