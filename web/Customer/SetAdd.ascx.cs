namespace Com.Beldador.Control
{
	using System;
	using System.Data;
	using System.Globalization;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Com.Beldador.Storage;
	/// <summary>
	///		Ascx 的摘要说明。
	/// </summary>
	public partial class Customer_SetAdd : UserControlBase
	{
		protected int _EditID;
		protected int _EditState;
		protected int _TableNameRake;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox R;
		protected System.Web.UI.WebControls.Label t;
		protected System.Web.UI.WebControls.Label s;
		protected System.Web.UI.WebControls.Label i;
		protected xImageButton.MouseImage SaveButton;
		protected xImageButton.MouseImage EditButton;
		protected xImageButton.MouseImage btnClose;
		protected System.Web.UI.WebControls.Label LabTitle;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
		protected System.Web.UI.WebControls.TextBox tbCustName;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.HtmlControls.HtmlTableCell TD2;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr1;
		protected System.Web.UI.WebControls.TextBox tbNext;
		protected System.Web.UI.WebControls.TextBox tbPrev;
		protected System.Web.UI.WebControls.TextBox tbL;

        
		public int EditID
		{
			get { return _EditID; }
			set 
			{ 
				_EditID = value;
				i.Text = value.ToString();
			}
		}

		public int EditState
		{
			get { return _EditState; }
			set 
			{ 
				_EditState = value;
				s.Text = value.ToString();
			}
		}

		public int TableNameRake
		{
			get { return _TableNameRake; }
			set 
			{ 
				_TableNameRake = value;
				t.Text = value.ToString();
			}
		}


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
                btnClose.Attributes.Add("onclick", "javascript:var proList=document.all." + this.R.ClientID + ".value;window.returnValue=proList;window.close();");

				this.SaveButton.Attributes.Add("onclick","return SaveClick()");
				this.EditButton.Attributes.Add("onclick","return SaveClick()");

				StartShow();
				StartMethod();
				EditMethod();
			}	
		}
		//初始化添加界面显示
		private void StartShow()
		{
			if(Convert.ToInt32(t.Text)==0)
			{
				LabTitle.Text="通用销售返点设置";
				TD1.Visible=false;
				TD2.Visible=false;
				tr1.Visible=false;
			}
			if(Convert.ToInt32(t.Text)==1)
			{
				LabTitle.Text="客户销售返点设置";
			}
		}
		//初始化
		private void StartMethod()
		{
			for(int j=0;j<61;j++)
			{
				ddlYear.Items.Add(new ListItem((1990+j).ToString(),(1990+j).ToString()));
			}
			ddlYear.SelectedValue =System.DateTime.Now.Year.ToString();
		}
		private void ReSetBind()
		{
			ddlYear.SelectedValue =System.DateTime.Now.Year.ToString();
			tbNext.Text ="";     
			tbPrev.Text =""; 
			tbL.Text ="";  
			tbCustName.Text=""; 
			TextBox1.Text="";              
		}
		private void EditMethod()
		{
			
			if(Convert.ToInt32(s.Text)==1)
			{
				SaveButton.Visible=false;				
				EditButton.Visible=true;	
				Label2.Text="信息修改";
				if(Convert.ToInt32(t.Text)==0)//通用
				{
					EditCommRakeShow();		
				}
				if(Convert.ToInt32(t.Text)==1)//客户
				{
					EditRakeShow();
				}							
			}				
		}
		//通用Show
		private void EditCommRakeShow()
		{
			Com.Beldador.Storage.TCommRakeOff obj = new Com.Beldador.Storage.TCommRakeOff(Convert.ToInt32(i.Text));
			ddlYear.SelectedValue =obj.Year.ToString(); 
			tbNext.Text =obj.LowValue.ToString();     
			tbPrev.Text =obj.UpperValue.ToString(); 
			tbL.Text =obj.Rate.ToString();   
		}
		//客户Show
		private void EditRakeShow()
		{
			Com.Beldador.Storage.TCustRakeOff obj = new Com.Beldador.Storage.TCustRakeOff(Convert.ToInt32(i.Text));
			ddlYear.SelectedValue =obj.Year.ToString(); 
			tbNext.Text =obj.LowValue.ToString();     
			tbPrev.Text =obj.UpperValue.ToString(); 
			tbL.Text =obj.Rate.ToString(); 
			tbCustName.Text=obj.CustName; 
			TextBox1.Text=obj.CustomerID1.ToString(); 
		}
		//检查输入的数值
		private bool ValuesAreNumbers()
		{
			decimal d;
			NumberStyles style = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
			return decimal.TryParse(tbNext.Text.Trim(), style, CultureInfo.InvariantCulture, out d)
				&& decimal.TryParse(tbPrev.Text.Trim(), style, CultureInfo.InvariantCulture, out d)
				&& decimal.TryParse(tbL.Text.Trim(), style, CultureInfo.InvariantCulture, out d);
		}
		//保存
		private void SaveButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!ValuesAreNumbers())
			{
				Response.Write("<script language=javascript>alert('请输入正确的数值！');history.go(-1);</script>");
				return;
			}
			
			if(Convert.ToInt32(t.Text)==0)
			{
				SaveCommRake();
			}
			if(Convert.ToInt32(t.Text)==1)
			{
				SaveRake();
			}
		}
		//通用（添加）
		private void SaveCommRake()
		{
			if(CommSect()>0)
			{
				Response.Write("<script language=javascript>alert('该范围的下限值或上限值已经存在！');history.go(-1);</script>");
				return;
			}
			string sTemp;
			Com.Beldador.Storage.TCommRakeOff obj = new Com.Beldador.Storage.TCommRakeOff();
			string strField = "Year,LowValue,UpperValue,Rate";
			string strVal = string.Format("{0},{1},{2},{3}",ddlYear.SelectedValue,tbNext.Text,tbPrev.Text,tbL.Text);
			if(obj.Add(strField,strVal)==0)
			{
				ReSetBind();
				sTemp = "保存成功！";
				this.R.Text="ok";
			}
			else
			{
				sTemp = "保存失败！";
			}
			Response.Write("<script language=javascript>alert('" + sTemp +"');history.go(-1);</script>");
		}
		//检查是否重复下限值或上限值
		private int CommSect()
		{
			DataSet ds = new Com.Beldador.Storage.TCommRakeOff().NextAndPrev(Convert.ToInt32(ddlYear.SelectedValue),tbNext.Text.Trim(),tbPrev.Text.Trim());
			if (Convert.ToInt32(ds.Tables[0].Rows[0]["num"])>0)
				return Convert.ToInt32(ds.Tables[0].Rows[0]["num"]);
			else
				return 0;					
		}
		//通用（修改）
		private void EditCommRake()
		{
			if(CommSectE()>0)
			{
				Response.Write("<script language=javascript>alert('该范围的下限值或上限值已经存在！');history.go(-1);</script>");                    
				return;
			}
			string sTemp;
			Com.Beldador.Storage.TCommRakeOff obj = new Com.Beldador.Storage.TCommRakeOff(Convert.ToInt32(i.Text));
			string strValue = "Year={0},LowValue={1},UpperValue={2},Rate={3}" ;
			strValue = string.Format(strValue,ddlYear.SelectedValue,tbNext.Text,tbPrev.Text,tbL.Text);
			if (obj.Update(strValue) == 0)
			{
				sTemp="修改成功！";
				this.R.Text="ok";
			}
			else
			{
				sTemp="修改失败！";
			}
			Response.Write("<script language=javascript>alert('" + sTemp + "');history.go(-1);</script>");
		}
		//检查是否重复下限值或上限值
		private int CommSectE()
		{
			DataSet ds = new Com.Beldador.Storage.TCommRakeOff(Convert.ToInt32(i.Text)).NextAndPrev(Convert.ToInt32(ddlYear.SelectedValue),tbNext.Text.Trim(),tbPrev.Text.Trim());
			if (Convert.ToInt32(ds.Tables[0].Rows[0]["num"])>0)
				return Convert.ToInt32(ds.Tables[0].Rows[0]["num"]);
			else
				return 0;					
		}
		//客户（添加）
		private void SaveRake()
		{
			if(TextBox1.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请选择客户！');history.go(-1);</script>");
				return;
			}
			
			if(Sect()>0)
			{
				Response.Write("<script language=javascript>alert('该范围的下限值或上限值已经存在！');history.go(-1);</script>");
				return;
			}
			string sTemp;
			Com.Beldador.Storage.TCustRakeOff obj = new Com.Beldador.Storage.TCustRakeOff();
			string strField = "Year,CustomerID,LowValue,UpperValue,Rate";
			string strVal = string.Format("{0},{1},{2},{3},{4}",ddlYear.SelectedValue,TextBox1.Text,tbNext.Text,tbPrev.Text,tbL.Text);
			if(obj.Add(strField,strVal)==0)
			{
				ReSetBind();
				sTemp = "保存成功！";
				this.R.Text="ok";
			}
			else
			{
				sTemp = "保存失败！";
			}
			Response.Write("<script language=javascript>alert('" + sTemp +"');history.go(-1);</script>");
		}
		//检查是否重复下限值或上限值
		private int Sect()
		{
			DataSet ds = new Com.Beldador.Storage.TCustRakeOff().NextAndPrev(Convert.ToInt32(ddlYear.SelectedValue),Convert.ToInt32(TextBox1.Text),tbNext.Text.Trim(),tbPrev.Text.Trim());
			if (Convert.ToInt32(ds.Tables[0].Rows[0]["num"])>0)
				return Convert.ToInt32(ds.Tables[0].Rows[0]["num"]);
			else
				return 0;					
		}
		//客户（修改）
		private void EditRake()
		{
			if(TextBox1.Text.Trim()=="")
			{
				Response.Write("<script language=javascript>alert('请选择客户！');history.go(-1);</script>");
				return;
			}
			
			if(SectE()>0)
			{
				Response.Write("<script language=javascript>alert('该范围的下限值或上限值已经存在！');history.go(-1);</script>");                    
				return;
			}
			string sTemp;
			Com.Beldador.Storage.TCustRakeOff obj = new Com.Beldador.Storage.TCustRakeOff(Convert.ToInt32(i.Text));
			string strValue = "Year={0},CustomerID={1},LowValue={2},UpperValue={3},Rate={4}" ;
			strValue = string.Format(strValue,ddlYear.SelectedValue,TextBox1.Text,tbNext.Text,tbPrev.Text,tbL.Text);
			if (obj.Update(strValue) == 0)
			{
				sTemp="修改成功！";
				this.R.Text="ok";
			}
			else
			{
				sTemp="修改失败！";
			}
			Response.Write("<script language=javascript>alert('" + sTemp + "');history.go(-1);</script>");
		}
		//检查是否重复下限值或上限值
		private int SectE()
		{
			DataSet ds = new Com.Beldador.Storage.TCustRakeOff(Convert.ToInt32(i.Text)).NextAndPrev(Convert.ToInt32(ddlYear.SelectedValue),Convert.ToInt32(TextBox1.Text),tbNext.Text.Trim(),tbPrev.Text.Trim());
			if (Convert.ToInt32(ds.Tables[0].Rows[0]["num"])>0)
				return Convert.ToInt32(ds.Tables[0].Rows[0]["num"]);
			else
				return 0;					
		}

		private void EditButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!ValuesAreNumbers())
			{
				Response.Write("<script language=javascript>alert('请输入正确的数值！');history.go(-1);</script>");
				return;
			}

			if(Convert.ToInt32(t.Text)==0)
			{
				EditCommRake();
			}
			if(Convert.ToInt32(t.Text)==1)
			{
				EditRake();
			}
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET 页所必需的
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
			this.SaveButton.Click += new System.Web.UI.ImageClickEventHandler(this.SaveButton_Click);
			this.EditButton.Click += new System.Web.UI.ImageClickEventHandler(this.EditButton_Click);

		}
		#endregion
	}
}
