using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using ZDClass;

namespace Com.Beldador.Storage
{
	public class TtmpSellCancelTable
	{
		public TtmpSellCancelTable()
		{
		}

      

        public void AppendProDetail(DataSet dataObj, int BillID)
        {
            
            try
            {

                if (!(dataObj.Tables.Count > 0))
                {
                    dataObj.Tables.Add("tmpProList");
                    this.NewColumns(dataObj.Tables["tmpProList"].Columns);
                }

                if (BillID > 0)
                {
                    object[] objArray = new object[dataObj.Tables["tmpProList"].Columns.Count];
                    SqlDataReader reader = this.GetProDetailInfo(BillID);
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            for (int i = 0; i < dataObj.Tables["tmpProList"].Columns.Count; i++)
                            {
                                objArray[i] = reader[dataObj.Tables["tmpProList"].Columns[i].ColumnName];
                            }
                            dataObj.Tables["tmpProList"].Rows.Add(objArray);
                        }
                    }
                    reader.Close();
                    DBClass.CloseConnection();

                    this.CalTotalInfo(dataObj);
                }
            }
            catch (Exception e)
            {
                TEProcess ero = new TEProcess(e.Message);
                ero.SaveExceptionInfo();
            }
        }

        public void CalTotalInfo(DataSet dataObj)
        {
            float num;
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            double num5 = 0.0;
            float num6 = 0f;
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
                    num6 += float.Parse(dataObj.Tables["tmpProList"].Rows[i][7].ToString());
                    num4 += float.Parse(dataObj.Tables["tmpProList"].Rows[i][8].ToString());
                    num5 += float.Parse(dataObj.Tables["tmpProList"].Rows[i][9].ToString());
                    num2 += float.Parse(dataObj.Tables["tmpProList"].Rows[i][10].ToString());
                    num3 += float.Parse(dataObj.Tables["tmpProList"].Rows[i][11].ToString());
                }
                if (!dataObj.Tables["tmpProList"].Rows[dataObj.Tables["tmpProList"].Rows.Count - 1][1].ToString().Equals("合计"))
                {
                    object[] objArray = new object[14];
                    objArray[0] = "0";
                    objArray[1] = "合计";
                    objArray[2] = "";
                    objArray[3] = "";
                    objArray[4] = "";
                    objArray[5] = "";
                    objArray[6] = "";
                    objArray[7] = num6;
                    objArray[5] = 0;
                    objArray[6] = 0;
                    objArray[8] = num4;
                    objArray[9] = num5;
                    objArray[10] = num2;
                    objArray[11] = num3;
                    objArray[13] = "";
                    dataObj.Tables["tmpProList"].Rows.Add(objArray);
                }
                else
                {
                    int index = dataObj.Tables["tmpProList"].Rows.Count - 1;
                    dataObj.Tables["tmpProList"].Rows[index][6] = 0;
                    dataObj.Tables["tmpProList"].Rows[index][7] = num6;
                    dataObj.Tables["tmpProList"].Rows[index][8] = num4;
                    dataObj.Tables["tmpProList"].Rows[index][9] = num5;
                    dataObj.Tables["tmpProList"].Rows[index][10] = num2;
                    dataObj.Tables["tmpProList"].Rows[index][11] = num3;
                }
        }

        protected SqlDataReader GetProDetailInfo(int BillID)
        {
            try
            {
                if (Database.QueryScalar("select CancelStatus from tbillofsell where billofsellid=" + BillID) != "2")
                    return DBClass.Query("Select DetailID,GoodsCode,GoodsName,Model,Spec,Price,Rate,Nums,SubMoney,FactMoney,width as CancelNums,height as CancelMoney,isnull(CancelMan,'') CancelMan,isnull(CancelReason,'') CancelReason,case isnull(BackBillID,0) when 0 then '<font style=''color:red'' >未入库</font>' else '已入库' end CancelStatus From tDetailOfSell where BillOfSellID=" + BillID);
                return DBClass.Query("Select DetailID,GoodsCode,GoodsName,Model,Spec,Price,Rate,Nums,SubMoney,FactMoney,CancelNums,CancelMoney,isnull(CancelMan,'') CancelMan,isnull(CancelReason,'') CancelReason,case isnull(BackBillID,0) when 0 then '<font style=''color:red'' >未入库</font>' else '已入库' end CancelStatus From tDetailOfSell where BillOfSellID=" + BillID);
            }
            catch (Exception e)
            {
                TEProcess ero = new TEProcess(e.Message);
                ero.SaveExceptionInfo();
                return null;
            }
        }

        public void NewColumns(DataColumnCollection tblColumns)
        {
            DataColumnCollection tblColumns2 = tblColumns;
            tblColumns2.Add("DetailID", typeof(int));
            tblColumns2.Add("GoodsCode", typeof(string));
            tblColumns2.Add("GoodsName", typeof(string));
            tblColumns2.Add("Model", typeof(string));
            tblColumns2.Add("Spec", typeof(string));
            tblColumns2.Add("Price", typeof(float));
            tblColumns2.Add("Rate", typeof(float));
            tblColumns2.Add("Nums", typeof(float));
            tblColumns2.Add("SubMoney", typeof(float));
            tblColumns2.Add("FactMoney", typeof(float));
            tblColumns2.Add("CancelNums", typeof(float));
            tblColumns2.Add("CancelMoney", typeof(float));
            tblColumns2.Add("CancelMan", typeof(string));
            tblColumns2.Add("CancelReason", typeof(string));
            tblColumns2.Add("CancelStatus", typeof(string));
        }

        public void UpdateDataSet(DataSet DS, DataGrid DG)
        {
            for (int i = 0; i < DG.Items.Count; i++)
            {
                string text1 = ((TextBox)DG.Items[i].FindControl("tbCancelNums")).Text;
                string text2 = ((TextBox)DG.Items[i].FindControl("tbCancelMoney")).Text;
                DS.Tables[0].Rows[i][7] = double.Parse(((TextBox)DG.Items[i].FindControl("tbNum")).Text);
                DS.Tables[0].Rows[i][9] = double.Parse(((TextBox)DG.Items[i].FindControl("tbFactMoney")).Text);
                if (!string.IsNullOrEmpty(text1)) DS.Tables[0].Rows[i][10] = double.Parse(text1); else DS.Tables[0].Rows[i][10] = 0;
                if (!string.IsNullOrEmpty(text2)) DS.Tables[0].Rows[i][11] = double.Parse(text2); else DS.Tables[0].Rows[i][11] = 0;
                DS.Tables[0].Rows[i][12] = ((TextBox)DG.Items[i].FindControl("tbCancelMan")).Text;
                DS.Tables[0].Rows[i][13] = ((TextBox)DG.Items[i].FindControl("tbCancelReason")).Text;
            }
        }

	}
}
