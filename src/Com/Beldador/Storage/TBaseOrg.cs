using System;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 组织机构（公司、部门）的基类
	/// </summary>
	public abstract class TBaseOrg : TBaseObject
	{
		private string _Name = "";
		private string _NO = "";
		private int _ParentID = 0;
		private string _Principal = "";
		private string _Tel = "";

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		public string NO
		{
			get { return _NO; }
			set { _NO = value; }
		}

		public int ParentID
		{
			get { return _ParentID; }
			set { _ParentID = value; }
		}

		public string Principal
		{
			get { return _Principal; }
			set { _Principal = value; }
		}

		public string Tel
		{
			get { return _Tel; }
			set { _Tel = value; }
		}

		/// <summary>
		/// 含上级的全称
		/// </summary>
		public virtual string GetFullName()
		{
			return _Name;
		}
	}
}
