/*
 * Maps one row of the M_membertransaction table onto this object's properties and reads and writes
 * it with SQL text built by string concatenation and run through Database. Add and Update send the
 * current property values, and Update matches the row on the id property. GetModel loads a row
 * into the same instance, so GetModel, then property changes, then Update round-trips a row.
 * Exists and Delete take the id as an argument instead of reading the property.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using ZDClass;
namespace BusinessClass.Com.Beldador.Storage
{
    /// <summary>
    /// 数据访问类:ZC_CardTransaction
    /// </summary>
    public class M_membertransaction
    {
        public M_membertransaction()
        { }
        #region Model
        private int _id;
        private DateTime _dates;
        private decimal _productid;
        private int _num;
        private string _category;
        private int _cardid;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public DateTime dates
        {
            set { _dates = value; }
            get { return _dates; }
        }
        /// <summary>
        /// 卡名称编号
        /// </summary>
        public decimal Productid
        {
            set { _productid = value; }
            get { return _productid; }
        }
        /// <summary>
        /// 卡名称数量
        /// </summary>
        public int num
        {
            set { _num = value; }
            get { return _num; }
        }
        /// <summary>
        /// 类别（有:销卡,续卡,赠卡）
        /// </summary>
        public string Category
        {
            set { _category = value; }
            get { return _category; }
        }
        public int cardid
        {
            set { _cardid = value; }
            get { return _cardid; }
        }
        #endregion Model

        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // Counts rows with the given id. The scalar comes back as text, so only the exact
            // string "0" means absent; any other value returns true, including a count above 1.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from [M_membertransaction]");
            strSql.Append("where id=" + id + "");
            if (Database.QueryScalar(strSql.ToString()) == "0")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add()
        {
            // The id column is left out of the insert, and the id property is neither read nor set
            // by this method.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [M_membertransaction](");
            strSql.Append("dates,Productid,num,Category,cardid");
            strSql.Append(")");
            strSql.Append(" values (");
            // The date goes through DateTime's default string conversion, so the literal's format
            // follows the current culture and the server must be able to read that format.
            strSql.Append("'" + dates + "',");
            strSql.Append("" + Productid + ",");
            strSql.Append("" + num + ",");
            // A null Category is stored as an empty string, and single quotes are doubled, so the
            // text it's becomes 'it''s' inside the literal.
            strSql.Append("'" + (Category ?? "").Replace("'", "''") + "',");
            strSql.Append("" + cardid + "");
            strSql.Append(")");
            Database.SQLOperation(strSql.ToString());
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update()
        {
            // Writes every column except id from the current properties to the row whose id equals
            // the id property. An id with no matching row updates zero rows.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update M_membertransaction set ");
            strSql.Append("dates='" + dates + "',");
            strSql.Append("Productid=" + Productid + ",");
            strSql.Append("num=" + num + ",");
            strSql.Append("Category='" + (Category ?? "").Replace("'", "''") + "',");
            strSql.Append("cardid=" + cardid + "");
            strSql.Append(" where id=" + id + "");
            Database.SQLOperation(strSql.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete M_membertransaction ");
            strSql.Append(" where id=" + id + "");
            Database.SQLOperation(strSql.ToString());
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public void GetModel(int id)
        {

            // Loads the row with the given id into this instance. When no row matches, every
            // property keeps its previous value.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append("[id],[dates],[Productid],[num],[Category],[cardid] ");
            strSql.Append(" from M_membertransaction ");
            strSql.Append("where id=" + id + "");
            DataSet ds = Database.dataSetQuery(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A DBNull column converts to an empty string, so each check skips the parse and
                // leaves the property as it was instead of throwing. Category has no check and
                // becomes empty for NULL.
                if (ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    this.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["dates"].ToString() != "")
                {
                    dates = DateTime.Parse(ds.Tables[0].Rows[0]["dates"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Productid"].ToString() != "")
                {
                    Productid = decimal.Parse(ds.Tables[0].Rows[0]["Productid"].ToString());
                }
                if (ds.Tables[0].Rows[0]["num"].ToString() != "")
                {
                    num = int.Parse(ds.Tables[0].Rows[0]["num"].ToString());
                }
                Category = ds.Tables[0].Rows[0]["Category"].ToString();
                if (ds.Tables[0].Rows[0]["cardid"].ToString() != "")
                {
                    cardid = int.Parse(ds.Tables[0].Rows[0]["cardid"].ToString());
                }
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // strWhere is appended verbatim after WHERE, so it must be a complete SQL condition. A
            // blank or whitespace-only string returns all rows, and a null one throws at Trim.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [id],[dates],[Productid],[num],[Category],[cardid] ");
            strSql.Append(" FROM M_membertransaction ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return Database.dataSetQuery(strSql.ToString());
        }

        #endregion  BasicMethod
    }
}
