// The web reference proxy of the service (Service.asmx), with the calls the client makes.
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WinAgent.WebService
{
	/// <summary>
	/// SOAP proxy: each method sends its arguments by position to the operation of the same name
	/// and casts the first value of the reply, and the credential header below goes with every
	/// call.
	/// </summary>
	[WebServiceBinding(Name="ServiceSoap", Namespace="http://tempuri.org/")]
	public class ServiceWse : Microsoft.Web.Services2.WebServicesClientProtocol
	{
		/// <summary>
		/// Must be set before a call, because every method sends it as a SOAP header.
		/// </summary>
		public CredentialSoapHeader CredentialSoapHeaderValue;

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public string Logon()
		{
			return (string)Invoke("Logon",new object[0])[0];
		}

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public DataSet GetCodeTables()
		{
			return (DataSet)Invoke("GetCodeTables",new object[0])[0];
		}

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public DataSet GetAgentJobByCondition(string condition)
		{
			return (DataSet)Invoke("GetAgentJobByCondition",new object[] {condition})[0];
		}

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public DataSet GetJobGoodsByCondition(string condition)
		{
			return (DataSet)Invoke("GetJobGoodsByCondition",new object[] {condition})[0];
		}

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public DataSet GetJobLogByCondition(string condition)
		{
			return (DataSet)Invoke("GetJobLogByCondition",new object[] {condition})[0];
		}

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public DataSet GetJobFileByCondition(string condition)
		{
			return (DataSet)Invoke("GetJobFileByCondition",new object[] {condition})[0];
		}

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public DataSet GetJobFileByJobFileID(string jobFileID)
		{
			return (DataSet)Invoke("GetJobFileByJobFileID",new object[] {jobFileID})[0];
		}

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public long SaveDirection(string jobID, string op, string direction)
		{
			// Unboxing to long means the reply must hold a boxed long; a reply of any other type
			// throws InvalidCastException.
			return (long)Invoke("SaveDirection",new object[] {jobID,op,direction})[0];
		}

		[SoapHeader("CredentialSoapHeaderValue"), SoapDocumentMethod]
		public void ReportException(string exceptionText)
		{
			// Any value in the reply is ignored.
			Invoke("ReportException",new object[] {exceptionText});
		}
	}

	/// <summary>
	/// The XML serializer writes these public fields into the header; which of them the service
	/// reads is decided on its side.
	/// </summary>
	public class CredentialSoapHeader : SoapHeader
	{
		public string Username;
		public string Password;
		public string Guid;
	}
}
