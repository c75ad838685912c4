/*
 * Employee records in tCompanyEmployee, read and written as SQL text through a ZDClass.Database
 * instance using the string fields inherited from TBaseHuman. DataList loads one employee by EmpID
 * into those fields, and addnewuser and UpdateEmployee write them back. Text columns are quoted
 * and escaped by Q, while numeric and date columns are spliced in raw. Status goes through eType:
 * Del sets it to 2, DSList lists eType 0 and GetPages eType below 1. The remaining methods fetch
 * companies, departments, lookup lists and paged result sets.
 */
using System;
using System.Data;

namespace Com.Beldador.Storage
{
    //职员
	public class TEmployeeDoc : TBaseHuman
	{
        //数据库操作类
        private ZDClass.Database db = new ZDClass.Database();
        //定义打印的DataSet变量
        public static DataSet Dsprint = null;

        public int addnewuser()   
        {
            // Field names and values must stay in the same order; ClassID is not part of the
            // insert.
            string fieldList = "CompID,DeptID,EmpNO,EmpName,Sex,TypeID,Birthday,Pocility,IdentyNum,GraduateSchool,Mobile,Address,HomeTel,HealthyStatus,Marrage,Long,Weight,Posts,eType,Job,JoinDate,LeftDate,Photo,BaseWages,Memo";
            // CompID, DeptID, TypeID, Birthday, Marrage, eType, JoinDate, LeftDate and BaseWages
            // go in unquoted, so each must already be a SQL literal such as a number, null, or a
            // date inside its own quotes; an empty one makes the statement invalid.
            string valueList = CompID + "," + DeptID + ",'" + Q(EmpNO) + "','" + Q(EmpName) + "','" + Q(Sex) + "'," + TypeID + "," + Birthday + ",'" +
                    Q(Pocility) + "','" +  Q(IdentyNum) + "','" + Q(GraduateSchool) + "','" +
                    Q(Mobile) + "','" + Q(Address) + "','" + Q(HomeTel) + "','" + Q(HealthyStatus) + "'," + Marrage + ",'" + Q(Long) + "','" + 
                    Q(Weight) + "','" + Q(Posts) + "'," + eType + ",'" + Q(Job) + "'," + JoinDate + "," + LeftDate + ",'" + Q(Photo) + "'," + BaseWages + ",'" + Q(Memo) + "'";

            return db.UpdateDataBase("insert into tCompanyEmployee (" + fieldList + ") values (" + valueList + ")");
        }

        //转义字符串中的单引号
        private static string Q(string s)
        {
            // Doubles each single quote so that it's becomes it''s inside a quoted literal; null
            // passes through and concatenates as empty text.
            return s == null ? s : s.Replace("'", "''");
        }
        
        //显示公司部门列表
        public DataSet CompList(string CompID)
        {
            // CompID is spliced in unquoted, so it must be a numeric id.
            return db.SelectDataBase("select * from tDepartment where CompID =" +CompID  );
        }
      

        //返回数据列表方法
        public DataSet DSList()
        {
            string strSql="select EmpNO,EmpID,CompID,DeptID,EmpName,Sex,Birthday,Pocility,GraduateSchool,Mobile,Address,HomeTel,BaseWages,eType from tCompanyEmployee  where eType = 0";
            return db.SelectDataBase(strSql);
        }

        //得到员工信息
        public void DataList()
        {
            // Needs a matching row: dv[0] throws when no employee has this EmpID, and only the
            // first row is used.
            DataView dv = new DataView(db.SelectDataBase("select * from tCompanyEmployee where EmpID = " + this.EmpID ).Tables[0]);
            this.CompID = dv[0]["CompID"].ToString();
            this.EmpNO = dv[0]["EmpNO"].ToString();
            this.DeptID = dv[0]["DeptID"].ToString();
            this.EmpName = dv[0]["EmpName"].ToString();
            this.Sex = dv[0]["Sex"].ToString();
            this.TypeID = dv[0]["TypeID"].ToString(); ;
            this.ClassID = dv[0]["ClassID"].ToString();
            // Dates come back as yyyy-MM-dd text, or "" when the column is empty; JoinDate and
            // LeftDate are handled the same way.
            this.Birthday = dv[0]["Birthday"].ToString() == "" ? "" : DateTime.Parse(dv[0]["Birthday"].ToString()).ToString("yyyy-MM-dd");
            this.Pocility = dv[0]["Pocility"].ToString();
            this.IdentyNum = dv[0]["IdentyNum"].ToString();
            this.GraduateSchool = dv[0]["GraduateSchool"].ToString();
            this.Mobile = dv[0]["Mobile"].ToString();
            this.Address = dv[0]["Address"].ToString();
            this.HomeTel = dv[0]["HomeTel"].ToString();
            this.HealthyStatus = dv[0]["HealthyStatus"].ToString();
            this.Marrage = dv[0]["Marrage"].ToString();
            this.Long = (dv[0]["Long"].ToString() == "" ? "" : dv[0]["Long"].ToString());
            this.Weight = (dv[0]["Weight"].ToString() == "" ? "" : dv[0]["Weight"].ToString());
            this.Posts = dv[0]["Posts"].ToString();
            this.eType = dv[0]["eType"].ToString();
            this.Job = dv[0]["Job"].ToString();
            this.JoinDate = dv[0]["JoinDate"].ToString()==""?"": DateTime.Parse(dv[0]["JoinDate"].ToString()).ToString("yyyy-MM-dd");
            this.LeftDate = dv[0]["LeftDate"].ToString() == "" ? "" : DateTime.Parse(dv[0]["LeftDate"].ToString()).ToString("yyyy-MM-dd");
            // An empty Photo is replaced by the NoPhoto image path, so callers get an image to
            // display.
            this.Photo = dv[0]["Photo"].ToString()==""?"/../Images/NoPhoto.gif":dv[0]["Photo"].ToString();
            this.BaseWages = dv[0]["BaseWages"].ToString();
            this.Memo = dv[0]["Memo"].ToString();
        }
        
        //修改员工信息
        public int UpdateEmployee()  
        {
            // Writes every field except EmpNO and ClassID, with the same quoted and unquoted
            // columns as addnewuser, and returns UpdateDataBase's result.
            return db.UpdateDataBase("update tCompanyEmployee set CompID=" + CompID + ",DeptID=" + DeptID +",EmpName='" + Q(EmpName) + "',Sex='" + Q(Sex) + "',TypeID=" + TypeID + ",Birthday=" + Birthday +
                ",Pocility='" + Q(Pocility) + "',IdentyNum='" + Q(IdentyNum) + "',GraduateSchool='" + Q(GraduateSchool) + "',Mobile='" + Q(Mobile) + "',Address='" + Q(Address) + "',HomeTel='" + Q(HomeTel) +
                "',HealthyStatus='" + Q(HealthyStatus) + "',Marrage=" + Marrage + ",Long='" + Q(Long) + "',Weight='" + Q(Weight) + "',Posts='" + Q(Posts) + "',eType=" + eType + ",Job='" + Q(Job) + "',JoinDate=" + JoinDate +
                ",LeftDate=" + LeftDate + ",Photo='" + Q(Photo) + "',BaseWages=" + BaseWages + ",Memo='" + Q(Memo) + "'where EmpID=" + this.EmpID + "");
        }
        
        //修改员工状态
        public void UpdateType(string EmpID)
        {
            // EmpID is a comma-separated id list, e.g. "3,7", and every listed employee gets this
            // object's current eType.
            db.UpdateDataBase("update tCompanyEmployee set eType="+eType+" where EmpID in ("+EmpID+")");
        }

        //删除员工
        public void Del(string  Emp)
        {
            // Marks employees as removed by setting eType to 2 instead of deleting rows, so DSList
            // and GetPages leave them out.
            db.UpdateDataBase("update tCompanyEmployee set eType=2 where EmpID in (" + Emp + ")");
        }

        //获取公司名称
        public DataSet GetCompanyList()
        {
            return db.SelectDataBase("select * from tCompany"); 
        }
        //获取部门名称
        public string GetDeptName(string DeptID)
        {
            DataView dv= new DataView(db.SelectDataBase("select * from tDepartment where DeptID = "+DeptID).Tables[0]) ;
            // Throws when no department has this id, because dv[0] is read unconditionally;
            // GetClassName behaves the same way.
            return dv[0]["DeptName"].ToString();
        }

        //获取职员类型
        public DataSet GetEmpTypeList()
        {
            return db.SelectDataBase("select * from tBaseData where DataType=17"); 
        }
        //获取类别名称
        public string GetClassName(string id)
        {
            DataView dv = new DataView(db.SelectDataBase("select * from tClassDoc where ClassID ="+id).Tables[0]) ;
            return dv[0]["ClassName"].ToString();
        }


        //新工号
        public string GetNewDocNo(string EmpID)
        {
            return ZDClass.Tools.RowCountsDoc("tCompanyEmployee","EmpID","EmpNO",TGlobal.GetSheetCode(EmpID,TGlobal.C_OrgPerNO_cEmployee,false));
        }
        public override string GetNewNO()
        {
            // Returns null; new numbers come from GetNewDocNo.
            return null;
        }
        
        //获取职位
        public DataSet  GetJobList()   
        {
            return db.SelectDataBase("select * from tBaseData where DataType = 18"); 
        }

        //获取详细页面
        public DataSet GetDetailPages(string where)
        {
            
            string sql = "SELECT DetailID,GoodsNo,Goodsname,Model,Spec,UnitName,Price,Number,CurStoreNums,Moneys FROM tBuyApplyDetail WHERE SheetID=" + where + "";
            return db.SelectDataBase(sql);
        }
        //获取记录集分页显示
        public DataSet GetPages(int CurrentPageIndex, out int pag)
        {
            string sql = "select *,DATEPART(MM,Birthday) as birthMonth from tCompanyEmployee where eType < 1";
            // Pages of 15 rows keyed on EmpID and ordered by EmpNO descending; pag is filled by
            // ProcPages, and birthMonth holds the month number of Birthday.
            return this.db.ProcPages(sql, "EmpID", "EmpNO desc", CurrentPageIndex, 15, out pag);
        }
        //获取记录集分页显示
        public DataSet GetSerchPages(string where, int CurrentPageIndex, out int pag)
        {
            // where is appended after EmpID<>0, so it must start with and; this query has no eType
            // filter, so employees removed by Del can appear.
            string sql = "select EmpNO,EmpID,CompID,DeptID,EmpName,Sex,Birthday,DATEPART(MM,Birthday) as birthMonth,Pocility,GraduateSchool,Mobile,Address,HomeTel,eType,BaseWages from tCompanyEmployee where EmpID<>0 "+where+"";
            return this.db.ProcPages(sql, "EmpID", "EmpNO desc", CurrentPageIndex, 15, out pag);
        }
        public override int Refurbish()
        {
            // Loads nothing; DataList is the method that fills the fields.
            return 0;
        }


    }
}
