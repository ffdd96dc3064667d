/*
 * Fills and drives a job detail form. On load it builds localized dropdown lists for the goods
 * grid. SetDefaultValue then fetches the job's goods, public log entries and official files from
 * the web service layer and copies header fields from the DataRow in parm1 onto text boxes.
 * Refresh reloads that row and repeats SetDefaultValue; the direction dialog reloads only the log;
 * clicking a file cell downloads the file to a user-chosen path. On closing, the sorted log IDs
 * shown for the job are saved to a local XML file through the shared frmAgentJobList.dsLocal,
 * whose table layout LocalJobJobLogData defines.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.Serialization;

using DormeVan.Common;
using DormeVan.WinMain;
using WinAgent.WebService;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace DormeVan.WinAgent
{
	public partial class frmAgentJobMng : DormeVan.WinMain.frmBaseMng
	{
		#region Form Load
		private void frmAgentJobMng_Load(object sender, System.EventArgs e)
		{
			// InitControl must run first, because the value lists it creates are looked up by name
			// once the goods grid is bound in SetDefaultValue.
			InitControl();
			SetDefaultValue();
		}
		
		private void InitControl()
		{
			//Grid初始化
			Helper.InitUltraGrid(UGGoods,"CONTAINER INFO");
			Helper.InitUltraGrid(UGJobLog,"JOB LOG");

			//设置包装类型列
			ValueListsCollection vlc = UGGoods.DisplayLayout.ValueLists;
			ValueList PackTypeValueList = vlc.Add("PackType");
			// Each row becomes a list item whose data value is the ID and whose display text is
			// the description in the selected language: zh-CN uses DefCN, zh-HK DefBIG, and any
			// other language DefEN.
			foreach(DataRow drPT in frmMain.memoryDB.Tables["PackType"].Rows)
			{
				switch(frmMain.selectedLanguage)
				{
					case "zh-CN":
						PackTypeValueList.ValueListItems.Add(drPT["ID"].ToString(),drPT["DefCN"].ToString());
						break;
					case "zh-HK":
						PackTypeValueList.ValueListItems.Add(drPT["ID"].ToString(),drPT["DefBIG"].ToString());
						break;
					default:
						PackTypeValueList.ValueListItems.Add(drPT["ID"].ToString(),drPT["DefEN"].ToString());
						break;
				}
			}

			//设置柜体类型
			ValueList ctrSize = vlc.Add("ContainerSize");
			// Same language rule as the pack types, keyed on ContainerSizeID.
			foreach(DataRow dr in frmMain.memoryDB.Tables["ContainerSize"].Rows)
			{
				switch(frmMain.selectedLanguage)
				{
					case "zh-CN":
						ctrSize.ValueListItems.Add(dr["ContainerSizeID"].ToString(),dr["ContainerSizeDefCN"].ToString());
						break;
					case "zh-HK":
						ctrSize.ValueListItems.Add(dr["ContainerSizeID"].ToString(),dr["ContainerSizeDefBIG"].ToString());
						break;
					default:
						ctrSize.ValueListItems.Add(dr["ContainerSizeID"].ToString(),dr["ContainerSizeDefEN"].ToString());
						break;
				}
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal: a'b becomes a''b,
		/// and null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void SetDefaultValue()
		{
			// Each condition string is passed to the service as a where clause for the job held in
			// id; the log keeps only public entries, newest first.
			dsJobGoods=WebServicesLayer.GetJobGoodsByCondition(" WHERE JobID='"+SqlText(id)+@"'");
			dsJobLog=WebServicesLayer.GetJobLogByCondition(" WHERE JobID='"+SqlText(id)+@"' AND IsPublic=1 ORDER BY OperateTime DESC");

			// parm1 must hold the job's DataRow; the fields below are copied from it as display
			// strings, with dates as yyyy-MM-dd.
			DataRow dr=(DataRow)parm1;
			UTECloseDate.Text=GHelper.GetDBDateTimeString(dr["CloseDate"],"yyyy-MM-dd");
			UTEETA.Text=GHelper.GetDBDateTimeString(dr["ETA"],"yyyy-MM-dd");
			UTEETD.Text=GHelper.GetDBDateTimeString(dr["ETD"],"yyyy-MM-dd");
			UTEFinalDestination.Text=GHelper.GetDBString(dr["FinalDestination"]);
			UTEVoyNo.Text=GHelper.GetDBString(dr["ShippingLine"]);
			UTESO.Text=GHelper.GetDBString(dr["SO"]);
			UTEVessel.Text=GHelper.GetDBString(dr["VesselName"]);
			UTECondition.Text=GHelper.GetDBString(dr["TransitItem"]);
			UTEPOD.Text=GHelper.GetDBString(dr["POD"]);
			UTEPOL.Text=GHelper.GetDBString(dr["POL"]);
			UTEMode.Text=GHelper.GetDBString(dr["TransitMode"]);
			UTEBLNo.Text=GHelper.GetDBString(dr["HouseBLNo"]);
			UTEMBNo.Text=GHelper.GetDBString(dr["MasterBLNo"]);
			UTECarrier.Text=GHelper.GetDBString(dr["Carrier"]);

			string goodsDesc=GHelper.GetDBString(dr["GoodsDesc"]);
			// Only the first line is shown: for Boxes\nPallets the box gets Boxes, and text
			// without a newline is shown whole.
			if(goodsDesc.Length>0)
				UTEGoodsDesc.Text=goodsDesc.Substring(0,goodsDesc.IndexOf("\n")<0?goodsDesc.Length:goodsDesc.IndexOf("\n"));

			string strShipper=GHelper.GetDBString(dr["Shipper"]);
			// An empty shipper or consignee is displayed as TO ORDER.
			if(strShipper=="" || strShipper==null )
				UTEShipper.Text="TO ORDER";
			else
				UTEShipper.Text=strShipper;

			string strConsignee=GHelper.GetDBString(dr["Consignee"]);
			if(strConsignee=="" || strConsignee==null)
				UTEConsignee.Text="TO ORDER";
			else
				UTEConsignee.Text=strConsignee;

			UTEBookingAgent.Text=GHelper.GetDBString(dr["Cargo"]);

            this.Text="REF NO:" + GHelper.GetDBString(dr["ReferenceNo"]);
		    
			LoadUGJobGoods();
			LoadUGJobLog();

			dsJobFile=WebServicesLayer.GetJobFileByCondition(" WHERE JobID='"+SqlText(id)+@"' AND JobFileCatalogID='Official' AND JobFileTypeID IN ('DN','HouseBL','AddCarrier')");
			
			// File types are renamed for display with running counters: with each counter at 1,
			// rows DN, DN, HouseBL, AddCarrier become DN1, DN2, HB/L1, MB/L1. A renamed value no
			// longer matches the later checks, so each row is renamed at most once.
			foreach(DataRow drFile in dsJobFile.Tables["JobFile"].Rows)
			{
				if(GHelper.GetDBString(drFile["JobFileTypeID"])=="DN")
				{
					drFile["JobFileTypeID"]="DN"+dnIndex;
					dnIndex++;
				}
				if(GHelper.GetDBString(drFile["JobFileTypeID"])=="HouseBL")
				{
					drFile["JobFileTypeID"]="HB/L"+houseBLIndex;
					houseBLIndex++;
				}
				if(GHelper.GetDBString(drFile["JobFileTypeID"])=="AddCarrier")
				{
					drFile["JobFileTypeID"]="MB/L"+masterBLIndex;
					masterBLIndex++;
				}
			}
			
			LoadUGJobFile();

			// Counters go back to 1 so that a refresh, which calls this method again, numbers from
			// 1 instead of continuing.
			dnIndex=1;houseBLIndex=1;masterBLIndex=1;
		}

		private void LoadUGJobGoods()
		{
			UGGoods.DataSource=dsJobGoods.Tables["JobGoods"].DefaultView;
			UGGoods.DataBind();
		}

		private void LoadUGJobLog()
		{
			UGJobLog.DataSource=dsJobLog.Tables["JobLog"].DefaultView;
			UGJobLog.DataBind();
		}

		private void LoadUGJobFile()
		{
			UGJobFile.DataSource=dsJobFile.Tables["JobFile"].DefaultView;
			UGJobFile.DataBind();
		}

		#endregion
		
		private void UBClose_Click(object sender, System.EventArgs e)
		{
		    Close();
		}

		private void UBDirection_Click(object sender, System.EventArgs e)
		{
		    DataRow drHeader=(DataRow)parm1;
		    string jobID=GHelper.GetDBString(drHeader["JobID"]);
		    string principal=GHelper.GetDBString(drHeader["Principal"]);
		    frmAgentDirection frm=new frmAgentDirection();
		    frm.jobID = jobID;
		    frm.op = principal;
		    // Only an OK result reloads the log, so a cancelled dialog leaves the grid as it was;
		    // the header and other grids are not reloaded.
		    if(DialogResult.OK==frm.ShowDialog())
		    {
		        dsJobLog=WebServicesLayer.GetJobLogByCondition(" WHERE JobID='"+SqlText(id)+@"' AND IsPublic=1 ORDER BY OperateTime DESC");
		        LoadUGJobLog();
		    }
		}

		private void UGGoods_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
		{
			// Attaches the lists built in InitControl by their names PackType and ContainerSize,
			// so stored IDs show as descriptions; renaming a list there breaks this lookup.
			e.Layout.Bands[0].Columns["PackTypeID"].ValueList=e.Layout.ValueLists["PackType"];
			e.Layout.Bands[0].Columns["ContainerSizeID"].ValueList=e.Layout.ValueLists["ContainerSize"];
		}

		private void DownloadFile(object sender, string JobFileID)
		{
            try
            {
                // Any failure, including a null DataSet from a failed service call or a missing
                // row, lands in the catch, is reported to the service and rethrown.
                DataSet ds=WebServicesLayer.GetJobFileByJobFileID(JobFileID);
                DataRow drFile=ds.Tables["JobFile"].Rows[0];
                SFDDownload.Filter="*.*|*.*";
                SFDDownload.FileName=drFile["FileName"].ToString();
                if( DialogResult.OK == SFDDownload.ShowDialog())
                {
                    string outFile = SFDDownload.FileName;
                    string sourceFile = drFile["FileName"].ToString();
                    string extension = GetFileNameExt(sourceFile);
                    string outFileExtension = GetFileNameExt(System.IO.Path.GetFileName(outFile));

                    // If the chosen name's extension differs from the stored one (the comparison
                    // is case-sensitive), it is replaced: for stored b.pdf, a.txt becomes a.pdf
                    // and a becomes a.pdf.
                    if(extension!=outFileExtension)
                    {
                        if(outFileExtension!="")
                        {
                            outFile=outFile.Substring(0,outFile.Length-outFileExtension.Length)+extension;
                        }
                        else
                        {
                            outFile=outFile +"."+extension;
                        }
                    }

                    byte[] b=(byte[])drFile["FileContent"];
                    Helper.UnZipByteToFile(b,outFile);
                }
            }

            catch(Exception ex)
            {
                WebServicesLayer.ReportException("Operator:" + frmMain.operatorID + ex.ToString());
                throw ex;
            }
		        
		}

		/// <summary>
		/// Returns the text after the last dot. For report.pdf, len is 10, p is 7 and l is 3,
		/// giving pdf. README gives p 0 and name. gives l 0; both return an empty string.
		/// </summary>
		private string GetFileNameExt(string fileName)
		{
			try
			{
				int len=fileName.Length;
				int p=fileName.LastIndexOf(".")+1;
				int l=len-p;
				if(len<=0 || p<=0 || l<=0)
					return "";
				return fileName.Substring(p, l);
			}
			catch(Exception ex)
			{
				WebServicesLayer.ReportException("Operator:" + frmMain.operatorID + ex.ToString());
				throw ex;
			}
		}

		private void UGJobFile_ClickCellButton(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			// The clicked row's JobFileID picks the file to fetch; sender is passed on but not
			// used.
			DownloadFile(sender,e.Cell.Row.Cells["JobFileID"].Value.ToString());
		}

		private void UBRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataSet ds=WebServicesLayer.GetAgentJobByCondition(" WHERE JobID='"+SqlText(id)+@"'");
				// Nothing changes when the service fails with null or finds no row; otherwise the
				// fresh row replaces parm1 and the whole form is reloaded from it.
				if(ds!=null && ds.Tables["AgentJob"].Rows.Count>0)
				{
					parm1=ds.Tables["AgentJob"].Rows[0];
					SetDefaultValue();
				}
			}
			catch(Exception ex)
			{
				WebServicesLayer.ReportException("Operator:" + frmMain.operatorID + ex.ToString());
				throw ex;
			}
		}
		
		private void SaveJobLogLocal()
		{
			try
			{
				//SaveFile Location
				string LocalFileLocation = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"LocalJobJobLog");

				// The local store is shared through the static frmAgentJobList.dsLocal and is read
				// from disk only when it is still null.
				if(frmAgentJobList.dsLocal==null)
				{
					frmAgentJobList.dsLocal=new LocalJobJobLogData();
					if(System.IO.File.Exists(LocalFileLocation))
						frmAgentJobList.dsLocal.ReadXml(LocalFileLocation);
				}
			
				// Builds a comma-separated list of the log IDs currently held, in JobLogID order,
				// for example 3,5,8.
				string strIDs="";
				DataView dv=new DataView();
				dv.Table=dsJobLog.Tables["JobLog"];
				dv.Sort="JobLogID";
				foreach(DataRowView drv in dv)
				{
					if(strIDs!="")
						strIDs+=",";
					strIDs+=GHelper.GetDBString(drv["JobLogID"]);
				}
				
				// Updates by JobID: an existing row gets the new ID list, otherwise a row is added
				// first and its fields set afterwards.
				DataRow[] drs=frmAgentJobList.dsLocal.Tables["LocalJobJobLog"].Select("JobID='"+SqlText(id)+"'");
				DataRow dr;
				if(drs.Length>0)
					drs[0]["JobLogIDInfo"]=strIDs;
				else
				{
					dr=frmAgentJobList.dsLocal.Tables["LocalJobJobLog"].NewRow();
					frmAgentJobList.dsLocal.Tables["LocalJobJobLog"].Rows.Add(dr);
					dr["JobID"]=id;
					dr["JobLogIDInfo"]=strIDs;
				}

				// The whole local dataset, not just this job's row, is rewritten to the file each
				// time.
				frmAgentJobList.dsLocal.WriteXml(LocalFileLocation);
			}
			catch(Exception ex)
			{
				WebServicesLayer.ReportException("Operator:" + frmMain.operatorID + ex.ToString());
				throw ex;
			}
		}

		private void frmAgentJobMng_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// A failure in saving is reported inside SaveJobLogLocal, reported again here and
				// then rethrown from the closing handler.
				SaveJobLogLocal();
			}
			catch(Exception ex)
			{
				WebServicesLayer.ReportException("Operator:" + frmMain.operatorID + ex.ToString());
				throw ex;
			}
		}
	}

	/// <summary>
	/// Typed DataSet for the local log file: one table with string columns JobID, JobLogIDInfo and
	/// Memo.
	/// </summary>
	[System.Serializable]
	[System.ComponentModel.DesignerCategory("Code")]
	public class LocalJobJobLogData : DataSet 
	{
		public const string LOCALJOBJOBLOG_TABLE="LocalJobJobLog";
		public const string JOBID_FIELD="JobID";
		public const string JOBLOGIDINFO_FIELD="JobLogIDInfo";
		public const string MEMO_FIELD="Memo";
		
		/// <summary>
		/// Deserialization constructor; it relies on the base to restore tables and does not call
		/// BuildDataTables.
		/// </summary>
		public LocalJobJobLogData(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}

		public LocalJobJobLogData() 
		{
			// Creates the schema so ReadXml and Select in SaveJobLogLocal find the table and
			// columns by name.
			this.BuildDataTables();
		}
		
		private void BuildDataTables()
		{
			DataTable t;
			DataColumnCollection c;

			t=new DataTable(LOCALJOBJOBLOG_TABLE);
			c=t.Columns;
			c.Add(JOBID_FIELD,typeof(String));
			c.Add(JOBLOGIDINFO_FIELD,typeof(String));
			c.Add(MEMO_FIELD,typeof(String));
			this.Tables.Add(t);

		}
	}
}
