// Stand-in for Microsoft.Exchange.WebServices.Data.MessageBody (EWS Managed API, not served).
namespace Microsoft.Exchange.WebServices.Data
{
    public sealed class MessageBody
    {
        public MessageBody(string text) { Text = text; }
        public string Text { get; set; }
        public static implicit operator MessageBody(string textBody) => new MessageBody(textBody);
        public static implicit operator string(MessageBody messageBody) => messageBody?.Text;
        public override string ToString() => Text ?? string.Empty;
    }
}
