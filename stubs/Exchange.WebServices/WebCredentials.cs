// Stand-in for Microsoft.Exchange.WebServices.Data.WebCredentials (EWS Managed API, not served): user name and password.
namespace Microsoft.Exchange.WebServices.Data
{
    public class WebCredentials : ExchangeCredentials
    {
        public WebCredentials() { }
        public WebCredentials(string username, string password) : this(username, password, null) { }
        public WebCredentials(string username, string password, string domain) { UserName = username; Password = password; Domain = domain; }

        public string UserName { get; }
        public string Password { get; }
        public string Domain { get; }

        public override string ToString() => UserName ?? string.Empty;
    }
}
