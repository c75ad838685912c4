/*
 * Manages the lines of tProductPlanDetail that belong to a plan sheet, plus the lookups used to
 * fill them. Line values are staged in the string properties and AddSheetDetail inserts them as
 * one row, while UpdateSheetDetail and UpdateSheetNums change an existing row by DetailID. Bulk
 * work goes to stored procedures: sp_AddPlanDetail adds lines from an id list, sp_MaterialCount
 * returns material statistics, and sp_MaterialCountApply reports a count through an output
 * parameter. GetGoods and GetOrderDetail take comma-separated id lists and expand them into SQL IN
 * lists.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using ZDClass;
using System.Data.SqlClient;
using Sentinel;


namespace Com.Beldador.Storage
{
    public class TPdPlanDetail
    {
        private Database db = new Database();
        private string _CustID;
        private string _IsNums;
        private string _Model;
        private string _Moneys;
        private string _NoNums;
        private string _Number;
        private string _PNO;
        private string _Price;
        private string _ProductName;
        private string _ProductNo;
        private string _ProID;
        private string _SheetID;
        private string _Spec;
        private string _Status;
        private string _Unit;

        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public void AddPlanDetail(string sID, string SheetID)
        {
            // int.Parse throws FormatException on empty or non-numeric text before anything
            // reaches the database.
            int iSheetID = int.Parse(SheetID);

            SqlParameter[] prams ={
                                      db.MakeInParam("@sID",SqlDbType.VarChar,50,sID),
                                      db.MakeInParam("@SheetID",SqlDbType.Int,8,iSheetID)
                                  };

            // Any failure is rethrown as a new Exception that keeps the original as
            // InnerException.
            try { db.RunProc(Database.GetDBFuncFullName("sp_AddPlanDetail"), prams); }
            catch (Exception e) { throw new Exception("存储过程执行错误!", e); }

        }

        public int AddSheetDetail()
        {

            // Number is written into both Number and NoNums, so a new line starts with its whole
            // quantity outstanding. SheetID, ProID, Status and CustID go in unquoted and must hold
            // numeric text. An empty Moneys is stored as '0'.
            return db.UpdateDataBase("insert into tProductPlanDetail(SheetID,ProductNo,ProID,ProductName,Model,Spec,Unit,Price,Number,NoNums,PNO,Moneys,status,CustID) values(" + SheetID + ",'" + SqlText(ProductNo) + "'," + ProID + ",'" + SqlText(ProductName) + "','" + SqlText(Model) + "','" + SqlText(Spec) + "','" + SqlText(Unit) + "','" + SqlText(Price) + "','" + SqlText(Number) + "','" + SqlText(Number) + "','" + SqlText(PNO) + "','" + SqlText(Moneys == "" ? "0" : Moneys) + "'," + Status + "," + CustID + ")");
        }

        public int CreateBuyApply(Int32 SheetID,string SheetNo,string ApplyPerson,string TablePerson,Int32 DeptID)
        {
            SqlParameter[] prams = {
                                   db.MakeInParam("@SheetID", SqlDbType.Int, 8, SheetID),
                                   db.MakeInParam("@SheetNo", SqlDbType.VarChar, 20, SheetNo),
                                   db.MakeInParam("@ApplyPerson", SqlDbType.VarChar, 20, ApplyPerson),
                                   db.MakeInParam("@TablePerson", SqlDbType.VarChar, 20, TablePerson),
                                   db.MakeInParam("@DeptID", SqlDbType.Int, 8, DeptID),
                                   db.MakeOutParam("@ApplyCount",SqlDbType.Int,8)
                               };
            db.RunProc(Database.GetDBFuncFullName("sp_MaterialCountApply"), prams);
            // prams[5] is the @ApplyCount output, so its index is tied to the array order above.
            // If the procedure leaves it DBNull, ToString gives empty text and Int32.Parse throws.
            return Int32.Parse(prams[5].Value.ToString());

        }

        public int DelSheetDetail(string DetailID)
        {
            return db.UpdateDataBase("delete from tProductPlanDetail where DetailID = '" + SqlText(DetailID) + "'");
        }

        public DataSet DeptList(string CompID)
        {
            return db.SelectDataBase("select * from tDepartment where CompID='" + SqlText(CompID) + "'");
        }


        public string GetCompID(string EmpID)
        {
            // An empty EmpID returns "" without a query; an EmpID with no matching employee throws
            // at dv[0].
            if (EmpID != "")
            {
                DataView dv = new DataView(db.SelectDataBase("select CompID from tCompanyEmployee where EmpID ='" + SqlText(EmpID) + "'").Tables[0]);
                return dv[0]["CompID"].ToString();
            }
            else
                return "";
        }

        public DataSet GetDetailPages(string where)
        {
            // The parameter named where is used as a SheetID value. NoNums is returned twice, once
            // aliased as thisnums, and the customer short name comes from a subquery on CustID.
            return db.SelectDataBase("select DetailID,ProductNo,ProID,ProductName,Model,Spec,Unit,Price,Number,NoNums as thisnums,IsNums,NoNums,PNO,Moneys,status,(select ShortName from tCustomer where CustomerID=A.CustID)as Customer from tProductPlanDetail A where SheetID = '" + SqlText(where) + "'");
        }

        public DataSet GetGoods(string sID)
        {
            // Quotes are escaped before commas become separators, so "3,7" yields in('3','7'); a
            // null list becomes in(''), which matches nothing.
            return db.SelectDataBase("select * from tGoods where GoodsID in('" + SqlText(sID ?? "").Replace(",", "','") + "')");
        }

        public DataSet GetOrderDetail(string OrderIDs)
        {
            // OrderIDs is expanded the same way as in GetGoods; each line's CustID is read from
            // its parent tOrder row.
            return db.SelectDataBase("select DetailID,ProcID,GoodsCode,GoodsName,Model,Spec,UnitName,Price,Nums,FactMoney,status,(select CustomerID from tOrder where OrderID=A.OrderID)as CustID from tDetailOfOrder A where OrderID in('" + SqlText(OrderIDs ?? "").Replace(",", "','") + "')");
        }
        public DataSet PlanStat(string SheetID)
        {
            // Convert.ToInt32 returns 0 for null, unlike int.Parse, but still throws on
            // non-numeric text.
            int ISheetID = System.Convert.ToInt32(SheetID);

            SqlParameter[] prams ={db.MakeInParam("@SheetID",SqlDbType.Int,8,ISheetID)};
            return db.dsRunProc(Database.GetDBFuncFullName("sp_MaterialCount"), prams);

        }

        public int UpdateSheetDetail(decimal price,string pNo, decimal Num, string Money, string DetailID)
        {
            // Both Number and NoNums are reset to Num, so editing a line's quantity also resets
            // its outstanding quantity; an empty Money is stored as '0'.
            return db.UpdateDataBase("update tProductPlanDetail set PNO = '" + SqlText(pNo) + "',price="+price+",Number = " + Num + ",NoNums = " + Num + ",Moneys = '" + SqlText(Money == "" ? "0" : Money) + "' where DetailID = '" + SqlText(DetailID) + "'");

        }

        public int UpdateSheetNums(string IsNums, string NoNums, string DetailID,decimal sIsNums)
        {
            // IsNums and NoNums are written as quoted text, while sIsNums goes unquoted into the
            // thisnums column.
            return db.UpdateDataBase("update tProductPlanDetail set IsNums = '" + SqlText(IsNums) + "',NoNums='" + SqlText(NoNums) + "',thisnums = "+sIsNums.ToString()+" where DetailID = '" + SqlText(DetailID) + "'");

        }
        public string CustID
        {
            get { return _CustID; }
            set { _CustID = value; }
        }

        public string IsNums
        {
            get { return _IsNums; }
            set { _IsNums = value; }
        }

        public string Model
        {
            get { return _Model; }
            set { _Model = value; }
        }

        public string Moneys
        {
            get { return _Moneys; }
            set { _Moneys = value; }
        }

        public string NoNums
        {
            get { return _NoNums; }
            set { _NoNums = value; }
        }

        public string Number
        {
            get { return _Number; }
            set { _Number = value; }
        }

        public string PNO
        {
            get { return _PNO; }
            set { _PNO = value; }
        }

        public string Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        public string ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }

        public string ProductNo
        {
            get { return _ProductNo; }
            set { _ProductNo = value; }
        }

        public string ProID
        {
            get { return _ProID; }
            set { _ProID = value; }
        }

        public string SheetID
        {
            get { return _SheetID; }
            set { _SheetID = value; }
        }

        public string Spec
        {
            get { return _Spec; }
            set { _Spec = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string Unit
        {
            get { return _Unit; }
            set { _Unit = value; }
        }
    }
}
