// The web reference proxy of the service (Service.asmx), as the generator writes one, with the calls the client makes.
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WinAgent.WebService
{
	[WebServiceBinding(Name="ServiceSoap", Namespace="http://tempuri.org/")]
	public class ServiceWse : Microsoft.Web.Services2.WebServicesClientProtocol
	{
		public CredentialSoapHeader CredentialSoapHeaderValue;

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/Logon")]
		public string Logon()
		{
			object[] results=this.Invoke("Logon",new object[0]);
			return ((string)(results[0]));
		}

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/GetCodeTables")]
		public DataSet GetCodeTables()
		{
			object[] results=this.Invoke("GetCodeTables",new object[0]);
			return ((DataSet)(results[0]));
		}

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/GetAgentJobByCondition")]
		public DataSet GetAgentJobByCondition(string condition)
		{
			object[] results=this.Invoke("GetAgentJobByCondition",new object[] {condition});
			return ((DataSet)(results[0]));
		}

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/GetJobGoodsByCondition")]
		public DataSet GetJobGoodsByCondition(string condition)
		{
			object[] results=this.Invoke("GetJobGoodsByCondition",new object[] {condition});
			return ((DataSet)(results[0]));
		}

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/GetJobLogByCondition")]
		public DataSet GetJobLogByCondition(string condition)
		{
			object[] results=this.Invoke("GetJobLogByCondition",new object[] {condition});
			return ((DataSet)(results[0]));
		}

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/GetJobFileByCondition")]
		public DataSet GetJobFileByCondition(string condition)
		{
			object[] results=this.Invoke("GetJobFileByCondition",new object[] {condition});
			return ((DataSet)(results[0]));
		}

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/GetJobFileByJobFileID")]
		public DataSet GetJobFileByJobFileID(string jobFileID)
		{
			object[] results=this.Invoke("GetJobFileByJobFileID",new object[] {jobFileID});
			return ((DataSet)(results[0]));
		}

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/SaveDirection")]
		public long SaveDirection(string jobID, string op, string direction)
		{
			object[] results=this.Invoke("SaveDirection",new object[] {jobID,op,direction});
			return ((long)(results[0]));
		}

		[SoapHeader("CredentialSoapHeaderValue")]
		[SoapDocumentMethod("http://tempuri.org/ReportException")]
		public void ReportException(string exceptionText)
		{
			this.Invoke("ReportException",new object[] {exceptionText});
		}
	}

	[System.Xml.Serialization.XmlRoot(Namespace="http://tempuri.org/", IsNullable=false)]
	public class CredentialSoapHeader : SoapHeader
	{
		public string Username;
		public string Password;
		public string Guid;
	}
}
