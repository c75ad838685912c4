namespace Customer
{
    using CustomControls;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Com.Beldador.Storage;

    public partial class  Customer_TaskAdd : UserControlBase
	{
        protected int _EditID;
        protected int _EditState;
        protected int _TableNameTask;


        //年、姓名 并 生成周期
        private void DateSect()
        {
            string sdate = "";
            string edate = "";

                
            sdate = ddlYear.SelectedValue + "/" + "1/1";
            edate = ddlYear.SelectedValue + "/" + "12/31";


            this.dpStartTime.Date = Convert.ToDateTime(sdate);
            this.dtEndTime.Date = Convert.ToDateTime(edate);

        }


        private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
           
            DateSect();
        
        }

        private void EditButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Convert.ToInt32(t.Text) == 0)
            {
                EditCommYear();
            }
            if (Convert.ToInt32(t.Text) == 1)
            {
                EditYear();
            }
           
        }

        /// <summary>
        /// 数值校验，非数字返回null
        /// </summary>
        private static string ToSqlNumber(string text)
        {
            decimal value;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                return null;
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private void EditCommYear()
        {
            string strMsg;
            TCommTaskMoney oClass;
            oClass = new TCommTaskMoney(Convert.ToInt32(i.Text));
            string money = ToSqlNumber(this.tbAllMoney.Text);
            string rate = ToSqlNumber(this.tbL.Text);
            if (money == null || rate == null)
            {
                Response.Write("<script language=javascript>alert('修改失败！');history.go(-1);</script>");
                return;
            }
            string strSet = "Year={0},TotalMoney={1},StartDate='{2}',EndDate='{3}',BaseRate={4}";
            strSet = string.Format(strSet, this.ddlYear.SelectedValue, money, this.dpStartTime.Date, this.dtEndTime.Date, rate);
            struUniqueDescribe oUnique = new struUniqueDescribe();
            oUnique.pstrID = "TaskID";
            oUnique.pstrField = "Year";
            oUnique.pstrValue = this.ddlYear.SelectedValue;
            switch (oClass.Update(strSet,oUnique))
            {
                case -2:
                    strMsg = "该年任务额已存在！";
                    break;

                case 0:
                    strMsg = "修改成功！";
                    R.Text = "ok";
                    break;

                default:
                    strMsg = "修改失败！";
                    break;
            }
            Response.Write("<script language=javascript>alert('" + strMsg + "');history.go(-1);</script>");
        }

        private void EditCommYearShow()
        {
            TCommTaskMoney oClass = new TCommTaskMoney(Convert.ToInt32(i.Text));
            this.ddlYear.SelectedValue =Convert.ToString(oClass.Year);
            this.tbAllMoney.Text = Convert.ToString(oClass.TotalMoney);
            this.dpStartTime.Date = DateTime.Parse(oClass.StartDate);
            this.dtEndTime.Date = DateTime.Parse(oClass.EndDate);
            this.tbL.Text =Convert.ToString(oClass.BaseRate);
        }

        private void EditMethod()
        {
            if (Convert.ToInt32(s.Text) == 1)
            {
                this.SaveButton.Visible = false;
                this.EditButton.Visible = true;
                this.Label1.Text = "信息修改";

                if (Convert.ToInt32(t.Text) == 0)
                {
                    EditCommYearShow();
                }
                if (Convert.ToInt32(t.Text) == 1)
                {
                    EditYearShow();
                }
 
            }  
        }

        private void EditYear()
        {
            if (this.TextBox1.Text.Trim() == "")
            {
                Response.Write("<script language=javascript>alert('请选择客户！');history.go(-1);</script>");
                return;
            }
            string strMsg;
            TCustTaskMoney oClass;

            oClass = new TCustTaskMoney(Convert.ToInt32(i.Text));
            string money = ToSqlNumber(this.tbAllMoney.Text);
            string rate = ToSqlNumber(this.tbL.Text);
            if (money == null || rate == null)
            {
                Response.Write("<script language=javascript>alert('修改失败！');history.go(-1);</script>");
                return;
            }
            string strSet = "Year={0},CustomerID={1},TotalMoney={2},BaseRate={3},StartDate='{4}',EndDate='{5}'";
            strSet = string.Format(strSet, this.ddlYear.SelectedValue, this.TextBox1.Text, money, rate, this.dpStartTime.Date, this.dtEndTime.Date);
            switch (oClass.TaskUpdate(strSet,Convert.ToInt32(ddlYear.SelectedValue),Convert.ToInt32(TextBox1.Text)))
            {
                case -2:
                    strMsg = "该客户该年任务额已存在！";
                    break;

                case 0:
                    strMsg = "修改成功！";
                    R.Text = "ok";
                    break;

                default:
                    strMsg = "修改失败！";
                    break;
            }
            Response.Write("<script language=javascript>alert('" + strMsg + "');history.go(-1);</script>");
        }

        private void EditYearShow()
        {
            TCustTaskMoney oClass = new TCustTaskMoney(Convert.ToInt32(i.Text));
            this.ddlYear.SelectedValue = Convert.ToString(oClass.Year);
            this.tbAllMoney.Text = Convert.ToString(oClass.TotalMoney);
            this.dpStartTime.Date = DateTime.Parse(oClass.StartDate);
            this.dtEndTime.Date = DateTime.Parse(oClass.EndDate);
            this.tbL.Text = Convert.ToString(oClass.BaseRate);
            this.tbCustName.Text = oClass.CustName;
            this.TextBox1.Text =Convert.ToString(oClass.CustomerID1);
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.SaveButton_Click);
            this.EditButton.Click += new System.Web.UI.ImageClickEventHandler(this.EditButton_Click);
            this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.ddlYear_SelectedIndexChanged);



        }

        #endregion







        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                //按钮属性
               this.btnClose.Attributes.Add("onclick", "javascript:var proList=document.all." + this.R.ClientID + ".value;window.returnValue=proList;window.close();");
               this.SaveButton.Attributes.Add("onclick", "return SaveClick()");
               this.EditButton.Attributes.Add("onclick", "return SaveClick()");
                //界面初始化
                StartShow();
                StartMethod();
                DateSect();
                EditMethod();
            }
        }
        #endregion

        #region 界面构造以及数据绑定
        /// <summary>
        /// 界面重置
        /// </summary>
        private void ReSetBind()
        {
            this.ddlYear.SelectedValue = System.DateTime.Now.Year.ToString();
            this.tbAllMoney.Text = "";
            this.dpStartTime.Date = System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd"));
            this.dtEndTime.Date =System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd"));
            this.tbL.Text ="";
            this.tbCustName.Text = "";
            this.TextBox1.Text ="";

        }         

        private void SaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Convert.ToInt32(t.Text) == 0)
            {
                SaveCommYear();
            }
            if (Convert.ToInt32(t.Text) == 1)
            {
                SaveYear();
            }
        }

        private void SaveCommYear()
        {
            string strMsg;
            TCommTaskMoney oClass;
            oClass = new TCommTaskMoney();
            string money = ToSqlNumber(this.tbAllMoney.Text);
            string rate = ToSqlNumber(this.tbL.Text);
            if (money == null || rate == null)
            {
                Response.Write("<script language=javascript>alert('保存失败！');history.go(-1);</script>");
                return;
            }
            string strField = "Year,TotalMoney,StartDate,EndDate,BaseRate";
            string strValue = "{0},{1},'{2}','{3}',{4}";
            strValue = string.Format(strValue,this.ddlYear.SelectedValue ,money,this.dpStartTime.Date,this.dtEndTime.Date,rate);
            struUniqueDescribe oUnique = new struUniqueDescribe();
            oUnique.pstrID = "TaskID";
            oUnique.pstrField = "Year";
            oUnique.pstrValue = this.ddlYear.SelectedValue;
            switch (oClass.Add(strField, strValue,oUnique))
            {
                case -2:
                    strMsg = "该年任务额已存在！";
                    break;

                case 0:
                    ReSetBind();
                    strMsg = "保存成功！";
                    R.Text = "ok";
                    break;

                default:
                    strMsg = "保存失败！";
                    break;
            }
            Response.Write("<script language=javascript>alert('" + strMsg + "');history.go(-1);</script>");
        }

        private void SaveYear()
        {
            if (this.TextBox1.Text.Trim() == "")
            {
                Response.Write("<script language=javascript>alert('请选择客户！');history.go(-1);</script>");
                return;
            }

            string strMsg;
            TCustTaskMoney oClass;

            oClass = new TCustTaskMoney();
            string money = ToSqlNumber(this.tbAllMoney.Text);
            string rate = ToSqlNumber(this.tbL.Text);
            if (money == null || rate == null)
            {
                Response.Write("<script language=javascript>alert('保存失败！');history.go(-1);</script>");
                return;
            }
            string strField = "Year,CustomerID,TotalMoney,BaseRate,StartDate,EndDate";
            string strValue = "{0},{1},{2},{3},'{4}','{5}'";
            strValue = string.Format(strValue, this.ddlYear.SelectedValue, this.TextBox1.Text, money, rate, this.dpStartTime.Date, this.dtEndTime.Date);
            switch (oClass.TaskAdd(strField, strValue, Convert.ToInt32(ddlYear.SelectedValue), Convert.ToInt32(TextBox1.Text)))
            {
                case -2:
                    strMsg = "该客户该年任务额已存在！";
                    break;

                case 0:
                    ReSetBind();
                    strMsg = "保存成功！";
                    R.Text = "ok";
                    break;

                default:
                    strMsg = "保存失败！";
                    break;
            }
            Response.Write("<script language=javascript>alert('" + strMsg + "');history.go(-1);</script>");
        }

        /// <summary>
        ///年份列表 无权限控制
        /// </summary>
        private void StartMethod()
        {
            for (int i = 0; i < 61; i++)
            {
                int x = 1990 + i;
                int y = 1990 + i;
                ddlYear.Items.Add(new ListItem(x.ToString(), y.ToString()));
            }
            ddlYear.SelectedValue = System.DateTime.Now.Year.ToString();


        }

        /// <summary>
        /// 根据界面传值显示不同标题
        /// </summary>
        private void StartShow()
        {
            if (Convert.ToInt32(t.Text) == 0)
            {
                this.LabTitle.Text = "通用某年任务额";
                this.TD1.Visible = false;
                this.TD2.Visible = false;
                this.tr1.Visible = false;
            }

            if (Convert.ToInt32(t.Text) == 1)
            {
                this.LabTitle.Text = "某年任务额";  
            }
            
        }
        #endregion


        #region 页面属性
        /// <summary>
        /// 任务额ID
        /// </summary>
        public int EditID
        {
            set
            {
                _EditID = value;
                this.i.Text =Convert.ToString(value);
            }
            get
            {
                return _EditID;
            }

        }


        /// <summary>
        /// 编辑 or 添加
        /// </summary>
        public int EditState
        {
            set
            {
                _EditState = value;
                this.s.Text =Convert.ToString(value);
            }
            get
            {
                return _EditState;
            }
        }
        /// <summary>
        /// 0-通用年任务额 1-客户年任务额
        /// </summary>        
        public int TableNameTask
        {
            set
            {
                _TableNameTask = value;
                this.t.Text =Convert.ToString(value);
            }
            get
            {
                return _TableNameTask;
            }

        }   


        #endregion        

	}

}
