/*
 * Lets a user narrow employees by company and department, pick one in dgWorker and a top-level
 * module in ddlModel, and then view and save that employee's rights in dgResult. The lists
 * cascade: CompBind fills the companies, DeptBind filters departments by the chosen company, and
 * EmpBind shows employees only when both lists have a value. Selecting an employee or a module
 * calls _DispRight, which rebinds the rights grid and shows the save button. Page_Load hides that
 * button on every request, so it stays visible only when a handler later in the same request shows
 * it again. btnSave_Click packs the ticked chkID values and their op_/ra_ fields into flag strings
 * and saves them through TRight.SaveForObj with the "W" type letter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

    public partial class Power_RightSetWorker : PageBase
    {
        private void _DispRight()
        {
            try
            {
                // The 1 stands where the role page passes 2. With no employee selected, index -1
                // makes the lookup throw and the catch writes the "select a person" alert.
                dgResult.DataSource = new TRight().getOneObjsRight(dgWorker.DataKeys[dgWorker.SelectedIndex].ToString(), Convert.ToInt32(ddlModel.SelectedValue), 1);
                dgResult.DataBind();
                this.btnSave.Visible = true;
            }
            catch { Response.Write("<script language=javascript>alert('请选择人员!');</script>"); }            
        }

        /// <summary>
        /// Unlike the role and module pages, this method parses the form before checking rights;
        /// when the check fails, the strings it built are dropped.
        /// </summary>
        private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sModelID = "";
            string sOpFlag = "", sRaFlag = "";
            string sOp, sRa;
            if (Request.Form["chkID"] != null)
            {
                sModelID = Request.Form["chkID"].ToString();
                string[] iModelIDS = sModelID.Split(',');
            
                // For example, chkID "5,8" with op_5=1, ra_5=1, op_8=1 and no ra_8 gives sOpFlag
                // "1/1" and sRaFlag "1/0" once the trailing slashes are cut below.
                for (int i = 0; i < iModelIDS.Length; i++)
                {
                    sOp = "op_" + iModelIDS[i];//获取 op_ModelID 的 name 值
                    sRa = "ra_" + iModelIDS[i];//获取 ra_ModelID 的 name 值
                    if (Request.Form[sOp]!=null)
                    {
                        sOpFlag += Request.Form[sOp].ToString() + "/";
                    }
                    else
                    {
                        sOpFlag += "0" +  "/";
                    }

                    if (Request.Form[sRa]!=null)
                    {
                        sRaFlag += Request.Form[sRa].ToString() + "/";
                    }
                    else
                    {
                        sRaFlag += "0/";
                    }
                }

                if (sOpFlag != "")
                {
                    sOpFlag = sOpFlag.Substring(0, sOpFlag.Length - 1);
                    sRaFlag = sRaFlag.Substring(0, sRaFlag.Length - 1);
                }
            }

            // Requires both A and M on the server, because ISPower's onclick block only stops the
            // click in the browser.
            if (!TGlobal.HaveRight(Page, 11020, "A", "") || !TGlobal.HaveRight(Page, 11020, "M", ""))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('对不起！您没有权限...');</script>");
                return;
            }
            // The employee key of the selected row; like _DispRight, this depends on a row being
            // selected in dgWorker.
            string sobjID = dgWorker.DataKeys[dgWorker.SelectedIndex].ToString();//对象id
            if (new TRight().SaveForObj(sobjID, sModelID, sOpFlag, sRaFlag, "W", Convert.ToInt32(ddlModel.SelectedValue)))
            {                
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('成功保存权限配置数据！');</script>");
                // Shows again the button that Page_Load hid earlier in this request; after a
                // failed save it stays hidden.
                this._DispRight();
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('[警告] 保存权限配置数据出错，操作失败......');</script>");
            }
        }

        private void CompBind()
        {
            sComp.DataSource = new TCompany().getList(); ;
            sComp.DataTextField = "CompName";
            sComp.DataValueField = "CompID";
            sComp.DataBind();
        }

        private void ddlModel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this._DispRight();
        }

        private void DeptBind()
        {
            string sWhere = "1=1";
            // "1=1" lets the company condition be appended with " and"; with no company value,
            // every department is listed.
            if (sComp.SelectedValue != "") { sWhere += " and CompID=" + sComp.SelectedValue; }
            DataSet dsDept = new TDept().getListW(sWhere);
            sDept.DataSource = dsDept;
            sDept.DataTextField = "DeptName";
            sDept.DataValueField = "DeptID";
            sDept.DataBind();
            // When no department matches, a placeholder with an empty value is added so the list
            // is not blank, and that empty value makes EmpBind hide the employee grid.
            if (dsDept.Tables[0].Rows.Count < 1) { sDept.Items.Add(new ListItem("暂无部门...", "")); }
        }

        private void dgWorker_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this._DispRight();
        }

        private void EmpBind()
        {
            string sWhere = "";
            // Both values must be non-empty, but only the department id goes into the employee
            // filter.
            if (sComp.SelectedValue != "" && sDept.SelectedValue != "")
            {
                dgWorker.Visible = true;
                sWhere = "DeptID=" + sDept.SelectedValue;
                dgWorker.DataSource = new TCompBase("tEmployee", "EmpID").getList(sWhere) ;
                dgWorker.DataBind();
            }
            else 
            { 
                dgWorker.Visible = false;
            }
        }

        private void InitializeComponent()
        {    
            this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
            this.sComp.SelectedIndexChanged += new System.EventHandler(this.sComp_SelectedIndexChanged);
            this.sDept.SelectedIndexChanged += new System.EventHandler(this.sDept_SelectedIndexChanged);
            this.dgWorker.SelectedIndexChanged += new System.EventHandler(this.dgWorker_SelectedIndexChanged);
            this.ddlModel.SelectedIndexChanged += new System.EventHandler(this.ddlModel_SelectedIndexChanged);
        }

        #region"Web 窗体设计器生成的代码"
        
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        private void ISPower()
        {
            TGlobal.HaveRight(Page, 11020, "Q", "");
            if (!TGlobal.HaveRight(Page, 11020, "A", ""))
            {
                this.btnSave.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            if (!TGlobal.HaveRight(Page, 11020, "M", ""))
            {
                this.btnSave.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            TGlobal.HaveRight(Page, 11020, "D", "");
            TGlobal.HaveRight(Page, 11020, "C", "");
        }
        private void ModelBind()
        {
            ddlModel.DataSource = DBClass.dataSetQuery("select * from tModel where PModelID is null or PModelID=0");
            ddlModel.DataTextField = "ModelName";
            ddlModel.DataValueField = "ModelID";
            ddlModel.DataBind();
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.Attributes.Add("onclick", "window.close();");
                this.ModelBind();

                this.CompBind();
                this.DeptBind();
                this.EmpBind();
                // On this page ISPower is called only on the first request, whereas the role and
                // module pages call it on every request.
                this.ISPower();
            }
            lblResult.Text = "";
            // Page_Load runs before postback change and click events, so the save button comes
            // back only if _DispRight runs later in the same request.
            this.btnSave.Visible = false;
        }

        private void sComp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Departments are rebound first because EmpBind reads the department list's new
            // selection, which after rebinding is its first item.
            this.DeptBind();
            this.EmpBind();
        }

        private void sDept_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.EmpBind();
        }
        #endregion
    }
