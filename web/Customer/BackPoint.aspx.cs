using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI;
using System.Data.SqlClient;
using Com.Beldador.Storage;
public partial class Customer_BackPoint : PageBase
{
    protected string BackId;
    protected string BackName;
    protected string TBColName;
    protected string TBKeyID;
    protected string TBName;
    protected string TBReKeyID;

    private void InitializeComponent()
    {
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
            
            if (Request.Params["pid"] != null && Request.Params["pname"] != null)
            {
                if (Request.Params["id"] != null && Request.Params["cname"] != null)
                {
                    string ss = HttpUtility.JavaScriptStringEncode(Request.Params["id"]) + "," + HttpUtility.JavaScriptStringEncode(Request.Params["cname"]);
                    Response.Write("<script language=javascript>var proList='" + ss + "';window.returnValue=proList;window.close();</script>");
                    return;
                }
                else
                {
                    string ss = HttpUtility.JavaScriptStringEncode(Request.Params["pid"]) + "," + HttpUtility.JavaScriptStringEncode(Request.Params["pname"]);
                    Response.Write("<script language=javascript>var proList='" + ss + "';window.returnValue=proList;window.close();</script>");
                    return;
                }
            }
                TBName = Request.Params["tName"];
                TBColName = Request.Params["tColName"];
                TBReKeyID = Request.Params["tReKeyID"];
                TBKeyID = Request.Params["tKeyID"];
                if (TBName == "tArea")
                {
                    Title.Text = "选择地区";
                }
                else
                {
                    Title.Text = "选择跟踪部门";
                }
                if (Request.Params["Title"] != null)
                {
                    Title.Text = HttpUtility.HtmlEncode(Request.Params["Title"].ToString());
                }
                if (Request.Params["pcol"] != null && Request.Params["pid1"] != null && Request.Params["pname1"] != null)
                {
                    lbName.Text = HttpUtility.HtmlEncode(Request.Params["pname1"].ToString());
                    TreeView1.TableName = TBName;
                    TreeView1.ParentIDColName = TBReKeyID;
                    TreeView1.IDColName = TBKeyID;
                    TreeView1.NameColnm = TBColName;
                    TreeView1.CheckBox = false;
                    TreeView1.Expanded = true;
                    TreeView1.IsCreatTree = true;
                    TreeView1.IsChild = true;
                    TreeView1.ParentTableColName = Request.Params["pcol"].ToString();
                    TreeView1.ParentTableColValue = Request.Params["pid1"].ToString();
                    TreeView1.ParentTableColTxt = Request.Params["pname1"].ToString();
                    TreeView1.MyUrl = "BackPoint.aspx";
                    TreeView1.RootName = "根值（为空）";
                }
                else
                {
                    TreeView1.TableName = TBName;
                    TreeView1.ParentIDColName = TBReKeyID;
                    TreeView1.IDColName = TBKeyID;
                    TreeView1.NameColnm = TBColName;
                    TreeView1.CheckBox = false;
                    TreeView1.Expanded = false;
                    TreeView1.IsParent = true;
                    TreeView1.MyUrl = "BackPoint.aspx";
                    TreeView1.IsCreatTree = true;
                    TreeView1.RootName = "根值（为空）";
                    if (Request.Params["DataType"] != null)
                    {
                        int dataType;
                        if (int.TryParse(Request.Params["DataType"].ToString(), out dataType))
                        {
                            TreeView1.Swhere = " and DataType = " + dataType.ToString();
                        }
                    }
                }
        }
        
    }
}
