namespace Com.Beldador.Storage
{
	/// <summary>
	/// Summary description for TreeBaseData.
	/// </summary>
	public abstract class TTreeBaseData:TBaseObject
	{
		#region 属性
		/// <summary>
		/// Starts as empty text, so it is never null unless set so.
		/// </summary>
		private string _DataValue = "";
		/// <summary>
		/// 数据值
		/// </summary>
		public string DataValue
		{
			get
			{
				return _DataValue;
			}
			set
			{
				_DataValue = value;
			}
		}

		private long _ParentID = 0;
		/// <summary>
		/// 父级ID，无父级时，这个属性的值为0
		/// </summary>
		public long ParentID
		{
			get
			{
				return _ParentID;
			}
			set
			{
				_ParentID = value;
			}
		}

		#endregion
		/// <summary>
		/// Protected, so only subclasses can create an instance.
		/// </summary>
		protected TTreeBaseData() 
		{		}
	}
}
