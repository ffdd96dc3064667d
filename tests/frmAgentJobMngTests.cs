using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using DormeVan.WinMain;
using Mono.Data.Sqlite;
using Xunit;

namespace DormeVan.WinAgent.Tests
{
	/// <summary>
	/// The stand-in web service of stubs/Server, started on the port of App.config with a new database.
	/// </summary>
	public class Service : IDisposable
	{
		/// <summary>
		/// Sql opens the database that the server rebuilds under this folder, so the tests and the
		/// service share one file.
		/// </summary>
		static string folder=Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"../../../../stubs/Server/"));
		Process process;

		public Service()
		{
			// The proxy loads System.Web, which in a domain with no entry assembly (the test runner's) reads no appSettings:
			// keep the client configuration system that reads this assembly's App.config.
			FieldInfo configSystem=typeof(ConfigurationManager).GetField("configSystem",BindingFlags.NonPublic|BindingFlags.Static);
			// Saved before the proxy is first built, because building it is what replaces the
			// configuration system.
			object clientConfigSystem=configSystem.GetValue(null);
			new global::WinAgent.WebService.ServiceWse();
			configSystem.SetValue(null,clientConfigSystem);
			Start();
		}

		public void Start()
		{
			// Only the port of the ServiceUri setting is used, since the server always listens on
			// 127.0.0.1.
			string port=new Uri(ConfigurationManager.AppSettings[frmMain.c_ServiceUriKey]).Port.ToString();
			process=Process.Start(new ProcessStartInfo("mono",folder+"bin/Server.exe "+port) { UseShellExecute=false, RedirectStandardOutput=true });
			// The server prints this line only after rebuilding the database and starting its
			// listener, so reading it keeps the tests from racing the startup.
			process.StandardOutput.ReadLine();
		}

		public void Dispose()
		{
			// Waiting for the exit lets a later Start bind the same port again.
			process.Kill();
			process.WaitForExit();
		}

		public static object Sql(string sql, params object[] values)
		{
			using(SqliteConnection connection=new SqliteConnection("Data Source="+folder+"App_Data/Service.db"))
			{
				connection.Open();
				SqliteCommand command=new SqliteCommand(sql,connection);
				// Values bind by position: the n-th value fills @pn, so the SQL must name its
				// parameters @p0, @p1 and so on.
				for(int n=0;n<values.Length;n++)
					command.Parameters.AddWithValue("@p"+n,values[n]);
				// Gives the first column of the first row, e.g. a COUNT(*) as a long, which is why
				// asserts compare with 1L; an INSERT gives null.
				return command.ExecuteScalar();
			}
		}
	}

	public class frmAgentJobMngTests : IClassFixture<Service>
	{
		Service service;
		/// <summary>
		/// Keeps the first exception from a timer step, where the test's stack cannot catch it;
		/// Open rethrows it once Main returns.
		/// </summary>
		Exception failure;
		List<string> messages=new List<string>();

		public frmAgentJobMngTests(Service service)
		{
			this.service=service;
		}

		/// <summary>
		/// Once a form of that type is open, runs action on it from a WinForms timer, which also ticks in modal loops.
		/// </summary>
		void When(string formType, Action<Form> action)
		{
			// Polls every 200 ms and takes the last matching form in OpenForms.
			System.Windows.Forms.Timer timer=new System.Windows.Forms.Timer { Interval=200 };
			timer.Tick+=(sender,e)=>
			{
				Form form=Application.OpenForms.Cast<Form>().LastOrDefault(f=>f.GetType().Name==formType);
				if(form==null)
					return;
				// Disposed before the action runs, so the step runs only once even though the
				// timer keeps ticking in any modal loop the action opens.
				timer.Dispose();
				try
				{
					action(form);
				}
				catch(Exception ex)
				{
					failure=failure ?? ex;
					// Closing the form ends its message loop, so Main or a pending ShowDialog
					// returns instead of hanging the test.
					form.Close();
				}
			};
			timer.Start();
		}

		void ExpectMessage()
		{
			When("MessageBoxForm",box=>
			{
				// MessageBox cannot return its text, so the text is read from a private field of
				// the box form.
				messages.Add((string)box.GetType().GetField("msgbox_text",BindingFlags.NonPublic|BindingFlags.Instance).GetValue(box));
				box.Close();
			});
		}

		/// <summary>
		/// Starts the program as a user does, on the job, and runs steps on its screen before closing it.
		/// </summary>
		void Open(string jobID, Action<frmAgentJobMng> steps)
		{
			When("frmAgentJobMng",form=>
			{
				steps((frmAgentJobMng)form);
				// Closing the screen lets Application.Run in Main return.
				form.Close();
			});
			Program.Main(new[] {"agent","agent123",jobID});
			if(failure!=null)
				throw failure;
		}

		static void Click(Form form, string button)
		{
			((Button)form.GetType().GetField(button,BindingFlags.NonPublic|BindingFlags.Instance).GetValue(form)).PerformClick();
		}

		static string[] Column(DataGridView grid, string column)
		{
			// FormattedValue goes through the grid's value lists, so code columns come back as the
			// texts the user sees.
			return grid.Rows.Cast<DataGridViewRow>().Select(row=>(string)row.Cells[column].FormattedValue).ToArray();
		}

		[Fact]
		public void OpenJobShowsHeaderContainersPublicLogAndOfficialFiles()
		{
			// The expected display texts depend on the UI culture, which Main copies into
			// selectedLanguage.
			Thread.CurrentThread.CurrentUICulture=new CultureInfo("zh-CN");
			Open("J1",form=>
			{
				Assert.Equal("REF NO:REF-0001",form.Text);
				Assert.Equal(new[] {"2026-11-02","2026-10-30","TO ORDER","LADIES GARMENTS"},new[] {form.UTEETD.Text,form.UTECloseDate.Text,form.UTEShipper.Text,form.UTEGoodsDesc.Text});
				Assert.Equal(new[] {"纸箱","托盘"},Column(form.UGGoods,"PackTypeID"));
				Assert.Equal(new[] {"20尺普柜","40尺高柜"},Column(form.UGGoods,"ContainerSizeID"));
				Assert.Equal(new[] {"Cargo loaded on board","Booking confirmed"},Column(form.UGJobLog,"Content"));
				Assert.Equal(new[] {"DN1","HB/L1","DN2","MB/L1"},Column(form.UGJobFile,"JobFileTypeID"));
			});
		}

		[Fact]
		public void RefreshShowsALogEntryAddedOnTheService()
		{
			Open("J2",form=>
			{
				// Inserted while the form is open, so only the refresh can show it; the assertion
				// on index 0 relies on its 2099 time sorting it first.
				Service.Sql("INSERT INTO JobLog(JobID,Content,OperateTime,IsPublic) VALUES(@p0,@p1,@p2,1)","J2","Arrived","2099-01-01");
				Click(form,"UBRefresh");
				Assert.Equal("Arrived",Column(form.UGJobLog,"Content")[0]);
			});
		}

		[Fact]
		public void DirectionIsSavedAsPublicLogEntryAndAnEmptyOneIsRefused()
		{
			Open("J2",form=>
			{
				// Queued before UBDirection is clicked, so it runs inside that dialog's modal
				// loop.
				When("frmAgentDirection",direction=>
				{
					ExpectMessage();
					Click(direction,"UBOK");
					Assert.Equal(DialogResult.None,direction.DialogResult);
					direction.Controls.OfType<TextBox>().First().Text="Send the B/L";
					Click(direction,"UBOK");
				});
				Click(form,"UBDirection");
				Assert.Contains("Send the B/L",Column(form.UGJobLog,"Content"));
			});
			Assert.Equal(new[] {"请输入指示内容！"},messages);
			// Exactly one such public row by this op and operator must exist, so the refused first
			// click saved nothing.
			Assert.Equal(1L,Service.Sql("SELECT COUNT(*) FROM JobLog WHERE JobID=@p0 AND IsPublic=1 AND Op=@p1 AND OperatorID=@p2 AND Content IN ('',@p3)","J2","NGB","agent","Send the B/L"));
		}

		[Fact]
		public void DownloadWritesTheUnzippedFileUnderItsOriginalExtension()
		{
			// The folder name ends in .pdf, and both saves, one with no extension and one ending
			// .pdf, must end up as .txt, which checks that the extension comes from the file name
			// alone.
			string folder=Directory.CreateDirectory(Path.Combine(Path.GetTempPath(),Guid.NewGuid().ToString("N")+".pdf")).FullName;
			Open("J1",form=>
			{
				foreach(string name in new[] {"/first","/second.pdf"})
				{
					When("DialogForm",dialog=>
					{
						// The save dialog's name box is found by its proposed name and given the
						// target path.
						dialog.Controls.OfType<ComboBox>().First(box=>box.Text=="DN0001.txt").Text=folder+name;
						dialog.Controls.OfType<Button>().First(button=>button.Text=="Save").PerformClick();
					});
					// Invoked by reflection on DataGridView's method, but the call dispatches
					// virtually, so the stub grid's override raises ClickCellButton for row 0 of
					// the JobFileID button column.
					typeof(DataGridView).GetMethod("OnCellContentClick",BindingFlags.NonPublic|BindingFlags.Instance).Invoke(form.UGJobFile,new object[] {new DataGridViewCellEventArgs(form.UGJobFile.Columns["JobFileID"].Index,0)});
				}
			});
			Assert.Equal("Debit note 1 of J1",File.ReadAllText(folder+"/first.txt"));
			Assert.Equal("Debit note 1 of J1",File.ReadAllText(folder+"/second.txt"));
		}

		[Fact]
		public void CloseWritesTheSortedJobLogIDsAndUpdatesTheRowOfTheJob()
		{
			// Removing the file and clearing the cached dsLocal makes the first pass start with no
			// local logs.
			string file=AppDomain.CurrentDomain.BaseDirectory+"/LocalJobJobLog";
			File.Delete(file);
			frmAgentJobList.dsLocal=null;
			// Each pass adds a log entry, yet the file must still hold one row for J2, so that row
			// is updated rather than added.
			for(int n=0;n<2;n++)
			{
				Service.Sql("INSERT INTO JobLog(JobID,OperateTime,IsPublic) VALUES(@p0,@p1,1)","J2","2031-01-01");
				When("frmAgentJobMng",form=>Click(form,"UBClose"));
				Program.Main(new[] {"agent","agent123","J2"});
				LocalJobJobLogData local=new LocalJobJobLogData();
				local.ReadXml(file);
				Assert.Equal(1,local.Tables[0].Rows.Count);
				// group_concat joins the IDs with commas, so IDs 4 and 7 give "4,7".
				Assert.Equal(Service.Sql("SELECT group_concat(JobLogID) FROM (SELECT JobLogID FROM JobLog WHERE JobID=@p0 AND IsPublic=1 ORDER BY JobLogID)","J2"),local.Tables[0].Rows[0]["JobLogIDInfo"]);
			}
		}

		[Fact]
		public void WrongPasswordStaleGuidAndStoppedServiceShowTheirMessages()
		{
			// Each failure must show exactly one message: a wrong password, a guid the service
			// does not know, and a stopped service.
			ExpectMessage();
			Program.Main(new[] {"agent","wrong","J1"});
			frmMain.guid="stale";
			ExpectMessage();
			// Returns null rather than throwing; the layer shows the message itself.
			Assert.Null(WebServicesLayer.GetJobLogByCondition(""));
			// Stops the shared server, and Start below brings it back with a rebuilt database for
			// the later tests.
			service.Dispose();
			ExpectMessage();
			Assert.Null(WebServicesLayer.GetJobLogByCondition(""));
			service.Start();
			Assert.Equal(new[] {WebServicesLayer.SP_LOGON_TEXT,WebServicesLayer.SP_SECURITY_TEXT,WebServicesLayer.IV_WEBEXCEPTION_TEXT},messages);
		}

		[Fact]
		public void HandleSoapExceptionShowsTheMessageOfItsActorAndLogsIt()
		{
			foreach(string actor in new[] {"UserInvalid","Logic","Concurrency","License","Other"})
			{
				ExpectMessage();
				// Other has no message of its own, so it gets the generic text, and the test also
				// checks that it is written to UserLog.txt.
				WebServicesLayer.HandleSoapException(new SoapException("Fault of "+actor,SoapException.ServerFaultCode,actor));
			}
			Assert.Equal(new[] {"该用户名已失效！",WebServicesLayer.SP_LOGIC_TEXT,WebServicesLayer.SP_CONCURRENCY_TEXT,WebServicesLayer.SP_LICENSE_TEXT,WebServicesLayer.IV_WEBEXCEPTION_TEXT},messages);
			Assert.Contains("Fault of Other",File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory+"/UserLog.txt"));
		}

		[Fact]
		public void ReportExceptionIsStoredByTheService()
		{
			// Logs on first so that the call carries a guid the service knows.
			frmMain.guid=WebServicesLayer.Logon("agent","agent123");
			WebServicesLayer.ReportException("Operator:agent failure");
			Assert.Equal(1L,Service.Sql("SELECT COUNT(*) FROM ExceptionLog WHERE UserID=@p0 AND Content=@p1","agent","Operator:agent failure"));
		}
	}
}
