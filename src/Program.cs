using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DormeVan.WinMain;

namespace DormeVan.WinAgent
{
	public class Program
	{
		/// <summary>
		/// Logs on with the user name and password of args[0] and args[1], and opens the job whose JobID is args[2].
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			frmMain.guid=WebServicesLayer.Logon(args[0],args[1]);
			if(frmMain.guid==null)
				return;
			frmMain.operatorID=args[0];
			frmMain.memoryDB=WebServicesLayer.GetCodeTables();
			frmMain.selectedLanguage=CultureInfo.CurrentUICulture.Name;
			DataSet ds=WebServicesLayer.GetAgentJobByCondition(" WHERE JobID='"+args[2].Replace("'","''")+"'");
			if(frmMain.memoryDB==null || ds==null)
				return;
			if(ds.Tables["AgentJob"].Rows.Count==0)
			{
				Helper.MsgWarning("没有找到该工作单！");
				return;
			}

			frmAgentJobMng frm=new frmAgentJobMng();
			frm.id=args[2];
			frm.parm1=ds.Tables["AgentJob"].Rows[0];
			Application.Run(frm);
		}
	}
}
