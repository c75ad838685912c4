/*
 * Edits one base unit of measure for a goods type, together with its conversion units, inside a
 * dialog that returns a result to the window that opened it. When the query string carries an ID,
 * the unit is loaded and every conversion change goes straight to tUnitConversion, with ReallyBind
 * redrawing the grid from the database. Without an ID, conversions are kept in a DataTable in
 * ViewState and objDTBind redraws them. ibSave_Click then inserts the unit first and one
 * conversion row per buffered entry after it. Handlers that serve both modes tell them apart by
 * whether EditID.Text is empty.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Com.Beldador.Storage;
using ZDClass;		// 负责与数据库连接的类文件
using IXRIRA.WebComponents;

public partial class Config_AddSetUnit : PageBase //System.Web.UI.Page
{
    /// <summary>
    /// Reassigned before each group of database calls below, so it carries nothing from one handler
    /// to the next.
    /// </summary>
    TCompBase compBase;

    DataRow objDTDR;
    /// <summary>
    /// Starts empty on each request; handlers replace it with the buffered table from
    /// ViewState["objDT"], and objDTDR holds the row being added to that buffer.
    /// </summary>
    DataTable objDT = new DataTable();

    /// <summary>
    /// Fills the conversion-unit dropdown with the units of the goods type held in txGoodsType. The
    /// local objDT hides the field of the same name, so the ViewState buffer is not touched here.
    /// </summary>
    private void ddlBind()
    {
        System.Text.StringBuilder queryString = new System.Text.StringBuilder();
        queryString.Append("select ");
        queryString.Append("UnitID,UnitName,GoodsType");
        queryString.Append(" from ");
        queryString.Append("tUnit");
        queryString.Append(" where GoodsType=");
        queryString.Append(Convert.ToInt32(txGoodsType.Value));

        DataTable objDT = DBClass.dataSetQuery(queryString.ToString()).Tables[0];
        Ddl.DataTextField = "UnitName";
        Ddl.DataValueField = "UnitID";
        Ddl.DataSource = objDT;
        Ddl.DataBind();
    }

    private void ddlTypeID_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        ddlBind();
    }

    private void DgUnit_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        this.DgUnit.EditItemIndex = -1;
        ReallyBind();
        
    }

    private void DgUnit_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        // Entering or leaving edit mode needs a rebind so the chosen row is redrawn with or
        // without its text box.
        this.DgUnit.EditItemIndex = e.Item.ItemIndex;
        ReallyBind();
    }

    private void DgUnit_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        if (e.CommandName == "DEL")
        {
            // The row's data key is used as the ConvID of the conversion to remove.
            int ConvID = Convert.ToInt32(this.DgUnit.DataKeys[e.Item.ItemIndex]);

            if (this.EditID.Text != "")
            {
                // In edit mode the conversion is deleted from tUnitConversion at once and the grid
                // reloaded from the database.
                compBase = new TCompBase("tUnitConversion", "ConvID", ConvID);
                compBase.Delete();
                ReallyBind();
            }
            else
            {
                // In new mode only the buffered row is removed; objDT is the same object ViewState
                // holds, so objDTBind sees the removal without the table being stored again.
                objDT = (DataTable)ViewState["objDT"];
                for (int i = 0; i <= objDT.Rows.Count - 1; i++)
                {
                    if (Convert.ToInt32(objDT.Rows[i]["ConvID"]) == ConvID)
                    {

                        objDT.Rows[i].Delete();
                        break;
                    }
                }

                this.objDTBind();

            }

            R.Text = "ok";
        }
    }

    private void DgUnit_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        string id = e.Item.Cells[1].Text;

        // ItemIndex is -1 for header and footer, so only data rows get a confirm on Button1,
        // unless their second cell equals the grid's HideText, in which case the third and fourth
        // cells are blanked instead.
        if (e.Item.ItemIndex != -1)
        {
            if (id != this.DgUnit.HideText)
            {
                System.Web.UI.WebControls.Button button1;
                button1 = (System.Web.UI.WebControls.Button)(e.Item.FindControl("Button1"));
                button1.Attributes.Add("onclick", "return confirm('你确定要删除吗？');");
            }
            else
            {
                e.Item.Cells[2].Text = "";
                e.Item.Cells[3].Text = "";
            }
        }
    }

    private void DgUnit_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        // Moves to the new page and redraws through the grid's own BindGrid.
        this.DgUnit.CurrentPageIndex = e.NewPageIndex;
        this.DgUnit.BindGrid();
    }

    private void DgUnit_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
        int convId;
        convId = Convert.ToInt32(this.DgUnit.DataKeys[e.Item.ItemIndex].ToString());

        System.Web.UI.WebControls.TextBox textBox1;
        textBox1 = (System.Web.UI.WebControls.TextBox)(e.Item.FindControl("tbNums"));
        string numsText = textBox1.Text.Trim().Replace("'", "''");

        int iNums;
        // Text that does not parse as an integer is refused before any database call; both this
        // path and the update below leave edit mode and rebind.
        if (!int.TryParse(numsText, out iNums))
        {
            Response.Write("<script language=javascript>alert('修改失败！');history.go(-1);</script>");
            this.DgUnit.EditItemIndex = -1;
            ReallyBind();
            return;
        }

        string colNameValue = "Nums=" + iNums;

        compBase = new TCompBase("tUnitConversion", "ConvID", convId);
        // A return of 0 from Update is treated as success here and in the other handlers.
        if (compBase.Update(colNameValue) == 0)
        {

            R.Text = "ok";

            Response.Write("<script language=javascript>alert('修改成功！');</script>");
            this.DgUnit.EditItemIndex = -1;
            ReallyBind();
        }
        else
        {
            Response.Write("<script language=javascript>alert('修改失败！');history.go(-1);</script>");
            this.DgUnit.EditItemIndex = -1;
            ReallyBind();
        
        }
       
            
    }

    private void EditPage()
    {
        // Loads the unit named by EditID into the form and switches the buttons to edit mode.
        compBase = new TCompBase("tUnit", "UnitID", Convert.ToInt32(EditID.Text));
        SqlDataReader objSDR = compBase.getObjInfo();
        if (objSDR.Read())
        {
            tbUnitName.Text = objSDR["UnitName"].ToString();
            // Overwrites the query-string goods type with the stored one, so the later ddlBind in
            // Page_Load lists units of the loaded unit's type.
            txGoodsType.Value = objSDR["GoodsType"].ToString();
        }
        // The reader and the shared connection are closed before ReallyBind runs its own query.
        objSDR.Close();
        DBClass.CloseConnection();

        ibSave.Visible = false;
        ibEdit.Visible = true;
        ibtnDel.Visible = true;
        Label1.Text = "修改";
        Label2.Text = "修改";
        Ddl.Items.Remove(Ddl.Items.FindByValue(EditID.Text));
        ReallyBind();
    }

    //基本单位修改按钮 Click
    private void ibEdit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {

       
        int iUnitID = Convert.ToInt32(EditID.Text);
        string sUnitName = this.tbUnitName.Text.Trim().Replace("'", "''");
        string sGoodsType = Convert.ToInt32(txGoodsType.Value).ToString();


        //ColNameString
        string colNameValue = "UnitName='" + sUnitName + "',GoodsType=" + sGoodsType;
        //判断该单位是否已经添加
        compBase = new TCompBase("tUnit", "UnitID", iUnitID);

        // The duplicate check matches the same name and goods type on any other UnitID, so saving
        // a unit under its own unchanged name passes; the reader is closed in both branches before
        // Update runs.
        SqlDataReader objSDR = DBClass.Query("select * from tUnit where UnitName='" + sUnitName + "' and GoodsType=" + sGoodsType + " and UnitID<>" + iUnitID);
        if (objSDR.Read())
        {
            Response.Write("<script language=javascript>alert('" + "该单位已存在！" + "');history.go(-1);</script>");
            objSDR.Close();
            DBClass.CloseConnection();
        }
        else
        {
            objSDR.Close();
            DBClass.CloseConnection();
            if (compBase.Update(colNameValue) == 0)
            {
                // Sets 'ok' as the dialog's return value and closes it, so the opener can tell the
                // unit changed.
                Response.Write("<script language=javascript>alert('" + "修改成功！" + "');" + "window.returnValue='ok';window.close();</script>");
            }
            else
            {
                string strMess = "修改失败！";
                Response.Write("<script language=javascript>alert('" + strMess + "');</script>");
            }
        
        }
        
       

    }

    //换算计量单位修改按钮 Click
    private void ibEditNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // lbConvID names the conversion row to change; when it is empty there is nothing to
        // update.
        if (lbConvID.Text != "")
        {
            int ConvID = Convert.ToInt32(lbConvID.Text);

            //Nums
            int iNums;
            if (!int.TryParse(tbConvUnitNum.Text.Trim(), out iNums))
            {
                Response.Write("<script language=javascript>alert('" + "修改失败！" + "');history.go(-1);</script>");
                return;
            }

            //ColNameString
            string colNameValue = "ConvUnitID=" + Ddl.SelectedValue + ",Nums=" + iNums;
            compBase = new TCompBase("tUnitConversion", "ConvID", ConvID);
            if (compBase.Update(colNameValue) == 0)
            {
                R.Text = "ok";
                Response.Write("<script language=javascript>alert('" + "修改成功！" + "');</script>");
                ReallyBind();
            }
            else
            {
                Response.Write("<script language=javascript>alert('" + "修改失败！" + "');history.go(-1);</script>");
            }

        }
        else
        {
            Response.Write("<script language=javascript>alert('" + "没有修改对象！" + "');</script>");
        
        }

        
    }

    //保存按钮 Click
    private void ibSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        //UnitName
        string sUnitName = this.tbUnitName.Text.Trim().Replace("'", "''");

        //GoodsType
        string sGoodsType = Convert.ToInt32(txGoodsType.Value).ToString();



        //判断该单位是否已经添加

        SqlDataReader objSDR = DBClass.Query("select * from tUnit where UnitName='" + sUnitName + "' and GoodsType=" + sGoodsType);
        if (objSDR.Read())
        {
            Response.Write("<script language=javascript>alert('" + "该单位已存在！" + "');history.go(-1);</script>");
            objSDR.Close();
            DBClass.CloseConnection();
            this.DgUnit.BindGrid();
        }
        else
        {

            objSDR.Close();
            DBClass.CloseConnection();

            //基本单位
            string colValue = "'" + sUnitName + "'," + sGoodsType;
            // The base unit is inserted first because its new UnitID is needed for every
            // conversion row.
            compBase = new TCompBase("tUnit", "UnitID");
            int addResult = compBase.Add("UnitName,GoodsType", colValue);

            string strMess;
            if (addResult == 0)
            {
                strMess = "保存成功";
            }
            else
            {
                strMess = "保存失败！";
            }

            //换算计量单位

            if (addResult == 0)
            {

                // Falls back to 1 when GetCustMax returns no rows; otherwise UnitID is read from
                // the first row of its result.
                int iUnitID = 1;
                DataSet objDataSet = compBase.GetCustMax();
                if (objDataSet.Tables[0].Rows.Count > 0)
                {

                    iUnitID = Convert.ToInt32(objDataSet.Tables[0].Rows[0]["UnitID"]);

                }

                compBase = new TCompBase("tUnitConversion", "ConvID");

                objDT = (DataTable)ViewState["objDT"];
                for (int i = 0; i <= objDT.Rows.Count - 1; i++)
                {
                    // Builds the values as UnitID,ConvUnitID,Nums; for new unit 9 and a buffered
                    // row with UnitID 5 and Nums 12 this gives "9,5,12".
                    string colValue2 = iUnitID + "," + objDT.Rows[i]["UnitID"].ToString() + "," + objDT.Rows[i]["Nums"].ToString();


                    // The loop stops at the first failed insert; the base unit and the rows
                    // inserted before it stay saved.
                    if (compBase.Add("UnitID,ConvUnitID,Nums", colValue2) != 0)
                    {
                        DgUnit.BindGrid();
                        Response.Write("<script language=javascript>alert('" + "添加失败！" + "');history.go(-1);</script>");
                        return;

                    }

                }

            }

            // R is set and the grid redrawn even when the base insert failed; strMess then carries
            // the failure message.
            R.Text = "ok";
            DgUnit.BindGrid();


            Response.Write("<script language=javascript>alert('" + strMess + "');</script>");


        }
    }

    //保存换算单位按钮 Click
    private void ibSaveNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // New mode: the conversion is only appended to the ViewState buffer and reaches the
        // database when ibSave_Click runs.
        if (EditID.Text == "")
        {
            //Nums
            int iConvUnitNum = Convert.ToInt32(this.tbConvUnitNum.Text.Trim().Replace("'", "''"));


            //ConvUnitId
            int iUnitID = 0;
            iUnitID = Convert.ToInt32(Ddl.SelectedValue);
            string sConvUnitName = Ddl.SelectedItem.ToString();


            objDT = (DataTable)ViewState["objDT"];

            // The next ConvID is one more than the last buffered row's, or 1 for an empty buffer;
            // rows are appended in order and only ever removed, so with ConvIDs 1, 2, 4 the next
            // is 5 and IDs stay unique within the buffer.
            int iConvID = 1;

            if (objDT.Rows.Count > 0)
            {
                int iMax = objDT.Rows.Count - 1;
                iConvID = Convert.ToInt32(objDT.Rows[iMax]["ConvID"]) + 1;
            }


            //判断换算计量单位是否已经添加
            for (int i = 0; i <= objDT.Rows.Count - 1; i++)
            {
                // A unit already in the buffer is refused, so each conversion unit appears there
                // at most once.
                if (Convert.ToInt32(objDT.Rows[i]["UnitID"].ToString()) == iUnitID)
                {
                    R.Text = "ok";
                    Response.Write("<script language=javascript>alert('" + "该换算计量单位已经添加！" + "');history.go(-1);</script>");
                    return;

                }
            }

            //添加
            objDTDR = objDT.NewRow();
            // Positions follow the schema made in SavePage: ConvID, UnitName, UnitID, Nums.
            objDTDR[0] = iConvID;
            objDTDR[1] = sConvUnitName;
            objDTDR[2] = iUnitID;
            objDTDR[3] = iConvUnitNum;
            objDT.Rows.Add(objDTDR);
            ViewState["objDT"] = objDT;
            objDTBind();


      


        }
        else
        {

            //Nums
            int iConvUnitNum = Convert.ToInt32(this.tbConvUnitNum.Text.Trim().Replace("'", "''"));

           


            //ConvUnitId
            int iUnitID = 0;
            iUnitID = Convert.ToInt32(Ddl.SelectedValue);


            //ColNameString
            compBase = new TCompBase("tUnitConversion", "ConvID");
            // Edit mode writes straight to tUnitConversion with EditID as the owning UnitID.
            string colValue3 = EditID.Text + "," + iUnitID + "," + iConvUnitNum;

            // HaveNum returning -2 is taken to mean this pair of units already exists.
            if (compBase.HaveNum(Convert.ToInt32(EditID.Text), iUnitID) == -2)
            {
                Response.Write("<script language=javascript>alert('" + "该换算计量单位已经添加！" + "');history.go(-1);</script>");
                return;

            }


            if (compBase.Add("UnitID,ConvUnitID,Nums", colValue3) == 0)
            {
                ReallyBind();
                R.Text = "ok";

                Response.Write("<script language=javascript>alert('" + "添加成功！" + "');history.go(-1);</script>");
            }
            else
            {
                Response.Write("<script language=javascript>alert('" + "添加失败！" + "');history.go(-1);</script>");
            }



        }

    }

    //删除基本单位按钮 Click
    private void ibtnDel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Repeats on the server the right check that ISPower wires into the button's client
        // script, so the delete is refused here too.
        if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 11005, "D", ""))
        {
            Response.Write("<script language=javascript>alert('对不起！您没有权限...');</script>");
            return;
        }
        compBase = new TCompBase("tUnit", "UnitID", Convert.ToInt32(EditID.Text));
        if (compBase.Delete() == 0)
        {
            Response.Write("<script language=javascript>alert('" + "删除成功！" + "');" + "window.returnValue='ok';window.close();</script>");
        }
        else
        {
            Response.Write("<script language=javascript>alert('" + "删除失败！" + "');</script>");
        }
    }

    #region Web 窗体设计器生成的代码
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.ibEdit.Click += new System.Web.UI.ImageClickEventHandler(this.ibEdit_Click);
        this.ibSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibSave_Click);
        this.ibtnDel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnDel_Click);
        this.DgUnit.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgUnit_ItemCommand);
        this.DgUnit.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgUnit_EditCommand);
        this.DgUnit.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.DgUnit_PageIndexChanged);
        this.DgUnit.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgUnit_CancelCommand);
        this.DgUnit.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DgUnit_UpdateCommand);
        this.DgUnit.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DgUnit_ItemDataBound);
        this.ibSaveNew.Click += new System.Web.UI.ImageClickEventHandler(this.ibSaveNew_Click);
        this.ibEditNew.Click += new System.Web.UI.ImageClickEventHandler(this.ibEditNew_Click);

    }
    #endregion

    protected override void OnInit(EventArgs e)
    {
        // Handlers are wired before base.OnInit so they are attached before any postback events
        // are raised.
        InitializeComponent();
        base.OnInit(e);
    }

    #region 菜单权限控制
    /// <summary>
    /// Sets the delete button's client script from the user's delete right: a confirm when allowed,
    /// otherwise an alert that cancels the postback.
    /// </summary>
    private void ISPower()
    {
        //11005(Basics_Units 基本单位)
        //D（Del 删除）
        if (Com.Beldador.Storage.TGlobal.HaveRight(this.Page, 11005, "D", ""))
        {
            this.ibtnDel.Attributes.Add("onclick", "return confirm('是否确定要删除？')");
        }
        else
        {
            this.ibtnDel.Attributes.Add("onclick", "alert('对不起！您没有权限...'); return false;");
        }
    }



    #endregion

    private void Page_Load(object sender, EventArgs e)
    {

        // Setup runs only on the first request; later postbacks rely on view state and the event
        // handlers.
        if (!this.IsPostBack)
        {
            // The close button hands R's current value back as the dialog's return value, so
            // handlers that set it to 'ok' report a change to the opener.
            this.btnClose.Attributes.Add("onclick", "javascript:var proList=document.all.R.value;" + "window.returnValue=proList;window.close();");
            this.ibSaveNew.Attributes.Add("onclick", "return SaveNewClick()");
            this.ibEditNew.Attributes.Add("onclick", "return SaveNewClick()");
            this.ibSave.Attributes.Add("onclick", "return SaveClick()");
            this.ibEdit.Attributes.Add("onclick", "return SaveClick()");




            //当前商品类别
            txGoodsType.Value = Request.QueryString["GoodsType"];

            if (this.txGoodsType.Value != "")
            {
                string[] goodsTypes = { "原料", "半成品", "产品", "配件", "易耗品" };

                // The goods type must parse to 0 through 4 to index the five-entry name array.
                this.lblGoods.Text = "当前货物类别：" + goodsTypes[int.Parse(this.txGoodsType.Value)];
            }

            //编辑ID
            //Text里面写着编辑文本框里面的值  Parmas里面写着传入的参数ID值
            if (Request.Params["ID"] != null && Convert.ToInt32(Request.Params["ID"]) > 0)
            {
                // A positive ID switches the page to edit mode before the mode test below.
                EditID.Text = Request.Params["ID"];
                this.EditPage();
            }

            if (EditID.Text == "")
            {
                // New mode hides the third grid column and prepares the buffer before the first
                // bind.
                DgUnit.Columns[2].Visible = false;
                this.SavePage();

                // Shows the stored conversions with UnitID 0, the same rows objDTBind later places
                // before the buffered ones.
                System.Data.DataSet objDataSet = DBClass.dataSetQuery("select b.Nums as Nums,a.UnitName as UnitName,b.ConvID as ConvID from tUnit a,tUnitConversion b where b.UnitID=0 and a.UnitID = b.ConvUnitID");

                this.DgUnit.ConnDs = objDataSet;

                this.DgUnit.BindGrid();

            }


            // Runs after EditPage so the dropdown follows the loaded unit's goods type.
            ddlBind();
            ISPower();
        }
    }

    /// <summary>
    /// Edit-mode redraw: reloads the conversions whose UnitID equals EditID, so EditID must hold a
    /// number.
    /// </summary>
    private void ReallyBind()
    {


        System.Data.DataSet objDataSet = DBClass.dataSetQuery("select b.Nums as Nums,a.UnitName as UnitName,b.ConvID as ConvID from tUnit a,tUnitConversion b where b.UnitID=" + EditID.Text + " and a.UnitID = b.ConvUnitID");

        this.DgUnit.ConnDs = objDataSet;

        this.DgUnit.BindGrid();
    }

    /// <summary>
    /// Creates the buffer with columns ConvID, UnitName, UnitID, Nums once and keeps it in
    /// ViewState so it survives postbacks; later requests reuse the stored table. The column order
    /// matters because ibSaveNew_Click and objDTBind fill rows by position.
    /// </summary>
    private void SavePage()
    {

        if (ViewState["objDT"] == null)
        {

            objDT.Columns.Add(new System.Data.DataColumn("ConvID", typeof(int)));
            objDT.Columns.Add(new System.Data.DataColumn("UnitName", typeof(string)));
            objDT.Columns.Add(new System.Data.DataColumn("UnitID", typeof(int)));
            objDT.Columns.Add(new System.Data.DataColumn("Nums", typeof(int)));
            ViewState["objDT"] = objDT;

        }
        else
        {

            objDT = (DataTable)ViewState["objDT"];
        }

        if (objDT.Rows.Count > 0)
        {
            objDTBind();
        }
    }

    /// <summary>
    /// New-mode redraw: appends a copy of each buffered row to the stored conversions with UnitID 0
    /// and binds that combined result, so the buffer itself is never bound.
    /// </summary>
    private void objDTBind()
    {
        DataTable objZDT = new DataTable();

        objZDT = (DataTable)ViewState["objDT"];

        DataSet objDataSet = new DataSet();
        objDataSet = DBClass.dataSetQuery("select b.ConvID,a.UnitName,a.UnitID,b.Nums from tUnit a,tUnitConversion b where b.UnitID=0 and a.UnitID = b.ConvUnitID").Copy();



        DataRow _RowItem = null;
        //使用这种方法原因是.表中的列不尽相同
        for (int i = 0; i < objZDT.Rows.Count; i++)
        {

            _RowItem = objDataSet.Tables[0].NewRow();

            // The query returns ConvID, UnitName, UnitID, Nums in this same order, so writing by
            // position lines up.
            _RowItem[0] = objZDT.Rows[i]["ConvID"];
            _RowItem[1] = objZDT.Rows[i]["UnitName"];
            _RowItem[2] = objZDT.Rows[i]["UnitID"];
            _RowItem[3] = objZDT.Rows[i]["Nums"];

            objDataSet.Tables[0].Rows.Add(_RowItem);
        }

        this.DgUnit.ConnDs = objDataSet;

        this.DgUnit.BindGrid();
    }

}
