using System;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 异常处理类：把异常信息写入服务器的错误日志
	/// </summary>
	public class TEProcess
	{
		private string _Message;

		public TEProcess(Exception ex)
		{
			_Message = ex.ToString();
		}

		public TEProcess(string message)
		{
			_Message = message;
		}

		public void SaveExceptionInfo()
		{
			Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + _Message);
		}
	}
}
