using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
public partial class Produce_PdClassEdit : PageBase
{
    Com.Beldador.Storage.TPdClass pc = new Com.Beldador.Storage.TPdClass();

    #region 初始化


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
        this.BtnAddWorker.Click += new System.Web.UI.ImageClickEventHandler(this.BtnAddWorker_Click);
        this.BtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.BtnSave_Click);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
    }
    #endregion

    /// <summary>
    /// 验证权限
    /// </summary>
    private void IsPower()
    {
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22010, "M", ""))
        {
            BtnSave.Visible = false;
        }
    }

    private void KDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
        string tHideText = e.Item.Cells[0].Text;
        string tguid = e.Item.Cells[1].Text;
        if (tHideText != KDataGrid1.HideText && Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22010, "M", ""))
        {
            pc.DelCountWorker(tguid);
        }
        this.KDataGrid1.ConnDs = pc.GetClassEmp(this.txTemp.Value);
        this.KDataGrid1.BindGrid();
    }

    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        #region
        string tHideText = e.Item.Cells[0].Text;
        string tguid = e.Item.Cells[1].Text;
        if (e.Item.ItemIndex != -1 && tHideText != KDataGrid1.HideText)
        {
            e.Item.Attributes.Add("onClick", "OnGridFoucsClick(this);");
            e.Item.Cells[11].Attributes.Add("onclick", "return confirm('你确定要删除此行吗？');");
        }
        #endregion
    }
    #endregion

    private void BtnAddWorker_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (this.txTemp2.Value != "")
        {
            pc.AddCountWorker(txTemp.Value, txTemp2.Value);
            this.txTemp2.Value = "";
            this.KDataGrid1.ConnDs = pc.GetClassEmp(this.txTemp.Value);
            this.KDataGrid1.BindGrid();
        }
        else
        {
            this.KDataGrid1.BindGrid();
        }

    }

    private void BtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        pc.PareID = this.txparecp.Value;
        pc.ClassNo = this.txClassNO.Text;
        pc.ClassName = this.txClassName.Text;
        pc.ClassType = this.txClassType.Text;
        pc.Memo = this.txMemo.Text;
        pc.PareID = this.txparecp.Value;
        if (this.txCarName.Text == "" || this.txClassName.Text == "" || this.txClassType.Text == "")
        {
            this.KDataGrid1.BindGrid();
            ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "所属车间或班组名称或班组负责人不能为空！", 230, 70);
            return;
        }
        if (this.txTemp.Value != null && this.txTemp.Value != "")
        {
            if (this.txparecp.Value != "")
            {
                pc.EditSheet(true, this.txTemp.Value);
            }
            else
            {
                pc.EditSheet(false, this.txTemp.Value);
            }
        }
        else
        {
            if (this.txparecp.Value != "")
            {
                pc.NewSheet(true);
            }
            else
            {
                pc.NewSheet(false);
            }
            BtnAddWorker.Visible = true;
        }
        this.KDataGrid1.BindGrid();
        ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "保存成功！", 230, 70);
        Response.Write("<script language=javascript>window.returnValue=1;</script>");
        txTemp.Value = pc.GetClassID(txClassNO.Text); 
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdClass;
            this.txTemp.Value = Request.QueryString["num"];
            this.txCompID.Value = pc.GetCompID(Session["cEmpID"].ToString());
            if (this.txTemp.Value != null && this.txTemp.Value != "")
            {
                pc.DataList(txTemp.Value);
                this.txCarName.Text = pc.GetCarName();
                this.txparecp.Value = pc.PareID;
                this.txClassNO.Text = pc.ClassNo;
                this.txClassName.Text = pc.ClassName;
                this.txClassType.Text = pc.ClassType;
                this.txMemo.Text = pc.Memo;
                this.btnCalc.Visible = true;
                this.BtnAddWorker.Visible = true;
                this.KDataGrid1.ConnDs = pc.GetClassEmp(txTemp.Value);
                this.KDataGrid1.BindGrid();
            }
            else
            {
                this.btnCalc.Visible = false;
                this.BtnAddWorker.Visible = false;
                this.Image1.Visible = false;
                this.txClassNO.Text = pc.GetNewNo(Session["EmpID"].ToString());
                this.KDataGrid1.ConnDs = pc.GetClassEmp("0");
                this.KDataGrid1.BindGrid();
            }
            BtnAddWorker.Attributes.Add("onclick", "AddWorker();");
            IsPower();
        }

    }
}

