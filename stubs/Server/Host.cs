// Stand-in host of the agent client's web service, for a machine without IIS (Debian's xsp4 fails on this Mono):
// an HttpListener on 127.0.0.1 and the port given as argument, handing each request to ASP.NET over this folder.
// At its start it makes App_Data/Service.db anew from Service.sql.
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;
using Mono.Data.Sqlite;

public class Host : MarshalByRefObject
{
	public static void Main(string[] args)
	{
		string folder=Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,".."));
		Host host=(Host)ApplicationHost.CreateApplicationHost(typeof(Host),"/",folder);
		host.Run(int.Parse(args[0]));
	}

	public void Run(int port)
	{
		string folder=HttpRuntime.AppDomainAppPath;
		Directory.CreateDirectory(Path.Combine(folder,"App_Data"));
		string database=Path.Combine(folder,"App_Data/Service.db");
		File.Delete(database);
		using(SqliteConnection connection=new SqliteConnection("Data Source="+database))
		{
			connection.Open();
			new SqliteCommand(File.ReadAllText(Path.Combine(folder,"Service.sql")),connection).ExecuteNonQuery();
		}

		HttpListener listener=new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:"+port+"/");
		listener.Start();
		Console.WriteLine("Listening on port "+port);
		while(true)
			HttpRuntime.ProcessRequest(new ListenerWorkerRequest(listener.GetContext()));
	}
}

public class ListenerWorkerRequest : SimpleWorkerRequest
{
	private HttpListenerContext context;
	private byte[] body;

	public ListenerWorkerRequest(HttpListenerContext context) : base(context.Request.Url.AbsolutePath.TrimStart('/'),context.Request.Url.Query.TrimStart('?'),null)
	{
		this.context=context;
		MemoryStream stream=new MemoryStream();
		context.Request.InputStream.CopyTo(stream);
		body=stream.ToArray();
	}

	public override string GetHttpVerbName() { return context.Request.HttpMethod; }
	public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
	public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }
	public override byte[] GetPreloadedEntityBody() { return body; }
	public override bool IsEntireEntityBodyIsPreloaded() { return true; }
	public override void SendStatus(int statusCode, string statusDescription) { context.Response.StatusCode=statusCode; }
	public override void SendUnknownResponseHeader(string name, string value) { context.Response.AddHeader(name,value); }
	public override void SendResponseFromMemory(byte[] data, int length) { context.Response.OutputStream.Write(data,0,length); }
	public override void EndOfRequest() { context.Response.Close(); }

	public override void SendKnownResponseHeader(int index, string value)
	{
		if(index!=HeaderContentLength)
			context.Response.AddHeader(GetKnownResponseHeaderName(index),value);
	}
}
