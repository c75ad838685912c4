using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ZDClass;
using Com.Beldador.Storage;

/// <summary>
/// BaseDataEdit：基础数据（tBaseData）的新增与修改，由 BaseData.ascx / ProcBaseData.ascx 以对话框打开
/// 参数：UpDataType=add|updata，Id（修改时），DataType，GoodsType（型号规格所属的类别 tBaseDataTree.DataID，可空）
/// </summary>
public class Config_BaseDataEdit : PageBase
{
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label lbType;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
    protected xImageButton.MouseImage ImageButton1;
    protected xImageButton.MouseImage btnClose;
    protected System.Web.UI.WebControls.TextBox R;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    TBaseData baseData;
    string Type;
    string Id;
    string DataType;
    string GoodsType;

    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }

    private void InitializeComponent()
    {
        this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
        Type = Request.Params["UpDataType"];
        Id = Request.Params["Id"];
        DataType = Request.Params["DataType"];
        GoodsType = Request.Params["GoodsType"];
        if (!IsPostBack)
        {
            ImageButton1.Attributes.Add("onclick", "return SaveClick()");
            btnClose.Attributes.Add("onclick", "window.close();return false;");
            lbType.Text = DataType;
            if (Type == "updata")
            {
                Label1.Text = "修改";
                this.baseData = new TBaseData(int.Parse(Id));
                SqlDataReader DR = this.baseData.getObjInfo();
                string mEnab = "1";
                if (DR.Read())
                {
                    TextBox1.Text = DR["DataValue"].ToString();
                    mEnab = DR["Enabled"].ToString();
                }
                DR.Close();
                DBClass.CloseConnection();
                RadioButtonList1.SelectedIndex = mEnab == "1" ? 0 : 1;
            }
            else
            {
                Label1.Text = "新增";
            }
        }
    }

    private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        int mEnab = this.RadioButtonList1.Items[0].Selected ? 1 : 0;
        string sValue = TextBox1.Text.Trim().Replace("'", "''");
        int iResult;
        if (Type == "updata")
        {
            this.baseData = new TBaseData(int.Parse(Id));
            iResult = this.baseData.Update(string.Format("DataValue='{0}',Enabled={1}", sValue, mEnab));
        }
        else
        {
            int iGoodsID;
            string sGoodsID = int.TryParse(GoodsType, out iGoodsID) ? iGoodsID.ToString() : "null";
            this.baseData = new TBaseData();
            iResult = this.baseData.Add("DataValue,Enabled,DataType,GoodsID", string.Format("'{0}',{1},{2},{3}", sValue, mEnab, int.Parse(lbType.Text), sGoodsID));
        }
        if (iResult == 0)
        {
            R.Text = "ok";
            Page.ClientScript.RegisterStartupScript(GetType(), "done", "alert('" + (Type == "updata" ? "修改成功！" : "添加成功！") + "');window.returnValue='ok';fnRefreshOpener();window.close();", true);
        }
        else
        {
            Response.Write("<script language=javascript>alert('" + (Type == "updata" ? "修改失败！" : "添加失败！") + "');</script>");
        }
    }
}
