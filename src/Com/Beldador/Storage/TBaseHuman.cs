/*
 * Abstract base for personnel records that stores every field of a person except EmpID as a string
 * starting as "" rather than null, and makes subclasses supply a new record number through
 * GetNewNO.
 */
using System;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 人员档案的基类
	/// </summary>
	public abstract class TBaseHuman : TBaseObject
	{
		public int EmpID { get; set; }
		/// <summary>
		/// Numeric and date columns such as CompID, Birthday or BaseWages are also carried as text
		/// here, and each subclass decides how to turn them into SQL.
		/// </summary>
		public string CompID { get; set; } = "";
		public string DeptID { get; set; } = "";
		public string EmpNO { get; set; } = "";
		public string EmpName { get; set; } = "";
		public string Sex { get; set; } = "";
		public string TypeID { get; set; } = "";
		public string ClassID { get; set; } = "";
		public string Birthday { get; set; } = "";
		public string Pocility { get; set; } = "";
		public string IdentyNum { get; set; } = "";
		public string GraduateSchool { get; set; } = "";
		public string Mobile { get; set; } = "";
		public string Address { get; set; } = "";
		public string HomeTel { get; set; } = "";
		public string HealthyStatus { get; set; } = "";
		public string Marrage { get; set; } = "";
		public string Long { get; set; } = "";
		public string Weight { get; set; } = "";
		public string Posts { get; set; } = "";
		public string eType { get; set; } = "";
		public string Job { get; set; } = "";
		public string JoinDate { get; set; } = "";
		public string LeftDate { get; set; } = "";
		public string Photo { get; set; } = "";
		public string BaseWages { get; set; } = "";
		public string Memo { get; set; } = "";

		/// <summary>
		/// 新档案编号
		/// </summary>
		public abstract string GetNewNO();
	}
}
