namespace C1.Web.C1WebChartBase
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.IO;

	/// <summary>
	/// Http Handler that serves images from the Session, Cache or File.
	/// </summary>
	public abstract class baseImageHttpHandler : IHttpHandler, IRequiresSessionState
	{
		#region IHttpHandler Members

		/// <summary>
		/// Process the http requests handled by this Http Handler.
		/// </summary>
		/// <param name="context">HttpContext of the the request/response.</param>
		public void ProcessRequest(HttpContext context)
		{
			string id;
			
			//Session
			id = SessionParam.GetSessionId(context.Request);
			if(id != null)
			{
				GetImage(context, ImageTransferMethodEnum.Session, id);
				return;
			}

			// Cache
			id = CacheParam.GetCacheId(context.Request);
			if(id != null)
			{
				GetImage(context, ImageTransferMethodEnum.Cache, id);
				return;
			}

			// File
			id = FileParam.GetFileId(context.Request);
			if(id != null)
			{
				GetImage(context, ImageTransferMethodEnum.File, id);
				return;
			}
		}

		// Generic serving from routine from Session, Cache or File
		private void GetImage(HttpContext context, ImageTransferMethodEnum method, string key)
		{
			byte[] bits = null;
			string bitskey = key + "_ImageBytes";
			string fileext = key + "_Hash";
			bool remove = DeleteFlag.ReadFlag(context.Request);

			if(method == ImageTransferMethodEnum.Session)
			{
				// try to get the stream
				bits = (byte[])context.Session[bitskey];
				key = (string)context.Session[fileext];
				if(remove)
				{
					try
					{
						context.Session.Remove(bitskey);
						context.Session.Remove(fileext);
					}
					catch{}
				}
			}
			else if(method == ImageTransferMethodEnum.Cache)
			{
				// try to get the stream
				bits = (byte[])context.Cache[bitskey];
				key = (string)context.Cache[fileext];
				if(remove)
				{
					try
					{
						context.Cache.Remove(bitskey);
						context.Cache.Remove(fileext);
					}
					catch{}
				}
			}
			else if(method == ImageTransferMethodEnum.File)
			{
				try
				{
					string filename = context.Server.MapPath(key);
					string imgext = Path.GetExtension(filename).ToLower(System.Globalization.CultureInfo.InvariantCulture);
					FileInfo fi = new FileInfo(filename);
					int len = (int)fi.Length;
					if(len > 0 && (imgext == ".gif" || imgext == ".jpg" || imgext == ".png"))
					{
						bits = new byte[len];
						FileStream fs = fi.OpenRead();
						if(fs.Read(bits, 0, len) != len)
						{
							bits = null;
						}
						fs.Close();
						if(remove) fi.Delete();
					}
				}
				catch
				{
					bits = null;
				}
			}

			// Found it
			if(bits != null)
			{
				// write it to the user
				context.Response.Clear();
				if(remove)
				{
					// cache it for 30 minutes
					context.Response.Cache.SetMaxAge(new TimeSpan(0, 30, 0));
				}
				else
				{
					// do NOT cache it
					context.Response.Cache.SetExpires(DateTime.MinValue);
				}
				context.Response.ContentType = GetContentType(key);
				context.Response.BinaryWrite(bits);
				context.Response.Flush();
			}
		}

		/// <summary>
		/// Indicates the Http Handler is re-entrant.
		/// </summary>
		public bool IsReusable
		{
			get
			{
				return true;
			}
		}

		private string GetContentType(string filename)
		{
			int i = filename.LastIndexOf('.');
			if(i < 0) i = 0;
			string ext = filename.Substring(i);
			switch(string.IsInterned(ext))
			{
 				case ".gif":
					return "image/gif";
				case ".jpg":
					return "image/jpeg";
			}
			return "image/png";
		}
		#endregion
	}
}
