using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using IXRIRA.WebComponents;

namespace ZDClass
{
	/// <summary>
	/// 页面常用工具
	/// </summary>
	public partial class Tools
	{
		/// <summary>
		/// 在弹出窗口中显示提示信息
		/// </summary>
		public static void ShowMessage(kPopupWin win, string title, string msg, int width, int height)
		{
			win.Title = title;
			win.Message = msg;
			win.Width = Unit.Pixel(width);
			win.Height = Unit.Pixel(height);
			win.Visible = true;
		}

		/// <summary>
		/// 新单据编号：前缀加流水号（流水号 TGlobal.BILLNONUMSLENGTH 位，取已有同前缀编号的最大值加一）
		/// </summary>
		public static string RowCounts(string table, string idCol, string noCol, string prefix)
		{
			return RowCountsDoc(table, idCol, noCol, prefix, "");
		}

		public static string RowCountsDoc(string table, string idCol, string noCol, string prefix)
		{
			return RowCountsDoc(table, idCol, noCol, prefix, "");
		}

		public static string RowCountsDoc(string table, string idCol, string noCol, string prefix, string where)
		{
			string cond = "where " + noCol + " like '" + prefix.Replace("'", "''") + "%'";
			if (where.Trim() != "") cond = where + " and " + noCol + " like '" + prefix.Replace("'", "''") + "%'";
			int len = Com.Beldador.Storage.TGlobal.BILLNONUMSLENGTH;
			int next = 1;
			foreach (System.Data.DataRow row in Database.dataSetQuery("select " + noCol + " from " + table + " " + cond).Tables[0].Rows)
			{
				string tail = System.Text.RegularExpressions.Regex.Match(row[0].ToString().Substring(prefix.Length), "^[0-9]*").Value;   // a suffix (…Y, …B) after the number
				int n;
				if (int.TryParse(tail, out n) && n >= next) next = n + 1;
			}
			return prefix + next.ToString().PadLeft(len, '0');
		}

		/// <summary>
		/// 把控件内的所有文本框设为只读
		/// </summary>
		public static void SetTextBoxReadOnly(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is TextBox) ((TextBox)c).ReadOnly = true;
				SetTextBoxReadOnly(c);
			}
		}
	}
}
