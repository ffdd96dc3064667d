namespace DormeVan.WinMain
{
	/// <summary>
	/// The base of the "Mng" screens: the record they show (id, and its row in parm1) and their Close button.
	/// </summary>
	public class frmBaseMng : System.Windows.Forms.Form
	{
		public string id;
		public object parm1;
		protected Infragistics.Win.Misc.UltraButton UBClose;

		public frmBaseMng()
		{
			this.UBClose=new Infragistics.Win.Misc.UltraButton();
			this.UBClose.Size=new System.Drawing.Size(80,24);
			this.UBClose.Text="Close";
			this.Controls.Add(this.UBClose);
		}
	}
}
