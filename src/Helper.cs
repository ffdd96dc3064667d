/*
 * Small client helpers: one puts a caption on a grid, one shows a modal warning box, and one
 * writes a gzip-compressed byte array to a file, decompressed.
 */
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace DormeVan.WinMain
{
	public class Helper
	{
		public static void InitUltraGrid(UltraGrid grid, string caption)
		{
			grid.Text=caption;
		}

		public static void MsgWarning(string text)
		{
			MessageBox.Show(text,"警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
		}

		public static void UnZipByteToFile(byte[] b, string fileName)
		{
			// File.Create runs before CopyTo, so an existing file is overwritten, and bytes that
			// are not gzip throw only after the target file has been created.
			using(GZipStream zip=new GZipStream(new MemoryStream(b),CompressionMode.Decompress))
			using(FileStream file=File.Create(fileName))
				zip.CopyTo(file);
		}
	}
}
