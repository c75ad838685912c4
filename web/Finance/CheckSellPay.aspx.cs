/*
 * Serves a pop-up page for one sales payment record in tsellpay: it can create, edit, delete and
 * check (approve) the record, which belongs to a sales bill in tbillofsell. On first load it binds
 * the type list, fills the fields when an EditID is passed, and keeps the sellid for later
 * inserts. Saving and deleting are refused once the record's Status is "1". Checking runs in one
 * transaction: it sets Status to 1, moves the payment amount onto the bill's paid and unpaid
 * totals, and then sets the bill's fully-paid flag. Rights code 18001 is tested both by
 * client-side onclick alerts and again inside each handler.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Com.Beldador.Storage;
using ZDClass;

namespace erp.Finance
{
	/// <summary>
	/// CheckSellPay 的摘要说明。
	/// </summary>
	public partial class CheckSellPay : PageBase
	{

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				ISPower();
				TypeBind();
				//如果是从已有的付款记录过来的
				if(Request["EditID"]!=null)
				{
					PayID.Text = Request["EditID"];
					ValueBind();
					tbLook.Visible=true;
					
				}
				if(Request["sellid"]!=null)
				{
					lblSellID.Text = Request["sellid"];
				}
			}
			// This runs on postbacks too, so the close button keeps its client handler after every
			// round trip.
			this.btnClose.Attributes.Add("onclick","window.close()");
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.SaveButton.Click += new ImageClickEventHandler(this.SaveButton_Click);
			this.tbLook.Click += new ImageClickEventHandler(this.tbLook_Click);
			this.btnDele.Click += new ImageClickEventHandler(this.btnDele_Click);

		}
		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string value)
		{
			// Doubles each single quote so the value stays inside one quoted SQL literal, for
			// example O'Neil becomes O''Neil; null becomes an empty string.
			return value == null ? "" : value.Replace("'", "''");
		}

        /// <summary>
        /// 收款类型的绑定
        /// </summary>
		private void TypeBind()
		{

			DataSet d = new TBaseData().GetDataType(TGlobal.C_GathType);
			ddlType.DataSource=d.Tables[0].DefaultView;
			ddlType.DataTextField="DataValue";
			ddlType.DataValueField="DataID";
			ddlType.DataBind();
		}

        /// <summary>
        /// 绑定数据 
        /// </summary>
		private void ValueBind()
		{
			// Reads only the first matching row; when no row matches, the fields stay empty.
			System.Data.SqlClient.SqlDataReader dc = ZDClass.Database.Query("select * from tsellpay where payid='" + SqlText(Request["EditID"]) + "'");
			try
			{
				if(dc.Read())
				{
					tbFMan.Text=dc["PayMan"].ToString();
					tbSMan.Text=dc["RecvedMan"].ToString();
					tbAllMoney.Text=dc["PayMoney"].ToString();
					dtpTime.Date=DateTime.Parse(dc["PayTime"].ToString());
					tbMan.Text=dc["WriteMan"].ToString();
					tbMome.Text=dc["Memo"].ToString();

					// The stored type is used as a list position, not as a value, so type 0
					// selects the first item of ddlPayType.
					ddlPayType.SelectedIndex=int.Parse(dc["type"].ToString());
				}
				dc.Close();
			}
			catch
			{
				dc.Close();
			}

		}

        /// <summary>
        /// 权限判断
        /// </summary>
		private void ISPower()
		{
            if (!TGlobal.HaveRight(this.Page, 18001, "A", "")) //没有新增
            {
                // Returning false in the client handler stops the postback; the click handlers
                // still check the right on the server.
                SaveButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }

            if (!TGlobal.HaveRight(this.Page, 18001, "M", "")) //没有修改
            {
                EditButton.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }

            if (!TGlobal.HaveRight(this.Page, 18001, "C", "")) //没有查看
            {
                tbLook.Attributes.Add("onclick", "alert('对不起！您没有权限...');return false;");
            }
		}

        /// <summary>
        /// 单据审核
        /// </summary>
		private void tbLook_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (!TGlobal.HaveRight(this.Page, 18001, "C", ""))
			{
				Response.Write("<script>alert('对不起！您没有权限...');</script>");
				return;
			}
			// A result of 0, such as for a record that is already checked, shows no message.
			if(CheckPay()==1)
			{
				Response.Write("<script>alert('审核成功！');window.close();</script>");
			}

		}

        /// <summary>
        /// 审核收款单操作 
        /// </summary>
        private int CheckPay()
        {
            SqlConnection connection = new SqlConnection(Database.connString);
            connection.Open();
            SqlTransaction tran = connection.BeginTransaction();
            SqlCommand cmd = connection.CreateCommand();
            cmd.Transaction = tran;
            int ResultFalg;
            try
            {
                cmd.CommandText = "update tsellpay set Status=1,CheckMan='"
                    + SqlText(Session["EmpName"].ToString()) + "',CheckTime='" + DateTime.Now
                    + "' where payid='" + SqlText(PayID.Text) + "' and isnull(Status,0)<>1";
                // The Status condition makes a second check of the same record change no rows, so
                // the transaction is rolled back and the bill totals are not applied twice.
                if (cmd.ExecuteNonQuery() == 0)
                {
                    tran.Rollback();
                    connection.Close();
                    return 0;
                }

                cmd.CommandText = "select Type from tsellpay where payid='" + SqlText(PayID.Text) + "'";
                string payType = cmd.ExecuteScalar().ToString();
                // Type 0 adds the payment to the bill and type 1 subtracts it. In SQL Server,
                // every SET expression reads the values from before the update, so nopaymoney
                // repeats the new-sum expression instead of reading the new paymoney. For example,
                // a bill total of 1000 with 300 paid and a type 0 payment of 200 gives paymoney
                // 500 and nopaymoney 500.
                if (payType == "0")
                {
                    cmd.CommandText = "update tbillofsell set paymoney=(isnull(paymoney,0) +(select PayMoney from tsellpay where payid='" + SqlText(PayID.Text)
                        + "')),nopaymoney=countallmoney-(isnull(paymoney,0)+(select PayMoney from tsellpay where payid='" + SqlText(PayID.Text)
                        + "')) where billofsellid=(select billofsellid from tsellpay where payid='" + SqlText(PayID.Text) + "')";
                }
                if (payType == "1")
                {
                    cmd.CommandText = "update tbillofsell set paymoney=(isnull(paymoney,0) -(select PayMoney from tsellpay where payid='" + SqlText(PayID.Text)
                       + "')),nopaymoney=countallmoney-(isnull(paymoney,0)-(select PayMoney from tsellpay where payid='" + SqlText(PayID.Text)
                       + "')) where billofsellid=(select billofsellid from tsellpay where payid='" + SqlText(PayID.Text) + "')";
                }
                cmd.ExecuteNonQuery();

                //判断是否该销售单已付清
                cmd.CommandText = "select count(*) from tbillofsell where billofsellid=(select billofsellid from tsellpay where payid='"
                    + SqlText(PayID.Text) + "') and nopaymoney=0";
                // The count is "1" only when the linked bill's unpaid amount is exactly zero; any
                // other result clears the flag back to 0.
                if (cmd.ExecuteScalar().ToString() == "1")
                {
                    cmd.CommandText = "update tbillofsell set IsPayAllMoney=1 where billofsellid=(select billofsellid from tsellpay where payid='"
                    + SqlText(PayID.Text) + "')";
                }
                else
                {
                    cmd.CommandText = "update tbillofsell set IsPayAllMoney=0 where billofsellid=(select billofsellid from tsellpay where payid='"
                   + SqlText(PayID.Text) + "')";
                }
                cmd.ExecuteNonQuery();

                tran.Commit();
                connection.Close();
                ResultFalg = 1;
            }
            catch
            {
                tran.Rollback();
                connection.Close();
                ResultFalg = 0;
            }

            return ResultFalg;
        }

		/// <summary>
		/// 保存付款
		/// </summary>
		private void SaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strSQLA = "";
			if (!TGlobal.HaveRight(this.Page, 18001, "A", ""))
			{
				Response.Write("<script>alert('对不起！您没有权限...');</script>");
				return;
			}
			// A new record has an empty PayID, so the status lookup only runs when editing an
			// existing record.
			if(PayID.Text!="" && Database.QueryScalar("select status from tsellpay where payid='" + SqlText(PayID.Text) + "'")=="1")
			{
				Response.Write("<script>alert('单据已审核！不能修改！');</script>");
				return;
			}
			if(PayID.Text=="")
			{
				// CustomerID is copied from the bill named by sellid in the query string. The two
				// list values are inserted without quotes, so they must stay numeric.
				strSQLA = "insert into tsellpay (BillOfSellID,CustomerID,PayMan,PayMoney,PayTime,RecvedMan,Memo,PayTypeID,Type,WriteMan,WriteTime)" + 
					" values('" + SqlText(lblSellID.Text) + "',(select CustomerID from tBillOfSell where BillOfSellID='" + SqlText(lblSellID.Text) + "'),'"+ SqlText(tbFMan.Text) + "','" + SqlText(tbAllMoney.Text) + "','" + dtpTime.Date.ToShortDateString() 
					+ "','" + SqlText(tbSMan.Text) + "','" + SqlText(tbMome.Text) + "'," + ddlType.SelectedValue + "," + ddlPayType.SelectedValue + ",'" 
                    + SqlText(Session["EmpName"].ToString()) + "','" + DateTime.Now + "')";
				
			}
			else
			{
				// An update leaves BillOfSellID, CustomerID, WriteMan and WriteTime as they were
				// when the record was inserted.
				strSQLA = "update tSellPay set " +
					"PayMan='" + SqlText(tbFMan.Text) + "'," 
					+ "PayMoney='" + SqlText(tbAllMoney.Text) +"'," 
					+ "PayTime='" + dtpTime.Date.ToShortDateString() + "'," 
					+ "RecvedMan='" + SqlText(tbSMan.Text) + "'," 
					+ "Memo='" + SqlText(tbMome.Text) + "'," 
					+ "PayTypeID=" + ddlType.SelectedValue + "," 
                    + "Type=" + ddlPayType.SelectedValue + 
					" where PayID='" + SqlText(PayID.Text) + "'";
			}
			try
			{
				Database.SQLOperation(strSQLA);
				Response.Write("<script>alert('保存成功！');</script>");
			}
			catch
			{
				Response.Write("<script>alert('保存失败！');</script>");
			}

		}

		private void btnDele_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (!TGlobal.HaveRight(this.Page, 18001, "D", ""))
			{
				Response.Write("<script>alert('对不起！您没有权限...');</script>");
				return;
			}
			//判断付款单是否已审核！
			if(Database.QueryScalar("select status from tsellpay where payid='" + SqlText(PayID.Text) + "'")=="1")
			{
				Response.Write("<script>alert('单据已审核！不能删除！');</script>");
				return;
			}

			Database.SQLOperation("delete tsellpay where payid='" + SqlText(PayID.Text) + "'");
			// The window closes after a delete because the page no longer has a record to show.
			Response.Write("<script>alert('删除成功！');window.close();</script>");
		}
	}
}
