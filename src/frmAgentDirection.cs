/*
 * Modal dialog for typing a direction on a job, where jobID and op must be set before it is shown.
 * OK refuses blank or whitespace-only text with a warning. Otherwise it sends the text untrimmed,
 * and the dialog closes as OK only when the save returns non-null.
 */
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using DormeVan.WinMain;

namespace DormeVan.WinAgent
{
	/// <summary>
	/// Gives the principal (op) a direction on the job; OK saves it as a public entry of the job log.
	/// </summary>
	public class frmAgentDirection : System.Windows.Forms.Form
	{
		public string jobID;
		public string op;
		private UltraTextEditor UTEDirection;
		private UltraButton UBOK;
		private UltraButton UBCancel;

		public frmAgentDirection()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.UTEDirection=new UltraTextEditor();
			this.UBOK=new UltraButton();
			this.UBCancel=new UltraButton();
			this.UTEDirection.Multiline=true;
			this.UTEDirection.SetBounds(8,8,376,160);
			this.UBOK.SetBounds(218,176,80,24);
			this.UBOK.Text="OK";
			this.UBOK.Click+=new System.EventHandler(this.UBOK_Click);
			this.UBCancel.DialogResult=DialogResult.Cancel;
			this.UBCancel.SetBounds(304,176,80,24);
			this.UBCancel.Text="Cancel";
			this.CancelButton=this.UBCancel;
			this.ClientSize=new System.Drawing.Size(392,208);
			this.Controls.AddRange(new Control[] {this.UTEDirection,this.UBOK,this.UBCancel});
			this.Text="DIRECTION";
		}

		private void UBOK_Click(object sender, System.EventArgs e)
		{
			if(UTEDirection.Text.Trim()=="")
			{
				Helper.MsgWarning("请输入指示内容！");
				return;
			}
			if(WebServicesLayer.SaveDirection(jobID,op,UTEDirection.Text)!=null)
				DialogResult=DialogResult.OK;
		}
	}
}
