using System.Collections;
using System.Reflection;

namespace Jalbeno.ApiServer;

/// <summary>
/// Utilities for objects.
/// </summary>
public static class ObjectUtils
{
    /// <summary>
    /// Deeply applies updates from a partial object to a target object, respecting nested structures and types.
    /// </summary>
    /// <typeparam name="T">The type of the target object.</typeparam>
    /// <typeparam name="P">The type of the partial object providing updates.</typeparam>
    /// <param name="objectToUpdate">The target object to be updated.</param>
    /// <param name="partial">The partial object containing updates.</param>
    /// <returns>The updated target object.</returns>
    public static T DeeplyApplyUpdatesFromPartial<T, P>(T objectToUpdate, P partial)
    {
        // Get all properties from the partial object using reflection
        var properties = partial.GetType().GetProperties();
            
        // Properties are matched by name only; a matching name with an incompatible type throws
        // when the value is set.
        foreach (var prop in properties) {
            // Find the corresponding property in the target object by name
            var targetProp = objectToUpdate.GetType().GetProperty(prop.Name);
            if (targetProp == null) continue; // Skip if no matching property found

            var value = prop.GetValue(partial);
            // A null in the partial means "leave unchanged", so a property can never be cleared to
            // null this way.
            if (value == null) {
                continue; // Skip if the source value is null
            }

            // Handle IEnumerables (lists, collections)
            if (typeof(IEnumerable).IsAssignableFrom(targetProp.PropertyType) && 
                targetProp.PropertyType != typeof(string)) {
                // Handle collections of non-primitive types like objects or lists
                var targetValue = targetProp.GetValue(objectToUpdate);
                    
                // If the target property is null, create a new instance of the collection type
                if (targetValue == null) {
                    // Arrays and collections with more than one type argument take the source value as is.
                    if (targetProp.PropertyType.IsArray ||
                        (targetProp.PropertyType.IsGenericType &&
                         targetProp.PropertyType.GetGenericArguments().Length != 1)) {
                        targetProp.SetValue(objectToUpdate, value);
                        continue;
                    }
                    // For generic collections a List of the same element type is created; a
                    // generic interface such as IEnumerable<T> therefore gets a List<T>.
                    targetValue = Activator.CreateInstance(
                        targetProp.PropertyType.IsGenericType
                            ? typeof(List<>).MakeGenericType(targetProp.PropertyType.GetGenericArguments())
                            : targetProp.PropertyType);
                    targetProp.SetValue(objectToUpdate, targetValue);
                }

                // If both the target and source are IList implementations
                if (targetValue is IList targetList && value is IList sourceList) {
                    // Clear the target collection to prepare for update
                    targetList.Clear();
                        
                    // Copy elements from the source to the target list
                    foreach (var item in sourceList) {
                        targetList.Add(item);
                    }
                }
            }
            // Handle nested non-primitive objects
            else if (!targetProp.PropertyType.IsPrimitive && 
                     !targetProp.PropertyType.IsValueType && 
                     targetProp.PropertyType != typeof(string)) {
                // For objects (non-primitives), we need to deeply apply the updates recursively
                var targetValue = targetProp.GetValue(objectToUpdate);
                    
                // If the target property is null, create a new instance of the target type
                if (targetValue == null) {
                    // Needs a public parameterless constructor on the nested type, otherwise
                    // Activator throws.
                    targetValue = Activator.CreateInstance(targetProp.PropertyType);
                    targetProp.SetValue(objectToUpdate, targetValue);
                }

                // Recursively deep copy nested objects
                DeeplyApplyUpdatesFromPartial(targetValue, value);
            }
            else {
                // For primitives, strings, or simple types, directly transfer the value
                targetProp.SetValue(objectToUpdate, value);
            }
        }
        
        return objectToUpdate; // Return the updated object
    }
}
