// Stand-in for WebServiceZipFilter, which no package serves: the zip filters of the WSE pipeline with the switches the
// client sets. The client turns them off (Enabled=false), so they leave every message as it is.
using Microsoft.Web.Services2;

namespace WebServiceZipFilter
{
	public class ZipFilter : SoapOutputFilter
	{
		public static bool Enabled=true;
		public static int MinFilterSizeKB;
	}

	public class UnZipFilter : SoapInputFilter {}
}
