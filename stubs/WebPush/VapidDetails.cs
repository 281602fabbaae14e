// Stand-in for WebPush.VapidDetails (the web-push library, not served): the server's VAPID identity.
namespace WebPush
{
    public class VapidDetails
    {
        public VapidDetails() { }

        public VapidDetails(string subject, string publicKey, string privateKey)
        {
            Subject = subject;
            PublicKey = publicKey;
            PrivateKey = privateKey;
        }

        public string Subject { get; set; }
        public string PublicKey { get; set; }
        public string PrivateKey { get; set; }
        public long Expiration { get; set; } = -1;
    }
}
