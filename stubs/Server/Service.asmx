<%@ WebService Language="C#" Class="Service" %>
<%@ Assembly Name="Mono.Data.Sqlite" %>
// Stand-in of the agent client's web service, over the SQLite database that Host.cs makes from Service.sql.
// It serves what the client's proxy (WinAgent.WebService.ServiceWse) calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Mono.Data.Sqlite;

public class CredentialSoapHeader : SoapHeader
{
	public string Username;
	public string Password;
	public string Guid;
}

[WebService(Namespace="http://tempuri.org/")]
public class Service : WebService
{
	public CredentialSoapHeader CredentialSoapHeaderValue;
	private static Dictionary<string,string> sessions=new Dictionary<string,string>();

	private static SqliteCommand Command(string sql, object[] values)
	{
		SqliteConnection connection=new SqliteConnection("Data Source="+HttpRuntime.AppDomainAppPath+"App_Data/Service.db");
		connection.Open();
		SqliteCommand command=new SqliteCommand(sql,connection);
		for(int n=0;n<values.Length;n++)
			command.Parameters.AddWithValue("@p"+n,values[n]);
		return command;
	}

	private static object Execute(string sql, params object[] values)
	{
		using(SqliteCommand command=Command(sql,values))
		using(command.Connection)
			return command.ExecuteScalar();
	}

	private static DataSet Fill(DataSet ds, string table, string sql, params object[] values)
	{
		using(SqliteCommand command=Command(sql,values))
		using(command.Connection)
			new SqliteDataAdapter(command).Fill(ds,table);
		return ds;
	}

	private string OperatorID()
	{
		string operatorID;
		lock(sessions)
			if(CredentialSoapHeaderValue!=null && CredentialSoapHeaderValue.Guid!=null && sessions.TryGetValue(CredentialSoapHeaderValue.Guid,out operatorID))
				return operatorID;
		throw new SoapException("The session is not valid.",SoapException.ClientFaultCode,"Security");
	}

	private DataSet GetByCondition(string table, string condition)
	{
		OperatorID();
		return Fill(new DataSet(),table,"SELECT * FROM "+table+condition);
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public string Logon()
	{
		string userID=CredentialSoapHeaderValue.Username;
		if(Execute("SELECT UserID FROM Users WHERE UserID=@p0 AND Password=@p1",userID,CredentialSoapHeaderValue.Password)==null)
			throw new SoapException("Wrong user name or password.",SoapException.ClientFaultCode,"Logon");
		string guid=System.Guid.NewGuid().ToString();
		lock(sessions)
			sessions[guid]=userID;
		return guid;
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public DataSet GetCodeTables()
	{
		return Fill(GetByCondition("PackType",""),"ContainerSize","SELECT * FROM ContainerSize");
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public DataSet GetAgentJobByCondition(string condition)
	{
		return GetByCondition("AgentJob",condition);
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public DataSet GetJobGoodsByCondition(string condition)
	{
		return GetByCondition("JobGoods",condition);
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public DataSet GetJobLogByCondition(string condition)
	{
		return GetByCondition("JobLog",condition);
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public DataSet GetJobFileByCondition(string condition)
	{
		DataSet ds=GetByCondition("JobFile",condition);
		ds.Tables["JobFile"].Columns.Remove("FileContent");
		return ds;
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public DataSet GetJobFileByJobFileID(string jobFileID)
	{
		OperatorID();
		return Fill(new DataSet(),"JobFile","SELECT * FROM JobFile WHERE JobFileID=@p0",jobFileID);
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public long SaveDirection(string jobID, string op, string direction)
	{
		return (long)Execute("INSERT INTO JobLog(JobID,OperatorID,Op,Content,OperateTime,IsPublic) VALUES(@p0,@p1,@p2,@p3,@p4,1); SELECT last_insert_rowid()",
			jobID,OperatorID(),op,direction,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
	}

	[WebMethod, SoapHeader("CredentialSoapHeaderValue")]
	public void ReportException(string exceptionText)
	{
		Execute("INSERT INTO ExceptionLog(UserID,Content,ReportTime) VALUES(@p0,@p1,@p2)",OperatorID(),exceptionText,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
	}
}
