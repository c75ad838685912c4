namespace IXRIRA.WebComponents { 
	/// <summary> 
	/// 弹出窗口的动作 
	/// </summary> 
	public enum PopupAction 
	{ 
		/// <summary>
		/// Explicit values keep each member's number fixed even if the members are reordered.
		/// </summary>
		RaiseEvents = 0, 
		MessageWindow = 1, 
		OpenLink = 2 
	} 

	/// <summary> 
	/// 弹出窗口的颜色样式 
	/// </summary> 
	public enum PopupColorStyle 
	{ 
		Blue = 0, 
		Red = 1, 
		Green = 2, 
		Violet = 3, 
		Custom = 4 
	} 

	/// <summary> 
	/// 弹出窗口的停靠位置 
	/// </summary> 
	public enum PopupDocking 
	{ 
		BottomLeft = 0, 
		BottomRight = 1 
	} 
} 
