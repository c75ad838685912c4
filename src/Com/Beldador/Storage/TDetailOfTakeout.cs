/*
 * Holds the fields of one tDetailOfTakeout row keyed by DetailID: goods name, batch, model, spec,
 * colour, unit, quantities, price, total money, status and the owning BillOfTakeoutID. Both
 * constructors set the table and key names and give the numeric and text fields starting values.
 * The ID constructor then calls Refurbish, which in this class reads nothing and returns 0, so the
 * properties keep those starting values.
 */
using System.Data.SqlClient;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// Summary description for tDetailOfTakeout.
	/// </summary>
	public class TDetailOfTakeout:TBaseDetail
	{
		public TDetailOfTakeout()
		{
			// Color, Model, Spec and UnitName are not set here and start as null, while the other
			// text fields start empty and the int fields default to 0; this list must stay the
			// same as the one in the ID constructor.
			_Price = 0;
			_TakeoutNums = 0;
			_AllMoney = 0;
			_CurStoreNums = 0;
			_Status = 0;
			_Memo = "";
			_GoodsName = "";
			_BatchNO = "";

			TableName = "tDetailOfTakeout";
			IDColumnName = "DetailID";
		}

		public TDetailOfTakeout(int objID)
		{
			_Price = 0;
			_TakeoutNums = 0;
			_AllMoney = 0;
			_CurStoreNums = 0;
			_Status = 0;
			_Memo = "";
			_GoodsName = "";
			_BatchNO = "";

			TableName = "tDetailOfTakeout";
			IDColumnName = "DetailID";
			// Apart from setting ID and calling Refurbish, this constructor matches the
			// parameterless one.
			ID = objID;
			Refurbish();
		}

		public override int Refurbish()
		{
			// Returning 0 without touching any field means a caller gets the same values as from
			// the parameterless constructor.
			return 0;
		}

		#region 属性和变量定义
		private double _AllMoney;
		public double AllMoney
		{
			get
			{
				return _AllMoney;
			}
			set
			{
				_AllMoney = value;
			}
		}
		private string _BatchNO;
		public string BatchNO
		{
			get
			{
				return _BatchNO;
			}
			set
			{
				_BatchNO = value;
			}
		}
		private int _BillOfTakeoutID;
		public int BillOfTakeoutID
		{
			get
			{
				return _BillOfTakeoutID;
			}
			set
			{
				_BillOfTakeoutID = value;
			}
		}
		private string _Color;
		public string Color
		{
			get
			{
				return _Color;
			}
			set
			{
				_Color = value;
			}
		}
		private double _CurStoreNums;
		public double CurStoreNums
		{
			get
			{
				return _CurStoreNums;
			}
			set
			{
				_CurStoreNums = value;
			}
		}
		private string _GoodsName;
		public string GoodsName
		{
			get
			{
				return _GoodsName;
			}
			set
			{
				_GoodsName = value;
			}
		}
		private int _GoodsType;
		public int GoodsType
		{
			get
			{
				return _GoodsType;
			}
			set
			{
				_GoodsType = value;
			}
		}
		private string _Memo;
		public string Memo
		{
			get
			{
				return _Memo;
			}
			set
			{
				_Memo = value;
			}
		}
		private string _Model;
		public string Model
		{
			get
			{
				return _Model;
			}
			set
			{
				_Model = value;
			}
		}
		private double _Price;
		public double Price
		{
			get
			{
				return _Price;
			}
			set
			{
				_Price = value;
			}
		}
		private string _Spec;
		public string Spec
		{
			get
			{
				return _Spec;
			}
			set
			{
				_Spec = value;
			}
		}
		private int _Status;
		public int Status
		{
			get
			{
				return _Status;
			}
			set
			{
				_Status = value;
			}
		}
		private int _StoreHouseID;
		public int StoreHouseID
		{
			get
			{
				return _StoreHouseID;
			}
			set
			{
				_StoreHouseID = value;
			}
		}
		private double _TakeoutNums;
		public double TakeoutNums
		{
			get
			{
				return _TakeoutNums;
			}
			set
			{
				_TakeoutNums = value;
			}
		}
		private int _TakeoutType;
		public int TakeoutType
		{
			get
			{
				return _TakeoutType;
			}
			set
			{
				_TakeoutType = value;
			}
		}
		private string _UnitName;
		public string UnitName
		{
			get
			{
				return _UnitName;
			}
			set
			{
				_UnitName = value;
			}
		}
		#endregion
	}
}
