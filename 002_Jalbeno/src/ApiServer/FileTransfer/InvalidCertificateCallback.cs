/*
 * Handles invalid-certificate reports by logging the exception as a warning. Invoke always returns
 * false, whatever the certificate.
 */
using Jalbeno.Core.Certificates;

namespace Jalbeno.ApiServer.FileTransfer;
public class InvalidCertificateCallback : IInvalidCertificateCallback
{

    private ILogger<InvalidCertificateCallback> logger;

    public InvalidCertificateCallback(ILogger<InvalidCertificateCallback> logger)
    {
        this.logger=logger;
    }   

    public bool Invoke(InvalidCertificateException invalidCertificateException)
    {
        // The exception is the only message argument, so its string form fills the placeholder.
        logger.LogWarning("Invalid Certificate: {0}", invalidCertificateException);
        return false;
    }
}
