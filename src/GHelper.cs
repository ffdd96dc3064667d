/*
 * Turns database values into strings; a DBNull date gives an empty string instead of being
 * formatted.
 */
using System;

namespace DormeVan.Common
{
	public class GHelper
	{
		public static string GetDBString(object value)
		{
			return Convert.ToString(value);
		}

		public static string GetDBDateTimeString(object value, string format)
		{
			return Convert.IsDBNull(value) ? "" : Convert.ToDateTime(value).ToString(format);
		}
	}
}
