using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Customer_BackShow : PageBase
{
    private void BackShowBind()
    {
        TPayRakeOff olForm = new TPayRakeOff(Convert.ToInt32(lbID.Text));
        tbCustID.Text = olForm.CustomerID.ToString();
        tbCustName.Text = olForm.FullName;
        tbYear.Text = olForm.Year.ToString();
        tbSellMoney.Text = olForm.SellMoney.ToString();
        tbBaseMoney.Text = olForm.BaseMoney.ToString();
        tbRate.Text = olForm.Rate.ToString();
        tbBackMoney.Text = olForm.RakeoffMoney.ToString();
        tbSTime.Text = DateTime.Parse(olForm.StartDate).ToString("yyyy-MM-dd");
        tbETime.Text = DateTime.Parse(olForm.EndDate).ToString("yyyy-MM-dd");
        tbRTime.Text = DateTime.Parse(olForm.PayDate).ToString("yyyy-MM-dd");
        tbSendMan.Text = olForm.PayMan;
        tbGetMan.Text = olForm.GetMan;
        tbMemo.Text = olForm.Memo;
    }
    
    private void btnAddPay_Click(object sender, System.EventArgs e)
    {
        TBaseData getCausal = new TBaseData();
        int CausalID = Convert.ToInt32(getCausal.GetDataType(TGlobal.C_GathType).Tables[0].Rows[0]["DataID"]);
        //保存冲帐信息
        TSellPay olForm = new TSellPay();
        string Key = "PayMan,PayMoney,PayTime,RecvedMan,Memo,PayTypeID,Type,WriteMan,WriteTime,CustomerID";
        string Value = "'{0}',{1},'{2}','{3}','{4}',{5},{6},'{7}','{8}',{9}";
        Value = string.Format(Value, Session["EmpName"].ToString(), Convert.ToDecimal(tbBackMoney.Text).ToString(System.Globalization.CultureInfo.InvariantCulture), System.DateTime.Now.ToString(),
                tbCustName.Text.Replace("'", "''"), "", CausalID, 2, Session["EmpName"].ToString(), System.DateTime.Now.ToString(), Convert.ToInt64(tbCustID.Text));
        if (olForm.Add(Key, Value) == 0)
        {
            Response.Write("<script langauge=javascript>alert('冲帐成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script langauge=javascript>alert('冲帐失败！');history.go(-1);</script>");
        }
    }

    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        TPayRakeOff olFrom = new TPayRakeOff(Convert.ToInt32(lbID.Text));
        if (olFrom.Update("PayMan='" + tbSendMan.Text.Replace("'", "''") + "',GetMan='" + tbGetMan.Text.Replace("'", "''") + "',Memo='" + tbMemo.Text.Replace("'", "''") + "'") == 0)
        {
            Response.Write("<script language=javascript>alert('保存成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('[错误信息]保存失败！');</script>");
        }
    }

    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (!TGlobal.HaveRight(this.Page, 19007, "D", ""))
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
            return;
        }
        TPayRakeOff olForm = new TPayRakeOff(Convert.ToInt32(lbID.Text));
        if (olForm.Delete() == 0)
        {
            Response.Write("<script language=javascript>alert('删除成功！');window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('删除失败！可能其他地方正在使用。');</script>");
        }
    }

    private void IDBind()
    {
        if (Request.Params["ID"] != null)
        {
            lbID.Text = Request.Params["ID"].ToString();
        }
        if (Request.Params["Type"] != null)
        {
            tbSendMan.ReadOnly = true;
            tbGetMan.ReadOnly = true;
            tbMemo.ReadOnly = true;
            ibnSave.Visible = false;
            ibtnDel.Visible = false;
        }
    }

    #region Web 窗体设计器生成的代码
    protected override void OnInit(EventArgs e)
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
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
        this.btnAddPay.Click += new System.EventHandler(this.btnAddPay_Click);
    }

    #endregion

    private void ISPower()
    {
        if (!TGlobal.HaveRight(this.Page, 19007, "D", ""))
        {
            ibtnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
        }
        else
        {
            ibtnDel.Attributes.Add("onclick", "return confirm('是否确定要删除？')");
        }
    }

    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.btnAddPay.Attributes.Add("onclick", "return confirm('确定要案进行冲帐吗？')");
            this.btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
            this.IDBind();
            this.BackShowBind();
            this.ISPower();
        }
    }
}
