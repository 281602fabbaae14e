using System;

namespace Jalbeno.Data
{
    /// <summary>
    /// Represents an attribute specifying how a value should be encrypted.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class EncryptAttribute : Attribute
    {
    }
}
