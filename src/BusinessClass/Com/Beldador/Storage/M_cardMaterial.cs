using System;
using System.Data;
using System.Text;
using ZDClass;
namespace BusinessClass.Com.Beldador.Storage
{
	/// <summary>
	/// 数据访问类:M_cardMaterial（会员卡资料）
	/// </summary>
	public class M_cardMaterial
	{
		public M_cardMaterial()
		{}
		#region Model
		private int _id;
		private int _cardid;
		private int _membernumber;
		private string _membername;
		private string _remark;
		private string _tel;
		private string _runcondition;
		private string _email;
		private string _address;
		private DateTime _birthday;
		private DateTime _availabilitydate;
		private DateTime _closingdate;
		public int id
		{	get{return _id;}set{_id=value;}}
		/// <summary>
		/// 卡类型
		/// </summary>
		public int cardid
		{	get{return _cardid;}set{_cardid=value;}}
		/// <summary>
		/// 会员编号
		/// </summary>
		public int Membernumber
		{	get{return _membernumber;}set{_membernumber=value;}}
		/// <summary>
		/// 会员姓名
		/// </summary>
		public string Membername
		{	get{return _membername;}set{_membername=value;}}
		public string remark
		{	get{return _remark;}set{_remark=value;}}
		public string tel
		{	get{return _tel;}set{_tel=value;}}
		/// <summary>
		/// 卡状态
		/// </summary>
		public string RunCondition
		{	get{return _runcondition;}set{_runcondition=value;}}
		public string EMail
		{	get{return _email;}set{_email=value;}}
		public string address
		{	get{return _address;}set{_address=value;}}
		public DateTime Birthday
		{	get{return _birthday;}set{_birthday=value;}}
		/// <summary>
		/// 生效日期
		/// </summary>
		public DateTime Availabilitydate
		{	get{return _availabilitydate;}set{_availabilitydate=value;}}
		/// <summary>
		/// 截止日期
		/// </summary>
		public DateTime Closingdate
		{	get{return _closingdate;}set{_closingdate=value;}}
		#endregion Model

		#region  基本方法
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string pValue)
		{
			return pValue == null ? null : pValue.Replace("'", "''");
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [M_cardMaterial](");
			strSql.Append("cardid,Membernumber,Membername,remark,tel,RunCondition,EMail,Birthday,Availabilitydate,address,Closingdate");
			strSql.Append(")");
			strSql.Append(" values (");
			strSql.Append(""+cardid+",");
			strSql.Append(""+Membernumber+",");
			strSql.Append("'"+SqlText(Membername)+"',");
			strSql.Append("'"+SqlText(remark)+"',");
			strSql.Append("'"+SqlText(tel)+"',");
			strSql.Append("'"+SqlText(RunCondition)+"',");
			strSql.Append("'"+SqlText(EMail)+"',");
			strSql.Append("'"+Birthday.ToString("yyyy-MM-dd")+"',");
			strSql.Append("'"+Availabilitydate.ToString("yyyy-MM-dd")+"',");
			strSql.Append("'"+SqlText(address)+"',");
			strSql.Append("'"+Closingdate.ToString("yyyy-MM-dd")+"'");
			strSql.Append(")");
			ZDClass.Database.SQLOperation(strSql.ToString());
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update M_cardMaterial set ");
			strSql.Append("cardid="+cardid+",");
			strSql.Append("Membernumber="+Membernumber+",");
			strSql.Append("Membername='"+SqlText(Membername)+"',");
			strSql.Append("remark='"+SqlText(remark)+"',");
			strSql.Append("tel='"+SqlText(tel)+"',");
			strSql.Append("RunCondition='"+SqlText(RunCondition)+"',");
			strSql.Append("EMail='"+SqlText(EMail)+"',");
			strSql.Append("Birthday='"+Birthday.ToString("yyyy-MM-dd")+"',");
			strSql.Append("Availabilitydate='"+Availabilitydate.ToString("yyyy-MM-dd")+"',");
			strSql.Append("address='"+SqlText(address)+"',");
			strSql.Append("Closingdate='"+Closingdate.ToString("yyyy-MM-dd")+"'");
			strSql.Append(" where id="+id+"");
			ZDClass.Database.SQLOperation(strSql.ToString());
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select [id],[cardid],[Membernumber],[Membername],[remark],[tel],[RunCondition],[EMail],[Birthday],[Availabilitydate],[address],[Closingdate] ");
			strSql.Append(" FROM M_cardMaterial ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return ZDClass.Database.dataSetQuery(strSql.ToString());
		}
		#endregion  基本方法
	}
}
