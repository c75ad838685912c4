/*
 * Lets a user edit the rebate rate each goods item has for one customer. The rows live in a
 * DataTable kept in ViewState under "objDT", which every handler reloads, changes and writes back.
 * On the first load, SavePage creates the column layout, and only then does StartBind fill in the
 * customer's stored rates. AddProc merges goods posted back in the getNewProList form field.
 * Saving checks every grid row, replaces the customer's stored rates and returns "ok" through the
 * hidden R field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

public partial class Customer_RateDeploy : PageBase
{
    /// <summary>
    /// Working row that AddProc and StartBind reuse while filling the table.
    /// </summary>
    DataRow objDTDR;
    /// <summary>
    /// This fresh table is used only when ViewState holds none; every handler otherwise swaps in
    /// the ViewState copy.
    /// </summary>
    DataTable objDT = new DataTable();
    #region 设置明细列表
    /// <summary>
    /// Takes a comma-separated list of goods IDs, loads each one and appends any goods not already
    /// in the table.
    /// </summary>
    private void AddProc(string ProcID)
    {
        // Only parts that parse as integers are kept, so "3, x,7" becomes "3,7" before it goes
        // into the IN clause.
        List<string> idList = new List<string>();
        foreach (string part in ProcID.Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
                idList.Add(id.ToString());
        }
        // If no part parses, the grid is left alone and is not rebound.
        if (idList.Count == 0)
            return;
        ProcID = string.Join(",", idList.ToArray());

        TProduct TPro = new TProduct();
        SqlDataReader srdProcTemp = TPro.GetRate("GoodsID in (" + ProcID + ")");
        objDT = (DataTable)this.ViewState["objDT"];
        bool flag = false;
        // A goods item already in the table by GoodsID is skipped, so adding it twice keeps its
        // rate as entered.
        while (srdProcTemp.Read())
        {
            flag = false;
            for(int i=0;i<objDT.Rows.Count;i++)
            {
                if (Convert.ToInt32(objDT.Rows[i]["GoodsID"].ToString()) == Convert.ToInt32(srdProcTemp["GoodsID"]))
                {
                    flag = true;
                    break;
                }
            }
            if (flag == true)
            {
                continue;
            }
            
            // Column positions follow the layout set in SavePage: 0 GoodsID, 1 GoodsName, 2 Spec,
            // 3 Rate, 4 GoodsCode; new goods start at rate 0.
            objDTDR = objDT.NewRow();
            objDTDR[0] = Convert.ToInt32(srdProcTemp["GoodsID"]);
            objDTDR[1] = srdProcTemp["GoodsName"].ToString();
            objDTDR[2] = srdProcTemp["Spec"].ToString();
            objDTDR[3] = 0;
            objDTDR[4] = srdProcTemp["GoodsCode"].ToString();
            objDT.Rows.Add(objDTDR);
        }
        srdProcTemp.Close();
        ZDClass.DBClass.CloseConnection();
        this.ViewState["objDT"] = objDT;
        objDTBind();
    }
    #endregion
    #region 保存页面
    /// <summary>
    /// Creates the five-column table in ViewState the first time, otherwise reloads it, and binds
    /// the grid only when it has rows.
    /// </summary>
    private void SavePage()
    {
        if (this.ViewState["objDT"] == null)
        {
            objDT.Columns.Add(new DataColumn("GoodsID", typeof(int)));
            objDT.Columns.Add(new DataColumn("GoodsName", typeof(string)));
            objDT.Columns.Add(new DataColumn("Spec", typeof(string)));

            objDT.Columns.Add(new DataColumn("Rate", typeof(Double)));
            objDT.Columns.Add(new DataColumn("GoodsCode", typeof(string)));
            this.ViewState["objDT"] = objDT;
        }
        else
        {
            objDT = (DataTable)(this.ViewState["objDT"]);
        }
        if (objDT.Rows.Count > 0)
        {
            objDTBind();
        }
    }
    #endregion 
    #region 页面加载
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // The close button hands the hidden R value back as the dialog's return value, so the
            // opener can tell whether a save happened.
            btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
            btnAdd.Attributes.Add("onclick", "addBillDetail();");
            
            // Must run before StartBind, which casts ViewState["objDT"] and writes to it by column
            // index.
            SavePage();
            if (Request.Params["CustID"] != null)
            {
                lbCustID.Text = Request.Params["CustID"].ToString();
                StartBind();
            }
            
            
        }
        // Checked on every request, including the first, so goods posted in the form are added in
        // either case.
        if (Request.Form["getNewProList"] != null)
        {
            string ss = Request.Form["getNewProList"].Trim();
            if (ss != "")
            {
                AddProc(ss);
            }
        }
    }
    #endregion
    /// <summary>
    /// 加载客户已配置的返点率
    /// </summary>
    private void StartBind()
    {
        TCompBase comTemp = new TCompBase("tRakeOffProduct", "CustomerID");
        // Goes through Convert.ToInt32, so a CustID that is not numeric throws here instead of
        // reaching the query.
        SqlDataReader dr = comTemp.GetRateDR("P.CustomerID=" + Convert.ToInt32(lbCustID.Text));

        objDT = (DataTable)this.ViewState["objDT"];
        while (dr.Read())
        {
            objDTDR = objDT.NewRow();
            objDTDR[0] = Convert.ToInt32(dr["GoodsID"]);
            objDTDR[1] = dr["GoodsName"].ToString();
            objDTDR[2] = dr["Spec"].ToString();
            objDTDR[3] = Convert.ToDouble(dr["Rate"]);
            objDTDR[4] = dr["GoodsCode"].ToString();
            objDT.Rows.Add(objDTDR);
        }
        dr.Close();
        ZDClass.DBClass.CloseConnection();
        this.ViewState["objDT"] = objDT;
        objDTBind();
    }
    #region 列表绑定
    private void objDTBind()
    {
        dgPrice.DataSource = objDT;
        dgPrice.DataBind();
    }
    #endregion
    #region 配置
    /// <summary>
    /// Replaces all stored rates for the customer with the rates now typed into the grid.
    /// </summary>
    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        objDT = (DataTable)this.ViewState["objDT"];

        TCompBase comTemp = new TCompBase("tRakeOffProduct", "CustomerID");
        // Every rate is checked before anything is deleted, so one bad entry leaves the stored
        // rates untouched.
        foreach (DataGridItem dgiCheck in this.dgPrice.Items)
        {
            double checkRate;
            if (!double.TryParse((dgiCheck.FindControl("tbMoney") as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out checkRate))
            {
                Response.Write("<script language=javascript>" + "alert('[错误信息]配置失败！');</script>");
                return;
            }
        }
        // A nonzero result from Delete or Add counts as failure and stops the save.
        int result = comTemp.Delete("CustomerID=" + lbCustID.Text, 0);
        if (result != 0)
        {
            Response.Write("<script language=javascript>" + "alert('[错误信息]配置失败！--');</script>");
            return;
        }
        foreach (DataGridItem dgiTemp in this.dgPrice.Items)
        {
            double rate;
            if (!double.TryParse((dgiTemp.FindControl("tbMoney") as TextBox).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
            {
                Response.Write("<script language=javascript>" + "alert('[错误信息]配置失败！');</script>");
                return;
            }
            // GoodsID is read from the first grid cell. The rate is written with the invariant
            // culture, so 1.5 stays "1.5" and does not become "1,5", which would add a field to
            // this comma-joined value list.
            result = comTemp.Add("CustomerID,GoodsID,Rate", lbCustID.Text + "," + dgiTemp.Cells[0].Text + "," + rate.ToString(CultureInfo.InvariantCulture));
            if (result != 0)
            {
                Response.Write("<script language=javascript>" + "alert('[错误信息]配置失败！');</script>");
                return;
            }
        }
        // R is set to "ok" so that the closing script returns a non-empty value to the opener.
        R.Text = "ok";
        Page.ClientScript.RegisterStartupScript(this.GetType(), "qq", "<script language=javascript>alert('配置成功！');var proList=document.all.R.value;window.returnValue=proList;window.close();</script>");
    }
    #endregion
    #region 删除
    /// <summary>
    /// Finds the row through the grid's DataKeys and marks the first row with a matching GoodsID as
    /// deleted.
    /// </summary>
    private void dgPrice_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        string strTemp = dgPrice.DataKeys[e.Item.ItemIndex].ToString();
        objDT = (DataTable)this.ViewState["objDT"];
        for (int i = 0; i < objDT.Rows.Count; i++)
        {
            if (Convert.ToInt32(objDT.Rows[i]["GoodsID"]) == Convert.ToInt32(strTemp))
            {
                objDT.Rows[i].Delete();
                break;
            }
        }
        this.ViewState["objDT"] = objDT;
        objDTBind();
    }
    #endregion 
    #region 绑定验证
    /// <summary>
    /// Attaches a client-side isInteger2 check to each rate box, alerting when an entered rate does
    /// not pass.
    /// </summary>
    private void dgPrice_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            TextBox tbTemp = (e.Item.FindControl("tbMoney") as TextBox);
            tbTemp.Attributes.Add("onchange", "javascript:if(!isInteger2(document.all." + tbTemp.ClientID + ".value)){alert('请输入正确的返点率！');return false;}");
        }
    }
    #endregion 
    #region Web 窗体设计器生成的代码
    /// <summary>
    /// Handlers are wired before base.OnInit runs, so postback events reach them.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        InitializeComponent();
        base.OnInit(e);
    }
    
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {    
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        this.dgPrice.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgPrice_DeleteCommand);
        this.dgPrice.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgPrice_ItemDataBound);
    }
    #endregion
}
