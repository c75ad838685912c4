/*
 * Serves as a shared data-access base for company, department, area, base-data, employee, product
 * price and menu screens. Queries are built as SQL text from TableName, IDColumnName, ID and
 * SortString, which are set by the constructors or inherited from TBaseObject, together with
 * caller arguments, and they run through DBClass. Results come back as a DataSet, a SqlDataReader
 * or a value read from one. Refurbish2–5 and RefurbishP each pair with a reader method (getUpdate,
 * getUpdate1–3, getObjInfo) and copy one row into the string properties before closing the reader
 * and DBClass's connection. Methods that return a reader leave that closing to their caller.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using ZDClass;


namespace Com.Beldador.Storage
{
    /// <summary>
    /// 系统最底层模块基类
    /// </summary>
    public class TCompBase : TBaseObject
    {
        #region "变量声明"
        /// <summary>
        /// Backing fields for the properties below. Apart from their setters, only Refurbish2–5 and
        /// RefurbishP fill them, each from a single joined row; fields a given Refurbish method
        /// does not touch keep their earlier values.
        /// </summary>
        string _Address;
        string _AreaName;
        string _CompName;
        string _CompNO;
        string _CompTypeID;
        string _CorpMobile;
        string _Corporation;
        string _CorpTel;
        string _DeptCompID;
        string _DeptCompName;
        string _DeptName;
        string _DeptNO;
        string _DeptPrincipal;
        string _DeptTel;
        string _Fax;
        int _OrderNums;
        string _ParentAreaID;
        string _ParentAreaName;
        string _ParentCompID;
        string _ParentCompName;
        string _ParentDeptID;
        string _ParentDeptName;
        string _ParentID;
        string _ParentName;
        string _ModelName;
        string _PModelID;
        string _PModelName;
        string _ProcName;
        string _Tel1;
        string _Tel2;

        #endregion

        #region "构造函数"
        /// <summary>
        /// 初始
        /// </summary>
        public TCompBase()
        {

        }
        /// <summary>
        ///  根据TableName,IdName来初始化
        /// </summary>
        /// <param name="TableNm">字符型</param>
        /// <param name="IdName">字符型</param>
        public TCompBase(string TableNm, string IdName)
        {
            // TableName and IDColumnName are spliced directly into the SQL text of getCompList,
            // GetCode, GetCustMax2, GetEmp and the other table-generic queries, so they must be
            // valid identifiers for the target table.
            TableName = TableNm;
            IDColumnName = IdName;
        }
        /// <summary>
        /// 根据TableName,IdName及OPID来初始化
        /// </summary>
        /// <param name="TableNm">字符型</param>
        /// <param name="IdName">字符型</param>
        /// <param name="opid">整型</param>
        public TCompBase(string TableNm, string IdName, int opid)
        {
            // ID is the key that getCompList, GetEmp and getUpdate–getUpdate3 compare against, so
            // this overload prepares the object for a single-record lookup.
            ID = opid;
            TableName = TableNm;
            IDColumnName = IdName;
        }

        #endregion

        #region "公共属性"

        public string Address
        {
            set { _Address = value; }
            get { return _Address; }
        }
        public string AreaName
        {
            set { _AreaName = value; }
            get { return _AreaName; }
        }

        public string CompName
        {
            set { _CompName = value; }
            get { return _CompName; }
        }
        public string CompNO
        {
            set { _CompNO = value; }
            get { return _CompNO; }
        }
        public string CompTypeID
        {
            set { _CompTypeID = value; }
            get { return _CompTypeID; }
        }

        public string CorpMobile
        {
            set { _CorpMobile = value; }
            get { return _CorpMobile; }
        }
        public string Corporation
        {
            set { _Corporation = value; }
            get { return _Corporation; }
        }
        public string CorpTel
        {
            set { _CorpTel = value; }
            get { return _CorpTel; }
        }
        /// <summary>
        /// Filled by Refurbish3 from the department row's own CompID column; DeptCompName comes
        /// from the joined tCompany row.
        /// </summary>
        public string DeptCompID
        {
            set { _DeptCompID = value; }
            get { return _DeptCompID; }
        }
        public string DeptCompName
        {
            set { _DeptCompName = value; }
            get { return _DeptCompName; }
        }
        public string DeptName
        {
            set { _DeptName = value; }
            get { return _DeptName; }
        }
        public string DeptNO
        {
            set { _DeptNO = value; }
            get { return _DeptNO; }
        }
        public string DeptPrincipal
        {
            set { _DeptPrincipal = value; }
            get { return _DeptPrincipal; }
        }
        public string DeptTel
        {
            set { _DeptTel = value; }
            get { return _DeptTel; }
        }

        public string Fax
        {
            set { _Fax = value; }
            get { return _Fax; }
        }
        public string ModelName
        {
            set { _ModelName = value; }
            get { return _ModelName; }
        }
        /// <summary>
        /// Refurbish4 does not set this; only RefurbishP fills it, through Convert.ToInt32 on the
        /// OrderNums column.
        /// </summary>
        public int OrderNums
        {
            set { _OrderNums = value; }
            get { return _OrderNums; }
        }
        public string ParentAreaID
        {
            set { _ParentAreaID = value; }
            get { return _ParentAreaID; }
        }
        public string ParentAreaName
        {
            set { _ParentAreaName = value; }
            get { return _ParentAreaName; }
        }
        public string ParentCompID
        {
            set { _ParentCompID = value; }
            get { return _ParentCompID; }
        }
        public string ParentCompName
        {
            set { _ParentCompName = value; }
            get { return _ParentCompName; }
        }
        public string ParentDeptID
        {
            set { _ParentDeptID = value; }
            get { return _ParentDeptID; }
        }
        public string ParentDeptName
        {
            set { _ParentDeptName = value; }
            get { return _ParentDeptName; }
        }
        /// <summary>
        /// Refurbish4 fills ParentID from ParentDataID and ParentName from the parent node's
        /// DataValue in tBaseDataTree.
        /// </summary>
        public string ParentID
        {
            set { _ParentID = value; }
            get { return _ParentID; }
        }
        public string ParentName
        {
            set { _ParentName = value; }
            get { return _ParentName; }
        }
        public string PModelID
        {
            set { _PModelID = value; }
            get { return _PModelID; }
        }
        public string PModelName
        {
            set { _PModelName = value; }
            get { return _PModelName; }
        }

        /// <summary>
        /// Refurbish4 stores the base-data node's DataValue here, not a product name.
        /// </summary>
        public string ProcName
        {
            set { _ProcName = value; }
            get { return _ProcName; }
        }
        public string Tel1
        {
            set { _Tel1 = value; }
            get { return _Tel1; }
        }
        public string Tel2
        {
            set { _Tel2 = value; }
            get { return _Tel2; }
        }
        #endregion

        #region "共有的Sql操作"
        /// <summary>
        /// 获得从基础信息中获得编码
        /// </summary>
        /// <returns></returns>
        public string GetCode(string LeftCode)
        {
            // Returns LeftCode followed by one more than the current maximum of IDColumnName in
            // TableName.
            StringBuilder SQLStr = new StringBuilder();
            SQLStr.Append("select max(");
            SQLStr.Append(IDColumnName);
            SQLStr.Append(") from ");
            SQLStr.Append(TableName);
            DataSet DS = DBClass.dataSetQuery(SQLStr.ToString());
            // On an empty table MAX yields a single NULL cell, and DBNull.ToString() is "", so
            // numbering starts at 1. For example, LeftCode "D" gives "D1".
            if (DS.Tables[0].Rows[0][0].ToString() == "" || DS.Tables[0].Rows[0][0].ToString() == "null" || DS.Tables[0].Rows[0][0] == null)
                return LeftCode + "1";
            else
            {
                // With a maximum of 41 and LeftCode "D", the result is "D42". If the maximum is
                // not an integer string, such as a value already carrying a prefix, Int32.Parse
                // throws FormatException.
                String ID = (Int32.Parse(DS.Tables[0].Rows[0][0].ToString()) + 1).ToString();
                return LeftCode + ID;
            }
        }

        /// <summary>
        /// 单条记录查询 取出 选中记录的 信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet getCompList()
        {
            DataSet DS = new DataSet();
            StringBuilder SQLStr = new StringBuilder();
            // Selects the single record of TableName whose IDColumnName equals ID. The order
            // clause is appended only when SortString is non-empty.
            SQLStr.Append("select * from ");
            SQLStr.Append(TableName);
            SQLStr.Append(" where ");
            SQLStr.Append(IDColumnName);
            SQLStr.Append(" = ");
            SQLStr.Append(ID);
            if (SortString != "")
            {
                SQLStr.Append(" order by ");
                SQLStr.Append(SortString);
            }

            return DBClass.dataSetQuery(SQLStr.ToString());
        }

        /// <summary>
        /// 员工分页查询
        /// </summary>
        /// <param name="sWhere">查询条件</param>
        /// <param name="iCurPage">当前页</param>
        /// <param name="PageSize">每页记录数</param>
        /// <param name="iRecNums">记录总数</param>
        /// <param name="iRecPages">总页数</param>
        /// <returns></returns>
        public System.Data.DataSet GetCustList(string sWhere, int iCurPage, int PageSize, out int iRecNums, out int iRecPages)
        {
            // Both totals start at zero and are passed by ref, so the paging call can write the
            // record count and page count back to the caller.
            iRecNums = 0;
            iRecPages = 0;
            // sWhere follows "E.Type=0 and", so it must be a non-empty boolean expression over the
            // E, D and C aliases. Only employees that have both a department and a company row are
            // returned, because both joins are inner.
            return DBClass.procedurePageQuery("select E.*,D.DeptName,C.CompName from tEmployee AS E INNER JOIN tDepartment AS D ON E.DeptID=D.DeptID INNER JOIN tCompany AS C ON E.CompID=C.CompID where E.Type=0  and " + sWhere, "EmpID", iCurPage, PageSize, ref iRecNums, ref iRecPages);
        }

        /// <summary>
        /// 取当前最多的CustID基础信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetCustMax()
        {
            // The column is fixed to UnitID and aliased UnitID, while GetCustMax1 and GetCustMax2
            // alias their maximum as NO; callers must read the alias that matches the method they
            // call.
            string sql = "SELECT MAX(UnitID) as UnitID FROM ";
            return DBClass.dataSetQuery(sql + TableName);
        }
        /// <summary>
        /// 取当前最多的CompID基础信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetCustMax1()
        {
            string sql = "SELECT MAX(CompID) as NO FROM ";
            return DBClass.dataSetQuery(sql + TableName);
        }

        /// <summary>
        /// 取当前最多的基础信息
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetCustMax2()
        {
            // Works like GetCustMax1, but the column comes from IDColumnName instead of being
            // fixed to CompID.
            return DBClass.dataSetQuery("SELECT MAX(" + IDColumnName + ") as NO FROM " + TableName);
        }

        /// <summary>
        /// 获取部门树结构ID
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetDepnID(int DepID)
        {
            // Selects the scalar result of the fnGetDeptClassStr database function for the
            // department, under the column name ID. TGlobal.GetDBFuncFullName produces the
            // qualified function call text.
            return DBClass.dataSetQuery("select " + TGlobal.GetDBFuncFullName("fnGetDeptClassStr(" + DepID + ",10,0)") + " as ID");
        }

        /// <summary>
        /// 员工查询
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetEmp()
        {
            // TableName is aliased E and joined to tDepartment, so the table must have a DeptID
            // column. A record whose DeptID has no department row is not returned.
            return DBClass.dataSetQuery("select E.*,D.DeptName from "
                + TableName + " as E inner join tDepartment as D on E.DeptID=D.DeptID where E." + IDColumnName + "=" + ID);
        }

        /// <summary>
        /// 员工个数
        /// </summary>
        /// <returns></returns>
        public System.Data.DataSet GetEmpCount()
        {
            string sql = "select count(*) as num from tEmployee";
            return DBClass.dataSetQuery(sql);
        }

        /// <summary>
        /// 员工数据流
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public System.Data.SqlClient.SqlDataReader GetEmpDR(string sWhere)
        {
            // Returns an open reader; the caller must close it and call DBClass.CloseConnection.
            // sWhere is the whole filter and may use the E, D and C aliases.
            return DBClass.Query("select E.*,D.DeptName,C.CompName from tEmployee AS E INNER JOIN tDepartment AS D ON E.DeptID=D.DeptID INNER JOIN tCompany AS C ON E.CompID=C.CompID where " + sWhere);
        }

        /// <summary>
        /// 员工数据流
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public System.Data.SqlClient.SqlDataReader GetEmpTwoDR(string sWhere)
        {
            // The extra inner join to tGroupEmployee returns an employee once for each group
            // membership, and drops employees that have no membership.
            return DBClass.Query("select E.*,D.DeptName,C.CompName from tEmployee AS E INNER JOIN tDepartment AS D ON E.DeptID=D.DeptID INNER JOIN tCompany AS C ON E.CompID=C.CompID INNER JOIN tGroupEmployee GE ON E.EmpID=GE.EmpID where " + sWhere);
        }

        /// <summary>
        /// 取客户的结账单列表
        /// </summary>
        /// <param name="CustID">客户ID</param>
        /// <returns></returns>
        public System.Data.DataSet GetEndBillList(int CustID)
        {
            return DBClass.dataSetQuery("select * from tEndBill where CustomerID=" + CustID + " order by EsID desc");
        }

        /// <summary>
        /// 取客户的结算销售列表
        /// </summary>
        /// <param name="CustID">客户ID</param>
        /// <returns></returns>
        public System.Data.DataSet GetEndSellList(int CustID)
        {
            return DBClass.dataSetQuery("select * from tEndSell where CustomerID=" + CustID + " order by EsID desc");
        }

        /// <summary>
        /// 查询产品的子产品ID列表
        /// </summary>
        /// <param name="GoodsID">产品ID</param>
        /// <returns>逗号分隔的子产品ID</returns>
        public string GetGoodsID(int GoodsID)
        {
            // Concatenates every SubProcID for the product with a trailing comma, then trims the
            // last comma. For example, rows 5, 7 and 9 give "5,7,9", and no rows give "".
            string subProcIDs = "";
            SqlDataReader DR = DBClass.Query("select SubProcID from tProductPrice where ProcID=" + GoodsID);
            while (DR.Read())
            {
                subProcIDs = subProcIDs + DR["SubProcID"].ToString() + ",";
            }
            // The reader is closed before DBClass.CloseConnection releases the connection, the
            // same closing order as getMenuList and the Refurbish methods.
            DR.Close();
            DBClass.CloseConnection();
            if (subProcIDs.Length > 0)
            {
                subProcIDs = subProcIDs.Substring(0, subProcIDs.Length - 1);
            }
            return subProcIDs;
        }

        /// <summary>
        /// 获得子产品列表
        /// </summary>
        /// <param name="GoodsID">父产品ID</param>
        /// <returns>数据集</returns>
        public System.Data.DataSet GetGoodsID2(int GoodsID)
        {
            // The inner join to tGoods drops any sub-product ID that has no goods row.
            return DBClass.dataSetQuery("select p.SubProcID,g.GoodsName from tProductPrice as p inner join tGoods as g on p.SubProcID=g.GoodsID where p.ProcID=" + GoodsID);
        }

        /// <summary>
        /// 产品列表（DR）
        /// </summary>
        /// <param name="sWhere">查询条件</param>
        /// <returns>SqlDataReader型</returns>
        public System.Data.SqlClient.SqlDataReader getGPric(string sWhere)
        {
            return DBClass.Query("select * from " + TableName + " where " + sWhere);
        }

        /// <summary>
        /// Runs a general filtered query over TableName. The sWhere argument must be non-empty
        /// because " where " is always appended, and SortString adds an order clause only when it
        /// is non-empty.
        /// </summary>
        public System.Data.DataSet getList(string sWhere)
        {
            DataSet DS = new DataSet();
            StringBuilder SQLStr = new StringBuilder();
            SQLStr.Append("select * from ");
            SQLStr.Append(TableName);
            SQLStr.Append(" where ");
            SQLStr.Append(sWhere);
            if (SortString != "")
            {
                SQLStr.Append(" order by ");
                SQLStr.Append(SortString);
            }
            return DBClass.dataSetQuery(SQLStr.ToString());
        }

        /// <summary>
        /// 产品价格月-顾客列表
        /// </summary>
        /// <param name="ProcID">产品ID</param>
        /// <returns></returns>
        public System.Data.SqlClient.SqlDataReader getListDR(int ProcID)
        {
            // Lists the component lines of one product with goods and unit names. Price is aliased
            // from SubPrice. The caller closes the reader.
            return DBClass.Query("select P.PriceID,P.ProcID,P.SubProcID,P.SubNums,P.SubPrice AS Price,P.UnitID,G.GoodsName,U.UnitName from tProductPrice AS P INNER JOIN tGoods AS G ON P.SubProcID=G.GoodsID INNER JOIN tUnit AS U ON P.UnitID=U.UnitID where ProcID=" + ProcID);
        }

        /// <summary>
        /// 取得状态价格表
        /// </summary>
        /// <param name="ProcID">产品ID</param>
        /// <param name="ProcStatusID">价格状态ID</param>
        /// <returns>返回DataSet</returns>
        public System.Data.DataSet getListDS(int ProcID, int ProcStatusID)
        {
            // For each sub-product of ProcID in the given price status, returns the sub-product
            // status price (S.Price), the parent's status price as Money, and the quantity from
            // tProductPrice.
            string s = "select S.Price,P.ProcID,P.ProcStatusID,P.Price AS Money,PP.SubNums,G.GoodsName,U.UnitName,PP.SubProcID from tProductStatusPrice AS P INNER JOIN tSubProcStatusPrice AS S ON P.ProcID=S.ProcID and P.ProcStatusID=S.ProcStatusID INNER JOIN tProductPrice AS PP ON S.SubProcID=PP.SubProcID AND P.ProcID=PP.ProcID INNER JOIN tGoods AS G ON S.SubProcID=G.GoodsID";
            return DBClass.dataSetQuery(s + " INNER JOIN tUnit AS U ON PP.UnitID=U.UnitID WHERE PP.ProcID=" + ProcID + " AND P.ProcStatusID=" + ProcStatusID);
        }

        public System.Data.DataSet getListDS2(int ProcID, int ProcStatusID)
        {
            return DBClass.dataSetQuery("select * from tProductStatusPrice WHERE ProcID=" + ProcID + " AND ProcStatusID=" + ProcStatusID);
        }

        /// <summary>
        /// 取得模块列表
        /// </summary>
        /// <param name="pobjType">模块类型，默认100</param>
        /// <returns></returns>
        public System.Data.DataSet getMenuList(int pobjType)
        {
            // Builds an HTML-ready two-column table of checkbox markup and module name for the
            // menus under one parent menu ID.
            SqlDataReader sqldr = DBClass.Query("select * from " + TableName + " where PMenuID=" + pobjType);
            DataSet mDs = new DataSet();
            DataTable mTable = new DataTable();
            string sTemp = "";
            mTable.Columns.Add(new DataColumn("选择", typeof(string)));
            mTable.Columns.Add(new DataColumn("模块名称", typeof(string)));
            while (sqldr.Read())
            {
                // Inserts a blue header row whenever PMenuName differs from the previous row's.
                // The query sets no order, so grouping depends on rows of one parent arriving
                // together. For example, (A,m1), (A,m2), (B,m3) gives five rows: header A, m1, m2,
                // header B, m3.
                if (sqldr["PMenuName"].ToString() != sTemp)
                {
                    DataRow mRow = mTable.NewRow();
                    mRow[0] = "";
                    mRow[1] = "&nbsp;&nbsp;<font color=blue><b>[" + sqldr["PMenuName"] + "]</b></font>";
                    mTable.Rows.Add(mRow);
                }
                DataRow menuRow = mTable.NewRow();
                string sFunc = "";
                // The Stauts column must convert to an integer. A value of 1 renders the checkbox
                // as checked.
                if (Convert.ToInt32(sqldr["Stauts"]) == 1) { sFunc = "checked"; }
                menuRow[0] = "<input name='chkID' type='checkbox' value='" + sqldr["MenuID"] + "' " + sFunc + ">";
                menuRow[1] = sqldr["MenuName"];
                mTable.Rows.Add(menuRow);
                sTemp = sqldr["PMenuName"].ToString();
            }
            sqldr.Close();
            DBClass.CloseConnection();
            mDs.Tables.Add(mTable);
            return mDs;
        }

        /// <summary>
        /// 取产品价格单子
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public System.Data.SqlClient.SqlDataReader GetPriceDR(string sWhere)
        {
            // sWhere follows "and", so it must be a complete condition. Price2 comes from the
            // tProductStatusPrice row whose status equals the goods' current ProcStatusID.
            return DBClass.Query("select P.*,G.GoodsCode,G.GoodsName,G.Spec,PP.Price as Price2 from tCustomerProductPrice as P inner join tGoods as G on P.GoodsID=G.GoodsID inner join tProductStatusPrice as PP on P.GoodsID=PP.ProcID Where PP.ProcStatusID=G.ProcStatusID and " + sWhere);
        }

        /// <summary>
        /// 获得回扣产品列表
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public System.Data.SqlClient.SqlDataReader GetRateDR(string sWhere)
        {
            return DBClass.Query("select P.*,G.GoodsCode,G.GoodsName,G.Spec from tRakeOffProduct as P inner join tGoods as G on P.GoodsID=G.GoodsID Where " + sWhere);
        }

        /// <summary>
        /// 取得子产品列表
        /// </summary>
        /// <param name="PID">产品ID</param>
        /// <param name="TID">价格状态标志</param>
        /// <returns>返回DataSet</returns>
        public System.Data.DataSet GetSub(int PID, int TID)
        {
            return DBClass.dataSetQuery("select S.*,G.GoodsName from tSubProcStatusPrice AS S INNER JOIN tGoods AS G ON S.SubProcID=G.GoodsID where S.ProcID=" + PID + " and S.ProcStatusID=" + TID);
        }

        /// <summary>
        /// 重载的刷新信息（客户，供应商）
        /// </summary>
        /// <returns></returns>
        public SqlDataReader getUpdate()
        {
            // The self-join is a left join, so a company without a parent still returns a row, and
            // PN reads as DBNull there.
            return DBClass.Query("select S1.*,S2.CompName as PN from tCompany AS S1 LEFT JOIN tCompany AS S2 ON S1.ParentCompID=S2.CompID WHERE S1.CompID=" + ID);
        }

        /// <summary>
        /// 刷新部门信息
        /// </summary>
        /// <returns></returns>
        public SqlDataReader getUpdate1()
        {
            // The parent department is joined with a left join but the company with an inner join,
            // so a department whose CompID has no company row yields no row.
            return DBClass.Query("select S1.*,S2.DeptName as DN,C1.CompName as CN from tDepartment AS S1 LEFT JOIN tDepartment AS S2 ON S1.ParentDeptID=S2.DeptID INNER JOIN tCompany AS C1 ON S1.CompID=C1.CompID WHERE S1.DeptID=" + ID);
        }

        /// <summary>
        /// 重载的刷新资讯
        /// </summary>
        /// <returns></returns>
        public SqlDataReader getUpdate2()
        {
            return DBClass.Query("select B1.*,B2.DataValue AS DV from tBaseDataTree AS B1 LEFT JOIN tBaseDataTree AS B2 ON B1.ParentDataID=B2.DataID WHERE B1.DataID=" + ID);
        }

        /// <summary>
        /// 刷新地区信息
        /// </summary>
        /// <returns></returns>
        public SqlDataReader getUpdate3()
        {
            return DBClass.Query("SELECT A1.*,A2.AreaName AS AV FROM tArea AS A1 LEFT JOIN tArea A2 ON A1.ParentAreaID=A2.AreaID WHERE A1.AreaID=" + ID);
        }
        /// <summary>
        /// 检查换算数量是否存在
        /// </summary>
        /// <param name="Unit2">换算包装号</param>
        /// <param name="UnitI">单位</param>
        /// <returns></returns>
        public int HaveNum(int Unit2, int UnitI)
        {
            // Returns -2 when a generic conversion, one with a null GoodID, already exists for the
            // unit pair, and 0 otherwise. The overload below checks the same pair for one specific
            // product.
            if (DBClass.dataSetQuery("select * from " + TableName + " where UnitID=" + Unit2 + " and ConvUnitID=" + UnitI + " and GoodID is null").Tables[0].Rows.Count > 0)
            {
                return -2;
            }
            else
                return 0;
        }
        /// <summary>
        /// 检查换算数量是否存在
        /// </summary>
        /// <param name="Unit2">换算包装号</param>
        /// <param name="UnitI">单位</param>
        /// <param name="GoodsID">产品</param>
        /// <returns></returns>
        public int HaveNum(int Unit2, int UnitI, int GoodsID)
        {
            if (DBClass.dataSetQuery("select * from " + TableName + " where UnitID=" + Unit2 + " and ConvUnitID=" + UnitI + " and GoodID=" + GoodsID).Tables[0].Rows.Count > 0)
            {
                return -2;
            }
            else
                return 0;
        }

        /// <summary>
        /// This base override loads nothing and always reports 0. Loading is done by the numbered
        /// Refurbish methods below.
        /// </summary>
        public override int Refurbish()
        {
            return 0;
        }


        #endregion


        #region "完成自定义方法"
        /// <summary>
        /// 重载的刷新方法（客户，供应商界面）
        /// </summary>
        /// <returns></returns>
        public int Refurbish2()
        {
            // Loads the company identified by ID. If no row matches, every property keeps its
            // previous value, and the method returns 0 in either case.
            SqlDataReader DR1 = getUpdate();
            if (DR1.Read())
            {
                ParentCompID = DR1["ParentCompID"].ToString();
                // PN is the parent company's name from the left join; DBNull.ToString() makes it
                // "" for a top-level company.
                ParentCompName = DR1["PN"].ToString();
                CompTypeID = DR1["CompTypeID"].ToString();
                CompNO = DR1["CompNO"].ToString();
                CompName = DR1["CompName"].ToString();
                Corporation = DR1["Corporation"].ToString();
                CorpMobile = DR1["CorpMobile"].ToString();
                CorpTel = DR1["CorpTel"].ToString();
                Address = DR1["Address"].ToString();
                Tel1 = DR1["Tel1"].ToString();
                Tel2 = DR1["Tel2"].ToString();
                Fax = DR1["Fax"].ToString();
            }
            DR1.Close();
            DBClass.CloseConnection();
            return 0;
        }

        /// <summary>
        /// 刷新部门信息
        /// </summary>
        /// <returns></returns>
        public int Refurbish3()
        {
            // Loads the department identified by ID into the Dept* properties. The database column
            // names differ from the property names: Principal, Tel and CompID.
            SqlDataReader DR1 = getUpdate1();
            if (DR1.Read())
            {
                ParentDeptID = DR1["ParentDeptID"].ToString();
                DeptCompID = DR1["CompID"].ToString();
                DeptNO = DR1["DeptNO"].ToString();
                DeptName = DR1["DeptName"].ToString();
                DeptPrincipal = DR1["Principal"].ToString();
                DeptTel = DR1["Tel"].ToString();
                ParentDeptName = DR1["DN"].ToString();
                DeptCompName = DR1["CN"].ToString();
            }
            DR1.Close();
            DBClass.CloseConnection();
            return 0;
        }

        /// <summary>
        /// 重载的刷新方法（基础资料）
        /// </summary>
        /// <returns></returns>
        public int Refurbish4()
        {
            // Reads the tBaseDataTree node identified by ID. DV is the parent node's DataValue,
            // which is empty for a root node.
            SqlDataReader DR1 = getUpdate2();
            if (DR1.Read())
            {
                ParentID = DR1["ParentDataID"].ToString();
                ParentName = DR1["DV"].ToString();
                ProcName = DR1["DataValue"].ToString();
            }
            DR1.Close();
            DBClass.CloseConnection();
            return 0;
        }

        /// <summary>
        /// 刷新地区信息
        /// </summary>
        /// <returns></returns>
        public int Refurbish5()
        {
            // Reads the tArea row identified by ID together with its parent area's name, aliased
            // AV.
            SqlDataReader DR1 = getUpdate3();
            if (DR1.Read())
            {
                ParentAreaID = DR1["ParentAreaID"].ToString();
                ParentAreaName = DR1["AV"].ToString();
                AreaName = DR1["AreaName"].ToString();
            }
            DR1.Close();
            DBClass.CloseConnection();
            return 0;
        }

        /// <summary>
        /// 重载刷新信息
        /// </summary>
        /// <returns></returns>
        public int RefurbishP()
        {
            // Uses the inherited getObjInfo reader. Convert.ToInt32 throws if OrderNums holds
            // DBNull.
            SqlDataReader DR1 = getObjInfo();
            if (DR1.Read())
            {
                PModelID = DR1["PModelID"].ToString();
                OrderNums = Convert.ToInt32(DR1["OrderNums"]);
                ModelName = DR1["ModelName"].ToString();
                PModelName = DR1["PModelName"].ToString();
            }
            DR1.Close();
            DBClass.CloseConnection();
            return 0;
        }

        /// <summary>
        /// 获取公司表的第一条数据行
        /// </summary>
        /// <returns></returns>
        public DataSet TopOne()
        {
            // Returns the company with the lowest CompID, or an empty table when tCompany has no
            // rows.
            string sql = "SELECT TOP 1 * FROM tCompany ORDER BY CompID";
            return DBClass.dataSetQuery(sql);
        }

        /// <summary>
        /// 取公司TOP一
        /// </summary>
        /// <param name="ComID"></param>
        /// <returns></returns>
        public DataSet EmpTopOne(int ComID)
        {
            // SQL Server sorts NULL first in ascending order, so a department with no ParentDeptID
            // is returned before any child department of the company.
            return DBClass.dataSetQuery("SELECT TOP 1 * FROM tDepartment where CompID=" + ComID + " ORDER BY ParentDeptID");
        }
        #endregion
    }
}
