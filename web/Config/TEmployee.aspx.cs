using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using System.Data.SqlClient;
using xImageButton;
using ZDClass;
using Wuqi.Webdiyer;

public partial class Config_TEmployee : PageBase
{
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
        IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
        this.bnSerach.Click += new System.Web.UI.ImageClickEventHandler(this.bnSerach_Click);
        this.MyDg.ItemDataBound += new DataGridItemEventHandler(this.MyDg_ItemDataBound);
    }
    #endregion
    
    private TCompBase employeeTable;
    
    protected void Pager_PageChanged_1(object src, PageChangedEventArgs e) 
    {        
        ViewState["page"] = e.NewPageIndex; 
        AspNetPager1.CurrentPageIndex = e.NewPageIndex;
        EmpPageBind();
    }  
    
    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string result = "";
    
        if (Request.Form["chkID"] != null)
        {
            string Id = Request.Form["chkID"].ToString();
            result=Id.TrimEnd(',');
            employeeTable = new TCompBase("tEmployee", "EmpID");
            if (employeeTable.Delete(result) == 0)
            {
                //修改过为了让页面跳回到原来的页面
                AspNetPager1.CurrentPageIndex = Convert.ToInt32(ViewState["page"]);
                EmpPageBind();
            }
            else
            {
                Response.Write("<script language=javascript>alert('该员工相关资料未被删除！');</script>"); 
            }            
        }
    }
    protected string WhereStr = "";
    
    #region "导航条操作"
    private void CompTree()
    {
        TreeView1.TableName = "tCompany";
        TreeView1.ParentIDColName = "ParentCompID";
        TreeView1.IDColName = "CompID";
        TreeView1.NameColnm = "CompName";
        TreeView1.CheckBox = false;
        TreeView1.Expanded = true;
        TreeView1.IsParent = true;
        TreeView1.IsCreatTree = true;
        TreeView1.MyUrl = "TEmployee.aspx";   
    }
    private void DepTree()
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
        TreeView2.MyUrl = "TEmployee.aspx";      
    }
    private void DeptStart()
    {
        WhereMethod();       
        EmpPageBind();
    }
    private void bnSerach_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        WhereMethod();
        if (tbEmpName.Text.Trim() != "")
        {
            WhereStr = WhereStr + "and E.EmpName like'%" + tbEmpName.Text.Trim().Replace("'", "''") + "%'";
        }          
        ViewState["WhereStr"] = WhereStr;
        EmpPageBind();           
    }  
    #endregion
    
    #region"数据绑定"
    private void EmpPageBind()
    {
        int count = 0; int pageCount = 1;
        TCompBase obj = new TCompBase("tEmployee", "EmpID");
        //分页控件    
        AspNetPager1.PageSize = TGlobal.PAGESIZE;
        WhereStr = ViewState["WhereStr"].ToString();
        if (Convert.ToInt32(lbEmpID.Text) > 0)
        {
            WhereStr = WhereStr + " and E.DeptID=" + lbEmpID.Text;
        }
        else
        {
            int compID;
            int.TryParse(lbComID.Text, out compID);
            WhereStr = WhereStr + " and E.CompID=" + compID;
        }

        DataSet ds = obj.GetCustList(WhereStr, AspNetPager1.CurrentPageIndex, AspNetPager1.PageSize, out count, out pageCount);
        MyDg.DataSource = ds;
        MyDg.DataBind();
        //获取和总页数和总记录数      
        AspNetPager1.RecordCount = count;
        AspNetPager1.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", AspNetPager1.CurrentPageIndex, AspNetPager1.PageCount, AspNetPager1.RecordCount, AspNetPager1.PageSize);        

    }

    #endregion
    
    #region "判断权限"

    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 11003, "Q", ""))
        {
            if(Session["EmpID"]==null)
            {
                Response.Redirect(TGlobal.C_Error_Page);
            }
            else
            {
                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();</script>");
                Response.End();
                return;
            }         
        }
        if (!TGlobal.HaveRight(this.Page, 11003, "A", ""))//增加权限
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;"); 
        }
        if (!TGlobal.HaveRight(this.Page, 11003, "M", ""))//修改权限
        {
            //由于直接在DataGrid不便取值，因此采汗用循环伎俩实现
            for (int j = 0; j < MyDg.Columns.Count; j++)
            {
                if (MyDg.Columns[j].HeaderText == "修改")
                {
                    MyDg.Columns[j].Visible = false;
                    break;
                }
            }
        }
        if (!TGlobal.HaveRight(this.Page, 11003, "D", ""))//删除权限
        {
            IButDel.Visible = false;
        }
    }
    #endregion
    
    #region "页面事件"
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            if (int.Parse(Database.QueryScalar("select count(*) as num from tEmployee")) >= 100000)
            {
                btnAdd.Attributes.Add("onclick", "alert('最多允许100000人');");
            }
            else
            {
                btnAdd.Attributes.Add("onclick", "AddClick('add',0);return false;");  
            }
            ViewState["page"] = 1;
            IButDel.Attributes.Add("onclick", "return confirm('是否确定删除？')");
            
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
            if (Convert.ToInt32(lbComID.Text) > 0 && Convert.ToInt32(lbEmpID.Text) > 0)
            {
                DepTree();
                WhereMethod();
                EmpPageBind();
            }
            else if (Convert.ToInt32(lbComID.Text) > 0 && Convert.ToInt32(lbEmpID.Text) == 0)
            {
                DepTree();
                DeptStart();
            }
            else
            {
                TCompBase obj = new TCompBase("tCompany", "CompID");
                DataSet ds = obj.TopOne();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Label1.Text = ds.Tables[0].Rows[0]["CompName"].ToString()+"部门列表";
                    lbComName.Text = ds.Tables[0].Rows[0]["CompName"].ToString();
                    lbComID.Text = ds.Tables[0].Rows[0]["CompID"].ToString();
                    DepTree();
                    DeptStart();
                }  
            }           
            ISPower();
        }  
        if (PG.Text == "ok")
        {
            PG.Text = "";
            AspNetPager1.CurrentPageIndex = Convert.ToInt32(ViewState["page"]);  
            EmpPageBind();
        }  
    }
    private void WhereMethod()
    {
        WhereStr = "1=1";
        ViewState["WhereStr"] = WhereStr;
    }
    private void MyDg_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            if (TGlobal.HaveRight(this.Page, 11003, "M", "")) 
            {
                TGlobal.DataGridBindMouseEvent(e, "javascript:AddClick('updata'," + Convert.ToInt32(MyDg.DataKeys[e.Item.ItemIndex]) + ")");
            }   
        }
    }  
    #endregion
    

}
