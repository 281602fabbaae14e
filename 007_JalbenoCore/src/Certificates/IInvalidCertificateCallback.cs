namespace Jalbeno.Core.Certificates;

/// <summary>
/// Customizable component to provide callbacks when certificates are invalid.
/// Meant for customers with invalid or manual handling of invalid certificates.
/// </summary>
public interface IInvalidCertificateCallback
{
    /// <summary>
    /// Return value tells the caller whether to go on despite the invalid certificate.
    /// </summary>
    bool Invoke(InvalidCertificateException invalidCertificateException);
}
