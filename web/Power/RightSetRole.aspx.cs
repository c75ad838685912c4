/*
 * Lets a user pick an enabled rights group in dgObj and a top-level module in ddlModel, shows that
 * group's rights for the module in dgResult, and saves edits made there. On the first request
 * Page_Load fills the module list and the group grid. After that, a change in either control calls
 * _DispRight to rebind the rights grid and show the save button. btnSave_Click turns the ticked
 * chkID values and their op_/ra_ fields into slash-separated flag strings and hands them to
 * TRight.SaveForObj, along with the group key, the "R" type letter and the module id. ISPower
 * checks the page's right code on every request and blocks the save button in the browser when A
 * or M is missing.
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

    public partial class Power_RightSetRole : PageBase
    {
        private void _DispRight()
        {
            try
            {
                // Needs both a selected group row and a module id. With no group selected, the
                // DataKeys lookup at index -1 throws and the catch shows the "select a rights
                // group" alert. The final 2 is passed as given; the worker page passes 1 in this
                // position.
                dgResult.DataSource = new TRight().getOneObjsRight(dgObj.DataKeys[dgObj.SelectedIndex].ToString(), Convert.ToInt32(ddlModel.SelectedValue), 2);
                dgResult.DataBind();
                this.btnSave.Visible = true;
            }
            catch { Response.Write("<script language=javascript>alert('请选择权限组名称!');</script>"); }
        }

        private void _DispRole()
        {
            TBaseData objData=new TBaseData();
            // Extra filter text for GetDataType, so only enabled groups are listed.
            objData.WhereStr = " and Enabled=1";
            DataSet ds = objData.GetDataType(TGlobal.C_RightsGroup);
            dgObj.DataSource = ds;
            dgObj.DataBind();
        }

        private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Both A and M are required here on the server, because the onclick guard set by
            // ISPower only runs in the browser.
            if (!TGlobal.HaveRight(Page, 11019, "A", "") || !TGlobal.HaveRight(Page, 11019, "M", ""))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('对不起！您没有权限...');</script>");
                return;
            }
            string sModelID = "";
            string sOpFlag = "", sRaFlag = "";
            string sOp, sRa;
            // Ids come comma-joined from the chkID checkboxes, and each id adds one op entry and
            // one ra entry, using 0 when its field was not posted. For example, "4,9" with only
            // op_4=1 and ra_9=1 posted gives "1/0" and "0/1" once the trailing slash is cut.
            if (Request.Form["chkID"] != null)
            {
                sModelID = Request.Form["chkID"].ToString();
                string[] iModelIDS = sModelID.Split(',');
            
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

                // With chkID present the loop runs at least once, so both strings are non-empty
                // and each ends in a "/" to be cut.
                if (sOpFlag != "")
                {
                    sOpFlag = sOpFlag.Substring(0, sOpFlag.Length - 1);
                    sRaFlag = sRaFlag.Substring(0, sRaFlag.Length - 1);
                }
            }

            string iobjID = dgObj.DataKeys[dgObj.SelectedIndex].ToString();
            // Passes the same ddlModel value that _DispRight used to load the grid, with "R" as
            // the type letter.
            if (new TRight().SaveForObj(iobjID, sModelID, sOpFlag, sRaFlag, "R", Convert.ToInt32(ddlModel.SelectedValue)))
            {                
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('成功保存权限配置数据！');</script>");
                this._DispRight();
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('[警告] 保存权限配置数据出错，操作失败......');</script>");
            }
        }

        private void ddlModel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this._DispRight();
        }

        private void dgRole_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this._DispRight();
        }

        /// <summary>
        /// The group grid's selection event goes to dgRole_SelectedIndexChanged, which, like the
        /// module list's handler, only calls _DispRight.
        /// </summary>
        private void InitializeComponent()
        {    
            this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
            this.dgObj.SelectedIndexChanged += new System.EventHandler(this.dgRole_SelectedIndexChanged);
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
            TGlobal.HaveRight(Page, 11019, "Q", "");
            if (!TGlobal.HaveRight(Page, 11019, "A", ""))
            {
                this.btnSave.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            if (!TGlobal.HaveRight(Page, 11019, "M", ""))
            {
                this.btnSave.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            TGlobal.HaveRight(Page, 11019, "D", "");
            TGlobal.HaveRight(Page, 11019, "C", "");
        }
        #endregion
        private void ModelBind()
        {
            // Only top-level modules, those whose PModelID is null or 0, are offered.
            ddlModel.DataSource = DBClass.dataSetQuery("select * from tModel where PModelID is null or PModelID=0");
            ddlModel.DataTextField = "ModelName";
            ddlModel.DataValueField = "ModelID";
            ddlModel.DataBind();
        }
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs before the postback check, so the save-button guard is rebuilt on every
            // request.
            ISPower();
            if (!IsPostBack)
            {
                this.btnClose.Attributes.Add("onclick", "window.close();");
                ModelBind();
                _DispRole();
            }
            lblResult.Text = "";
        }
    }
