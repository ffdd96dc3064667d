using System.Data;

namespace DormeVan.WinMain
{
	/// <summary>
	/// What the main window holds for every screen; the start sets it.
	/// </summary>
	public class frmMain
	{
		public const string c_ServiceUriKey="ServiceUri";
		public static string guid;
		public static string operatorID;
		public static string selectedLanguage;
		public static DataSet memoryDB;
	}
}
