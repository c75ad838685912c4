using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using BusinessClass;

	/// <summary>
	/// EmployeeEdit 的摘要说明。
	/// </summary>
	public partial class Humanres_EmployeeEdit : PageBase
	{
		Com.Beldador.Storage.TEmployeeDoc BA=new Com.Beldador.Storage.TEmployeeDoc();
        Com.Beldador.Storage.TPdCalcWage cw = new Com.Beldador.Storage.TPdCalcWage();
        Com.Beldador.Storage.TCompBase obj1;
        string path = "Humanpic";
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
			this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ok.Click += new System.EventHandler(this.ok_Click);
		}
		#endregion

		private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BA.EmpNO=txEmpNO.Text;
			BA.CompID=ddlCompany.SelectedValue;
			BA.DeptID=ddDeptID.SelectedValue;
			BA.EmpName=txEmpName.Text;
			BA.Sex=rdSex.SelectedValue;
			BA.TypeID=ddemptype.SelectedValue;
			BA.ClassID=txclassid.Text=="" ? "" :txclassid.Text;
			BA.Birthday=txBirthday.Text=="" ? "null" : "'" + txBirthday.Text + "'";
			BA.Pocility=ddPocility.SelectedValue;
			BA.IdentyNum=txIdentyNum.Text;
			BA.GraduateSchool=txGraduateSchool.Text;
			BA.Mobile=txMobile.Text;
			BA.Address=txAddress.Text;
			BA.HomeTel=txHomeTel.Text;
			BA.HealthyStatus=ddHealthyStatus.SelectedValue;
			BA.Marrage=txMarrage.SelectedValue;
			BA.Long=txLong.Text=="" ? "0" : txLong.Text;
			BA.Weight=txWeight.Text=="" ? "0" : txWeight.Text;
			BA.Posts=txPost.Text;
			BA.eType=ddtxeType.SelectedValue;
			BA.Job=ddJob.SelectedValue;
			BA.JoinDate=txJoinDate.Text=="" ? "null" : "'"+txJoinDate.Text+"'";
			BA.LeftDate=txLeftDate.Text=="" ? "null" : "'" + txLeftDate.Text + "'"; 
			if (txDbClick.Value=="")
			{
				BA.Photo="";
			}
			else{
				BA.Photo=txDbClick.Value;
			}
			
			BA.BaseWages = txbasewages.Text == "" ? "0" : txbasewages.Text;
			BA.Memo=txmode.Text;
			if (txTemp.Value==null || txTemp.Value == "")
			{
				if (BA.addnewuser() > 0)
				{
					Tools.ShowMessage(KPopupWin1, "提示", "保存成功！", 300, 200);
					txEmpName.Text="";
					txBirthday.Text="";
					txIdentyNum.Text="";
					txMobile.Text="";
					txHomeTel.Text="";
					txAddress.Text="";
					txGraduateSchool.Text="";
					txLong.Text="";
					txWeight.Text="";
					txPost.Text="";
					txJoinDate.Text="";
					txLeftDate.Text="";
					txmode.Text="";
					txbasewages.Text="";
					Pic.Src="../Images/NoPhoto.gif";
                    obj1 = new Com.Beldador.Storage.TCompBase("tCompanyEmployee", "EmpID");
					Response.Write("<script language=javascript>window.returnValue=1;</script>");
				}
				else
				{
					Tools.ShowMessage(KPopupWin1, "提示", "保存失败！", 300, 200);
				}

			}
			else
			{
				BA.EmpID=int.Parse(txTemp.Value);
				if (BA.UpdateEmployee() > 0)
				{
					Tools.ShowMessage(KPopupWin1, "提示", "修改成功！", 300, 200);
					Response.Write("<script language=javascript>window.returnValue=1;</script>");	
				}
				else
				{
					Tools.ShowMessage(KPopupWin1, "提示", "修改失败！", 300, 200);
				}
			}
		}
		
		private void GetCompany()
		{
			ddlCompany.DataSource=BA.GetCompanyList();
			ddlCompany.DataTextField="CompName";
			ddlCompany.DataValueField="CompID";
			ddlCompany.DataBind();
		}
		private void BinDept()
		{
			ddDeptID.DataSource=BA.CompList(ddlCompany.SelectedValue);
			ddDeptID.DataTextField="DeptName";
			ddDeptID.DataValueField="DeptID";
			ddDeptID.DataBind();
		}
		private void BinJob()
		{
			ddJob.DataSource=BA.GetJobList();
			ddJob.DataTextField="DataValue";
			ddJob.DataValueField="DataValue";
			ddJob.DataBind();
		}
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BinDept();
		}

		private void GetEmpType()
		{
			ddemptype.DataSource=BA.GetEmpTypeList();
			ddemptype.DataTextField="DataValue";
			ddemptype.DataValueField="DataID";
			ddemptype.DataBind();
		}

		private void IsPower()
		{
			if (!Com.Beldador.Storage.TGlobal.HaveRight(this.Page,23002,"M",""))
			{
				btnSave.Visible = false;
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (! IsPostBack)
			{
				btnSave.Attributes.Add("onclick","return checks()");
				GetCompany();
				BinDept();
				BinJob();
				GetEmpType();
				txTemp.Value= Request.QueryString["SheetID"] ;
				if (txTemp.Value!=null && txTemp.Value != "" )
				{
					BA.EmpID=int.Parse(txTemp.Value);
					BA.DataList();
					txEmpNO.Text=BA.EmpNO;
					ddlCompany.SelectedValue=BA.CompID;
					ddDeptID.SelectedValue=BA.DeptID;
					txEmpName.Text=BA.EmpName;
					rdSex.SelectedValue=BA.Sex;
					ddemptype.SelectedValue=BA.TypeID;
					if (BA.ClassID != "")
					{
						pan.Visible=true;
                        pan1.Visible = true;
						txclassid.Text = BA.GetClassName(BA.ClassID);

                        txCurWage.Text = cw.GetCurMonthWage(txTemp.Value);
					}
					else
					{
						pan.Visible=false;
                        pan1.Visible = false;
						txclassid.Text="";
					}
					txBirthday.Text=BA.Birthday;
					ddPocility.SelectedValue=BA.Pocility;
					txIdentyNum.Text=BA.IdentyNum;
					txGraduateSchool.Text=BA.GraduateSchool;
					txMobile.Text=BA.Mobile;
					txAddress.Text=BA.Address;
					txHomeTel.Text=BA.HomeTel;
					ddHealthyStatus.SelectedValue=BA.HealthyStatus;
					txMarrage.SelectedValue=BA.Marrage;
					txLong.Text=BA.Long;
					txWeight.Text=BA.Weight;
					txPost.Text=BA.Posts;
					ddtxeType.SelectedValue=BA.eType;
					ddJob.SelectedValue=BA.Job;
					txJoinDate.Text=BA.JoinDate;
					txLeftDate.Text=BA.LeftDate; 
					Pic.Src="."+BA.Photo ;
					txDbClick.Value=BA.Photo;
                    txbasewages.Text=BA.BaseWages;
					txmode.Text=BA.Memo;
					IsPower();
				}
                else
                {
                    obj1 = new Com.Beldador.Storage.TCompBase("tCompanyEmployee", "EmpID");
                }
			}
		}
		private void ok_Click(object sender, System.EventArgs e)
		{
			string tt=file.PostedFile.FileName;   
			string kz=tt.Substring(tt.LastIndexOf(".")+1);
			string name=System.IO.Path.GetFileName(txEmpNO.Text)+"."+kz;        
			string DBname="/"+path+"/"+name;
			if (kz!="jpg" && kz!="gif" && kz!="png" )
			{
				Tools.ShowMessage(KPopupWin1, "提示", "图片格式不正确,请重试!", 300, 200);
				return;
			}
			Pic.Src = "." + DBname;   
			txDbClick.Value=DBname;
			file.PostedFile.SaveAs(MapPath(path)+"/"+name);
		}
	}
