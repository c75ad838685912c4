/*
 * Abstract base for quality-inspection records: it keeps the inspector, inspection time, record
 * number, writer and writing time in plain backing fields. Producing a new record number is left
 * to subclasses through GetNewNO.
 */
using System;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 质量检验基类
	/// </summary>
	public abstract class TBaseQualityCheck : TBaseObject
	{
		protected TBaseQualityCheck()
		{
		}
		private string _CheckMan;
		///<summary>
		///检验人
		///</summary>
		public string CheckMan
		{
			get{ return this._CheckMan; }
			set{ this._CheckMan = value; }
		}

		/// <summary>
		/// Never initialised here, so it reads as DateTime.MinValue until assigned.
		/// </summary>
		private DateTime _CheckTime;
		///<summary>
		///检验日期
		///</summary>
		public DateTime CheckTime
		{
			get{ return this._CheckTime; }
			set{ this._CheckTime = value; }
		}

		private string _NO;
		///<summary>
		///编号
		///</summary>
		public string NO
		{
			get{ return this._NO; }
			set{ this._NO = value; }
		}

		private string _WriteMan;
		///<summary>
		///填写人
		///</summary>
		public string WriteMan
		{
			get{ return this._WriteMan; }
			set{ this._WriteMan = value; }
		}

		private DateTime _WriteTime;
		///<summary>
		///填写日期
		///</summary>
		public DateTime WriteTime
		{
			get{ return this._WriteTime; }
			set{ this._WriteTime = value; }
		}

		public abstract string GetNewNO();
	}
}
