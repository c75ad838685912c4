using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Beldador.Storage;

/// <summary>
/// 维护费用（只读）：KeepFeeList 双击打开 KeepFeeShow.aspx?FeeID=；修改、删除、审核在 KeepFee.aspx?FeeID=
/// </summary>
public partial class Customer_KeepFeeShow : PageBase
{
    private void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            btnClose.Attributes.Add("onclick", "window.close();");
            if (Request.Params["FeeID"] != null)
            {
                TKeepFee KFExp = new TKeepFee(Convert.ToInt32(Request.Params["FeeID"]));
                tbCustName.Text = KFExp.CustomerName;
                tbEmpName.Text = KFExp.UserMan;
                tbTypeName.Text = DataValue(KFExp.GetListClass(TGlobal.C_FeeType), KFExp.FeeTypeID);
                tbKeepMoney.Text = KFExp.UseMoney.ToString();
                tbPayType.Text = DataValue(KFExp.GetListClass(TGlobal.C_GathType), KFExp.PayType);
                tbTime.Text = KFExp.UseDate == "" ? "" : DateTime.Parse(KFExp.UseDate).ToString("yyyy-MM-dd");
                tbStates.Text = KFExp.States == 1 ? "已审核" : "未审核";
                tbContent.Text = KFExp.Memo;
            }
        }
    }

    // 基础数据的名称
    private static string DataValue(DataSet ds, int iDataID)
    {
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (dr["DataID"].ToString() == iDataID.ToString())
            {
                return dr["DataValue"].ToString();
            }
        }
        return "";
    }
}
