using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.Certificates;

/// <summary>
/// A server certificate that did not pass validation; the callback decides whether to trust it anyway, otherwise
/// the connection fails with this exception.
/// </summary>
public class InvalidCertificateException : Exception
{
    public InvalidCertificateException(SslPolicyErrors policyErrors, X509Certificate2 certificate, X509Chain chain)
        : base($"{Resources.InvalidCertificateException_ExceptionMessage} ({policyErrors}): {certificate?.Subject}")
    {
        PolicyErrors = policyErrors;
        Certificate = certificate;
        Chain = chain;
    }

    public SslPolicyErrors PolicyErrors { get; }

    public X509Certificate2 Certificate { get; }

    public X509Chain Chain { get; }
}
