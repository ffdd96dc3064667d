// Stand-in host of the web service (Debian's xsp4 fails on this Mono): an HttpListener on 127.0.0.1 and the port of its
// argument, handing each request to ASP.NET over this folder, after making App_Data/Service.db anew from Service.sql.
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
		Host host=(Host)ApplicationHost.CreateApplicationHost(typeof(Host),"/",Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory+"/.."));
		host.Run(args[0]);
	}

	public void Run(string port)
	{
		string folder=HttpRuntime.AppDomainAppPath;
		Directory.CreateDirectory(folder+"App_Data");
		// Deleting the file first means Service.sql always runs on an empty database, so every
		// start begins with the same rows.
		File.Delete(folder+"App_Data/Service.db");
		using(SqliteConnection connection=new SqliteConnection("Data Source="+folder+"App_Data/Service.db"))
		{
			connection.Open();
			new SqliteCommand(File.ReadAllText(folder+"Service.sql"),connection).ExecuteNonQuery();
		}

		HttpListener listener=new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:"+port+"/");
		listener.Start();
		Console.WriteLine("Listening on port "+port);
		// Requests are served one at a time on this thread, and the loop has no exit, so the
		// process runs until it is killed.
		while(true)
			HttpRuntime.ProcessRequest(new ListenerWorkerRequest(listener.GetContext()));
	}
}

public class ListenerWorkerRequest : SimpleWorkerRequest
{
	private HttpListenerContext context;
	private MemoryStream body=new MemoryStream();

	public ListenerWorkerRequest(HttpListenerContext context) : base(context.Request.Url.AbsolutePath.Substring(1),context.Request.Url.Query.TrimStart('?'),null)
	{
		this.context=context;
		context.Request.InputStream.CopyTo(body);
	}

	public override string GetHttpVerbName() { return context.Request.HttpMethod; }
	public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
	public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }
	public override byte[] GetPreloadedEntityBody() { return body.ToArray(); }
	public override bool IsEntireEntityBodyIsPreloaded() { return true; }
	public override void SendStatus(int statusCode, string statusDescription) { context.Response.StatusCode=statusCode; }
	public override void SendUnknownResponseHeader(string name, string value) { context.Response.AddHeader(name,value); }
	public override void SendResponseFromMemory(byte[] data, int length) { context.Response.OutputStream.Write(data,0,length); }
	public override void EndOfRequest() { context.Response.Close(); }

	public override void SendKnownResponseHeader(int index, string value)
	{
		if(index!=HeaderContentLength)
			SendUnknownResponseHeader(GetKnownResponseHeaderName(index),value);
	}
}
