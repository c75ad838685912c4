using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ZDClass;

namespace Com.Beldador.Storage
{
	public class TtmpOrderProTable
	{
		public TtmpOrderProTable()
		{
		}
        //增加行变量函数
        public void AppendProDetail(DataSet dataObj, string proID)
        {
            if (!proID.Equals("undefined"))
            {
                object[] objArray = new object[dataObj.Tables["tmpProList"].Columns.Count];
                TDetailOfSell sell1 = new TDetailOfSell();
                sell1.CustomerID = this.CustomerID;
                SqlDataReader reader = sell1.GetProDetailInfo(Convert.ToInt32(proID));
                if (reader == null)
                {
                    DBClass.CloseConnection();
                    return;
                }
                if (reader.Read())
                {
                    for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                    {
                        objArray[i] = reader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                    }
                }
                dataObj.Tables["tmpProList"].Rows.Add(objArray);
                reader.Close();
                DBClass.CloseConnection();
            }
        }

        public void AppendProList(string[] proIDList, DataSet dataObj)
        {
            if (proIDList != null)
            {
                if (!(dataObj.Tables.Count > 0))
                {
                    dataObj.Tables.Add("tmpProList");
                    this.NewColumns(dataObj.Tables["tmpProList"].Columns);
                }

                if (dataObj.Tables["tmpProList"].Rows.Count > 0)
                {
                    for (int i = 0; i < proIDList.Length; i++)
                    {
                        bool flag = true;
                        for (int j = 0; j < dataObj.Tables["tmpProList"].Rows.Count; j++)
                        {
                            if (dataObj.Tables["tmpProList"].Rows[j].ItemArray[0].ToString().Equals(proIDList[i]))
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag)
                        {
                            if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
                            {
                                dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1].Delete();
                            }
                            AppendProDetail(dataObj,proIDList[i]);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < proIDList.Length; i++) AppendProDetail(dataObj,proIDList[i]);
                }
            }
            CalTotalInfo(dataObj);
        }
		/// <summary>
		/// 摘要:
		///     计算合计
		/// </summary>
		/// <param name="dataObj">报价单DataSet对象</param>
		public void CalTotalInfo(DataSet dataObj)
		{
			double num;
			double num2=0.0;
			double num3=0.0;
			double num4=0.0;
			double num5=0.0;
			if (dataObj.Tables["tmpProList"].Rows.Count > 0) 
			{
				if (dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
				{
					num = dataObj.Tables["tmpProList"].Rows.Count - 1;
				}
				else
				{
					num = dataObj.Tables["tmpProList"].Rows.Count;
				}
				for (int i = 0; i < num; i++)
				{
					num5 += double.Parse(dataObj.Tables["tmpProList"].Rows[i][9].ToString());
					num3 += double.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
					num4 += double.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
					num2 += double.Parse(dataObj.Tables["tmpProList"].Rows[i][8].ToString());
				}
				if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
				{
					object[] objArray = new object[dataObj.Tables["tmpProList"].Columns.Count];
					objArray[0] = "0";
					objArray[1] = "合计";
					objArray[14] = "合计";
					objArray[3] = "";
					objArray[6] = "";
					objArray[7] = "";
					objArray[8] = num2;
					objArray[9] = num5;
					objArray[10] = 0;
					objArray[11] = num3;
					objArray[12] = "";
					dataObj.Tables["tmpProList"].Rows.Add(objArray);
				}
				else
				{
					int index = dataObj.Tables["tmpProList"].Rows.Count - 1;
					dataObj.Tables["tmpProList"].Rows[index][9] = num5;
					dataObj.Tables["tmpProList"].Rows[index][11] = num3;
				}
			}
		}

        //初始化datatable
        public void NewColumns(DataColumnCollection tblColumns)
        {
            DataColumnCollection tblColumns2 = tblColumns;
            tblColumns2.Add("ProcID", typeof(int));
            tblColumns2.Add("GoodsName", typeof(string));
            tblColumns2.Add("Model", typeof(string));
            tblColumns2.Add("Spec", typeof(string));
            tblColumns2.Add("Color", typeof(string));
            tblColumns2.Add("UnitID", typeof(int));
            tblColumns2.Add("UnitName", typeof(string));
            tblColumns2.Add("ProcType", typeof(string));
            tblColumns2.Add("CurStoreNums", typeof(double));
            tblColumns2.Add("Nums", typeof(double));
            tblColumns2.Add("Price", typeof(double));
            tblColumns2.Add("FactMoney", typeof(double));
            tblColumns2.Add("Memo", typeof(string));
            tblColumns2.Add("BuyPrice", typeof(double));
            tblColumns2.Add("GoodsCode", typeof(string));
            tblColumns2.Add("height", typeof(string));
            tblColumns2.Add("width", typeof(string));
        }

        public void ProcessSumRow(DataGrid DG)
        {
            DG.Items[DG.Items.Count - 1].FindControl("tbMemo").Visible = false;
            ((TextBox)DG.Items[DG.Items.Count - 1].FindControl("tbNum")).ReadOnly = true;
            DG.Items[DG.Items.Count - 1].Cells[DG.Items[DG.Items.Count - 1].Cells.Count - 1].Text = "";
        }

        /// <summary>
        /// 摘要：
        ///     修改Dataset数据；
        /// </summary>
        /// <param name="DS"></param>
        /// <param name="DG"></param>
        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            for (int i = 0; i < DG.Items.Count; i++)
            {
                if (i == DG.Items.Count - 1)
                {
                    DS.Tables[0].Rows[i][1] = "合计";
                }
                DS.Tables[0].Rows[i][9] = double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                DS.Tables[0].Rows[i][10] = double.Parse(((TextBox)DG.Items[i].FindControl("tbPrice")).Text);
                DS.Tables[0].Rows[i][11] = double.Parse(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                DS.Tables[0].Rows[i][12] = ((TextBox)DG.Items[i].FindControl("tbMemo")).Text;
            }
        }
        public int CustomerID = 0;//客户ID

	}
}
