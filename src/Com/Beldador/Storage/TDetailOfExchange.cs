/*
 * Holds one detail line of an exchange bill as plain properties over the tDetailOfExchange table,
 * keyed by DetailID, which the constructor hands to TBaseDetail. The setters store values as
 * given, with no checks. Nothing ties AllMoney to Price or ExchangeNums, so callers must keep
 * those three consistent. No loading happens here: Refurbish returns 0 without reading anything.
 */
namespace Com.Beldador.Storage
{
    using ZDClass;

    public class TDetailOfExchange : TBaseDetail
    {
        /// <summary>
        /// The numeric fields, BatchNO, GoodsName and Memo start at zero or an empty string, while
        /// Color, Model, Spec and UnitName start as null until set.
        /// </summary>
        private double _AllMoney = 0.0;
        private string _BatchNO = "";
        /// <summary>
        /// An int, so it reads 0 rather than null before the parent bill's id is assigned.
        /// </summary>
        private int _BillOfExchangeID;
        private string _Color;
        private double _ExchangeNums = 0.0;
        private string _GoodsName = "";
        private int _GoodsType;
        private string _Memo = "";
        private string _Model;
        private double _Price = 0.0;
        private string _Spec;
        /// <summary>
        /// Starts at 0 explicitly; nothing in this class reads or changes it except the property.
        /// </summary>
        private int _Status = 0;
        private string _UnitName;

        public TDetailOfExchange()
        {
            // TableName and IDColumnName go to the base class, so its shared data code targets
            // this table and key column.
            this.TableName = "tDetailOfExchange";
            base.IDColumnName = "DetailID";
        }

        /// <summary>
        /// TBaseDetail requires this override; it returns 0 and leaves every property unchanged, so
        /// values come only from the setters.
        /// </summary>
        public override int Refurbish()
        {
            return 0;
        }

        public double AllMoney
        {
            get
            {
                return this._AllMoney;
            }
            set
            {
                this._AllMoney = value;
            }
        }

        public string BatchNO
        {
            get
            {
                return this._BatchNO;
            }
            set
            {
                this._BatchNO = value;
            }
        }

        public int BillOfExchangeID
        {
            get
            {
                return this._BillOfExchangeID;
            }
            set
            {
                this._BillOfExchangeID = value;
            }
        }

        public string Color
        {
            get
            {
                return this._Color;
            }
            set
            {
                this._Color = value;
            }
        }

        public double ExchangeNums
        {
            get
            {
                return this._ExchangeNums;
            }
            set
            {
                this._ExchangeNums = value;
            }
        }

        public string GoodsName
        {
            get
            {
                return this._GoodsName;
            }
            set
            {
                this._GoodsName = value;
            }
        }

        public int GoodsType
        {
            get
            {
                return this._GoodsType;
            }
            set
            {
                this._GoodsType = value;
            }
        }

        public string Memo
        {
            get
            {
                return this._Memo;
            }
            set
            {
                this._Memo = value;
            }
        }

        public string Model
        {
            get
            {
                return this._Model;
            }
            set
            {
                this._Model = value;
            }
        }

        public double Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                this._Price = value;
            }
        }

        public string Spec
        {
            get
            {
                return this._Spec;
            }
            set
            {
                this._Spec = value;
            }
        }

        public int Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        public string UnitName
        {
            get
            {
                return this._UnitName;
            }
            set
            {
                this._UnitName = value;
            }
        }
    }
}
