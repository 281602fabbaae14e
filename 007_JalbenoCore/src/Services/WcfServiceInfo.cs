/*
 * Holds a service version, the WCF message encoding, a database identifier and a tag string.
 */
using System;
using System.ServiceModel;

namespace Jalbeno.Core.Services
{
	public class WcfServiceInfo
	{
        public Version ServiceVersion { get; set; }

		public WSMessageEncoding MessageEncoding { get; set; }

        public string DatabaseIdentifier { get; set; }
		public string Tag { get; set; }
	}
}
