/*
 * Lists the tCompany rows returned by getList in a DataGrid whose columns are built at run time,
 * and deletes the rows whose checkboxes are ticked. Page_Init builds and binds the grid on every
 * request, looking up headers in a fixed name mapping, before Butdel_Click reads the ticked rows.
 */
using System;
using ZDClass;     // 负责与数据库连接的类文件
using Com.Beldador.Storage;

using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Config_Company : PageBase //System.Web.UI.Page
{
    System.Web.UI.WebControls.CheckBox chbox ;
    TCompBase compBase;

    //删除记录
    private void Butdel_Click(object sender, ImageClickEventArgs e)
    {
        DelData(1, "tCompany", "CompID");
    }


    /// <summary>
    /// Joins the IndexCell text of each ticked row with commas and passes the whole list to Delete
    /// in one call; ticking IDs 3 and 7 gives "3,7" once the trailing comma is trimmed. On a 0
    /// return the browser reloads the page, and with nothing ticked no call is made.
    /// </summary>
    public void DelData(int IndexCell, String TableName, String ID)
    {
        String ids = "";

        for (int i = 0; i < Dgcompany.Items.Count; i++)
        {
            // The checkbox is looked up in the first cell of each row.
            chbox = (System.Web.UI.WebControls.CheckBox)(Dgcompany.Items[i].Cells[0].Controls[0].FindControl("CheckBox1"));
            if (chbox.Checked)
            {
                ids = ids + Dgcompany.Items[i].Cells[IndexCell].Text + ",";
            }
        }

        if (ids != "" && ids != null)
        {
            ids = ids.TrimEnd(',');
            compBase = new TCompBase(TableName, ID);

            if (compBase.Delete(ids) == 0)
            {
                Response.Write("<script language=javascript>window.location.href=window.location.href;window.location.reload;</script>");
            }
        }

    }

    //取值
    public String GetColtxt(String sColName)
    {
        string sColInfo = InitColumn();

        // Each ';'-separated entry is "header,column", and a column with no entry gets an empty
        // header. Every entry must contain a comma or Cols[1] throws, so InitColumn must not end
        // with ';'.
        foreach (string sCol in sColInfo.Split(';'))
        {
            string[] Cols = sCol.Split(',');
            if (Cols[1] == sColName)
            {
                return Cols[0];
            }
        }
        return "";

    }

    //字段名
    public String InitColumn()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        sb.Append("公司ID,CompID;");
        sb.Append("上级公司ID,ParentCompID;");
        sb.Append("公司类别ID,CompTypeID;");
        sb.Append("编号,CompNO;");
        sb.Append("名称,CompName;");
        sb.Append("法人代表,Corporation;");
        sb.Append("手机,CorpMobile;");
        sb.Append("电话,CorpTel;");
        sb.Append("地址,Address;");
        sb.Append("电话1,Tel1;");
        sb.Append("电话2,Tel2;");
        sb.Append("传真,Fax");
     
        return sb.ToString();
    }

   //动态加载
    public void InitGrid(String TableName, String ID)
    {

        // Adds one BoundColumn per result column on each call, so it must run once per request;
        // Page_Init does this on postbacks too, before the delete handler reads the grid.
        compBase = new TCompBase(TableName, ID);
        DataSet objDataSet = compBase.getList();

        DataTable objDataTable = objDataSet.Tables[0];
        for (int i = 0; i < objDataTable.Columns.Count; i++)
        {
            BoundColumn objBoundColumn;
            objBoundColumn = new BoundColumn();
            objBoundColumn.HeaderText = GetColtxt(objDataTable.Columns[i].ColumnName);
            objBoundColumn.DataField = objDataTable.Columns[i].ColumnName;
            this.Dgcompany.Columns.Add(objBoundColumn);
        }
        this.Dgcompany.DataSource = objDataSet;
        this.Dgcompany.DataBind();
    }

    private void InitializeComponent()
    {
        this.Butdel.Click += new System.Web.UI.ImageClickEventHandler(this.Butdel_Click);
        this.Page.Init += new System.EventHandler(this.Page_Init);

    }

    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }

    private void Page_Init(object sender, EventArgs e)
    {
        InitGrid("tCompany", "CompID");
    }

    private void Page_Load(object sender, EventArgs e)
    {
    }
}
