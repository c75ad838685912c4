/*
 * Lets a user pick a module in dgModel and an object type in ObjType, shows the rights for that
 * pair in dgResult, and saves edits posted back from that grid. Page_Load binds the module list
 * once, and each selection change goes through _DispRight to rebind the rights grid and show the
 * save button. btnSave_Click reads the ticked chkID values and their matching op_ and ra_ fields,
 * packs them into slash-separated flag strings and passes them with the selected module key to
 * TRight.SaveForModel. ISPower runs on every request and guards the save button in the browser
 * using the same right code and A/M letters that are checked again on the server.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

    public partial class Power_RightSetModel : PageBase
    {
        private void _DispModel()
        {
            dgModel.DataSource = new TRight().getModel();
            dgModel.DataBind();
        }

        private void _DispRight()
        {
            try
            {
                // With no module row selected, SelectedIndex is -1 and the DataKeys lookup throws,
                // so the catch shows the "select a module first" alert instead of an error page.
                dgResult.DataSource = new TRight().getOneModelsRight(Int32.Parse(dgModel.DataKeys[dgModel.SelectedIndex].ToString()), ObjType.SelectedItem.Value);
                dgResult.DataBind();
                this.btnSave.Visible = true;
            }
            catch { Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('[警告] 请先选择相应的模块....');</script>"); }
        }

        private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Saving needs both the A and the M right; lacking either one stops here before any
            // form data is read.
            if (!TGlobal.HaveRight(Page, 11021, "A", "") || !TGlobal.HaveRight(Page, 11021, "M", ""))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('对不起！您没有权限...');</script>");
                return;
            }
            string sModelID = "";
            string sOpFlag = "", sRaFlag = "";
            string sOp, sRa;
            // Ticked checkboxes that share the name chkID arrive as one comma-joined string such
            // as "3,7"; with none ticked the key is absent and all three strings reach
            // SaveForModel empty.
            if (Request.Form["chkID"] != null)
            {
                sModelID = Request.Form["chkID"].ToString();
                string[] iModelIDS = sModelID.Split(',');
            
                // Each id adds exactly one entry to both flag strings, using 0 where the field was
                // not posted, so positions line up with sModelID. For example, op_3=1, ra_3=1, no
                // op_7 and ra_7=1 give "1/0/" and "1/1/".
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

                // Split always yields at least one element, so both strings end in "/" here, and
                // the trailing slash is cut: "1/0/" becomes "1/0".
                if (sOpFlag != "")
                {
                    sOpFlag = sOpFlag.Substring(0, sOpFlag.Length - 1);
                    sRaFlag = sRaFlag.Substring(0, sRaFlag.Length - 1);
                }
            }

            int iobjID = Int32.Parse(dgModel.DataKeys[dgModel.SelectedIndex].ToString());
            if (new TRight().SaveForModel(iobjID, sModelID, sOpFlag, sRaFlag, ObjType.SelectedItem.Value))
            {                
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('成功保存权限配置数据！');</script>");
                // Rebinds the grid from storage so it shows what was just saved.
                this._DispRight();
            }
            else
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "ee", "<script language=javascript>alert('[警告] 保存权限配置数据出错，操作失败......');</script>");
            }
        }

        private void dgModel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _DispRight();      
        }

        private void InitializeComponent()
        {    
            this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
            this.dgModel.SelectedIndexChanged += new System.EventHandler(this.dgModel_SelectedIndexChanged);
            ObjType.SelectedIndexChanged += new System.EventHandler(this.ObjType_SelectedIndexChanged);
        }

        #region"Web 窗体设计器生成的代码"
        
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so the click and selection handlers are attached
            // before postback events are raised.
            base.OnInit(e);
        }
        private void ISPower()
        {
            TGlobal.HaveRight(Page, 11021, "Q", "");
            // Missing either the A or the M right makes the save button's click show an alert and
            // return false, which cancels the postback in the browser.
            if (!TGlobal.HaveRight(Page, 11021, "A", ""))
            {
                this.btnSave.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            if (!TGlobal.HaveRight(Page, 11021, "M", ""))
            {
                this.btnSave.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
            TGlobal.HaveRight(Page, 11021, "D", "");
            TGlobal.HaveRight(Page, 11021, "C", "");
        }
        private void ObjType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _DispRight();
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                this.btnClose.Attributes.Add("onclick", "window.close();");
                _DispModel();
            }
            // Runs on postbacks too, so the label and the save-button guard are reset on every
            // request.
            lblResult.Text = "";
            ISPower();
        }
    }
