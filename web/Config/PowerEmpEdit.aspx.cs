/*
 * Dialog that adds or modifies one TBaseData entry (a text value, an enabled flag and a data type)
 * together with the list of employees linked to it through tGroupEmployee. The employee list lives
 * in a DataTable kept in ViewState: SavePage creates or restores it, StartBind fills it from the
 * database in modify mode, AddProc merges employee IDs posted in getNewProList, and the grid's
 * delete command removes rows. Saving writes the TBaseData row first, then SaveMethod replaces
 * every tGroupEmployee row for the entry's Id with the table's contents. Type, DataType and Id are
 * plain fields, so they are read again from the request on every request.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

/// <summary>
/// PowerEmpEdit 的摘要说明。
/// </summary>
public class Config_PowerEmpEdit : PageBase
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        ImageButton1.Attributes.Add("onclick", "return SaveClick()");
        // "updata" selects modify mode; the save handler treats only "add" as add mode and any
        // other value as an update.
        Type = Request.Params["UpDataType"];
        DataType = Request.Params["DataType"];
        if (Type == "updata")
        {
            Id = Request.Params["Id"];
            ImageButton1.ImageUrl = "../images/btnMod.gif";
            ImageButton1.ChangeImgUrl = "../images/btnMod_2.gif";
        }
        if (!IsPostBack)
        {
            // Must run before StartBind, which reads the table that SavePage stores in
            // ViewState["objDT"].
            SavePage();
            btnAddEmp.Attributes.Add("onclick", "MoreEmp();");
            btnClose.Attributes.Add("onclick", "window.close();");
            lbType.Text = DataType;
            Label1.Text = "权限组";
            Label2.Text = "权限组";
            // The same right code that ISPower and the delete handler check.
            lbPower.Text = "11027";
            if (Type == "updata")
            {
                lbID.Text = Id;
                StartBind();
                ibtnDel.Visible = true;
                Label3.Text = "修改";
                string mEnab = "1";
                // int.Parse throws when the Id parameter is missing or non-numeric.
                this.baseData = new TBaseData(int.Parse(Id));
                System.Data.SqlClient.SqlDataReader DR = this.baseData.getObjInfo();
                // Only the first row is read; if there is none, mEnab stays "1" and the entry
                // shows as enabled.
                if (DR.Read())
                {
                    TextBox1.Text = DR["DataValue"].ToString();
                    mEnab = DR["Enabled"].ToString();
                }
                DR.Close();
                DBClass.CloseConnection();
                // "1" selects the first radio item (enabled); any other stored value selects the
                // second.
                if (mEnab == "1")
                {
                    this.RadioButtonList1.Items[0].Selected = true;
                }
                else
                {
                    this.RadioButtonList1.Items[1].Selected = true;
                }
            }
            ISPower();
        }
        // Runs on every request, postbacks included, whenever the form carries getNewProList with
        // comma-separated employee IDs.
        if (this.Request.Form["getNewProList"] != null)
        {
            string EmpIDs = Request.Form["getNewProList"].Trim();
            if (EmpIDs != "")
            {
                AddProc(EmpIDs);
            }
        }
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
        this.dgEmpList.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgEmpList_DeleteCommand);

    }
    #endregion

    #region 数据定义

    TBaseData baseData;
    string DataType;
    /// <summary>
    /// This empty table is only used as the schema holder on the first request; handlers replace it
    /// with the copy from ViewState.
    /// </summary>
    DataTable objDT = new DataTable();
    /// <summary>
    /// Scratch row reused by AddProc and StartBind while they append rows.
    /// </summary>
    DataRow objDTDR;
    string Type;
    /// <summary>
    /// Taken from the Id request parameter in modify mode; in add mode SaveMethod sets it from
    /// GetMax.
    /// </summary>
    string Id;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Label lbType;
    protected System.Web.UI.WebControls.Label lbPower;
    /// <summary>
    /// Set to "ok" by SaveMethod; the startup script reads it back as the dialog's return value.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox R;
    protected System.Web.UI.WebControls.Label lbID;
    protected xImageButton.MouseImage ImageButton1;
    protected xImageButton.MouseImage ibtnDel;
    protected xImageButton.MouseImage btnClose;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
	protected System.Web.Profile.DefaultProfile Profile {
		get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
	}
	protected System.Web.HttpApplication ApplicationInstance {
		get { return (this.Context.ApplicationInstance); }
	}
    #endregion

    #region 功能函数

    /// <summary>
    /// Only sets client-side onclick text; ibtnDel_Click checks the same right again on the server.
    /// </summary>
    private void ISPower()//判断有无权限
    {
        if (!TGlobal.HaveRight(Page, 11027, "D", "")) 
        {
            ibtnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
        }
        else
        {
            ibtnDel.Attributes.Add("onclick", "return confirm('是否确定要删除？')");
        }
    }
    /// <summary>
    /// On first use it creates the five-column schema (EmpID as int, then EmpNO, EmpName, CompName,
    /// DeptName as strings) and stores it in ViewState; otherwise it restores the stored table. The
    /// grid is bound only when rows exist.
    /// </summary>
    private void SavePage()
    {
        if (this.ViewState["objDT"] == null)
        {
            objDT.Columns.Add(new DataColumn("EmpID", typeof(System.Int32)));
            objDT.Columns.Add(new DataColumn("EmpNO", typeof(System.String)));
            objDT.Columns.Add(new DataColumn("EmpName", typeof(System.String)));
            objDT.Columns.Add(new DataColumn("CompName", typeof(System.String)));
            objDT.Columns.Add(new DataColumn("DeptName", typeof(System.String)));
            this.ViewState["objDT"] = objDT;
        }
        else
        {
            objDT = (DataTable)this.ViewState["objDT"];
        }
        if (objDT.Rows.Count > 0)
        {
            objDTBind();
        }
    }
    private void objDTBind()
    {
        this.dgEmpList.DataSource = this.objDT;
        this.dgEmpList.DataBind();
    }
    /// <summary>
    /// Keeps only the parts that parse as integers, e.g. "12, x,7" gives 12 and 7 and the filter
    /// "E.EmpID in (12,7)". Each employee returned is appended unless its EmpID is already in the
    /// table, then the table is saved back to ViewState and rebound.
    /// </summary>
    private void AddProc(string EmpIDs)
    {
        System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
        foreach (string part in EmpIDs.Split(','))
        {
            int empId;
            if (int.TryParse(part.Trim(), out empId))
            {
                ids.Add(empId.ToString());
            }
        }
        // With no valid IDs it returns before querying, so an empty "in ()" list is never built.
        if (ids.Count == 0)
        {
            return;
        }
        TCompBase employeeTable = new TCompBase("tEmployee", "EmpID");
        SqlDataReader SDR = employeeTable.GetEmpDR("E.EmpID in (" + string.Join(",", ids) + ")");
        // Reads ViewState directly, relying on SavePage having stored the table on the first
        // request.
        objDT = (DataTable)ViewState["objDT"];
        bool IsAdded = false;
        while (SDR.Read())
        {
            for (int i = 0; i < objDT.Rows.Count; i++)
            {
                // Linear scan over current rows, comparing EmpID as integers.
                if (Convert.ToInt32(objDT.Rows[i]["EmpID"].ToString()) == Convert.ToInt32(SDR["EmpID"]))
                {
                    IsAdded = true;
                    break;
                }
            }
            if (!IsAdded)
            {
                objDTDR = objDT.NewRow();
                objDTDR[0] = Convert.ToInt32(SDR["EmpID"]);
                objDTDR[1] = SDR["EmpNO"].ToString();
                objDTDR[2] = SDR["EmpName"].ToString();
                objDTDR[3] = SDR["CompName"].ToString();
                objDTDR[4] = SDR["DeptName"].ToString();
                objDT.Rows.Add(objDTDR);
            }
            else
            {
                // Resets the flag so the next reader row is checked fresh.
                IsAdded = false;
            }
        }
        SDR.Close();
        // The reader is closed before the shared connection is closed.
        DBClass.CloseConnection();
        ViewState["objDT"] = objDT;
        objDTBind();
    }
    /// <summary>
    /// Loads the employees already linked to the entry, using the id stored in lbID; a non-numeric
    /// id leaves dataId at 0. Rows are appended without a duplicate check, as it runs once on first
    /// load with the empty table.
    /// </summary>
    private void StartBind()
    {
        TCompBase employeeTable = new TCompBase("tEmployee", "EmpID");
        int dataId;
        int.TryParse(lbID.Text, out dataId);
        SqlDataReader SDR = employeeTable.GetEmpTwoDR("GE.DataID=" + dataId);

        objDT = (DataTable)ViewState["objDT"];
        while (SDR.Read())
        {
            objDTDR = objDT.NewRow();
            objDTDR[0] = Convert.ToInt32(SDR["EmpID"]);
            objDTDR[1] = SDR["EmpNO"].ToString();
            objDTDR[2] = SDR["EmpName"].ToString();
            objDTDR[3] = SDR["CompName"].ToString();
            objDTDR[4] = SDR["DeptName"].ToString();
            objDT.Rows.Add(objDTDR);
        }
        SDR.Close();
        DBClass.CloseConnection();
        ViewState["objDT"] = objDT;
        objDTBind();
    }
    /// <summary>
    /// In add mode the new entry's Id comes from the MaxNum column of GetMax's first row and stays
    /// unset if that value is empty. All tGroupEmployee rows for Id are then deleted and one is
    /// added per table row; a non-zero return from Delete or Add counts as failure and stops at
    /// that point.
    /// </summary>
    private void SaveMethod()
    {
        DataSet ds;
        if (Type == "add")
        {
            this.baseData = new TBaseData();
            ds = baseData.GetMax();
            if (ds.Tables[0].Rows[0]["MaxNum"].ToString() != "")
            {
                Id = ds.Tables[0].Rows[0]["MaxNum"].ToString();
            }
        }
        objDT = (DataTable)this.ViewState["objDT"];

        TCompBase groupEmployeeTable = new TCompBase("tGroupEmployee", "DataID");
        // Deleting first makes the saved list replace the old membership instead of adding to it.
        if (groupEmployeeTable.Delete("DataID=" + Id, 0) != 0)
        {
            Response.Write("<script language=javascript>alert('[错误信息]配置失败！--');</script>");
            return;
        }
        objDT = (DataTable)this.ViewState["objDT"];
        for (int i = 0; i < objDT.Rows.Count; i++)
        {
            // Each insert passes the column list "DataID,EmpID" and values such as "15,42".
            if (groupEmployeeTable.Add("DataID,EmpID", Id + "," + objDT.Rows[i]["EmpID"].ToString()) != 0)
            {
                Response.Write("<script language=javascript>alert('[错误信息]配置失败！');</script>");
                return;
            }
        }
        R.Text = "ok";
        // The script alerts, hands R's value ("ok") back as window.returnValue and closes the
        // dialog.
        Page.ClientScript.RegisterStartupScript(this.GetType(),"qq","<script language=javascript>alert('配置成功！');var proList=document.all.R.value;window.returnValue=proList;window.close();</script>");
    }
    /// <summary>
    /// In add mode it builds a column list and a value list, e.g. text A'B, enabled, type 3 gives
    /// "'A''B',1,3". In modify mode it builds "DataValue='A''B',Enabled=1". A zero return from Add
    /// or Update counts as success, and only then does SaveMethod store the employee list.
    /// </summary>
    private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (Type == "add")
        {
            // lbType holds the DataType value set on the first request, so add mode reads it from
            // there; int.Parse below throws if it is not numeric.
            DataType = this.lbType.Text;
            this.baseData = new TBaseData();
            string mF = "DataValue,Enabled,DataType";
            string nF = "'{0}',{1},{2}";
            int mEnab = 0;
            // The first radio item means enabled (1); anything else stores 0.
            if (this.RadioButtonList1.Items[0].Selected)
            {
                mEnab = 1;
            }
            nF = string.Format(nF, TextBox1.Text.Replace("'", "''"), mEnab, int.Parse(DataType));
            if (this.baseData.Add(mF, nF) == 0)
            {
                SaveMethod();
                Response.Write("<script language=javascript>alert('添加成功！');window.close();</script>");
            }
            else
            {
                Response.Write("<script language=javascript>alert('添加失败！');</script>");
            }
            return;
        }
        else
        {
            this.baseData = new TBaseData(int.Parse(Id));
            string mF = "DataValue='{0}',Enabled={1}";
            int mEnab = 0;
            if (this.RadioButtonList1.Items[0].Selected)
            {
                mEnab = 1;
            }
            mF = string.Format(mF, TextBox1.Text.Replace("'", "''"), mEnab);
            if (this.baseData.Update(mF) == 0)
            {
                SaveMethod();
                Response.Write("<script language=javascript>alert('修改成功！');window.close();</script>");
            }
            else
            {
                Response.Write("<script language=javascript>alert('修改失败！');</script>");
            }
        }
    }
    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // The right is checked again on the server, since the client-side block set by ISPower can
        // be bypassed.
        if (!TGlobal.HaveRight(Page, 11027, "D", ""))
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
            return;
        }
        this.baseData = new TBaseData(int.Parse(Id));
        // A zero return means the delete succeeded; 'ok' is returned to the opener.
        if (this.baseData.Delete() == 0)
        {
            Response.Write("<script language=javascript>alert('删除成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('删除失败！可能其他地方正在使用。');</script>");
        }
    }
    #endregion
    private void dgEmpList_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        // The row's data key is compared against EmpID, and only the first matching table row is
        // removed.
        string pid = dgEmpList.DataKeys[e.Item.ItemIndex].ToString();
        objDT = (DataTable)ViewState["objDT"];

        for (int i = 0; i < objDT.Rows.Count; i++)
        {
            if (Convert.ToInt32(objDT.Rows[i]["EmpID"]) == Convert.ToInt32(pid))
            {
                objDT.Rows[i].Delete();
                break;
            }
        }
        ViewState["objDT"] = objDT;
        objDTBind();
    }

    protected System.Web.UI.WebControls.DataGrid dgEmpList;
    protected System.Web.UI.WebControls.Button btnAddEmp;
    protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.Label Label1;
}
