/*
 * Builds a read-only job screen. It shows eighteen labelled text fields, a goods grid, a job log
 * grid, a job file grid inside its own group box, and Refresh, Direction and close buttons.
 * InitializeComponent places every control at fixed pixel bounds in an 800 by 596 client area. It
 * also wires the grid and button events, and the form's Load and Closing events, to this form's
 * handler methods.
 */
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using DormeVan.WinMain;
using DormeVan.Common;
using DormeVan.SystemFrameworks;

namespace DormeVan.WinAgent
{
	/// <summary>
	/// frmAgentJobMng에 대한 요약 설명입니다.
	/// </summary>
	public partial class frmAgentJobMng : DormeVan.WinMain.frmBaseMng
	{
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        public Infragistics.Win.UltraWinGrid.UltraGrid UGGoods;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEBLNo;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTESO;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEPOD;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEPOL;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEFinalDestination;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEVessel;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEVoyNo;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEMode;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEETD;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTECloseDate;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEETA;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTECondition;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEShipper;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEConsignee;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEGoodsDesc;
        protected Infragistics.Win.Misc.UltraButton UBDirection;
        private C1.Win.C1Sizer.C1SizerLight c1SizerLight1;
        private System.Windows.Forms.SaveFileDialog SFDDownload;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEMBNo;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTECarrier;
        public Infragistics.Win.UltraWinGrid.UltraGrid UGJobLog;
        public Infragistics.Win.UltraWinGrid.UltraGrid UGJobFile;
        private Infragistics.Win.Misc.UltraLabel ultraLabel18;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor UTEBookingAgent;
        protected Infragistics.Win.Misc.UltraButton UBRefresh;
        private System.ComponentModel.IContainer components;
        private System.Data.DataSet dsJobGoods;
        private System.Data.DataSet dsJobFile;
        private System.Data.DataSet dsJobLog;

        private int dnIndex = 1;
        private int houseBLIndex = 1;
        private int masterBLIndex = 1;
        
		public frmAgentJobMng()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// Creates the controls first and then positions and wires them. UBClose is never created
		/// here, only moved and given a Click handler, so it must already exist when this runs. The
		/// JobFileID column of UGJobFile is styled as a button here, and clicking that button
		/// raises ClickCellButton.
		/// </summary>
		private void InitializeComponent()
		{
			this.components=new System.ComponentModel.Container();
			this.c1SizerLight1=new C1.Win.C1Sizer.C1SizerLight(this.components);
			this.groupBox1=new GroupBox();
			this.groupBox2=new GroupBox();
			this.UGGoods=new UltraGrid();
			this.UGJobLog=new UltraGrid();
			this.UGJobFile=new UltraGrid();
			this.UBRefresh=new UltraButton();
			this.UBDirection=new UltraButton();
			this.SFDDownload=new SaveFileDialog();
			this.groupBox1.SetBounds(8,8,784,192);
			this.groupBox1.Text="JOB";
			AddField(out this.ultraLabel1,"HB/L NO",out this.UTEBLNo,0);
			AddField(out this.ultraLabel2,"MB/L NO",out this.UTEMBNo,1);
			AddField(out this.ultraLabel3,"S/O NO",out this.UTESO,2);
			AddField(out this.ultraLabel4,"SHIPPER",out this.UTEShipper,3);
			AddField(out this.ultraLabel5,"CONSIGNEE",out this.UTEConsignee,4);
			AddField(out this.ultraLabel6,"BOOKING AGENT",out this.UTEBookingAgent,5);
			AddField(out this.ultraLabel7,"CARRIER",out this.UTECarrier,6);
			AddField(out this.ultraLabel8,"VESSEL",out this.UTEVessel,7);
			AddField(out this.ultraLabel9,"VOY NO",out this.UTEVoyNo,8);
			AddField(out this.ultraLabel10,"POL",out this.UTEPOL,9);
			AddField(out this.ultraLabel11,"POD",out this.UTEPOD,10);
			AddField(out this.ultraLabel12,"FINAL DEST",out this.UTEFinalDestination,11);
			AddField(out this.ultraLabel13,"MODE",out this.UTEMode,12);
			AddField(out this.ultraLabel14,"CONDITION",out this.UTECondition,13);
			AddField(out this.ultraLabel15,"GOODS",out this.UTEGoodsDesc,14);
			AddField(out this.ultraLabel16,"ETD",out this.UTEETD,15);
			AddField(out this.ultraLabel17,"ETA",out this.UTEETA,16);
			AddField(out this.ultraLabel18,"CLOSING",out this.UTECloseDate,17);
			this.UGGoods.SetBounds(8,208,784,120);
			this.UGGoods.InitializeLayout+=new InitializeLayoutEventHandler(this.UGGoods_InitializeLayout);
			this.UGJobLog.SetBounds(8,336,500,216);
			this.groupBox2.SetBounds(516,336,276,216);
			this.groupBox2.Text="JOB FILE";
			this.groupBox2.Controls.Add(this.UGJobFile);
			this.UGJobFile.Dock=DockStyle.Fill;
			this.UGJobFile.DisplayLayout.Bands[0].Columns["JobFileID"].Style=Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
			this.UGJobFile.ClickCellButton+=new CellEventHandler(this.UGJobFile_ClickCellButton);
			this.UBRefresh.SetBounds(532,564,80,24);
			this.UBRefresh.Text="Refresh";
			this.UBRefresh.Click+=new System.EventHandler(this.UBRefresh_Click);
			this.UBDirection.SetBounds(618,564,80,24);
			this.UBDirection.Text="Direction";
			this.UBDirection.Click+=new System.EventHandler(this.UBDirection_Click);
			this.UBClose.Location=new System.Drawing.Point(704,564);
			this.UBClose.Click+=new System.EventHandler(this.UBClose_Click);
			this.ClientSize=new System.Drawing.Size(800,596);
			this.Controls.AddRange(new Control[] {this.groupBox1,this.UGGoods,this.UGJobLog,this.groupBox2,this.UBRefresh,this.UBDirection});
			this.Load+=new System.EventHandler(this.frmAgentJobMng_Load);
			this.Closing+=new System.ComponentModel.CancelEventHandler(this.frmAgentJobMng_Closing);
		}

		/// <summary>
		/// Lays out one field of the job, its label and its read-only editor, in three columns of groupBox1.
		/// </summary>
		private void AddField(out UltraLabel label, string text, out UltraTextEditor editor, int index)
		{
			label=new UltraLabel();
			// Fields fill three columns left to right, then wrap to the next row: column x is 8
			// plus index mod 3 times 258, and row y is 20 plus index div 3 times 28. For example,
			// index 7 gives column 1, row 2, so x is 266 and y is 76. Index 17, the last field,
			// sits at y 160 and ends at 182, inside the 192 pixel group box.
			label.SetBounds(8+index%3*258,20+index/3*28,100,22);
			label.Text=text;
			editor=new UltraTextEditor();
			// The editor starts at the label's right edge and is 150 wide. Together they span 250
			// pixels, leaving an 8 pixel gap before the next column.
			editor.SetBounds(label.Right,label.Top,150,22);
			editor.ReadOnly=true;
			// Both controls are added to groupBox1, so their bounds are measured from the group
			// box rather than the form.
			this.groupBox1.Controls.Add(label);
			this.groupBox1.Controls.Add(editor);
		}
		#endregion

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is disposed only on an explicit Dispose call, not from the
			// finalizer. The container owns c1SizerLight1, because the sizer was constructed with
			// it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so the inherited form always releases its own
			// resources.
			base.Dispose( disposing );
		}
	}
}
