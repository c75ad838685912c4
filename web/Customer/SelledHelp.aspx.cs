using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Customer_SelledHelp : PageBase
{ 
    TAfterService TService;
    
    private void Page_Load(object sender, System.EventArgs e)
    {
        if(!IsPostBack)
        {
            btnClose.Attributes.Add("onclick","javascript:var proList=document.all.R.value;window.returnValue=proList;window.close();");
			if (Session["EmpName"] != null)
				tbLogMan.Text =Session["EmpName"].ToString();
            ibnSave.Attributes.Add("onclick","return SaveClick()");
            ibnEdit.Attributes.Add("onclick","return SaveClick()");
            EditState();
			ISPower();
        }
    }
    #region Web 窗体设计器生成的代码
    override protected void OnInit(EventArgs e)
    {
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {    
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        this.ibnEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEdit_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
    }
    #endregion
    //编辑状态
    private void EditState()
    {
        if (Request.Params["ServiceID"] != null)//编辑
        {
            ibnSave.Visible = false;
            ibnEdit.Visible = true;
            ibtnDel.Visible=true; 
            lbID.Text = Request.Params["ServiceID"];
            TService = new TAfterService(Convert.ToInt32(lbID.Text));
            GiveValue();
        }
        else
        {
            TService=new TAfterService();
        }
    }
		
	//显示内容
	private void GiveValue()
	{
		TService.Refurbish();
		tbTitle.Text=TService.ServeTitle;
		tbContent.Text=TService.ServeContent;
		tbCustID.Text=TService.CustID.ToString();
		tbCustName.Text=TService.CustName;
		tbJoinMan.Text=TService.ServeJoinMan;
		tbLogMan.Text=TService.ServeLogMan;
		tbTime.Date=DateTime.Parse(TService.ServeTime);
	}
    #region ---------修改帮助记录--------
    private void ibnEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        TService = new TAfterService(Convert.ToInt32(lbID.Text));
        StringBuilder sb=new StringBuilder();
        sb.Append("CustomerID="+SqlInt(tbCustID.Text)+",");
        sb.Append("Title='"+tbTitle.Text.Replace("'","''")+"',");
        sb.Append("ServiceDate='"+tbTime.Date+"',");
        sb.Append("Content='"+tbContent.Text.Replace("'","''")+"',");
        sb.Append("Operator='"+tbJoinMan.Text.Replace("'","''")+"',");
        sb.Append("WriteMan='"+tbLogMan.Text.Replace("'","''")+"'");
        if (TService.Update(sb.ToString()) == 0)
        {
            R.Text = "ok";
            Response.Write("<script language=javascript>alert('修改成功！');history.go(-1);</script>");
            return;
        }
        else
        {
            Response.Write("<script language=javascript>alert('修改失败！');history.go(-1);</script>");
            return;
        }
    }
    
    #endregion

    #region-------添加帮助记录------
    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        TService = new TAfterService();
        string strName = "CustomerID,Title,ServiceDate,Content,Operator,WriteMan";
        string strValue = "{0},'{1}','{2}','{3}','{4}','{5}'";
        strValue=string.Format(strValue,SqlInt(tbCustID.Text),tbTitle.Text.Replace("'","''"),tbTime.Date,tbContent.Text.Replace("'","''"),tbJoinMan.Text.Replace("'","''"),tbLogMan.Text.Replace("'","''"));
        if (TService.Add(strName, strValue) == 0)
        {
            R.Text = "ok";
            ReSetBind();
            Response.Write("<script language=javascript>alert('添加成功！');history.go(-1);</script>");
            return;
        }
        else
        {
            Response.Write("<script language=javascript>alert('添加失败！');history.go(-1);</script>");
            return;
        }
    }
    #endregion

    private static string SqlInt(string text)
    {
        int value;
        if (text != null && int.TryParse(text.Trim(), out value))
            return value.ToString();
        return "NULL";
    }
    
	#region ---------删除帮助记录-------
	private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		if(!TGlobal.HaveRight(this.Page ,19005,"D",""))
		{
			Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
			return;
		}
        TService = new TAfterService(Convert.ToInt32(lbID.Text));
		if(TService.Delete()==0)
		{
            Response.Write("<script language=javascript>alert('删除成功！');window.returnValue='ok';window.close();</script>");
            return;
		}
		else
		{
			Response.Write("<script language=javascript>alert('删除失败！可能其他地方正在使用。');</script>");
		}
	}
	#endregion
	
	#region ------------权限---------------
	private void ISPower()
	{
		if(!TGlobal.HaveRight(this.Page ,19005,"D",""))
		{
			ibtnDel.Attributes.Add("onclick","alert('对不起！您没有权限...'); return false;");
		}
		else
			ibtnDel.Attributes.Add("onclick","return confirm('是否确定要删除？')");
	}
    #endregion
    private void ReSetBind()
    {
        tbTitle.Text ="";
        tbContent.Text ="";
        tbCustID.Text ="";
        tbCustName.Text ="";
        tbJoinMan.Text="";
        tbLogMan.Text="";
        tbTime.Date = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
    }
}
