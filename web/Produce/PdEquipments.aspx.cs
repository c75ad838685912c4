using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;




    public partial class Produce_PdEquipments : PageBase
    {
        public static string SelWhere
        {
            get { return HttpContext.Current.Session["PdEquipments_SelWhere"] as string ?? ""; }
            set { HttpContext.Current.Session["PdEquipments_SelWhere"] = value; }
        }
        Com.Beldador.Storage.TPdEquipments pe=new Com.Beldador.Storage.TPdEquipments();
     
        private void DelImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	    {
            if (txTemp.Value == "" || txTemp.Value == null)
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "请选择单据！", 300, 240);
                PageBind();
                return;
            }

            if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "D", ""))
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "对不起！您没有权限...", 300, 240);
                PageBind();
                return;
            }

            try
            {
                if (pe.DelSheet(txTemp.Value) >= 0)
                {
                    this.PageBind();
                }

            }
            catch (Exception ex)
            {
                ZDClass.Tools.ShowMessage(KPopupWin1, "提示", "删除数据出错，可能此设备已在使用！", 300, 240);
            }
        }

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
            this.DelImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.DelImageButton_Click);
            this.SearchImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SearchImageButton_Click);
            this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
            this.KProcPage1.PageIndexChanged += new IXRIRA.WebComponents.kProcPage.PageChangedEventHandler(this.KProcPage1_PageIndexChanged);

        }
        #endregion
        
        //是否有权限
        private void IsPower()
        {
            if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "Q", ""))
            {
                SearchImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            }
            if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "A", ""))
            {
                NewImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            }
            if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "M", ""))
            {
                btnEdit.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            }
            if(!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 22011, "D", ""))
            {
                DelImageButton.Attributes.Add("onclick","alert('对不起！您没有权限...');return false;");
            }
        }

        #region 
        private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            #region
            string tHideText = e.Item.Cells[0].Text;
            string tguid = e.Item.Cells[1].Text;
            if (e.Item.ItemIndex != -1 && tHideText != KDataGrid1.HideText)
            {        
                Label labStatus = (Label)e.Item.FindControl("labStatus");
                switch (e.Item.Cells[13].Text)
                {
                    case "0":
                        labStatus.Text = "空闲";
                        labStatus.ForeColor = System.Drawing.Color.Black;
  	                    break;
                    case "1":
                        labStatus.Text = "使用";
                        labStatus.ForeColor = System.Drawing.Color.Blue;
  		                break;
                    case "2":
                        labStatus.Text = "故障";
                        labStatus.ForeColor = System.Drawing.Color.Red;
  		                break;
                    case "3":
                        labStatus.Text = "停用";
                        labStatus.ForeColor = System.Drawing.Color.Gray;
  		                break;
                    case "4":
                        labStatus.Text = "报废";
                        labStatus.ForeColor = System.Drawing.Color.Gray;
  		                break;
                }
                e.Item.Attributes.Add("onClick", "document.all.txTemp.value='" + tguid + "';OnGridFoucsClick(this);");
                e.Item.Attributes.Add("onDblClick", "OnGridFoucsDbClick( this,'../Css/modalWin.htm?page=../Produce/PdEquipmentsEdit.aspx?num=" + tguid + "',800,400,'txTemp2');");
            }
            #endregion
        }
        #endregion

        private void KProcPage1_PageIndexChanged(object sender, IXRIRA.WebComponents.kProcPage.PageChangedEventArgs e)
        {
            this.KProcPage1.CurrentPageIndex = e.NewPageIndex;
            this.PageBind();
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdEquipments;
                this.KProcPage1.CurrentPageIndex = 1;
                this.txCompID.Value = Session["CompID"].ToString();
                pe.BindComBox(this.ddlDept);
                ListItem Item2 = new ListItem("全部");
                this.ddlDept.Items.Add(Item2);
                pe.BindEComBox(this.ddlType);
                this.ddlType.Items.Add(Item2);
                this.PageBind();
                this.DelImageButton.Attributes.Add("onclick", "return confirm('你确定要删除该项记录吗？');");
                IsPower();
            }
            else
            {
                if (this.txTemp2.Value == "1")
                {
                    PageBind();
                    this.txTemp2.Value = "";
                }
            }
        }

        private void PageBind()
        {
            int r=1;
            DataSet rDS=pe.GetPages(SelWhere, this.KProcPage1.CurrentPageIndex, out r);

            this.KProcPage1.ConnDs=rDS;
            this.KProcPage1.Pages=r;
            this.KProcPage1.ControlToPaginate="KDataGrid1";	
            this.KDataGrid1.TotalField = "sValue,UseMonth,ProAbility";
            this.KProcPage1.BindPager();
        }
     

        private void SearchImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
            string sWhere="";
            if (this.txENO.Text != "")
            {
                sWhere += "AND EqNo ='" + this.txENO.Text.Replace("'", "''") + "'";
            }
            if (this.txEName.Text != "")
            {
                sWhere += "AND EqName LIKE '" + this.txEName.Text.Replace("'", "''") + "%'";
            }
            if (this.ddlDept.SelectedValue != "全部")
            {
                sWhere += "AND DeptID ='" + this.ddlDept.SelectedValue.Replace("'", "''") + "'";
            }
            if (this.ddlType.SelectedValue != "全部")
            {
                sWhere += "AND EqType ='" + this.ddlType.SelectedValue.Replace("'", "''") + "'";
            }
            if (this.txManger.Text != "")
            {
                sWhere += "AND Manger ='" + this.txManger.Text.Replace("'", "''") + "'";
            }

            switch (int.Parse(this.ddCurStatus.SelectedValue))
            {
                case 0:
                    sWhere += "AND Status >=0";
                    break;
                case 1:
                    sWhere += "AND Status = 0";
                    break;
                case 2:
                    sWhere += "AND Status = 1";
                    break;
                case 3:
                    sWhere += "AND Status = 2";
                    break;
                case 4:
                    sWhere += "AND Status = 3";
                    break;
                case 5:
                    sWhere += "AND Status = 4";
                    break;
            }
            SelWhere = sWhere;
            this.KProcPage1.CurrentPageIndex = 1;
            PageBind();
        }

        
   
    }

public partial class Produce_ProductInstallViewPrint : PageBase
{
    public static DataSet Dsprint;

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

    }
    #endregion

    #endregion
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_ProductInstall;
            this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
            this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
            this.lblPrintTime.Text += System.DateTime.Now.ToString();
            this.KDataGrid1.ConnDs = Com.Beldador.Storage.TProductInstall.Dsprint;
            this.KDataGrid1.TotalField = "number";
            this.KDataGrid1.BindGrid();
        }
    }
}

public partial class Produce_PdMainPlanViewPrint : PageBase
{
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
        this.KDataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.KDataGrid1_ItemDataBound);
    }
    #endregion

    private void KDataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        #region
        string tHideText = e.Item.Cells[0].Text;
        string strPlanType = e.Item.Cells[7].Text;
        string PlanType = e.Item.Cells[2].Text;
        if (e.Item.ItemIndex != -1 && tHideText != KDataGrid1.HideText)
        {
            Label labStatus = (Label)e.Item.FindControl("lblStatus");
            Label labStatusType = (Label)e.Item.FindControl("lblPlanType");
            switch (strPlanType)
            {
                case "1":
                    labStatus.Text = "已审核";
                    break;
                case "2":
                    labStatus.Text = "已完成";
                    labStatus.ForeColor = System.Drawing.Color.Blue;
                    break;
            }
            switch (PlanType)
            {
                case "0":
                    labStatusType.Text = "年计划";
                    break;
                case "1":
                    labStatusType.Text = "季计划";
                    break;
                case "2":
                    labStatusType.Text = "月计划";
                    break;
            }
        }
        #endregion
    }
    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdMainPlan;
            this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
            this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
            this.lblPrintTime.Text += System.DateTime.Now.ToString();
            this.KDataGrid1.ConnDs = Com.Beldador.Storage.TPdMainPlan.Dsprint;
            this.KDataGrid1.TotalField = "TotalMoney";
            this.KDataGrid1.BindGrid();
        }
    }
}

public partial class Produce_PdCalcEditPrint : PageBase
{
    Com.Beldador.Storage.TPdCalc pc = new Com.Beldador.Storage.TPdCalc();
    Com.Beldador.Storage.TPdCalcDetail pcd = new Com.Beldador.Storage.TPdCalcDetail();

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

    }
    #endregion

    #endregion
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            this.txSheetID.Value = this.Request.QueryString["SheetID"];
            if (this.txSheetID.Value != null && this.txSheetID.Value != "")
            {
                labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdCalc;
                this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
                this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
                this.lblPrintTime.Text += System.DateTime.Now.ToString();
                pc.DataList(this.txSheetID.Value);
                this.txNO.Value = pc.SheetNo;
                this.imgBarCard.Src = "../BarCard.aspx?Card=" + pc.SheetNo;
                this.txSendWorkNo.Text = pc.GetSendWorkNo();
                this.txCName.Text = pc.GetClassName();
                this.txPNO.Text = pc.pNo;
                this.txTFee.Text = pc.ToManFee;
                this.txTableMan.Text = pc.TableMan;
                this.txTableDate.Text = pc.TableDate == "" ? "" : DateTime.Parse(pc.TableDate).ToString("yyyy-MM-dd");
                this.txCPerson.Text = pc.CheckPerson;
                this.txCDate.Text = pc.CheckDate == "" ? "" : DateTime.Parse(pc.CheckDate).ToString("yyyy-MM-dd");
                this.txMemo.Text = pc.Memo;
                this.KDataGrid1.ConnDs = pcd.GetDetailPages(txSheetID.Value);
                this.KDataGrid1.TotalField = "Number,Moneys";
                this.KDataGrid1.BindGrid();
            }
        }
    }
}

public partial class Produce_PdPlanEditPrint : PageBase
{
    Com.Beldador.Storage.TPdPlan pp = new Com.Beldador.Storage.TPdPlan();
    Com.Beldador.Storage.TPdPlanDetail ppd = new Com.Beldador.Storage.TPdPlanDetail();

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

    }
    #endregion

    #endregion


    /// <summary>
    /// 绑定订单编号
    /// </summary>
    /// <param name="IDs"></param>
    private void BinOrderNos(string IDs)
    {
        this.ddlOrderNo.DataSource = pp.GetOrderNos(IDs);
        this.ddlOrderNo.DataTextField = "OrderNO";
        this.ddlOrderNo.DataValueField = "OrderID";
        this.ddlOrderNo.DataBind();
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            this.txSheetID.Value = this.Request.QueryString["SheetID"];
            if (this.txSheetID.Value != null && this.txSheetID.Value != "")
            {
                labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_PdPlan;
                this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
                this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
                this.lblPrintTime.Text += System.DateTime.Now.ToString();
                pp.DataList(this.txSheetID.Value);
                this.txSheetNo.Text = pp.SheetNo;
                this.imgBarCard.Src = "../BarCard.aspx?Card=" + pp.SheetNo;
                if (pp.OrderIDs != "")
                {
                    BinOrderNos(pp.OrderIDs);
                }
                else
                {
                    this.ddlOrderNo.Items.Add("非订单生产请求");
                }
                this.txDeptName.Text = pp.GetDeptName();
                this.txStartTime.Text = pp.StartWorkTime == "" ? "" : DateTime.Parse(pp.StartWorkTime).ToString("yyyy-MM-dd");
                this.txEndTime.Text = pp.FinishWorkTime == "" ? "" : DateTime.Parse(pp.FinishWorkTime).ToString("yyyy-MM-dd");
                this.txPNO.Text = pp.PNO;
                this.txToMoney.Text = pp.TotalMoney;
                this.txMemo.Text = pp.Memo;
                this.txCheckPerson.Text = pp.CheckPerson;
                this.txWritePerson.Text = pp.CreatTablePerson;
                this.txCheckTime.Text = pp.CheckDate == "" ? "" : DateTime.Parse(pp.CheckDate).ToString("yyyy-MM-dd");
                this.txWriteTime.Text = pp.RecordTime == "" ? "" : DateTime.Parse(pp.RecordTime).ToString("yyyy-MM-dd");
                this.KDataGrid1.ConnDs = ppd.GetDetailPages(txSheetID.Value);
                this.KDataGrid1.TotalField = "Number";
                this.KDataGrid1.BindGrid();
            }
        }
    }
}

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

public partial class Produce_PdCalcUnitPrint : PageBase
{
    #region 初始化

    public static DataSet Dsprint;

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

    }
    #endregion

    #endregion

    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            labSheetName.Text = Com.Beldador.Storage.TGlobal.Name_CalcUnit;
            this.lblPhone.Text = "联系电话：" + ZDClass.Database.COMPANYPHONE;
            this.lblCompanyName.Text += ZDClass.Database.COMPANYNAME;
            this.lblPrintTime.Text += System.DateTime.Now.ToString();
            this.KDataGrid1.ConnDs = Com.Beldador.Storage.TPdCalcunit.Dsprint;
            this.KDataGrid1.TotalField = "Number,CalcFee";
            this.KDataGrid1.BindGrid();
        }
    }
}
