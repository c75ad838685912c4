using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI;
using System.Data.SqlClient;
using Com.Beldador.Storage;
public partial class Customer_EmpSearch : PageBase
{
    protected string CompID = "";
    protected string DepID = "";
    protected string WhereStr = "";

    private void InitializeComponent()
    {
        ibSure.Click += new ImageClickEventHandler(ibSure_Click);
        bnSerach.Click += new ImageClickEventHandler(bnSerach_Click);
        AspNetPager1.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(anpEmp_PageChanged);
    }
    protected override void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }
    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            if (Request.Params["MoreCheck"] != null)
            {
                foreach (DataGridColumn dgc in MyDg.Columns)
                {
                    if (dgc.HeaderText == "多选")
                    {
                        dgc.Visible = true;
                        break;
                    }
                }
                foreach (DataGridColumn dgc in MyDg.Columns)
                {
                    if (dgc.HeaderText == "选择")
                    {
                        dgc.Visible = false;
                        break;
                    }
                }
            }
            ISPower();
            ViewState["page"] =1;
            if (Request.Params["pid"] != null)
            {
                lbComID.Text = Request.Params["pid"].ToString();
            }
            if (Request.Params["id"] != null)
            {
                lbEmpID.Text = Request.Params["id"].ToString();
            }
            if (Request.Params["pname"] != null)
            {
                Label1.Text = HttpUtility.HtmlEncode(Request.Params["pname"].ToString()) + "部门列表";
                lbComName.Text = HttpUtility.HtmlEncode(Request.Params["pname"].ToString());
            }
            if (Request.Params["cname"] != null)
            {
                lbEmpName.Text = HttpUtility.HtmlEncode(Request.Params["cname"].ToString());
            }
            CompTree();
            if (Convert.ToInt32(lbComID.Text) > 0 && Convert.ToInt32(lbEmpID.Text) > 0)//点击 部门和子部门的情况
            {
                DepTree();
                WhereMethod();
                EmpPageBind();
            }
            else if (Convert.ToInt32(lbComID.Text) > 0 && Convert.ToInt32(lbEmpID.Text) == 0)//点击 部门 的情况
            {
                DepTree();
                DeptStart();
            }
            else
            {
                DataSet DS = new TCompBase("tCompany", "CompID").TopOne();
                if (DS.Tables[0].Rows.Count > 0)
                {
                    Label1.Text = DS.Tables[0].Rows[0]["CompName"].ToString() + "部门列表";
                    lbComName.Text = DS.Tables[0].Rows[0]["CompName"].ToString();
                    lbComID.Text = DS.Tables[0].Rows[0]["CompID"].ToString();
                    DepTree();
                    DeptStart();
                }
            }
        }
        if (PG.Text == "ok")
        {
            PG.Text = "";
            AspNetPager1.CurrentPageIndex = Convert.ToInt32(ViewState["page"]);
            EmpPageBind();
        }
    }

    private void WhereMethod()//where
    {
        WhereStr = "1=1";
        ViewState["WhereStr"] = WhereStr;
    }

    private void DeptStart()//开始的动作
    {
        WhereMethod();
        EmpPageBind();
    }

    public string aaa( int ID)
    {
        string sReturn = "";
        SqlDataReader dr = new TEmployee().CustList (ID.ToString ());
        if (dr.Read())
        {
            sReturn = sReturn + dr["EmpID"].ToString() + "," + dr["EmpName"].ToString() + "," + dr["DeptName"].ToString();
        }
            dr.Close();
            ZDClass.DBClass.CloseConnection();
        return "window.returnValue=\"" + sReturn + "\";window.close();";
    }

    private void CompTree()//公司树
    {
        TreeView1.TableName = "tCompany";
        TreeView1.ParentIDColName = "ParentCompID";
        TreeView1.IDColName = "CompID";
        TreeView1.NameColnm = "CompName";
        TreeView1.CheckBox = false;
        TreeView1.Expanded = true;
        TreeView1.IsParent = true;
        TreeView1.IsCreatTree = true;
        TreeView1.MyUrl = "EmpSearch.aspx";
    }
    private void DepTree()//部门树
    {
        TreeView2.TableName = "tDepartment";
        TreeView2.ParentIDColName = "ParentDeptID";
        TreeView2.IDColName = "DeptID";
        TreeView2.NameColnm = "DeptName";
        TreeView2.CheckBox = false;
        TreeView2.Expanded = true;
        TreeView2.IsCreatTree = true;
        TreeView2.IsChild = true;
        TreeView2.ParentTableColName = "CompID";
        TreeView2.ParentTableColValue = lbComID.Text;
        TreeView2.ParentTableColTxt = HttpUtility.HtmlDecode(lbComName.Text);
        TreeView2.MyUrl = "EmpSearch.aspx";
    }
    private void EmpPageBind()//绑定
    {
        int iRecNums = 0, iRecPages = 1;
        TCompBase cb = new TCompBase("tEmployee", "EmpID");
        AspNetPager1.PageSize =TGlobal .PAGESIZE;
        WhereStr = ViewState["WhereStr"].ToString();
        if (Convert.ToInt32(lbEmpID.Text) > 0)
        {
            WhereStr = WhereStr + " and E.DeptID="+lbEmpID .Text;
        }
        else
        {
            WhereStr = WhereStr + " and E.CompID=" + lbComID.Text;
        }
        DataSet DS = cb.GetCustList(WhereStr, AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, out iRecNums, out iRecPages);
        MyDg.DataSource = DS;
        MyDg.DataBind();
        AspNetPager1.RecordCount = iRecNums;
        
    }

    private void bnSerach_Click(object sender, ImageClickEventArgs e)
    {
        WhereMethod();
        if (ddlType.SelectedValue != "")
        {
            WhereStr = WhereStr + " and E.Type=" + ddlType.SelectedValue;
        }
        if (tbEmpName.Text.Trim() != "")
        {
            WhereStr = WhereStr + "and E.EmpName like'%" + tbEmpName.Text.Trim().Replace("'","''") + "%'";
        }
        ViewState["WhereStr"] = WhereStr;

        EmpPageBind();
    }

    private void anpEmp_PageChanged(Object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        ViewState["page"] = e.NewPageIndex;
        AspNetPager1.CurrentPageIndex =  e.NewPageIndex;//这一行很重要
        EmpPageBind();
    }
    private void ibSure_Click(object sender, ImageClickEventArgs e)
    {
        string sId = "";
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>alert('请选择某个客户！');history.go(-1);</script>");
            return;
        }
        else
        {
            string strIDList = Request.Form["chkID"].ToString();
            sId = strIDList.TrimEnd(',');
        }
        if (sId.Length != 0)
        {
            Response.Write("<script language=javascript>var proList='" + sId + "';window.returnValue=proList;window.close();</script>");
        }
    }

    private void ISPower()//权限
    {
        if (!TGlobal.HaveRight(this.Page, 11003, "Q", ""))//检查权限，如果无权查看数据这控制页面什么都不能操作。
        {
            if (Session["EmpID"] == null)
            {
                Response.Redirect(TGlobal.C_Error_Page);
            }
            else
            {
                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();</script>");
            }
        }
    }
}
