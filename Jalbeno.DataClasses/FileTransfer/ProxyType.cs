namespace Jalbeno.DataClasses.FileTransfer
{
    /// <summary>The proxy a file transfer goes through.</summary>
    public enum ProxyType
    {
        None = 0,
        Http = 1,
        HTTP1_1 = 2,
        SiteHost = 3,
        Socks4 = 4,
        Socks5 = 5,
    }
}
