/*
 * A user control holding a TreeView field, TreeDept, whose Page_Load is empty, so this class
 * itself adds no nodes.
 */
using System;
using System.Web;

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZDClass;
using Microsoft.Web.UI.WebControls;

/////////////////////////////////////////////////////////////////////////////////
///模块描述：此公用控件为读取系统组织架构往TreeView中添加结点
/////////////////////////////////////////////////////////////////////////////////
public class Config_TreeDepartment : UserControlBase
{
	protected Microsoft.Web.UI.WebControls.TreeView TreeDept;

	protected void Page_Load(object sender, System.EventArgs e)
	{
	}
}
