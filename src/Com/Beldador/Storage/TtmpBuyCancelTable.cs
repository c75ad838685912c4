/*
 * Keeps an in-memory table named tmpProList of purchase bill lines being cancelled, whose last row
 * can be a total row marked by the text 合计 in column 1. AppendProDetail creates the table through
 * NewColumns when the DataSet has none. It then copies each tDetailOfBuy line of the bill in by
 * matching column names and calls CalTotalInfo to add or refresh the total row. UpdateDataSet
 * writes edited grid text boxes back into the first table by row index. Load errors are logged
 * through TEProcess and not rethrown.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Data;
using ZDClass;
using System.Data.SqlClient;
using Sentinel;


namespace Com.Beldador.Storage
{
	public class TtmpBuyCancelTable
	{
		public void AppendProDetail(DataSet dataObj,int BillID)
		{
			try
			{

				// The table is created only when the DataSet has no tables at all; a DataSet that
				// already holds tables must already contain tmpProList.
				if(dataObj.Tables.Count <= 0)
				{
					dataObj.Tables.Add("tmpProList");
					NewColumns(dataObj.Tables["tmpProList"].Columns);

				}
			
				// With BillID 0 or less, the call only makes sure the table exists; no rows or
				// totals are added.
				if(BillID > 0)
				{
					// One array is reused for every row, and Rows.Add copies its values into a new
					// DataRow.
					object[] row = new object[dataObj.Tables["tmpProList"].Columns.Count];
					SqlDataReader sdr = GetProDetailInfo(BillID);
					if(sdr.HasRows)
						while (sdr.Read())
						{
							for(int i=0;i<dataObj.Tables["tmpProList"].Columns.Count;i++)
							{
								// Every table column must appear in the query by name; UnitName
								// still finds the query's unitname because the reader falls back
								// to a case-insensitive name match.
								row[i] = sdr[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
							}
			
							dataObj.Tables["tmpProList"].Rows.Add(row);

						}
					// If GetProDetailInfo returned null, sdr.HasRows above throws, and the catch
					// logs the error.
					sdr.Close();
					DBClass.CloseConnection();

					// If the table has no rows at all, CalTotalInfo's last-row lookup throws, and
					// the error is logged.
					CalTotalInfo(dataObj);
				}

			}
			catch(Exception e)
			{
				new TEProcess(e.Message).SaveExceptionInfo();
			}
		}

		public void CalTotalInfo(DataSet dataObj)
		{
			float Count;

			double TotalCancelNums = 0 ,TotalCancelMoney = 0 , TotalSubMoney = 0 ,TotalFactMoney = 0;
			float TotalNums = 0;

			// Column 1 (GoodsCode) of the last row is checked for the total marker so that row is
			// left out of the sums.
			if(dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
			{
				Count = dataObj.Tables["tmpProList"].Rows.Count - 1;
			}
			else
			{
				Count = dataObj.Tables["tmpProList"].Rows.Count;
			}


			// Sums columns 7 to 11 (Nums, SubMoney, FactMoney, CancelNums, CancelMoney) by parsing
			// their text. For example, Nums of 2 and 3 give TotalNums 5, and an empty cell makes
			// float.Parse throw.
			for(int i = 0 ; i < Count ; i++)
			{
				TotalNums = TotalNums + float.Parse(dataObj.Tables["tmpProList"].Rows[i][7].ToString());
				TotalSubMoney = TotalSubMoney + float.Parse(dataObj.Tables["tmpProList"].Rows[i][8].ToString());
				TotalFactMoney = TotalFactMoney + float.Parse(dataObj.Tables["tmpProList"].Rows[i][9].ToString());
				TotalCancelNums = TotalCancelNums + float.Parse(dataObj.Tables["tmpProList"].Rows[i][10].ToString());
				TotalCancelMoney = TotalCancelMoney + float.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
			}




			if(!(dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计")))
			{
				// No total row yet, so one is appended with DetailID "0", the marker in GoodsCode,
				// Price and Rate 0, and the five sums.
				dataObj.Tables["tmpProList"].Rows.Add(new object[]{"0","合计","","","",0,0,TotalNums,TotalSubMoney,TotalFactMoney,TotalCancelNums,TotalCancelMoney,null,"",null});
			}
				//增加后重算
			else
			{
				// The existing total row is refreshed in place: Rate is reset to 0 and the five
				// sums are overwritten.
				int i = dataObj.Tables["tmpProList"].Rows.Count - 1;
				dataObj.Tables["tmpProList"].Rows[i][6] = 0;
				dataObj.Tables["tmpProList"].Rows[i][7] = TotalNums;
				dataObj.Tables["tmpProList"].Rows[i][8] = TotalSubMoney;
				dataObj.Tables["tmpProList"].Rows[i][9] = TotalFactMoney;
				dataObj.Tables["tmpProList"].Rows[i][10] = TotalCancelNums;
				dataObj.Tables["tmpProList"].Rows[i][11] = TotalCancelMoney;
			}

		}

		protected SqlDataReader GetProDetailInfo(int BillID)
		{
			try
			{
				// CancelMan and CancelReason turn null into ''. CancelStatus is a red HTML font
				// string when BackBillID is null or 0, and plain text otherwise. BillID is an int,
				// so it is concatenated as a number.
				return DBClass.Query( "Select DetailID,GoodsCode,GoodsName,Model,Spec,Price,Rate,Nums,SubMoney,FactMoney,CancelNums,CancelMoney,isnull(CancelMan,'') CancelMan,"
					+ "isnull(CancelReason,'') CancelReason,case isnull(BackBillID,0) when 0 then '<font style=''color:red'' >未出库</font>' else '已出库' end CancelStatus,unitname "
					+ "From tDetailOfBuy where BillOfBuyID=" + BillID);
			}
			catch(Exception e)
			{
				new TEProcess(e.Message).SaveExceptionInfo();
				// Callers receive null after the error is logged.
				return null;
			}
		}


		/// <summary>
		/// The column order fixes the indexes used elsewhere: 7 Nums, 8 SubMoney, 9 FactMoney, 10
		/// CancelNums, 11 CancelMoney, 12 CancelMan and 13 CancelReason.
		/// </summary>
		public void NewColumns(DataColumnCollection tblColumns)
		{
			DataColumnCollection objColumns = tblColumns;
			objColumns.Add("DetailID",typeof(int));
			objColumns.Add("GoodsCode",typeof(string));
			objColumns.Add("GoodsName",typeof(string));			
			objColumns.Add("Model",typeof(string));
			objColumns.Add("Spec",typeof(string));
			objColumns.Add("Price",typeof(float));			
			objColumns.Add("Rate",typeof(float));
			objColumns.Add("Nums",typeof(float));
			objColumns.Add("SubMoney",typeof(float));			
			objColumns.Add("FactMoney",typeof(float));
			objColumns.Add("CancelNums",typeof(float));
			objColumns.Add("CancelMoney",typeof(float));			
			objColumns.Add("CancelMan",typeof(string));
			objColumns.Add("CancelReason",typeof(string));
			objColumns.Add("CancelStatus",typeof(string));
			objColumns.Add("UnitName",typeof(string));
		}
		
		/// <summary>
		/// Grid item i is written to row i of DS.Tables[0], so the grid and the table must list
		/// rows in the same order. double.Parse throws on empty or non-numeric text. SubMoney and
		/// the total row are not recomputed here; CalTotalInfo does that.
		/// </summary>
		public void UpdateDataSet(DataSet DS,DataGrid DG)
		{
			for(int i=0;i<DG.Items.Count;i++)
			{
				System.Web.UI.WebControls.TextBox tbNum = (System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbNum");
				System.Web.UI.WebControls.TextBox tbFactMoney = (System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbFactMoney");
				System.Web.UI.WebControls.TextBox tbCancelNums = (System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbCancelNums");
				System.Web.UI.WebControls.TextBox tbCancelMoney = (System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbCancelMoney");
				System.Web.UI.WebControls.TextBox tbCancelMan = (System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbCancelMan");
				System.Web.UI.WebControls.TextBox tbCancelReason = (System.Web.UI.WebControls.TextBox)DG.Items[i].FindControl("tbCancelReason");
			
				DS.Tables[0].Rows[i][7] = double.Parse(tbNum.Text);
				DS.Tables[0].Rows[i][9] = double.Parse(tbFactMoney.Text);
				DS.Tables[0].Rows[i][10] = double.Parse(tbCancelNums.Text);
				DS.Tables[0].Rows[i][11] = double.Parse(tbCancelMoney.Text);
				DS.Tables[0].Rows[i][12] = tbCancelMan.Text; 
				DS.Tables[0].Rows[i][13] =tbCancelReason.Text;
			}
		}


	}
}
