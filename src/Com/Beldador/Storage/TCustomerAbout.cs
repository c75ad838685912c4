using System.Data.SqlClient;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 有关客户的类，是所有跟客户直接相关类的父类
	/// </summary>
	public abstract class TCustomerAbout: TBaseObject
	{
		#region 获取、更新数据库信息
		/// <summary>
		/// 添加
		/// </summary>
		/// <returns></returns>
		public abstract int Add();

		/// <summary>
		/// 更新 ，按客户ID更新
		/// </summary>
		/// <returns></returns>
		public abstract int Update();

		/// <summary>
		/// 得到该客户的所有信息
		/// </summary>
		/// <param name="pCustomerID"></param>
		/// <returns></returns>
		public abstract SqlDataReader GetList(long pCustomerID);
		#endregion
		#region 属性

		/// <summary>
		/// 客户ID
		/// </summary>
		public long CustomerID = 0;
		#endregion
	}
}
