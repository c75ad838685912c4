/*
 * Shared static toolkit for the storage web pages: numeric codes for bills, archive types and
 * sheet-number types, display names, paging and colour settings, and helpers that the pages call
 * directly. Permission checks read the employee key from the page session and hand the decision to
 * TRight; CheckRight also answers the browser with a redirect or alert script. Sheet-number
 * prefixes come from the database, with a configuration file as fallback. The licence helpers keep
 * the signed-in accounts in a DataSet stored in application state under LoginedUser, and that
 * DataSet needs the LicenceUser table that InitializeLicence adds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Web.UI.WebControls;
using System.Text;
using ZDClass;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 全局变量带静态方法类，没有标注为public的全局变量原则上不允许外部访问
	/// </summary>
	public class TGlobal
	{
		/// <summary>
		/// Get System.Web.UI.WebControls.ListItem's Text Property, if the select item's value is empty or zero, return empty
		/// </summary>
		/// <param name="li"></param>
		/// <returns></returns>
		public static string GetItemText(ListItem li)
		{
			string iText = "";
            // A blank value or "0" counts as no selection, so a placeholder item with value 0
            // yields an empty string rather than its text; li must not be null.
            if (li.Value != "" && li.Value != "0") { iText = li.Text; };
            return iText;
		}




		// globe constant ///////////////////////////////////////////////////////
		public static int    C_BillType_Product  =9;  // 生产入库单
		public static int    C_BillType_Check    =13; // 库存盘点单
		public static int    C_BillType_Exchange =14; // 调拨单
		public static int    C_BillType_Order    =15; // 购货单
		public static int    C_BillType_Quit     =16; // 退货单
		public static int	 C_BillType_Sell	 =16; // 销售单
		public static int    C_BillType_Takeout  =12; // 领料单
		public static int    C_BillType_Buy                =10; // 采购发票
		public static int    C_BillType_Putin              =11; // 采购入库单
		public static int    C_BillType_Pact               =20; // 销售合同
		public static int    C_BillType_Materal            =36; // 库存出入库单（原材料）
		public static int    C_BillType_MidProduct         =37; // 库存出入库单（半成品）
		public static int    C_BillType_Pack               =38; // 库存出入库单（包装品）
		public static int    C_BillType_Office             =39; // 库存出入库单（办公用品）
          
		/// <summary>
		/// Several of these type codes share a number (C_CustomerType and C_MaterType are both 0,
		/// C_MidProcType and C_TransType are both 1), so a code means something only together with
		/// the table or list it is checked against.
		/// </summary>
		public static int    C_CustomerType=0;        // 客户档案       Type
		public static int    C_MaterType=0;           // 原材料档案     Type
		public static int    C_MidProcType=1;         // 半成品档案     Type
		public static int    C_ProcType=2;            // 产品档案       Type
		public static int    C_PackingType=3;         // 包装品         Type
		public static int	 C_OfficeType=4;		  // 办公用品档案	Type 
		public static int    C_GathType=6;            // 收款单单据           Type
		public static int    C_FeeType=7;             // 费用单单据           Type
		public static int    C_TransType=1;           // 银行转账单单据           Type
		public static int    C_CompType=9;            // 公司档案       Type 
		public static int    C_ProviderType=16;       // 供应商档案     Type 
		public static int    C_ProcModel=4;           // 产品档案       Model
		public static int    C_ProcSpe=5;             // 产品档案       Spec
		public static int    C_MidProcModel=10;       // 半成品档案     Model
		public static int    C_MidProcSpec=12;        // 半成品档案     Spec
		public static int    C_MaterModel=11;         // 原材料档案     Model
		public static int    C_MaterSpec=13;          // 原材料档案     Spec
		public static int    C_PackModel=19;          // 包装品档案     Model
		public static int    C_PackSpe=20;            // 包装品档案     Spec
		public static int	 C_OfficeModel=21;		  // 办公用品档案	Model
		public static int	 C_OfficeSpe=22;		  // 办公用品档案	Spec

		public static int    C_OrgPerNO_Company=1;
		public static int    C_OrgPerNO_Dept=2;
		public static int    C_OrgPerNO_Employee=3;
		public static int    C_OrgPerNO_Provider=6;
		public static int    C_OrgPerNO_Customer=7;
		public static int    C_OrgPerNO_cEmployee=35;
		
		
		public static int    C_ProcStatus=14;         // 状态档案       Type
		
		public static int	 C_WaringOperate_Store=0; // 库存预警操作类型
		public static int	 C_WaringOperate_Sell=1;  // 销售预警操作类型

		
		public static int    C_PutinType=23;          // 入库单         Type
		/// <summary>
		/// Inbound sub-kinds; the outbound set below reuses the numbers 0 to 3, so the two sets can
		/// be told apart only by whether the bill is inbound or outbound.
		/// </summary>
		public static int    C_PutinType_Normal=0;    // 入库单         正常入库
		public static int    C_PutinType_Cancel=1;    // 入库单         退货入库
		public static int    C_PutinType_Full=2;      // 入库单         盘盈入库
		public static int    C_PutinType_Exchange=3;  // 入库单         调拨入库
	

		public static int    C_TakeoutType=24;        // 出库单         Type
		public static int    C_TakeoutType_Normal=0;  // 出库单         正常出库
		public static int    C_TakeoutType_Cancel=1;  // 出库单         退货出库
		public static int    C_TakeoutType_Lost=2;    // 出库单         合理损耗
		public static int    C_TakeoutType_Exchange=3;// 出库单         调拨出库

		public static int    C_RightsGroup=15;        // 权限组别       Type
		public static int    C_Color=2;               // 颜色档案       Type
		public static string C_Report_Logo="logo.gif";        // 报表页眉图片

		public static string C_Error_Page="../HaveNoRight.aspx?pErrType=0";	// 缺省没有权限管理URL
		/// <summary>
		/// A compile-time constant, unlike the static fields around it; LicenceCheck uses it both
		/// as the cap on the in-memory account list and as the argument to
		/// TEmployee.CheckMaxUserLimit.
		/// </summary>
		public const int MAXUSERLIMIT=30;		// 一套服务最大用户数

		/// <summary>
		/// Row highlight colours that DataGridBindMouseEvent writes into the mouse handlers of each
		/// grid row.
		/// </summary>
		public static string Color_MouseOver="#E1E7FB";
		public static string Color_MouseOut="#FFFFFF";

		/// <summary>
		/// These names are concatenated once, when TGlobal's static fields are initialised, so they
		/// carry the company name as it stood at that moment.
		/// </summary>
		public static string NAME_BILLOFBUY=ZDClass.Database.COMPANYNAME+"采购单"; ///采购订单
		public static string NAME_BILLOFPUTIN=ZDClass.Database.COMPANYNAME+"入库单";///入库单
		public static string NAME_CHECKTABLE =ZDClass.Database.COMPANYNAME+"盘点表";///库存盘点单
		public static string NAME_BILLOFEXCHANGE=ZDClass.Database.COMPANYNAME+"货物调拨单";///货物调拨单
		public static string NAME_ORDER=ZDClass.Database.COMPANYNAME+"订（购）货单";///购货单
		public static string NAME_BILLOFCANCEL = ZDClass.Database.COMPANYNAME+"退货单";///退货单
		public static string NAME_BILLOFCANCEL_BUY = ZDClass.Database.COMPANYNAME+"采购退货单";///退货单
		public static string NAME_BILLOFCANCEL_SELL = ZDClass.Database.COMPANYNAME+"销售退货单";///退货单
		public static string NAME_BILLOFSELL = ZDClass.Database.COMPANYNAME+"销售单";///销售单
		public static string NAME_BILLOFTAKEOUT= ZDClass.Database.COMPANYNAME+"出库单";///出库单
		public static string Name_PdPlan="生产请求单";
		public static string Name_PdCrafRoute="生产工艺路线";
		public static string Name_PdMainPlan="生产经营计划";
		public static string Name_PdSendWorker="生产派工单";
		public static string Name_GetMaterial="生产领料单";
		public static string Name_PdPlanStat="生产物料能力分析";
		public static string Name_PdCalc="生产计件单";
		public static string Name_PdCalcWork="生产计件工资单";
		public static string Name_PdCostOfProduct="生产请求单";
			public static string Name_PdCostOfProduct1="生产成本核算";
			public static string Name_PdCostOfProductStat="生产成本统计";
		public static string Name_PdWorkPreface="生产工序定义";
		public static string Name_ProductInstall="产品配料单";
		public static string Name_QualityRecord="质量检验报告";
		public static string Name_QualityStandard="质量检测标准";
		public static string Name_Employee="员工档案";
		public static string Name_PdClass="车间班组";
		public static string Name_WorkCarDate="车间日历";
		public static string Name_WorkCarDateLog="车间班级记事";
		public static string Name_BuyApply="采购申请单";
		public static string Name_PdMR="生产物料存取控制";
			public static string Name_PdMRAnal="生产物料存取分析";
		public static string Name_CalcUnit="计件定额";
		public static string Name_PdEquipments="设备管理档案";
		public static string Name_Storebad="库存报损单";
		public static string Name_PdCostOfProductChart="生产成本核算图表";


		public static int C_PdPlan_Type=22;//生产计划类型
		public static int C_PdPlan_Type_MRP=0;//物料需求计划
		public static int C_PdPlan_Type_ERP=1;//产品需求计划
		public static int C_PdPlan_Type_SQ=2;//生产请求单

		
		#region 单据编号数字位长度，长度5代表数字位为5位5200809
		public static int BILLNONUMSLENGTH = 5;
		#endregion

		#region 单据流水表Type区分，添加新单据请在此添加相应类型号
		/// <summary>
		/// Type keys for the tSheetCode and SheetCode.xml lookups in GetSheetCode;
		/// TPdCostOfProduct.GetSheetNo passes SheetNo_PdCostOfProduct1 (29).
		/// </summary>
		public static int SheetNo_BuyApply=10;//采购计划
		public static int SheetNo_PdMainPlan=23;//生产计划
		public static int SheetNo_PdSendWorker=24;//生产派工单
		public static int SheetNo_PdCrafRoute=25;//生产工艺路线
		public static int SheetNo_PdPlan=26;//生产派工单
		public static int SheetNo_GetMaterial=27;//生产领料单
		public static int SheetNo_PdCalc=28;//生产计件单
		public static int SheetNo_PdCostOfProduct1=29;//生产成本计算
		public static int SheetNo_ProductInstall=30;//产品配料单
		public static int SheetNo_PdClass=31;//车间班组
		public static int SheetNo_PdEquipments=32;//设备档案
		public static int SheetNo_PdWorkPreface=33;//生产工序定义
		public static int SheetNo_CalcUnit=34;//计件定额
		public static int SheetNo_QualityRecord=22;//生产检验记录
		public static int SheetNo_QualityStandard=21;//生产检验标准
		#endregion

		/// <summary>
		/// 查询权限   返回 true 表示有权限
		/// </summary>
		/// <param name="pModelID"></param>
		/// <param name="pOperator"></param>
		/// <param name="pRange"></param>
		/// <returns></returns>
		public static bool HaveRight(Page thisPage,int pModelID, string pOperator ,string pRange)
		{
			// With no signed-in employee in the session the answer is false and nothing is written
			// to the response, unlike CheckRight.
			if(thisPage.Session["EmpID"]==null)
			{
				return false;
			}
			return new TRight().HaveRight(thisPage.Session["EmpID"].ToString(),pModelID,pOperator ,pRange);
		}

        /// <summary>
        /// 全局权限检查 true 表示有权限
        /// </summary>
        /// <param name="thisPage"></param>
        /// <param name="pModelID"></param>
        /// <param name="pOperator"></param>
        /// <param name="pRange"></param>
        /// <returns></returns>
		public static bool CheckRight(Page thisPage, int pModelID, string pOperator, string pRange)
		{
			if(thisPage.Session["EmpID"]==null)
			{
				// Writes a script that sends the browser to the login page with the current
				// address in backurl; the caller should stop its processing when false comes back.
				thisPage.Response.Write("<script language='javascript' type='text/javascript'>window.location.href='../ReLogin.aspx?backurl='+window.location.href; </script>");
				return false;
			}
			else if(! new TRight().HaveRight(thisPage.Session["EmpID"].ToString(),pModelID,pOperator,pRange))
			{
                // Registered under the key jsHasNoRight, so a second call on the same page adds no
                // second script; the script shows an alert and then closes the window.
                thisPage.RegisterStartupScript("jsHasNoRight", JavascriptCode("alert('你没有操作权限...');window.close();"));
                return false;
			}
			return true;
		}

        /// <summary>
        /// 生成动态密码
        /// </summary>
        /// <param name="iLength"></param>
        /// <returns></returns>
		public static string GetDynamicCode(int iLength)
		{
			// Builds the code one digit per pass: each pass fills four fresh random bytes, reads
			// them as an unsigned integer and appends its remainder modulo 9, so iLength 6 gives
			// six digits, and 0 or a negative length gives an empty string.
			string result="";
			using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
			{
				byte[] buffer = new byte[4];
				for (int i=0; i<iLength; i++)
				{
					rng.GetBytes(buffer);
					result = result + (BitConverter.ToUInt32(buffer, 0) % 9).ToString();
				}
			}
			return result;
        }

        /// <summary>
        /// 将字符串转换为 DateTime 信息
        /// </summary>
        /// <param name="DateValue"></param>
        /// <returns></returns>
		public static DateTime GetDateTimeValue(string DateValue)
		{
			// A newly created DateTimeFormatInfo is culture-independent, so the result does not
			// depend on the server culture; unparseable text throws FormatException, and null
			// gives DateTime.MinValue.
			System.Globalization.DateTimeFormatInfo dtf=new System.Globalization.DateTimeFormatInfo();
			dtf.ShortDatePattern="yyyyMMdd";
			return Convert.ToDateTime(DateValue,dtf);
		}

		/// <summary>
		/// 批量订单价格转换成汉字前汉
		/// </summary>
		/// <param name="MoneyStr"></param>
		/// <returns></returns>
        public static string ConvertMoneyToCapStr(string MoneyStr)
        {

            // Turns a decimal money string into capital Chinese numerals with units; for example
            // "1005" becomes "1005.00" and then the digits 100500, which pair with the units
            // 仟佰拾元角分 to give 壹仟零零伍元零, and the clean-up below reduces that to 壹仟零伍元整.
            string result = "";//result变量用于表示最终转化成的字符串
            string[] chnNumChar ={"零","壹","贰","叁","肆","伍","陆","柒","捌","玖"};
            // Units are indexed from the rightmost digit: index 0 is 分, 1 is 角 and 2 is 元, up to
            // index 13 (仟 in the 亿 group), so at most 12 integer digits fit; longer input overruns
            // this array, and the catch then returns the bare digit string.
            string[]chnUnitChar={"分","角","元","拾","佰","仟","万","拾","佰","仟","亿","拾","佰","仟"};
            try
            {
                // A dot at index 0 fails the > 0 test, so ".5" gets ".00" appended and later
                // produces no digits at all.
                if(!(MoneyStr.IndexOf(".") > 0))
                {
                    MoneyStr+=".00";//将未有小数点的数字后边补上00
                }
                // A single decimal digit is padded to two, so "12.3" becomes "12.30".
                if(MoneyStr.IndexOf(".",0) > 0 && MoneyStr.IndexOf(".",0) + 2 == MoneyStr.Length)
                {
                    MoneyStr+="0";
                }
                
                // Only strings with exactly two decimals reach the digit loop; "1.234" skips it,
                // leaves result empty, and the method returns an empty string.
                if((MoneyStr.IndexOf(".",0) > 0) && (MoneyStr.IndexOf(".",0) + 2 == MoneyStr.Length - 1))
                {
                    MoneyStr = MoneyStr.Replace(".","");//去掉串中的小数点
                    for (int intIndex = MoneyStr.Length - 1;intIndex >= 0;intIndex--)
                    {
                        // Digits are read right to left and prepended; a non-digit such as a minus
                        // sign makes int.Parse throw, and the catch returns the digits converted
                        // so far, so "-5" returns 伍零零.
                        result = chnNumChar[int.Parse(MoneyStr.Substring(intIndex,1))] + result;
                    }
                }

                string strChnResult = "";
                if(result.Length>0)
                {
                    for(int intj = 0;intj < result.Length ;intj++)
                    {
                        // A zero digit prints only its unit at 元, 万 and 亿, so those group markers
                        // survive; at any other place it prints 零, except at the 分 place, where it
                        // prints nothing.
                        if(result.Substring(intj,1).Equals("零"))
                        {
                            if(chnUnitChar[result.Length-intj-1].Equals("万") || 
                                chnUnitChar[result.Length-intj-1].Equals("亿") ||
                                chnUnitChar[result.Length-intj-1].Equals("元"))
                            {
                                strChnResult = strChnResult +chnUnitChar[result.Length-intj-1];
                            } 
                            else if (! chnUnitChar[result.Length-intj-1].Equals("分"))
                            {
                                strChnResult = strChnResult + result.Substring(intj,1);
                            }
                        }
                        else
                        {
                            strChnResult = strChnResult + result.Substring(intj,1) + chnUnitChar[result.Length-intj-1];
                        }
                    }
                }
                
                // Runs of zeros collapse to a single 零; a run that starts at index 0 is not found
                // by the > 0 test and stays.
                while(strChnResult.IndexOf("零零",0) >0)
                {
                    strChnResult=strChnResult.Replace("零零","零");
                }
                // Drops any zero next to a group unit, and removes 万 right after 亿 when the whole
                // 万 group was zero.
                strChnResult = strChnResult.Replace("元零","元").Replace("零元","元").Replace("零万","万").Replace("零亿","亿").Replace("亿万","亿");
                if(strChnResult.EndsWith("元"))
                {
                    // Whole amounts with no 角 or 分 left get 整, as in 壹仟零伍元整.
                    strChnResult+="整";
                }
                return strChnResult;
            }
            catch
            {
                // Any exception, including a null MoneyStr, returns the digit string built so far
                // without units, which is empty if the failure came before the digit loop.
                return result;
            }
        }

        /// <summary>
        /// 取得制单编号
        /// </summary>
        /// <param name="EmpID"></param>
        /// <param name="SheetType"></param>
        /// <param name="IsDate"></param>
        /// <returns></returns>
        public static string GetSheetCode(string EmpID,int SheetType,bool IsDate)
        {
            // The employee's company selects the prefix row; EmpID goes unquoted into the SQL, so
            // it has to be a numeric key.
            Database db = new Database();
            DataView dw = new DataView(db.SelectDataBase("select Code from tSheetCode where SheetType="+SheetType.ToString()+" and CompID=(select CompID from tEmployee where EmpID="+EmpID+")").Tables[0]);
            if(dw.Count!=0)
            {
                // IsDate appends DateTime.Now.Year as four digits directly after the prefix, with
                // no separator.
                if(IsDate)
                return dw[0]["Code"].ToString()+System.DateTime.Now.Year;
                else
                    return dw[0]["Code"].ToString();
            }
            else
            {
                DataSet ds=new DataSet();
                // Fallback when the company has no row: SheetCode.xml in the application's Config
                // folder, filtered by SheetType; if neither source has the type, dv[0] throws.
                ds.ReadXml(System.Web.HttpRuntime.AppDomainAppPath+@"/Config/SheetCode.xml",XmlReadMode.ReadSchema);
                DataView dv=new DataView(ds.Tables[0]);
                dv.RowFilter="SheetType="+SheetType;
                if(IsDate)
                    return dv[0]["DefaultCode"].ToString()+System.DateTime.Now.Year;
                else
                    return dv[0]["DefaultCode"].ToString();
            }
        }
		
		/// <summary>
		/// 绑定DataGrid鼠标事件
		/// </summary>
		/// <param name="e"></param>
		/// <param name="pJavaScriptCode"></param>
		public static void DataGridBindMouseEvent(DataGridItemEventArgs e,string pJavaScriptCode)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the
			// handlers.
			if(e.Item.ItemIndex >= 0)
			{
				// pJavaScriptCode runs on double-click; the mouse handlers switch between
				// Color_MouseOver and Color_MouseOut and set a hand cursor.
				e.Item.Attributes.Add("onDblClick",pJavaScriptCode);
				e.Item.Attributes.Add("onMouseOver", "this.style.backgroundColor='"+Color_MouseOver+"'; this.style.cursor='hand';"); 
                e.Item.Attributes.Add("onMouseOut", "this.style.backgroundColor='" + Color_MouseOut + "';");
			} 
		}


		/// <summary>
		/// Wraps the given text in a script element without escaping it; callers then register or
		/// write the result, as CheckRight does.
		/// </summary>
		public static string JavascriptCode(string sJavascriptCode)
		{
			StringBuilder strCode = new StringBuilder();
			strCode.Append("<script language='JavaScript'>");
			strCode.Append(sJavascriptCode);
			strCode.Append("</script>");
			return strCode.ToString();
		}

        /// <summary>
        /// 返回需提示的javascript脚本
        /// </summary>
        /// <param name="bSuccess"></param>
        /// <param name="sAlertInfo"></param>
        /// <returns></returns>
		public static string JavascriptAlertInfo(bool bSuccess, string sAlertInfo)
		{
			StringBuilder strCode = new StringBuilder();
			strCode.Append("<script language='JavaScript'>alert('");
			// sAlertInfo goes verbatim between single quotes in the alert call, so it must not
			// contain an unescaped quote or a line break; failures get the [错误提示] prefix.
			if (!bSuccess) strCode.Append("[错误提示] ");
			strCode.Append(sAlertInfo);
			strCode.Append("');</script>");
			return strCode.ToString();
		}
		/// <summary>
		/// 每页记录数
		/// </summary>
		public static int PAGESIZE =15;


		/// <summary>
		/// Codes 0 to 2 match C_MaterType, C_MidProcType and C_ProcType; any code outside 0 to 4
		/// falls back to the same name as 2.
		/// </summary>
		public static string GoodsTypeName(int pGoodsType)
		{
			switch (pGoodsType)
			{
				case 0:
					return "原材料";
				case 1:
					return "半成品";
				case 2:
					return "产品";
				case 3:
					return "配件";
				case 4:
					return "易耗用品";
				default:
					return "产品";
			}
		}

		#region 序列号服务类

		public static bool IsExpires(int ExpiresMethod)
		{
			#region 设置到期日, 秘密代码

			// ExpiresMethod 0 compares the current time with the first fixed cutoff; every other
			// value uses the second, later cutoff.
			if (ExpiresMethod == 0)
			{
				return (System.DateTime.Now > DateTime.Parse("2006-11-01"));
			}
			else
			{
				return (System.DateTime.Now > DateTime.Parse("2006-12-30"));
			}
			#endregion
		}

		public static void InitializeLicence(DataSet DataObj)
		{
			// Only a DataSet with no tables gets the LicenceUser table and its single Account
			// column; a DataSet that already holds any table is left as it is.
			if(DataObj.Tables.Count <= 0)
			{
				DataObj.Tables.Add("LicenceUser");
				DataObj.Tables["LicenceUser"].Columns.Add("Account", typeof(string));
			}
		}

		public static void LogoutLicence(DataSet DataObj, string UserName)
		{
			if(DataObj != null)
			{
				// Removes only the first row whose Account equals UserName and then stops; a null
				// DataSet is ignored, but the LicenceUser table must already exist.
				for(int i=0; i<DataObj.Tables["LicenceUser"].Rows.Count; i++)
				{
					if( DataObj.Tables["LicenceUser"].Rows[i]["Account"].Equals(UserName) )
					{
						DataObj.Tables["LicenceUser"].Rows[i].Delete();
						break;
					}
				}
			}
		}

		public static int LicenceCheck(string UserName, Page pageObj)
		{
			int rtn      = 1;   // 默认返回没有购买序列号
			bool HaveUse       = false;

			#region 检查已经使用的用户列表

			// The account list is read from application state under LoginedUser, and that DataSet
			// must already hold the LicenceUser table.
			for(int i=0; i < ((DataSet)pageObj.Application["LoginedUser"]).Tables["LicenceUser"].Rows.Count; i++)
			{
				
				if( ((DataSet)pageObj.Application["LoginedUser"]).Tables["LicenceUser"].Rows[i]["Account"].Equals(UserName) )
				{
					HaveUse = true;
					break;
				}
			}
			
			if(!HaveUse)
			{
				// A new account is added only while fewer than MAXUSERLIMIT (30) are listed: with
				// 29 entries the user becomes the 30th, and the next new user finds 30 and ends
				// with HaveUse false.
				if( ((DataSet)pageObj.Application["LoginedUser"]).Tables["LicenceUser"].Rows.Count < MAXUSERLIMIT )
				{
					HaveUse = true;
					// The row array is sized to the table's columns, and only the first column,
					// Account, is filled.
					Object[] values = new Object[((DataSet)pageObj.Application["LoginedUser"]).Tables["LicenceUser"].Columns.Count];
					values[0] = UserName;
					((DataSet)pageObj.Application["LoginedUser"]).Tables["LicenceUser"].Rows.Add(values);
				}
			}

			#endregion

			TEmployee TPerson = new TEmployee();

			#region 检查购买的序列号

			TDog tDog=new TDog();
			// rtn becomes 0 only when TDog.CheckDog returns true; otherwise it keeps its value of
			// 1.
			if(tDog.CheckDog())
			{
				rtn=0;
			}
			#endregion

			// 检查用户 和 使用用户数 是否合法 =
			if( HaveUse && TPerson.CheckMaxUserLimit(MAXUSERLIMIT) )
			{
				// The result is 0 when the account is admitted and both CheckDog and
				// CheckMaxUserLimit pass, 1 when only CheckDog fails, and 2 whenever the account
				// could not be admitted or CheckMaxUserLimit fails.
				return rtn;
			}
			else
			{
				return 2;  // 没有购买序列号，或者用户数达到限制
			}
		}

		/// <summary>
		/// 重复的DataTable字段设置成''
		/// </summary>
		/// <param name="pDS"></param>
		/// <param name="pColName"></param>
		public static void SortDataSet(DataSet pDS ,string pColName)
		{
			// Blanks a cell that repeats the value of the row above, so A, A, B, A becomes A, '',
			// B, A; only adjacent repeats are cleared, so the first table should be sorted on
			// pColName beforehand, and A, A, A becomes A, '', '' because the comparison keeps the
			// unblanked value.
			string lastValue="";
			DataTable dt=pDS.Tables[0];
			for(int i=0;i<dt.Rows.Count;i++)
			{
				string curValue=dt.Rows[i][pColName].ToString();
				if(lastValue!=curValue)
				{
					lastValue=curValue;
				}
				else
				{
					dt.Rows[i][pColName]="";
				}
			}
		}

		public static string GetNumNullString(string sNum)
		{
			// For "0" or blank input after trimming, returns the word null, ready to splice into
			// SQL; otherwise returns the trimmed text, so " 12 " gives "12". A null sNum throws.
			if (sNum.Trim().Equals("0")||sNum.Trim().Equals(""))
			{
				return "null";
			}
			return sNum.Trim();
		}

		/// <summary>
		/// 根据类型获取表名称
		/// </summary>
		/// <param name="pDBFuncName"></param>
		/// <returns></returns>
		public static string GetDBFuncFullName(string pDBFuncName)
		{
			// Forwards to Database.GetDBFuncFullName, which TPdCostOfProduct also calls directly
			// for its stored procedure names.
			return Database.GetDBFuncFullName(pDBFuncName);
		}
        #endregion 序列号服务类
	}
}
