/*
 * Edits one employee record in a form used both to create and to update. On first load Page_Load
 * fills the dropdowns and, if a SheetID query value is present, keeps it in the hidden txTemp
 * field and copies that record from TEmployeeDoc into the controls. The ok handler saves an
 * uploaded photo and leaves its path in the hidden txDbClick field. btnSave_Click later copies
 * every control, including that path, back into employeeDoc. It inserts when txTemp is empty and
 * updates that EmpID otherwise, writing a script that sets window.returnValue to 1 on success.
 */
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
		/// <summary>
		/// A fresh instance is created for each request, so nothing loaded in Page_Load survives to
		/// a later postback; btnSave_Click refills every property from the controls before saving.
		/// </summary>
		Com.Beldador.Storage.TEmployeeDoc employeeDoc=new Com.Beldador.Storage.TEmployeeDoc();
        Com.Beldador.Storage.TPdCalcWage cw = new Com.Beldador.Storage.TPdCalcWage();
        Com.Beldador.Storage.TCompBase companyEmployeeTable;
        /// <summary>
        /// Folder name used in two ways: as a relative path for MapPath when saving the file, and
        /// inside the stored photo path "/Humanpic/&lt;name&gt;".
        /// </summary>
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
			employeeDoc.EmpNO=txEmpNO.Text;
			employeeDoc.CompID=ddlCompany.SelectedValue;
			employeeDoc.DeptID=ddDeptID.SelectedValue;
			employeeDoc.EmpName=txEmpName.Text;
			employeeDoc.Sex=rdSex.SelectedValue;
			employeeDoc.TypeID=ddemptype.SelectedValue;
			employeeDoc.ClassID=txclassid.Text=="" ? "" :txclassid.Text;
			// Date fields are passed on already quoted, unlike the other text fields: an entry of
			// 1990-05-01 becomes '1990-05-01' including the quotes, and an empty box becomes the
			// bare word null.
			employeeDoc.Birthday=txBirthday.Text=="" ? "null" : "'" + txBirthday.Text + "'";
			employeeDoc.Pocility=ddPocility.SelectedValue;
			employeeDoc.IdentyNum=txIdentyNum.Text;
			employeeDoc.GraduateSchool=txGraduateSchool.Text;
			employeeDoc.Mobile=txMobile.Text;
			employeeDoc.Address=txAddress.Text;
			employeeDoc.HomeTel=txHomeTel.Text;
			employeeDoc.HealthyStatus=ddHealthyStatus.SelectedValue;
			employeeDoc.Marrage=txMarrage.SelectedValue;
			// Numeric fields fall back to "0" when empty. BaseWages below does the same.
			employeeDoc.Long=txLong.Text=="" ? "0" : txLong.Text;
			employeeDoc.Weight=txWeight.Text=="" ? "0" : txWeight.Text;
			employeeDoc.Posts=txPost.Text;
			employeeDoc.eType=ddtxeType.SelectedValue;
			employeeDoc.Job=ddJob.SelectedValue;
			employeeDoc.JoinDate=txJoinDate.Text=="" ? "null" : "'"+txJoinDate.Text+"'";
			employeeDoc.LeftDate=txLeftDate.Text=="" ? "null" : "'" + txLeftDate.Text + "'"; 
			// txDbClick holds the photo path set by ok_Click, or the path loaded in Page_Load when
			// editing, so the photo is kept unless a new one is uploaded.
			if (txDbClick.Value=="")
			{
				employeeDoc.Photo="";
			}
			else{
				employeeDoc.Photo=txDbClick.Value;
			}
			
			employeeDoc.BaseWages = txbasewages.Text == "" ? "0" : txbasewages.Text;
			employeeDoc.Memo=txmode.Text;
			// txTemp decides insert or update. It is empty for a new record and holds the SheetID
			// key when the page was opened for an existing one.
			if (txTemp.Value==null || txTemp.Value == "")
			{
				// After a successful insert, the free-text boxes are cleared so another employee
				// can be entered. The number box and the dropdown selections keep their values.
				if (employeeDoc.addnewuser() > 0)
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
                    companyEmployeeTable = new Com.Beldador.Storage.TCompBase("tCompanyEmployee", "EmpID");
					Response.Write("<script language=javascript>window.returnValue=1;</script>");
				}
				else
				{
					Tools.ShowMessage(KPopupWin1, "提示", "保存失败！", 300, 200);
				}

			}
			else
			{
				// int.Parse throws a FormatException if the hidden value is not numeric. The same
				// applies in Page_Load.
				employeeDoc.EmpID=int.Parse(txTemp.Value);
				if (employeeDoc.UpdateEmployee() > 0)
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
			ddlCompany.DataSource=employeeDoc.GetCompanyList();
			ddlCompany.DataTextField="CompName";
			ddlCompany.DataValueField="CompID";
			ddlCompany.DataBind();
		}
		/// <summary>
		/// Reads ddlCompany.SelectedValue, so it must run after GetCompany has bound the companies.
		/// On first load this is the first company in the list.
		/// </summary>
		private void BinDept()
		{
			ddDeptID.DataSource=employeeDoc.CompList(ddlCompany.SelectedValue);
			ddDeptID.DataTextField="DeptName";
			ddDeptID.DataValueField="DeptID";
			ddDeptID.DataBind();
		}
		private void BinJob()
		{
			ddJob.DataSource=employeeDoc.GetJobList();
			ddJob.DataTextField="DataValue";
			ddJob.DataValueField="DataValue";
			ddJob.DataBind();
		}
		/// <summary>
		/// Rebinds the department list whenever the company changes, so the departments shown
		/// always belong to the selected company.
		/// </summary>
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BinDept();
		}

		private void GetEmpType()
		{
			ddemptype.DataSource=employeeDoc.GetEmpTypeList();
			ddemptype.DataTextField="DataValue";
			ddemptype.DataValueField="DataID";
			ddemptype.DataBind();
		}

		/// <summary>
		/// Hides the save button when HaveRight refuses right "M" for 23002. Page_Load calls this
		/// only on the path for an existing record.
		/// </summary>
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
				// The SheetID query value is copied into the hidden field so that it survives the
				// postback when Save is clicked.
				txTemp.Value= Request.QueryString["SheetID"] ;
				if (txTemp.Value!=null && txTemp.Value != "" )
				{
					employeeDoc.EmpID=int.Parse(txTemp.Value);
					employeeDoc.DataList();
					txEmpNO.Text=employeeDoc.EmpNO;
					ddlCompany.SelectedValue=employeeDoc.CompID;
					ddDeptID.SelectedValue=employeeDoc.DeptID;
					txEmpName.Text=employeeDoc.EmpName;
					rdSex.SelectedValue=employeeDoc.Sex;
					ddemptype.SelectedValue=employeeDoc.TypeID;
					// The two panels and the class and wage boxes are shown and filled only when
					// the record has a non-empty ClassID; otherwise they are hidden and the class
					// box is blanked.
					if (employeeDoc.ClassID != "")
					{
						pan.Visible=true;
                        pan1.Visible = true;
						txclassid.Text = employeeDoc.GetClassName(employeeDoc.ClassID);

                        txCurWage.Text = cw.GetCurMonthWage(txTemp.Value);
					}
					else
					{
						pan.Visible=false;
                        pan1.Visible = false;
						txclassid.Text="";
					}
					txBirthday.Text=employeeDoc.Birthday;
					ddPocility.SelectedValue=employeeDoc.Pocility;
					txIdentyNum.Text=employeeDoc.IdentyNum;
					txGraduateSchool.Text=employeeDoc.GraduateSchool;
					txMobile.Text=employeeDoc.Mobile;
					txAddress.Text=employeeDoc.Address;
					txHomeTel.Text=employeeDoc.HomeTel;
					ddHealthyStatus.SelectedValue=employeeDoc.HealthyStatus;
					txMarrage.SelectedValue=employeeDoc.Marrage;
					txLong.Text=employeeDoc.Long;
					txWeight.Text=employeeDoc.Weight;
					txPost.Text=employeeDoc.Posts;
					ddtxeType.SelectedValue=employeeDoc.eType;
					ddJob.SelectedValue=employeeDoc.Job;
					txJoinDate.Text=employeeDoc.JoinDate;
					txLeftDate.Text=employeeDoc.LeftDate; 
					// The stored path starts with "/", so prefixing "." makes it relative to this
					// page's folder. For example, "/Humanpic/E001.jpg" becomes
					// "./Humanpic/E001.jpg".
					Pic.Src="."+employeeDoc.Photo ;
					txDbClick.Value=employeeDoc.Photo;
                    txbasewages.Text=employeeDoc.BaseWages;
					txmode.Text=employeeDoc.Memo;
					IsPower();
				}
                else
                {
                    companyEmployeeTable = new Com.Beldador.Storage.TCompBase("tCompanyEmployee", "EmpID");
                }
			}
		}
		/// <summary>
		/// Uploads the photo at once but only records its path in txDbClick and the preview; the
		/// employee record is not changed until Save is clicked.
		/// </summary>
		private void ok_Click(object sender, System.EventArgs e)
		{
			string uploadName=file.PostedFile.FileName;   
			// The extension is the text after the last dot. With no dot, LastIndexOf returns -1,
			// so the whole file name becomes the "extension" and normally fails the check below.
			string extension=uploadName.Substring(uploadName.LastIndexOf(".")+1);
			// The file is renamed after the employee number. For example, number "E001" and upload
			// "me.jpg" give "E001.jpg" and the DB path "/Humanpic/E001.jpg". GetFileName keeps
			// only the last segment of the typed number.
			string name=System.IO.Path.GetFileName(txEmpNO.Text)+"."+extension;        
			string DBname="/"+path+"/"+name;
			// The comparison is case-sensitive, so "JPG" or "Png" is rejected.
			if (extension!="jpg" && extension!="gif" && extension!="png" )
			{
				Tools.ShowMessage(KPopupWin1, "提示", "图片格式不正确,请重试!", 300, 200);
				return;
			}
			Pic.Src = "." + DBname;   
			txDbClick.Value=DBname;
			// MapPath with a relative path resolves against this page's folder, which matches the
			// "."-prefixed Src used for display.
			file.PostedFile.SaveAs(MapPath(path)+"/"+name);
		}
	}
