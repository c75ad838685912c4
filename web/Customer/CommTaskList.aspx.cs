using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Customer_CommTaskList : PageBase
{
    protected string WhereStr;

    #region Web窗体设计器生成的代码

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
        this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
        this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.ddlYear_SelectedIndexChanged);

    }
    #endregion

    #region 页面加载
    private void Page_Load(object sender, System.EventArgs e)
    {
        if(!Page.IsPostBack)
        {
            this.btnClose.Attributes.Add("onclick","window.close();");
            this.btnAdd.Attributes.Add("onclick","javascript:JumpDept2(0,0,0);return false;");
            this.BackInfo1.BgColor="CT";
            (this.IButDel).Attributes.Add("onclick","return confirm('确定要删除？')");

            //界面初始化构造
            StartMethod();
            //查询条件初始化
            WhereMethod();

            ISPower();

            TaskBind();
        }
        if (PG.Text == "ok")
        {
            PG.Text = "";
            if (ViewState["Page"] != null)
            {
                anpTask.CurrentPageIndex = Convert.ToInt32(ViewState["Page"]);
                TaskBind();

            }
            else
            {
                TaskBind();

            }
        }
    }

    #endregion

    #region 界面构造以及数据绑定
    /// <summary>
    ///界面初始化 
    /// </summary>
    private void StartMethod()
    {
        for (int i = 0; i < 61; i++)
        {
           int x=1990+i;
           int y=1990+i;
            ddlYear.Items.Add(new ListItem(x.ToString(),y.ToString()));
        }
        ddlYear.Items.Insert(0, new ListItem("不限", ""));
        ddlYear.SelectedValue = "";
    }

    /// <summary>
    /// 任务额数据绑定
    /// </summary>
    private void TaskBind()
    {
        int totnum=0;
        int pagenum=1;

        TCommTaskMoney oClass = new TCommTaskMoney();
        //初始化Pager分頁参数
        anpTask.PageSize = TGlobal.PAGESIZE;

        WhereStr = ViewState["WhereStr"].ToString();

        DataSet ds = oClass.GetCustList(WhereStr, anpTask.CurrentPageIndex, anpTask.PageSize, out totnum, out pagenum);


        dgCust.DataSource = ds;
        dgCust.DataBind();

        //绑定分页控件Pager
        anpTask.RecordCount = totnum;
        anpTask.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", anpTask.CurrentPageIndex, anpTask.PageCount, anpTask.RecordCount, anpTask.PageSize);

    }

    #endregion

    #region 系统权限
    private void ISPower()
    {
        if (!TGlobal.HaveRight(Page, 19002, "Q", ""))
        {
            if (Session["EmpID"] == null)
                Response.Redirect(TGlobal.C_Error_Page);
            else
            {
                Response.Write("<script language=javascript>alert('对不起！你没有权限...');window.close();</script>");
                Response.End();
            }
        }
        if (!TGlobal.HaveRight(Page, 19002, "A", ""))//保存
        {
            this.btnAdd.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        if (!TGlobal.HaveRight(Page, 19002, "M", ""))//编辑
        {
            foreach (DataGridColumn oCol in this.dgCust.Columns)
            {
                if (oCol.HeaderText == "修改")
                {
                    oCol.Visible = false;
                    break;
                }
            }
        }
        if (!TGlobal.HaveRight(Page, 19002, "D", ""))//删除
        {
            this.IButDel.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
        }
        TGlobal.HaveRight(Page, 19002, "C", "");

    }
    #endregion  

    //查询
    private void WhereMethod()
    {        
        WhereStr = "1=1";
        ViewState["WhereStr"] = WhereStr;
    }

    private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        WhereMethod();

        int year;
        if (ddlYear.SelectedValue != "" && int.TryParse(ddlYear.SelectedValue, out year))
        {
            WhereStr = WhereStr + " and Year=" + year;
        }

        ViewState["WhereStr"] = WhereStr;
        TaskBind();
    }

    private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strID = "";
        if (!TGlobal.HaveRight(Page, 19002, "D", ""))
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');history.go(-1);</script>");
            return;
        }
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        string value = Request.Form["chkID"].ToString();
        strID = value.TrimEnd(',');

        if (strID.Length == 0) return;

        foreach (string id in strID.Split(','))
        {
            int n;
            if (!int.TryParse(id, out n)) return;
        }

        TCommTaskMoney oClass = new TCommTaskMoney();
        if(oClass.Delete(strID)==0)
        {
            PG.Text = "ok";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "aa", "<script language=javascript>document.forms[0].submit();</script>");            
        }
    }
    protected void Pager_PageChanged_1(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
    {
        ViewState["Page"] = e.NewPageIndex.ToString();
        this.anpTask.CurrentPageIndex = e.NewPageIndex;
        TaskBind();


    }
}
