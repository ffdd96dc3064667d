<%@ WebService Language="C#" Class="Service" %>
<%@ Assembly Name="Mono.Data.Sqlite" %>
// Stand-in of the client's web service, over the database that Host.cs makes; it serves what the proxy calls.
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
	public CredentialSoapHeader Credential;
	private static Dictionary<string,string> sessions=new Dictionary<string,string>();

	private static DataSet Fill(DataSet ds, string table, string sql, params object[] values)
	{
		using(SqliteConnection connection=new SqliteConnection("Data Source="+HttpRuntime.AppDomainAppPath+"App_Data/Service.db"))
		{
			SqliteCommand command=new SqliteCommand(sql,connection);
			for(int n=0;n<values.Length;n++)
				command.Parameters.AddWithValue("@p"+n,values[n]);
			new SqliteDataAdapter(command).Fill(ds,table);
			return ds;
		}
	}

	private string OperatorID()
	{
		lock(sessions)
			if(Credential.Guid!=null && sessions.ContainsKey(Credential.Guid))
				return sessions[Credential.Guid];
		throw new SoapException("The session is not valid.",SoapException.ClientFaultCode,"Security");
	}

	private DataSet GetByCondition(string table, string condition)
	{
		OperatorID();
		return Fill(new DataSet(),table,"SELECT * FROM "+table+condition);
	}

	[WebMethod, SoapHeader("Credential")]
	public string Logon()
	{
		if(Fill(new DataSet(),"Users","SELECT * FROM Users WHERE UserID=@p0 AND Password=@p1",Credential.Username,Credential.Password).Tables[0].Rows.Count==0)
			throw new SoapException("Wrong user name or password.",SoapException.ClientFaultCode,"Logon");
		string guid=System.Guid.NewGuid().ToString();
		lock(sessions)
			sessions[guid]=Credential.Username;
		return guid;
	}

	[WebMethod, SoapHeader("Credential")]
	public DataSet GetCodeTables()
	{
		return Fill(GetByCondition("PackType",""),"ContainerSize","SELECT * FROM ContainerSize");
	}

	[WebMethod, SoapHeader("Credential")]
	public DataSet GetAgentJobByCondition(string condition)
	{
		return GetByCondition("AgentJob",condition);
	}

	[WebMethod, SoapHeader("Credential")]
	public DataSet GetJobGoodsByCondition(string condition)
	{
		return GetByCondition("JobGoods",condition);
	}

	[WebMethod, SoapHeader("Credential")]
	public DataSet GetJobLogByCondition(string condition)
	{
		return GetByCondition("JobLog",condition);
	}

	[WebMethod, SoapHeader("Credential")]
	public DataSet GetJobFileByCondition(string condition)
	{
		DataSet ds=GetByCondition("JobFile",condition);
		ds.Tables[0].Columns.Remove("FileContent");
		return ds;
	}

	[WebMethod, SoapHeader("Credential")]
	public DataSet GetJobFileByJobFileID(string jobFileID)
	{
		OperatorID();
		return Fill(new DataSet(),"JobFile","SELECT * FROM JobFile WHERE JobFileID=@p0",jobFileID);
	}

	[WebMethod, SoapHeader("Credential")]
	public long SaveDirection(string jobID, string op, string direction)
	{
		return (long)Fill(new DataSet(),"JobLog","INSERT INTO JobLog(JobID,OperatorID,Op,Content,OperateTime,IsPublic) VALUES(@p0,@p1,@p2,@p3,datetime('now','localtime'),1); SELECT last_insert_rowid()",
			jobID,OperatorID(),op,direction).Tables[0].Rows[0][0];
	}

	[WebMethod, SoapHeader("Credential")]
	public void ReportException(string exceptionText)
	{
		Fill(new DataSet(),"ExceptionLog","INSERT INTO ExceptionLog(UserID,Content,ReportTime) VALUES(@p0,@p1,datetime('now','localtime'))",OperatorID(),exceptionText);
	}
}
