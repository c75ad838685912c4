using System;
using System.IO;
using System.Xml;

namespace Com.Beldador.Storage
{
	/// <summary>
	/// 库房参数文件（如 Storeroom/StoreroomPara.xml）：&lt;StoreroomPara&gt;&lt;Storer&gt;库管员&lt;/Storer&gt;&lt;/StoreroomPara&gt;
	/// </summary>
	public class TParameter
	{
		private string _FileName;

		public TParameter(string FileName)
		{
			_FileName = FileName;
		}

		/// <summary>
		/// 读取库管员，文件或节点不存在时为空
		/// </summary>
		public string GetStorer()
		{
			if (!File.Exists(_FileName))
				return "";
			XmlDocument doc = new XmlDocument();
			doc.Load(_FileName);
			XmlNode node = doc.SelectSingleNode("/StoreroomPara/Storer");
			return node == null ? "" : node.InnerText;
		}

		/// <summary>
		/// 保存库管员，文件不存在时新建
		/// </summary>
		public bool SetStorer(string Storer)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				if (File.Exists(_FileName))
					doc.Load(_FileName);
				else
					doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
				XmlElement root = doc.DocumentElement;
				if (root == null)
				{
					root = doc.CreateElement("StoreroomPara");
					doc.AppendChild(root);
				}
				XmlNode node = root.SelectSingleNode("Storer");
				if (node == null)
					node = root.AppendChild(doc.CreateElement("Storer"));
				node.InnerText = Storer;
				doc.Save(_FileName);
				return true;
			}
			catch (Exception e)
			{
				new TEProcess(e).SaveExceptionInfo();
				return false;
			}
		}
	}
}
