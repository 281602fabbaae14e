// Stand-in for WebPush.WebPushException (the web-push library, not served): a push service refused a message.
using System;
using System.Net;

namespace WebPush
{
    public class WebPushException : Exception
    {
        public WebPushException(string message, HttpStatusCode statusCode, PushSubscription pushSubscription) : base(message)
        {
            StatusCode = statusCode;
            PushSubscription = pushSubscription;
        }

        public HttpStatusCode StatusCode { get; }
        public PushSubscription PushSubscription { get; }
    }
}
