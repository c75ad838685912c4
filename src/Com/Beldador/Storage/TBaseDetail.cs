/*
 * Plain data holders for stock records: an abstract detail base with bill, goods and quantity
 * fields, a stock-check detail row built on it, and an abstract bill base with writer, checker,
 * their times and a bill number. None of these types validates or computes anything, and every
 * property stores exactly what is assigned and returns it unchanged. The check detail binds itself
 * to its table and key column in its constructor. Each concrete bill supplies its own number
 * generator through GetNewNO.
 */
using System;
using ZDClass;

namespace Com.Beldador.Storage
{
    /// <summary>
    /// 明细基类
    /// </summary>
    public abstract class TBaseDetail : TBaseObject
    {
        /// <summary>
        /// Key of the bill this line belongs to; it stays 0 until a caller assigns it, since
        /// nothing in these classes sets it.
        /// </summary>
        private int _BillID;
        private int _GoodsID;
        /// <summary>
        /// Quantity is a double, so fractional amounts such as 2.5 are kept; no sign or range check
        /// is applied, so negative values pass through as given.
        /// </summary>
        private double _Nums;

        public int BillID
        {
            get
            {
                return this._BillID;
            }
            set
            {
                this._BillID = value;
            }
        }
        public int GoodsID
        {
            get
            {
                return this._GoodsID;
            }
            set
            {
                this._GoodsID = value;
            }
        }
        public double Nums
        {
            get
            {
                return this._Nums;
            }
            set
            {
                this._Nums = value;
            }
        }
        /// <summary>
        /// Protected, so only subclasses can construct it; it adds no setup beyond the base
        /// constructor.
        /// </summary>
        protected TBaseDetail()
            : base()
        {
        }
    }

    /// <summary>
    /// 盘点表详细信息
    /// </summary>
    public class TDetailOfCheck : TBaseDetail
    {
        #region 字段声明

        /// <summary>
        /// Each amount and quantity field holds only what the caller assigns; no code in this class
        /// derives DisNums or DisMoney from CurStoreNums, FactCheckNums or Price, so any relation
        /// among them is kept by the callers and not here.
        /// </summary>
        private double _AllMoney;
        private int _CheckTableID;
        private string _Color;
        private double _CurStoreNums;
        private double _DisMoney;
        private double _DisNums;
        private double _FactCheckNums;
        private string _GoodsName;
        /// <summary>
        /// Numeric goods category; TGlobal.GoodsTypeName turns codes 0 to 4 into display names and
        /// maps any other code to the same name as 2.
        /// </summary>
        private int _GoodsType;
        private string _Memo;
        private string _Model;
        private double _Price;
        private string _Spec;
        private int _Status;
        private int _StoreHouseID;
        private string _UnitName;

        #endregion

        #region 构造函数

        public TDetailOfCheck()
        {
            // Sets the inherited table and key column names on every instance, so all
            // TDetailOfCheck objects share tDetailOfCheckTable and its DetailID column.
            TableName = "tDetailOfCheckTable";
            IDColumnName = "DetailID";
		}

        #endregion

        #region 重载函数

		/// <summary>
		/// 重构不合理对象引用
		/// </summary>
		/// <returns></returns>
        public override int Refurbish()
        {
			// Reports 0 and touches no field.
			return 0;
		}

        #endregion

        #region property声明

        /// <summary>
        /// 盘点金额
        /// </summary>
        public double AllMoney
        {
            get{return this._AllMoney;}
            set{this._AllMoney=value;}
        }
        
        /// <summary>
        /// 盘点表单ID
        /// </summary>
        public int CheckTableID
        {
            get{return this._CheckTableID;}
            set{this._CheckTableID=value;}
        }
        
        /// <summary>
        /// 颜色
        /// </summary>
        public string Color
        {
            get{return this._Color;}
            set{this._Color=value;}
        }
        
        /// <summary>
        /// 当前库存量
        /// </summary>
        public double CurStoreNums
        {
            get{return this._CurStoreNums;}
            set{this._CurStoreNums=value;}
        }
        
        /// <summary>
        /// 盘点损失金额
        /// </summary>
        public double DisMoney
        {
            get{return this._DisMoney;}
            set{this._DisMoney=value;}
        }
        
        /// <summary>
        /// 盘点损失数量
        /// </summary>
        public double DisNums
        {
            get{return this._DisNums;}
            set{this._DisNums=value;}
        }
        
        /// <summary>
        /// 盘点数量
        /// </summary>
        public double FactCheckNums
        {
            get{return this._FactCheckNums;}
            set{this._FactCheckNums=value;}
        }
        
        /// <summary>
        /// 品名
        /// </summary>
        public string GoodsName
        {
            get{return this._GoodsName;}
            set{this._GoodsName=value;}
        }

        /// <summary>
        /// 商品类型
        /// </summary>
        public int GoodsType
        {
            get{return this._GoodsType;}
            set{this._GoodsType=value;}
        }
        
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo
        {
            get{return this._Memo;}
            set{this._Memo=value;}
        }
        
        /// <summary>
        /// 型号
        /// </summary>
        public string Model
        {
            get{return this._Model;}
            set{this._Model=value;}
        }
        
        /// <summary>
        /// 价格
        /// </summary>
        public double Price
        {
            get{return this._Price;}
            set{this._Price=value;}
        }

        /// <summary>
        /// 规格
        /// </summary>
        public string Spec
        {
            get{return this._Spec;}
            set{this._Spec=value;}
        }
        
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get{return this._Status;}
            set{this._Status=value;}
        }
        
        /// <summary>
        /// 仓库ID
        /// </summary>
        public int StoreHouseID
        {
            get{return this._StoreHouseID;}
            set{this._StoreHouseID=value;}
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        public string UnitName
        {
            get{return this._UnitName;}
            set{this._UnitName=value;}
        }
        #endregion
    }
    /// <summary>
    /// 基础单据引用，添加制单人、制单日期、审核人、审核日期、备注等公用属性
    /// </summary>
    public abstract class TBaseBill : TBaseObject
    {
        private string _CheckMan;
        /// <summary>
        /// Until assigned, the strings are null and both DateTime fields hold DateTime.MinValue, so
        /// an unset check or write time cannot be told apart from that minimum date.
        /// </summary>
        private System.DateTime _CheckTime;
        private string _NO;
        private string _WriteMan;
        private System.DateTime _WriteTime;

        /// <summary>
        /// Each concrete bill decides how a new number is produced; the result is not stored into
        /// NO here, so the caller has to assign it.
        /// </summary>
        public abstract string GetNewNO();
        protected TBaseBill()
            : base()
        {
        }
        public string CheckMan
        {
            get
            {
                return this._CheckMan;
            }
            set
            {
                this._CheckMan = value;
            }
        }
        public System.DateTime CheckTime
        {
            get
            {
                return this._CheckTime;
            }
            set
            {
                this._CheckTime = value;
            }
        }
        public string NO
        {
            get
            {
                return this._NO;
            }
            set
            {
                this._NO = value;
            }
        }
        public string WriteMan
        {
            get
            {
                return this._WriteMan;
            }
            set
            {
                this._WriteMan = value;
            }
        }
        public System.DateTime WriteTime
        {
            get
            {
                return this._WriteTime;
            }
            set
            {
                this._WriteTime = value;
            }
        }
    }
}
