/*
 * Edits one reminder entry for the employee in the session. The entry id comes from the query
 * string, and an entry owned by another employee number is treated as a new one. Saving creates or
 * updates the entry and then closes the dialog. Deleting a grid row removes that entry and reloads
 * the current employee's list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using KP;
using Com.Beldador.Storage;

public partial class Produce_WorkCarDateLog : PageBase
{
    TWorkCarDate wd = new TWorkCarDate();

    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.SaveImageButton.Click += new System.Web.UI.ImageClickEventHandler(this.SaveImageButton_Click);
        this.KDataGrid1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.KDataGrid1_DeleteCommand);


    }

    private void KDataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
        // The entry is deleted by the id in cell 1, and the list is then reloaded for the
        // session's employee number.
        wd.DelDay(e.Item.Cells[1].Text);
        KDataGrid1.ConnDs = wd.GetDateLog(Session["EmpNo"].ToString(), true);
        KDataGrid1.BindGrid();
    }

    /// <summary>
    /// 系统加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
        if (!IsPostBack)
        {
            labSheetName.Text = TGlobal.Name_WorkCarDateLog;

            txTemp.Value = Request.QueryString["ID"];
            if (txTemp.Value != "")
            {

                wd.GetData(txTemp.Value);
                // If the entry belongs to another employee, the id is cleared so the form acts as
                // a new entry, and the rest of the loading is skipped.
                if (wd.EmpNo != Session["EmpNo"].ToString())
                {
                    txTemp.Value = "";
                    txEmpNo.Text = Session["EmpNo"].ToString();
                    return;
                }


                txEmpNo.Text = wd.EmpNo;
                txCallDate.Text = wd.CallDate.ToString("yyyy-MM-dd");
                txReadme.Text = wd.Readme;

                KDataGrid1.ConnDs = wd.GetDateLog(Session["EmpNo"].ToString(), true);

                KDataGrid1.BindGrid();


            }
            else
                txEmpNo.Text = Session["EmpNo"].ToString();





        }
    }
    /// <summary>
    /// 保存提醒
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SaveImageButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // Ownership is checked again on save. For an entry owned by someone else, the save stops
        // without any message.
        if (txTemp.Value != "")
        {
            wd.GetData(txTemp.Value);
            if (wd.EmpNo != Session["EmpNo"].ToString())
                return;
        }
        wd.EmpNo = this.txEmpNo.Text;
        if (!string.IsNullOrEmpty(txCallDate.Text))
        {
            // The write date is today at midnight, because formatting to a date string and parsing
            // it back removes the time.
            wd.WriteDate = DateTime.Parse(DateTime.Today.ToString("yyyy-MM-dd"));
            // DateTime.Parse throws if the reminder date text is not a valid date.
            wd.CallDate = DateTime.Parse(this.txCallDate.Text);
            wd.Readme = this.txReadme.Text;
            // An empty id creates a new entry, and any other id updates that entry.
            if (txTemp.Value == "")
                wd.NewDay();
            else
                wd.UpdateDay(txTemp.Value);

            Response.Write("<script language=javascript>window.returnValue =1;window.close();</script>");

        }
        else
        {
            // An empty reminder date only shows an alert, and nothing is saved.
            Page.ClientScript.RegisterStartupScript(base.GetType(), "alert", " <script> alert('提醒日期不能为空') </script> ");
            return;
        }
    }

}
