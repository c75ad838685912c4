/*
 * Builds and reads the query-string parameters for a delete flag and for session, cache and file
 * identifiers. Each writer emits "?Name=value" (the delete flag can also use "&" when it follows
 * another parameter), and each reader looks the same name up on an HttpRequest.
 */
namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Web;

	internal class DeleteFlag
	{
		private static string DeleteText = "Delete";

		private static string ConvertBoolToQry(bool delete, string pre)
		{
			// A false flag yields an empty string, so nothing is appended; FirstFlagParam(true)
			// gives "?Delete=T".
			if (delete)
				return pre + DeleteText + "=T";
			else
				return "";
		}
		public static string FirstFlagParam(bool delete)
		{
			return ConvertBoolToQry(delete, "?");
		}
		public static string NextFlagParam(bool delete)
		{
			return ConvertBoolToQry(delete, "&");
		}
		public static bool ReadFlag(System.Web.HttpRequest Request)
		{
			bool bDelete = false;
			if(Request != null)
			{
				string strDel = Request[DeleteText];
				if(strDel != null)
				{
					// Invariant lowercasing lets "T" or "True" match; any other value, or a
					// missing one, leaves false.
					strDel = strDel.ToLower(System.Globalization.CultureInfo.InvariantCulture);
					bDelete = strDel == "t" || strDel == "true";
				}
			}
			return bDelete;
		}
	}
	internal class SessionParam
	{
		private static string SessionIDText = "SessionID";
		public static string SessionQueryParam(string sessionID)
		{
			return "?" + SessionIDText + "=" + sessionID;
		}

		public static string GetSessionId(System.Web.HttpRequest request)
		{
			// The HttpRequest indexer also searches form fields, cookies and server variables, and
			// returns null when none has the name.
			return request[SessionIDText];
		}
	}
	internal class CacheParam
	{
		private static string CacheIDText = "CacheID";
		public static string CacheQueryParam(string CacheID)
		{
			return "?" + CacheIDText + "=" + CacheID;
		}

		public static string GetCacheId(System.Web.HttpRequest request)
		{
			return request[CacheIDText];
		}
	}
	internal class FileParam
	{
		private static string FileIDText = "FileID";
		public static string FileQueryParam(string FileID)
		{
			// Only the file identifier is URL-encoded; the session and cache identifiers are
			// appended as given.
			return "?" + FileIDText + "="+System.Web.HttpUtility.UrlEncode(FileID);
		}

		public static string GetFileId(System.Web.HttpRequest request)
		{
			return request[FileIDText];
		}
	}
}
