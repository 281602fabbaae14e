using System;

namespace Jalbeno.DataTypes.Attributes;

/// <summary>
/// Kennzeichnet Klassen, an denen Dokumente über einen AttachmentService gespeichert werden können.
/// </summary>
public class AvailableWithAttachmentServiceAttribute : System.Attribute
{
    /// <summary>
    /// A marker only; it carries no data, and code checks whether it is present.
    /// </summary>
    public AvailableWithAttachmentServiceAttribute()
    {
        
    }
}
