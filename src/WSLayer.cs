/*
 * Wraps calls to a SOAP web service for a Windows Forms client and turns their failures into
 * message boxes. Each public method hands a lambda to Call. Call builds a fresh proxy through
 * GetWebServiceReference unless one is given, runs the lambda, and on a SOAP, network or other
 * exception shows a message and returns null instead of throwing. Proxies read their URL from
 * application settings, get zip filters on their pipeline, and carry a credential header. Logon
 * sends username and password; every other call sends frmMain.guid. Callers must therefore expect
 * null results.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Net;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;
using WinAgent.WebService;
using DormeVan.WinMain;
using WebServiceZipFilter;
using DormeVan.SystemFrameworks;

namespace DormeVan.WinAgent
{
	public class WebServicesLayer
	{
		// Imported Variable
		public const string IV_WEBEXCEPTION_TEXT	= "远程服务器没有响应，请稍后再试！";
		public const string IV_WEBEXCEPTION_TITLE   = "网络错误";
		public const string IV_SOAPEXCEPTION_TEXT	= "系统没有通过鉴权！";
		public const string IV_SOAPEXCEPTION_TITLE	= "鉴权错误";
		public const string IV_EXCEPTION_TEXT		= "系统发生错误，请通知系统管理员！";
		public const string IV_EXCEPTION_TITLE		= "系统错误";

		// SoapException
		public const string SP_LOGON_TEXT		= "用户名或密码有误！";
		public const string SP_LOGON_TITLE		= "登录错误";
		public const string SP_SECURITY_TEXT	= "系统没有通过鉴权！";
		public const string SP_SECURITY_TITLE	= "鉴权错误";
		public const string SP_LOGIC_TEXT		= "系统发生错误，请通知系统管理员！";
		public const string SP_LOGIC_TITLE		= "系统错误";
		public const string SP_CONCURRENCY_TEXT	= "系统并发错误！";
		public const string SP_CONCURRENCY_TITLE= "并发错误";
		public const string SP_LICENSE_TEXT		= "授权用户数已满！";
		public const string SP_LICENSE_TITLE	= "用户数已满";



		/// <summary>
		/// Shows a modal error box for WebException, SoapException and Exception;
		/// WebExceptionFirstUse and None fall to default and show nothing.
		/// </summary>
		public static void HandleWebServicesException(WebServicesExceptionType exceptionType)
		{
			switch(exceptionType)
			{
				case WebServicesExceptionType.WebException:
					MessageBox.Show(IV_WEBEXCEPTION_TEXT,IV_WEBEXCEPTION_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case WebServicesExceptionType.SoapException:
					MessageBox.Show(IV_SOAPEXCEPTION_TEXT,IV_SOAPEXCEPTION_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case WebServicesExceptionType.Exception:
					MessageBox.Show(IV_EXCEPTION_TEXT,IV_EXCEPTION_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				default:
					break;
			}
		}

		public static void HandleSoapException(System.Web.Services.Protocols.SoapException soapEx)
		{
			// The server's Actor selects the message; a null Actor matches no case and, like any
			// unknown Actor, goes to default and shows the network message.
			switch(soapEx.Actor)
			{
				case "Security":
					MessageBox.Show(SP_SECURITY_TEXT,SP_SECURITY_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);	
					break;
				case "Logon":
					MessageBox.Show(SP_LOGON_TEXT,SP_LOGON_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "UserInvalid":
					MessageBox.Show("该用户名已失效！",SP_LOGON_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "Logic":
					MessageBox.Show(SP_LOGIC_TEXT,SP_LOGIC_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "Concurrency":
					MessageBox.Show(SP_CONCURRENCY_TEXT,SP_CONCURRENCY_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				case "License":
					MessageBox.Show(SP_LICENSE_TEXT,SP_LICENSE_TITLE,MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				// An empty Actor with the InvalidSecurity code is treated as a clock mismatch: the
				// user is warned and the process exits with code 0 before the log write below.
				// Other codes with an empty Actor show nothing and are only logged.
				case "":
					if (soapEx.Code.Name =="InvalidSecurity")
					{
						Helper.MsgWarning("计算机本地时间不准，请调整计算机本地时间再重试！");
						Environment.Exit(0);
					}
					break;
				default:
					HandleWebServicesException(WebServicesExceptionType.WebException);
					break;
			}

			// Logged for every case that does not exit the process.
			UserLog.Write(soapEx.Message);			
		}

		// Runs one call of the web service (with frmMain.guid unless ws is given); a failure is shown, and then it returns null.
		private static object Call(Func<ServiceWse,object> call, ServiceWse ws=null)
		{
			// The proxy is built inside the try, so a failure while constructing it is also caught
			// and shown.
			try
			{
				return call(ws ?? GetWebServiceReference());
			}
			catch(System.Web.Services.Protocols.SoapException soapEx)
			{
				HandleSoapException(soapEx);
			}
			catch(WebException)
			{
				HandleWebServicesException(WebServicesExceptionType.WebException);
			}
			catch(Exception)
			{
				HandleWebServicesException(WebServicesExceptionType.Exception);
			}
			// Reached only after a handler ran, so null comes back both on failure and when the
			// service itself returns null.
			return null;
		}

		public static string Logon(string username, string password)
		{
			// Passes its own proxy carrying the username and password, so Call does not fall back
			// to the guid-based one.
			return (string)Call(ws=>ws.Logon(),GetWebServiceReference(username,password));
		}

		public static DataSet GetCodeTables()
		{
			return (DataSet)Call(ws=>ws.GetCodeTables());
		}

		public static DataSet GetAgentJobByCondition(string condition)
		{
			return (DataSet)Call(ws=>ws.GetAgentJobByCondition(condition));
		}

		public static DataSet GetJobGoodsByCondition(string condition)
		{
			return (DataSet)Call(ws=>ws.GetJobGoodsByCondition(condition));
		}

		public static DataSet GetJobLogByCondition(string condition)
		{
			return (DataSet)Call(ws=>ws.GetJobLogByCondition(condition));
		}

		public static DataSet GetJobFileByCondition(string condition)
		{
			return (DataSet)Call(ws=>ws.GetJobFileByCondition(condition));
		}

		public static DataSet GetJobFileByJobFileID(string jobFileID)
		{
			return (DataSet)Call(ws=>ws.GetJobFileByJobFileID(jobFileID));
		}

		public static object SaveDirection(string jobID, string op, string direction)
		{
			return Call(ws=>ws.SaveDirection(jobID,op,direction));
		}

		public static void ReportException(string exceptionText)
		{
			// ReportException returns nothing, so the lambda returns null to fit Call's Func
			// signature; a failure here is shown but not rethrown.
			Call(ws=>{ ws.ReportException(exceptionText); return null; });
		}

		private static ServiceWse GetWebServiceReference()
		{
			// Uses the guid held on frmMain for every call except Logon.
			return GetWebServiceReference(frmMain.guid);
		}

		private static ServiceWse GetWebServiceReference(string username, string password)
		{
			ServiceWse ws = new ServiceWse();

			// The URL comes from application settings under frmMain.c_ServiceUriKey; when the key
			// is absent the fixed local address is used.
			string url=System.Configuration.ConfigurationSettings.AppSettings[frmMain.c_ServiceUriKey];

            if (url != null)
                ws.Url = url;
            else
                ws.Url = "http://localhost/iCargo_WebService/Service.asmx";

            // Incoming responses pass through an unzip filter and outgoing requests through a zip
            // filter.
            ws.Pipeline.InputFilters.Add(new UnZipFilter());
			ws.Pipeline.OutputFilters.Add(new ZipFilter());

			// These are static settings, so each new proxy sets them again for the whole process.
			WebServiceZipFilter.ZipFilter.Enabled=false;
			WebServiceZipFilter.ZipFilter.MinFilterSizeKB=0;

			// The header carries username and password here; the guid overload fills Guid instead.
			CredentialSoapHeader credentialSoapHeader = new CredentialSoapHeader();
			credentialSoapHeader.Username = username;
			credentialSoapHeader.Password = password;
			ws.CredentialSoapHeaderValue = credentialSoapHeader;

			return ws;
		}

		/// <summary>
		/// Builds a proxy the same way as the logon overload but authenticates with the guid alone.
		/// </summary>
		private static ServiceWse GetWebServiceReference(string guid)
		{
			ServiceWse ws = new ServiceWse();

			string url=System.Configuration.ConfigurationSettings.AppSettings[frmMain.c_ServiceUriKey];
			if(url!=null)
				ws.Url=url;
			else
				ws.Url="http://localhost/iCargo_WebService/Service.asmx";

			ws.Pipeline.InputFilters.Add(new UnZipFilter());
			ws.Pipeline.OutputFilters.Add(new ZipFilter());

			WebServiceZipFilter.ZipFilter.Enabled=false;
			WebServiceZipFilter.ZipFilter.MinFilterSizeKB=0;

			CredentialSoapHeader credentialSoapHeader = new CredentialSoapHeader();
			credentialSoapHeader.Guid=guid;
			ws.CredentialSoapHeaderValue = credentialSoapHeader;

			return ws;
		}

	}

	/// <summary>
	/// Selector for HandleWebServicesException; only WebException, SoapException and Exception
	/// produce a message.
	/// </summary>
	public enum WebServicesExceptionType
	{
		WebExceptionFirstUse,
		WebException,
		SoapException,
		Exception,
		None
	}
}
