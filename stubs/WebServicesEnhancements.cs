// Stand-in for Microsoft.Web.Services2 (WSE 2.0), which no package serves: the client base of the proxy, over
// SoapHttpClientProtocol, with the filter pipeline that the zip filters are added to.
using System.Collections.Generic;
using System.Web.Services.Protocols;

namespace Microsoft.Web.Services2
{
	public class WebServicesClientProtocol : SoapHttpClientProtocol
	{
		public Pipeline Pipeline { get; } = new Pipeline();
	}

	public class Pipeline
	{
		public List<SoapInputFilter> InputFilters { get; } = new List<SoapInputFilter>();
		public List<SoapOutputFilter> OutputFilters { get; } = new List<SoapOutputFilter>();
	}

	public abstract class SoapInputFilter {}
	public abstract class SoapOutputFilter {}
}
