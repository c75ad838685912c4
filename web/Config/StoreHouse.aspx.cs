/*
 * Edits a tree of store houses kept in tStoreHouse: the form shows one row's fields, a tree built
 * from all rows links each node back to this page with ?ID=, and image buttons add, save or delete
 * rows. Page_Load fills the form on first load and rebuilds the tree whenever txStatus holds "ok".
 * The add buttons only clear the form and set txStatus to "0" or "1". ibnSave_Click reads that
 * flag to choose an insert or an update through UpdateHouse, then sets "ok" and calls Page_Load
 * again so the tree is rebuilt in the same request. Numbers and text reach SQL through ToSqlNumber
 * and ToSqlText.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;

public partial class Config_StoreHouse : PageBase
{
	private void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面
		if(!IsPostBack)
		{
			// The ID query string picks the row to show; with no ID the first row of the
			// unfiltered select is shown instead, and its ID is kept in txID for later saves and
			// deletes.
			txID.Value=Request.QueryString["ID"];
			if(txID.Value!="")
			{
				// The ID goes through ToSqlNumber, so only a number or the word null reaches the
				// query.
				DataView dv=new DataView(db.SelectDataBase("select * from tStoreHouse where StoreHouseID="+ToSqlNumber(txID.Value,"null")).Tables[0]);

				// txParentID keeps the shown row's parent, which an add with status "0" uses as
				// the new row's parent; a DBNull parent becomes an empty string here.
				txParentID.Value=dv[0]["ParentHouseID"].ToString();
				tbHouseName.Text=dv[0]["HouseName"].ToString();
				tbJoinMan.Text=dv[0]["DutyMan"].ToString();
				tbArea.Text=dv[0]["AreaNums"].ToString();
				tbMemo.Text=dv[0]["Memo"].ToString();	
			}
			else
			{
				DataView dv=new DataView(db.SelectDataBase("select * from tStoreHouse").Tables[0]);
				if(dv.Count!=0)
				{				
					txID.Value=dv[0]["StoreHouseID"].ToString();
					txParentID.Value=dv[0]["ParentHouseID"].ToString();
					tbHouseName.Text=dv[0]["HouseName"].ToString();
					tbJoinMan.Text=dv[0]["DutyMan"].ToString();
					tbArea.Text=dv[0]["AreaNums"].ToString();
					tbMemo.Text=dv[0]["Memo"].ToString();	
				}
			}

			// ds must be loaded before AddTreeRoot runs, because AddTreeRoot and AddTree read only
			// ds.Tables[0].
			ds=db.SelectDataBase("select * from tStoreHouse");
			AddTreeRoot(null,TreeView1);

            // The client handler returns the confirm result, so declining cancels the postback.
            ibtnDel.Attributes.Add("onClick", "return confirm('确定要删除吗？')");
            ISPower();
		}
		else // 页面转发
		{
			// The posted txStatus is "ok" when it is left over from an earlier save or delete, or
			// when one of those handlers has just set it before calling Page_Load; the tree is
			// cleared first so its nodes are not added twice.
			if(txStatus.Value=="ok")
			{
				TreeView1.Nodes.Clear();
			
				ds=db.SelectDataBase("select * from tStoreHouse");
				AddTreeRoot(null,TreeView1);
			}
		}
	}
    #region 属性
    protected IXRIRA.WebComponents.kPopupWin KPopupWin1;
    protected System.Web.UI.WebControls.TextBox R;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txID;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txParentID;
    protected System.Web.UI.HtmlControls.HtmlInputHidden txStatus;
    protected IXRIRA.WebComponents.xMouseImage ibnEditUp;
    protected IXRIRA.WebComponents.xMouseImage ibnEditDown;
    protected IXRIRA.WebComponents.xMouseImage ibnSave;
    protected IXRIRA.WebComponents.xMouseImage ibtnDel;
    protected Microsoft.Web.UI.WebControls.TreeView TreeView1;
    protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
    protected System.Web.UI.WebControls.TextBox tbHouseName;
    protected System.Web.UI.WebControls.TextBox tbJoinMan;
    protected System.Web.UI.WebControls.TextBox tbArea;
    protected System.Web.UI.WebControls.TextBox tbMemo;
    #endregion

	private ZDClass.Database db=new ZDClass.Database();
	/// <summary>
	/// Shared by Page_Load and the tree builders; it holds the latest select of all tStoreHouse
	/// rows.
	/// </summary>
	private DataSet ds=new DataSet();
	
    #region 方法
    #region 第二步方法
    ///   <summary> 
    ///   把一个数据集中所有数据绑定到一个树形结构上 
    ///   </summary> 
    ///   <param   name= "ParentID" > 父节点ID </param>
    private   void   AddTree(int   ParentID,Microsoft.Web.UI.WebControls.TreeNode   child,Microsoft.Web.UI.WebControls.TreeView   Tr) 
    { 
        //构造过滤当前父节点ParentID的表 
        DataView dvTemp   =   new   DataView(ds.Tables[0]);
        // Only direct children of ParentID pass the filter. Each is added under child, or under
        // the tree root when child is null, and is then recursed into, so the subtree is built
        // depth first; rows 1 (no parent), 2 (parent 1) and 3 (parent 2) give 1 > 2 > 3.
        dvTemp.RowFilter   =   "ParentHouseID = " + ParentID.ToString();

        //添加root子节点 
        foreach (DataRowView row in dvTemp)  //遍历表 
        { 
            //添加数据对象中的每一条数据 
            Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode(); 
            node.Text = row["HouseName"].ToString();
            string strHouseID=row["StoreHouseID"].ToString();
            node.NavigateUrl="StoreHouse.aspx?ID="+strHouseID;
            //如果父节点是根 
            if (child==null) 
            { 
                Tr.Nodes.Add(node); // 添加进根（root为总节点） 
                AddTree(int.Parse(row["StoreHouseID"].ToString()),node,Tr);   //子节点可能下面还有节点，在次时调用递归
            } 
            else //否则是子节点 
            { 
                child.Nodes.Add(node);   //添加进子节点集合 
                AddTree(int.Parse(row["StoreHouseID"].ToString()),node,Tr);   //子节点可能下面还有节点，在次时调用递归 
            } 
            node.Expanded   =   true;     //子节点的复选框展开 
        } 
    } 
	/// <summary>
	/// Walks every row but, with child null, keeps only rows whose ParentHouseID is DBNull
	/// (ToString gives "") as top-level nodes and hands each to AddTree; rows with a parent are
	/// reached only through that recursion.
	/// </summary>
	private   void   AddTreeRoot(Microsoft.Web.UI.WebControls.TreeNode   child,Microsoft.Web.UI.WebControls.TreeView   Tr) 
	{ 
		//构造过滤当前父节点ParentID的表 
		DataView dvTemp   =   new   DataView(ds.Tables[0]);
	
		//添加root子节点 
		foreach (DataRowView row in dvTemp)  //遍历表 
		{ 
			//添加数据对象中的每一条数据 
			Microsoft.Web.UI.WebControls.TreeNode node = new Microsoft.Web.UI.WebControls.TreeNode(); 
			node.Text = row["HouseName"].ToString();
			string strHouseID=row["StoreHouseID"].ToString();
			node.NavigateUrl="StoreHouse.aspx?ID="+strHouseID;
			//如果父节点是根 
			if (child==null) 
			{ 
				//在treeView中，一个根节点必须连带所有节点，也只是说，如果有N个根节点
				//那也要把它的孩子写上，（写上之后便可能：子节点下还要建立子节点--递归） 
				if(row["ParentHouseID"].ToString()=="")
				{
					Tr.Nodes.Add(node); // 添加进根（root为总节点） 
					AddTree(int.Parse(row["StoreHouseID"].ToString()),node,Tr);   //子节点可能下面还有节点，在次时调用递归
				}

			} 
			else //否则是子节点 
			{ 
				child.Nodes.Add(node);   //添加进子节点集合 
				AddTree(int.Parse(row["StoreHouseID"].ToString()),node,Tr);   //子节点可能下面还有节点，在次时调用递归 
			} 
			node.Expanded   =   true;     //子节点的复选框展开 
		} 
	}
    #endregion
    #region 保存，编辑，删除方法

    /// <summary>
    /// Prepares an add under the shown row: status "1" makes ibnSave_Click insert with txID as the
    /// parent. Nothing is written until save.
    /// </summary>
    private void ibnEditDown_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        tbHouseName.Text="";
        tbJoinMan.Text="";
        tbArea.Text="";
        tbMemo.Text="";
        // 数据库操作放在解发事件的外面处理,所以新增时必须传递一些标志过来
        txStatus.Value="1";
    }

    /// <summary>
    /// Prepares an add beside the shown row: status "0" makes ibnSave_Click insert with txParentID
    /// as the parent, or with a null parent when the shown row is top-level.
    /// </summary>
    private void ibnEditUp_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        tbHouseName.Text="";
        tbJoinMan.Text="";
        tbArea.Text="";
        tbMemo.Text="";
        // 数据库操作放在解发事件的外面处理,所以新增时必须传递一些标志过来
        txStatus.Value="0";
	}

    private void ibnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Saving always needs the M right, and either add status also needs A; the server repeats
        // here the checks that ISPower sets up on the client.
        if(!TGlobal.HaveRight(this.Page, 11004, "M", "") || ((txStatus.Value=="0" || txStatus.Value=="1") && !TGlobal.HaveRight(this.Page, 11004, "A", "")))
        {
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","对不起!您没有权限...",200,150);
            return;
        }
        if(tbHouseName.Text=="")
        {
            ZDClass.Tools.ShowMessage(KPopupWin1,"提示","库房名称不能为空！",200,150);
            return;
        }
        string strParentHouseID;
        string strAreaNums;
        if(txStatus.Value=="0")
        {
            // An empty parent becomes null, which makes the new row top-level; an empty area
            // becomes 0.
            strParentHouseID=(txParentID.Value=="")?"null":txParentID.Value;
            strAreaNums=(tbArea.Text=="")?"0":tbArea.Text;
            UpdateHouse(true,"",strParentHouseID,tbHouseName.Text,tbJoinMan.Text,strAreaNums,tbMemo.Text);
            txStatus.Value="ok";
            // IsPostBack is true here, so Page_Load takes its postback branch and, seeing "ok",
            // rebuilds the tree from the new data.
            this.Page_Load(null,null);
        }
        else if(txStatus.Value=="1")
        {
            strAreaNums=(tbArea.Text=="")?"0":tbArea.Text;
            UpdateHouse(true,"",txID.Value,tbHouseName.Text,tbJoinMan.Text,strAreaNums,tbMemo.Text);
            txStatus.Value="ok";
            this.Page_Load(null,null);
        }
        else
        {
            strAreaNums=(tbArea.Text=="")?"0":tbArea.Text;
            // Any other status, including "ok" or empty, updates the shown row by txID.
            UpdateHouse(false,txID.Value,"",tbHouseName.Text,tbJoinMan.Text,strAreaNums,tbMemo.Text);
            txStatus.Value="ok";
            this.Page_Load(null,null);
        }
    }

    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
		// Only the shown row is deleted; rows whose ParentHouseID points to it are not touched
		// here.
		db.UpdateDataBase("delete from tStoreHouse where StoreHouseID="+ToSqlNumber(txID.Value,"null"));

		// 删除以后属性复位
		txID.Value="";
		DataView dv=new DataView(db.SelectDataBase("select * from tStoreHouse").Tables[0]);

		// The form then shows the first remaining row; with no rows left, txID stays empty and the
		// other inputs keep the deleted row's values.
		if(dv.Count!=0)
		{
			txID.Value=dv[0]["StoreHouseID"].ToString();
			txParentID.Value=dv[0]["ParentHouseID"].ToString();
			tbHouseName.Text=dv[0]["HouseName"].ToString();
			tbJoinMan.Text=dv[0]["DutyMan"].ToString();
			tbArea.Text=dv[0]["AreaNums"].ToString();
			tbMemo.Text=dv[0]["Memo"].ToString();	
		}

	    txStatus.Value="ok";
        this.Page_Load(null,null);
    }

    //权限控制
    private void ISPower()
    {

        // Client handlers that alert and return false stop the add and save buttons from posting
        // back; the delete button is hidden instead.
        if (!TGlobal.HaveRight(this.Page, 11004, "A", ""))
        {
            ibnEditUp.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
            ibnEditDown.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
        }

        if (!TGlobal.HaveRight(this.Page, 11004, "M", ""))   // D=删除 A=增加 M=修改
        {
            ibnSave.Attributes.Add("onclick", "alert('对不起!您没有权限...');return false;");
        }

        if (!TGlobal.HaveRight(this.Page, 11004, "D", ""))   // D=删除 A=增加 M=修改
        {
            ibtnDel.Visible = false;
        }

    }


    #endregion
    #endregion

    #region Web 窗体设计器生成的代码
	/// <summary>
	/// InitializeComponent wires the click handlers before base.OnInit runs.
	/// </summary>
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
        this.ibnEditUp.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditUp_Click);
        this.ibnEditDown.Click += new System.Web.UI.ImageClickEventHandler(this.ibnEditDown_Click);
        this.ibnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibnSave_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
	}
	#endregion

    /// <summary>
    /// Returns whatever db.UpdateDataBase returns, and the callers ignore it. An insert uses
    /// ParentHouseID and ignores StoreHouseID; an update uses StoreHouseID and leaves the existing
    /// parent unchanged.
    /// </summary>
    private int UpdateHouse(bool IsAdd,string StoreHouseID,string ParentHouseID,string HouseName,string DutyMan,string AreaNums,string Memo)
    {
        StoreHouseID=ToSqlNumber(StoreHouseID,"null");
        ParentHouseID=ToSqlNumber(ParentHouseID,"null");
        AreaNums=ToSqlNumber(AreaNums,"0");
        HouseName=ToSqlText(HouseName);
        DutyMan=ToSqlText(DutyMan);
        Memo=ToSqlText(Memo);
        if(IsAdd)
        {
            return db.UpdateDataBase("insert into tStoreHouse(ParentHouseID,HouseName,DutyMan,AreaNums,Memo)"+
                "values("+ParentHouseID+",'"+HouseName+"','"+DutyMan+"',"+AreaNums+",'"+Memo+"')");
        }
        else
        {
            return db.UpdateDataBase("update tStoreHouse set HouseName='"+HouseName+"',DutyMan='"+DutyMan+"',"+
                "AreaNums="+AreaNums+",Memo='"+Memo+"' where StoreHouseID="+StoreHouseID);
        }
    }

    /// <summary>
    /// Parses with the invariant culture and NumberStyles.Number, which allows surrounding spaces,
    /// a sign, group separators and a decimal point, then writes the value back out; " 1,250.5 "
    /// becomes "1250.5", while "abc" or "" returns fallback.
    /// </summary>
    private static string ToSqlNumber(string value,string fallback)
    {
        decimal number;
        if(decimal.TryParse(value,NumberStyles.Number,CultureInfo.InvariantCulture,out number))
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }
        return fallback;
    }

    private static string ToSqlText(string value)
    {
        // Doubles single quotes so the value fits inside a quoted SQL literal, e.g. it's becomes
        // it''s; null becomes an empty string.
        return (value==null)?"":value.Replace("'","''");
    }
}
