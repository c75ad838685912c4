/*
 * Edits the rows of table tBaseDataTree that have one DataType, a tree whose rows point to their
 * parent through ParentDataID. The host sets DataType, TreeRootName and Url. Page_Load then labels
 * the control through InitType, scopes the tree to that DataType and reads the id query value into
 * DataID. The add button prepares a new child entry, save inserts or updates, and delete removes
 * the node and redirects to a neighbouring one. The chosen parent is carried between requests in
 * ViewState["PcompId"].
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using ZDClass;
using Com.Beldador.Storage;

public partial class Config_tBaseDataTree : UserControlBase
{ 

	protected int _DataType;
	protected string _TreeRootName;
	protected string _Url;
	/// <summary>
	/// This is the node being edited, read from the id query value on each load; 0 means a new
	/// top-level entry.
	/// </summary>
	private int DataID;
	private TCompBase dataTree;
	private string sType;

	/// <summary>
	/// In edit mode ("修改") the first click switches to add mode and shows the current value as the
	/// parent, because Data_save inserts the new row under DataID; the value box is then cleared
	/// for the new entry.
	/// </summary>
	private void IButAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
        if (this.IButAdd.AlternateText != "新增")
        {
            this.IButAdd.AlternateText = "新增";
            if (TxtPid.Text == "" | TxtPid.Text == null)
            {
                TxtPid.Text = "总" + sType;
            }
            else
            {
                TxtPid.Text = TxtmValue.Text;
            }
        }
		TxtmValue.Text = "";
	}
	public void Data_save()
	{
		dataTree = new TCompBase("tBaseDataTree", "DataID",DataID);
		// This is the parent id chosen at load; an empty value becomes the SQL literal null, so an
		// update clears the parent.
		string pcompId = this.ViewState["PcompId"].ToString();
        if (pcompId == null | pcompId == "") pcompId = "null";
		if (TxtmValue.Text == "" | TxtmValue==null)
		{
			Response.Write("<script language=javascript>alert('数据值不能为空!')</script>");
			return;
		}
        if (this.IButAdd.AlternateText == "修改")
        {
            StringBuilder setClause = new StringBuilder();
            setClause.Append("ParentDataID = " + pcompId + ",");
            // Doubling single quotes keeps the text inside the SQL string literal, so it's becomes
            // 'it''s'.
            setClause.Append("DataValue = '" + TxtmValue.Text.Replace("'", "''") + "'");

            dataTree.Update(setClause.ToString(), "DataID = " + DataID);
            Response.Write("<script language=javascript>window.location.href=window.location.href;window.location.reload;</script>");
            return;
        }


		StringBuilder values = new StringBuilder();
        // The new row goes under the node currently shown, or at the top level when DataID is 0;
        // for node 7 and DataType 12 the values read 7,'Oak',12.
        if (DataID == 0)
        {
            values.Append("null,");
        }
        else
        {
            values.Append(DataID + ",");
        }
		values.Append("'" + TxtmValue.Text.Replace("'", "''") + "'");
		values.Append("," + _DataType);
		dataTree.Add("ParentDataID,DataValue,DataType", values.ToString());
        // The redirect target is the DataID in the last row this query returns for the DataType.
        DataSet ds = DBClass.dataSetQuery("select DataID from tBaseDataTree where DataType = " + _DataType);
        DataTable dt = ds.Tables[0];
        int Count = dt.Rows.Count;
        string id = dt.Rows[Count - 1][0].ToString();
        ds.Dispose();
        dt.Dispose();
        Response.Redirect(_Url + "?id=" + id);
	}

	private void IButDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		dataTree = new TCompBase("tBaseDataTree", "DataID",DataID);
		dataTree.Delete();
        DataSet ds = DBClass.dataSetQuery("select DataID from tBaseDataTree where DataType = " + _DataType);
        DataTable dt = ds.Tables[0];
        int i;
        for (i = 0; i < dt.Rows.Count; i++)
        {
            // This finds the first id above the deleted one. For rows 3, 5, 9 with 7 deleted, i
            // stops at 2 and the page moves to row 1, id 5. If no id is larger, i ends at Count
            // and the last row is used.
            if (int.Parse(dt.Rows[i][0].ToString()) > DataID)
            {
                break;
            }
        }
        ds.Dispose();
        dt.Dispose();
        if (dt.Rows.Count != 0)
        {
            Response.Write("<script language=javascript>window.location.href='" + _Url + "?id=" + int.Parse(dt.Rows[i > 0 ? i - 1 : 0][0].ToString()) + "';window.location.reload;</script>");
        }
    }

	private void IButSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
	{
		Data_save();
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
		this.IButAdd.Click += new System.Web.UI.ImageClickEventHandler(this.IButAdd_Click);
		this.IButSave.Click += new System.Web.UI.ImageClickEventHandler(this.IButSave_Click);
		this.IButDel.Click += new System.Web.UI.ImageClickEventHandler(this.IButDel_Click);
	}
	#endregion

    public void InitInput()
    {
        
        // A null ParentDataID reads back as an empty string, which marks a top-level node.
        if (TreeDataBase(DataID, "ParentDataID") == "" || TreeDataBase(DataID, "ParentDataID") == null)
        {
            TxtPid.Text = "总" + sType;
            this.ViewState["PcompId"] = "";
        }
        else
        {
			int parentid=int.Parse(TreeDataBase(DataID, "ParentDataID"));
            TxtPid.Text = TreeDataBase(int.Parse(TreeDataBase(DataID, "ParentDataID")), "DataValue");
            this.ViewState["PcompId"] = parentid;
        }
        TxtmValue.Text = TreeDataBase(DataID, "DataValue");
    }
	public void InitType(int iDataType)
	{
		
        // Values other than 0, 1 and 2 leave sType null and the labels unchanged, so the root name
        // becomes just "总".
        switch (iDataType) 
		{
			case 0:	sType = "产品类别(实木/家具)";
						this.Label1.Text = "产品类别(实木/家具)";
						this.Label2.Text = "产品类别(实木/家具)";
						this.Label3.Text = "产品类别(实木/家具)";
						break;
			case 1:	sType = "半成品类别";
						this.Label1.Text = "半成品类别";
						this.Label2.Text = "半成品类别";
						this.Label3.Text = "半成品类别";
						break;
			case 2:	sType = "原材料类别";
						this.Label1.Text = "原材料类别";
						this.Label2.Text = "原材料类别";
						this.Label3.Text = "原材料类别";
						break;
			
		}
	}
	#region  属性
	public int DataType
	{
		get{return _DataType;}
		set{	_DataType = value;}
	}
	public string TreeRootName
	{
		get{return _TreeRootName;}
		set{	_TreeRootName = value;}
	}
	public string Url
	{
		get{return _Url;}
		set{	_Url = value;}
	}
	#endregion
	private void Page_Load(object sender, System.EventArgs e)
	{
        InitType(_DataType);        
        TreeView1.TableName = "tBaseDataTree";
        TreeView1.ParentIDColName = "ParentDataID";
        TreeView1.IDColName = "DataID";
        TreeView1.NameColnm = "DataValue";
        TreeView1.CheckBox = false;
        TreeView1.Expanded = true;
        TreeView1.IsCreatTree = true;
        TreeView1.MyUrl = _Url;
        TreeView1.RootName = _TreeRootName;
        TreeView1.Swhere = " and DataType = " + _DataType;
        // This root label, built from sType, takes the place of the TreeRootName assigned above.
        TreeView1.RootName = "总" + sType;

        if (Request.Params["id"] == null)
        {
            this.ViewState["PcompId"] = "";
            return;
        }
        // The literal id "null" opens a blank top-level entry in add mode.
        if (Request.Params["id"].ToString() == "null")
        {
            DataID = 0;
            TxtPid.Text = "总" + sType;
            this.ViewState["PcompId"] = "";

            IButSave.Visible = true;
            IButAdd.Visible = true;
            this.IButAdd.AlternateText = "新增";
        }
        else
        {

            DataID = int.Parse(Request.Params["id"].ToString());
            
            // Inputs are filled only on the first load, so a postback keeps the user's edits.
            if (!Page.IsPostBack)
            {
                IButSave.Visible = true;
                IButAdd.Visible = true;
                IButDel.Visible = true;
                this.IButAdd.AlternateText = "修改";
                InitInput();
            }
        }
	}

	/// <summary>
	/// Returns one column, as text, of the first row TCompBase gives for TreeID; an empty result
	/// table makes Rows[0] throw.
	/// </summary>
	public string TreeDataBase(int TreeID,string ColName)
	{
		dataTree = new TCompBase("tBaseDataTree","DataID",TreeID);
		DataSet ds = dataTree.getCompList();
		DataTable dt = ds.Tables[0];

		string keyStr=dt.Rows[0][ColName].ToString();
		ds.Dispose();
		dt.Dispose();
		return keyStr;
	}
}
