/*
 * Assigns storerooms to one employee. Cascading company, department and employee selectors narrow
 * the choice, and a grid lists every tStoreHouse row with a checkbox. Each box is ticked when
 * tStoreroomRightlist already links that storeroom to the selected employee. Saving deletes all
 * links for the employee and inserts one for each ticked row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Com.Beldador.Storage;
using ZDClass;

namespace erp.Config
{
	/// <summary>
	/// RetailStoreroom 的摘要说明。
	/// </summary>
	public class RetailStoreroom : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if( !this.IsPostBack  )
			{
                // 控制单击按钮添加'window.close();'
				btnClose.Attributes.Add("onclick","window.close();");
				// Order matters: DeptBind reads sComp's selection and EmpBind reads sDept's, so
				// each list must be bound before the next.
				CompBind();
				DeptBind();
				EmpBind();
                // 判断权限
				ISPower();
                this.BinddgResult("");
			}
			// Cleared on every request so a message shows for one response only.
			lblResult.Text= "";
		
		}

        // 更改公司下拉菜单所选事件
        protected void sComp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // 绑定部门下拉菜单
            DeptBind();
            // 绑定工号下拉菜单
            EmpBind();
        }
        // 更改部门下拉菜单所选事件
        protected void sDept_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // 绑定工号下拉菜单
            EmpBind();
        }

        // 更改工号下拉菜单所选事件
        protected void dgWorker_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // 改变仓库权限下拉菜单的绑定
            this.BinddgResult("");
        }
        private void ddlModel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BinddgResult("");//改变仓库权限下拉菜单的绑定
        }

        /// <summary>
        /// Ticks the row's checkbox when a link exists between the storeroom in cell 2 and the
        /// selected employee's key; it runs one count query per grid row and does nothing until an
        /// employee is selected.
        /// </summary>
        private void dgResult_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (dgWorker.SelectedIndex != -1 && e.Item.ItemIndex != -1)
            {
                string sSql = "select count(*) from tStoreroomRightlist where storeroomid=" +
                    e.Item.Cells[2].Text + " and EmpID=" + dgWorker.DataKeys[dgWorker.SelectedIndex].ToString();
                // QueryScalar's result is compared as text, so any count other than "0" ticks the
                // box.
                if (ZDClass.Database.QueryScalar(sSql) != "0")
                {
                    ((CheckBox)e.Item.FindControl("CheckBox1")).Checked = true;
                }
            }
        }

        /// <summary>
        /// Without either the "A" or the "M" right for 11020, the save button's click shows an
        /// alert and returns false, which stops the postback.
        /// </summary>
        private void ISPower()//判断有无权限
        {
            TGlobal.HaveRight(this.Page, 11020, "Q", "");
            if (!TGlobal.HaveRight(this.Page, 11020, "A", ""))
            {
                btnSave.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            if (!TGlobal.HaveRight(this.Page, 11020, "M", ""))
            {
                btnSave.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            TGlobal.HaveRight(this.Page, 11020, "D", "");
            TGlobal.HaveRight(this.Page, 11020, "C", "");
        }
        private void _DispRight()//准备权限
        {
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
            this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
            this.dgResult.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgResult_ItemDataBound);

        }
		#endregion


        private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The server requires both "A" and "M"; if either is missing, it returns without
            // saving or showing a message.
            if (!TGlobal.HaveRight(this.Page, 11020, "A", "") || !TGlobal.HaveRight(this.Page, 11020, "M", ""))
            {
                return;
            }
            // Saves only when an employee row is selected and its key is not empty.
            if (dgWorker.SelectedIndex != -1 && dgWorker.DataKeys[dgWorker.SelectedIndex].ToString() != "")
            {
                // 保存仓库权限资料到数据库
                ZDClass.Database.SQLOperation("delete from tStoreroomRightlist where empid=" + dgWorker.DataKeys[dgWorker.SelectedIndex].ToString());
                foreach (DataGridItem dgi in dgResult.Items)
                {
                    if (((CheckBox)dgi.FindControl("CheckBox1")).Checked)
                    {
                        // The values list gives the storeroom id from cell 2, then the employee
                        // id, with no column names, so it depends on the table's column order.
                        ZDClass.Database.SQLOperation("insert into tStoreroomRightlist values(" + (dgi.Cells[2].Text) + "," + dgWorker.DataKeys[dgWorker.SelectedIndex].ToString() + ")");
                    }
                }
                Response.Write("<script language=javascript>alert('配置成功！');</script>");
            }
        }
        private void BinddgResult(string where)
        {
            // The where text is appended as-is, so it must start with " where" if used; every
            // caller here passes "".
            dgResult.DataSource = ZDClass.Database.dataSetQuery("select * from tStoreHouse" + where);
            dgResult.DataBind();
        }
        #region 下拉菜单绑定


        // 绑定公司下拉菜单
        private void CompBind()
        {
            TCompany company = new TCompany();
            sComp.DataSource = company.getList();
            sComp.DataTextField = "CompName";
            sComp.DataValueField = "CompID";
            sComp.DataBind();
        }

        // 绑定部门下拉菜单
        private void DeptBind()
        {
            // "1=1" lets the optional company condition be added with " and " without
            // special-casing the first condition.
            string strSqlWhere = "1=1";
            
            if (sComp.SelectedValue != "")
            {
                strSqlWhere = strSqlWhere + " and CompID=" + sComp.SelectedValue;
            }

            TDept Dept = new TDept();
            DataSet DS = Dept.getListW(strSqlWhere);
            sDept.DataSource = DS;
            sDept.DataTextField = "DeptName";
            sDept.DataValueField = "DeptID";
            sDept.DataBind();
            if (DS.Tables[0].Rows.Count < 1)
            {
                // The placeholder has an empty value, so EmpBind sees "" and hides the employee
                // grid.
                sDept.Items.Add(new ListItem("暂无部门...", ""));
            }
           
        }

        // 绑定工号下拉菜单
        private void EmpBind()
        {
            // The employee grid is shown only when both a company and a department are selected.
            if (sComp.SelectedValue != "" && sDept.SelectedValue != "")
            {
                dgWorker.Visible = true;
                string strSqlWhere = "";

                // Only the department filters employees; the company is implied by the department
                // list it came from.
                strSqlWhere = "DeptID=" + sDept.SelectedValue;

                TCompBase Emp = new TCompBase("tEmployee", "EmpID");

                dgWorker.DataSource = Emp.getList(strSqlWhere);
                dgWorker.DataBind();
            }
            else
            {
                dgWorker.Visible = false;
            }
        }
        #endregion

        #region 页面定义
        protected System.Web.UI.WebControls.Label lblResult;
        protected xImageButton.MouseImage btnSave;
        protected xImageButton.MouseImage btnClose;
        protected System.Web.UI.WebControls.DropDownList sComp;
        protected System.Web.UI.WebControls.DropDownList sDept;
        protected System.Web.UI.WebControls.DataGrid dgWorker;
        protected System.Web.UI.WebControls.DataGrid dgResult;
        protected System.Web.UI.HtmlControls.HtmlForm RightSetWorker;
        protected System.Web.Profile.DefaultProfile Profile
        {
            get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get { return (this.Context.ApplicationInstance); }
        }

        #endregion
	}
}
