using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; 
using System.Text;
using ZDClass;
using Com.Beldador.Storage;
using Wuqi.Webdiyer;

public partial class Customer_CustMobileSea : PageBase
{ 
	#region ----------成员声明------------

    protected string WhereStr;
    #endregion

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            StartPage();
            CutBind(1);
            ddlBind();
        }
    }

    #region ----------启动过程-----------
    private void StartPage()
    {
        WhereStr="DelFlag=1 and Type=1";
        ViewState["WhereStr"] =WhereStr;
    }
    #endregion

    protected void Pager_PageChanged_1(object src, PageChangedEventArgs e)
    {
        anpCust.CurrentPageIndex = e.NewPageIndex;
        CutBind(e.NewPageIndex);
    }

    private void CutBind(int iCurPage)
    {
        int count = 0;
        int pageCount = 1;
        WhereStr = ViewState["WhereStr"].ToString();
        Com.Beldador.Storage.TCustomer objCust = new Com.Beldador.Storage.TCustomer();
        anpCust.PageSize = TGlobal.PAGESIZE;
        DataSet ds = objCust.GetCustList(WhereStr, iCurPage, anpCust.PageSize, ref count, ref pageCount);
        DataGrid1.DataSource = ds;
        DataGrid1.DataBind();
        anpCust.RecordCount = count;
        anpCust.CustomInfoText = string.Format("当前第{0}/{1}页 共{2}条记录 每页{3}条", anpCust.CurrentPageIndex, anpCust.PageCount, anpCust.RecordCount, anpCust.PageSize); ;
    }
    
    
    private void ddlBind()
    {
        int iType = TGlobal.C_CustomerType;
        Com.Beldador.Storage.TCustomer objCust = new Com.Beldador.Storage.TCustomer();
        ddlCustType.DataSource = objCust.GetListClass(iType);
        ddlCustType.DataTextField = "DataValue";
        ddlCustType.DataValueField = "DataID";
        ddlCustType.DataBind();
        ddlCustType.Items.Insert(0, new ListItem("不限", ""));
        ddlCustType.SelectedValue = "";
    }
    private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        StartPage();

        if (tbAreaID.Text != "")
        {

            Com.Beldador.Storage.TCustomer lo = new Com.Beldador.Storage.TCustomer();
            string strid = "";
            SqlDataReader _Dr = lo.GetListArea(Convert.ToInt32(tbAreaID.Text));
            while (_Dr.Read())
            {

                strid += _Dr["AreaID"] + ",";


            }
            _Dr.Close();
            DBClass.CloseConnection();
            strid = strid.Substring(0, strid.Length - 1);
            WhereStr += " and AreaID in(" + strid + ")";
        }
        if (ddlCustType.SelectedValue != "")
        {
            WhereStr += " and CustomerTypeID=" + ddlCustType.SelectedValue;
        }
        if (tbCoding.Text.Trim() != "")
        {
            WhereStr += " and CustNo like '%" + tbCoding.Text.Replace("'", "''") + "%'";
        }
        if (tbCustName.Text != "")
        {
            WhereStr += " and FullName like '%" + tbCustName.Text.Replace("'", "''") + "%'";
        }

        ViewState["WhereStr"] = WhereStr;
        CutBind(1);
    }
    
    private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        string strCust = "";
        string strcust2 = "";
        if (Request.Form["chkID"] == null)
        {
            Response.Write("<script language=javascript>alert('请选择某个客户！');history.go(-1);</script>");
            return;
        }
        string strCusts = Request.Form["chkID"].ToString();
        strCust = SafeIdList(strCusts.TrimEnd(new char[] { ',' }));
        if (strCust.Length != 0)
        {
            Com.Beldador.Storage.TCustomer obj = new Com.Beldador.Storage.TCustomer();
            SqlDataReader _Dr = obj.CustList(1, " and CustomerID in(" + strCust + ")");
            while (_Dr.Read())
            {
                strcust2 += _Dr["CustomerID"] + "," + _Dr["FullName"] + "," + _Dr["LinkMobile"] + "," + _Dr["AreaID"] + "," + _Dr["SendGoodsAdd"] + "|";
            }
            _Dr.Close();
            DBClass.CloseConnection();
            if (strcust2 != "")
            {
                strcust2 = strcust2.Substring(0, strcust2.Length - 1);
            }
            Response.Write("<script language=javascript>var proList='" + JsEscape(strcust2) + "';window.returnValue=proList;window.close();</script>"); 
        }
    }

    private static string JsEscape(string s)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in s)
        {
            if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                sb.AppendFormat("\\u{0:x4}", (int)c);
            else
                sb.Append(c);
        }
        return sb.ToString();
    }

    private static string SafeIdList(string ids)
    {
        StringBuilder sb = new StringBuilder();
        foreach (string id in ids.Split(','))
        {
            int value;
            if (int.TryParse(id.Trim(), out value))
            {
                if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(value);
            }
        }
        return sb.ToString();
    }

    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        //
        // the InitializeComponent() call is required for ASP+ Windows Form Designer support
        // 
        InitializeComponent();
        base.OnInit(e);
    }
		
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
        this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
        this.bnSerach.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
    }
    #endregion
}
