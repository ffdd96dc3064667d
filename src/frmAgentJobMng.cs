using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using DormeVan.WinMain;
using DormeVan.Common;
using DormeVan.SystemFramework;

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

        private int h = 1;
        private int i = 1;
        private int j = 1;
        
		/// <summary>
		/// InitializeComponent must run before any control field is used; until then the editors,
		/// grids and datasets declared above are null.
		/// </summary>
		public frmAgentJobMng()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call, not from the finalizer, so other
			// managed objects are released only on that path, when they are still valid to touch.
			if( disposing )
			{
				// components stays null when the designer added no component that needs a
				// container, so the guard avoids a NullReferenceException on close.
				if (components != null) 
				{
					// Disposing the container also disposes every component the designer
					// registered in it.
					components.Dispose();
				}
			}
			// The base call runs on both paths so that frmBaseMng and Form release their own
			// handles and resources; leaving it out would leak the window handle.
			base.Dispose( disposing );
		}
	}
}
