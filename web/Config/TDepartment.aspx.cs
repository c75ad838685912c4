using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using xImageButton;
using ZDClass;
public partial class Config_TDepartment : PageBase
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
        Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
 
    }
    #endregion
   
    private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string mylist = TreeView1.CheckedIDs;
        if (mylist == "")
        {
            Response.Write("<script language=javascript>alert('请选择你要删除的内容！');history.go(-1);</script>");
            return;
        }
        if (mylist.Length != 0)
        {
            TCompBase obj = new TCompBase("tDepartment", "DeptID");
            //如果为0表示删除成功
            if (obj.Delete(mylist) == 0)
            {
                Response.Write("<script language=javascript>self.location.href=self.location.href;</script>");
            }
            else
            {
                Response.Write("<script language=javascript>alert('该数值正被使用！');history.go(-1);</script>");
            }    
        }  
    }
  
    
    #region "判断权限"

    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 11002, "A", ""))//增加权限
        {
            btnAdd.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;"); 
        }
        if (TGlobal.HaveRight(this.Page, 11002, "M", ""))//修改权限
        {
            //treeView1对象修改属性
            TreeView1.UrlType = "JavaScript";
        }
        if (!TGlobal.HaveRight(this.Page, 11002, "D", ""))//删除权限
        {
            Imagebutton1.Visible = false;
        }
    }
    #endregion

    #region "页面事件"
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            btnAdd.Attributes.Add("onclick", "fnEdit('0');return false;");
            btnClose.Attributes.Add("onclick", "window.close();");
            
            this.Imagebutton1.Attributes.Add("onclick", "return confirm('是否确定删除？')");
            //公司
            TreeView2.TableName = "tCompany";
            TreeView2.ParentIDColName = "ParentCompID";
            TreeView2.IDColName = "CompID";
            TreeView2.NameColnm = "CompName";
            TreeView2.CheckBox = false;
            TreeView2.Expanded = true;
            TreeView2.IsParent = true;
            TreeView2.IsCreatTree = true;
            TreeView2.MyUrl = "TDepartment.aspx";  
            //部门
            if (Request.Params["pid"] != null)
            {
                Label1.Text = HttpUtility.HtmlEncode(Request.Params["pname"].ToString()) + "部门列表";
                TreeView1.TableName = "tDepartment";
                TreeView1.ParentIDColName = "ParentDeptID";
                TreeView1.IDColName = "DeptID";
                TreeView1.NameColnm = "DeptName";
                TreeView1.CheckBox = true;
                TreeView1.Expanded = true;
                TreeView1.IsCreatTree = true; 
                TreeView1.IsChild = true;
                TreeView1.ParentTableColName = "CompID";
                TreeView1.ParentTableColValue = Request.Params["pid"].ToString();
                TreeView1.ParentTableColTxt = Request.Params["pname"].ToString();
            }
            else
            {
                TCompBase obj = new TCompBase("tCompany", "CompID");
                DataSet ds = obj.TopOne();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Label1.Text =ds.Tables[0].Rows[0]["CompName"].ToString() + "部门列表";  
                    TreeView1.TableName = "tDepartment";
                    TreeView1.ParentIDColName = "ParentDeptID";
                    TreeView1.IDColName = "DeptID";
                    TreeView1.NameColnm = "DeptName";
                    TreeView1.CheckBox = true;
                    TreeView1.Expanded = true;
                    TreeView1.IsCreatTree = true;
                    TreeView1.IsChild = true;
                    TreeView1.ParentTableColName = "CompID";  
                    TreeView1.ParentTableColValue = ds.Tables[0].Rows[0]["CompID"].ToString();
                    TreeView1.ParentTableColTxt = ds.Tables[0].Rows[0]["CompName"].ToString();
                }
                else
                {
                    TreeView1.IsCreatTree = false;
                    return;
                }               
            }
            ISPower();
        }
    }
    #endregion
}
