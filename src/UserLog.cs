/*
 * Appends one timestamped line to UserLog.txt in the application's base folder, creating the file
 * if needed.
 */
using System;
using System.IO;

namespace DormeVan.SystemFrameworks
{
	public class UserLog
	{
		public static void Write(string message)
		{
			File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"UserLog.txt"),DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ")+message+Environment.NewLine);
		}
	}
}
