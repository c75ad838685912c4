namespace C1.Web.C1WebChart {
	/// <summary>
	/// Specifies the shape type for image maps. Also determines what parameters are
	/// described in the <b>Coords</b> property.
	/// </summary>
	public enum AreaShapeEnum
	{
		/// <summary>
		/// Uses a rectangle. For this value the Left, Top, Right,
		/// and Bottom coordinates are used in the <b>Coords</b> property.
		/// </summary>
		Rectangle = 0,
		/// <summary>
		/// Uses a circle. For this value the x and y coordinates of the center,
		/// and the length of the radius are used in the <b>Coords</b> property.
		/// </summary>
		Circle = 1,
		/// <summary>
		/// Uses a polygon. For this value the x and y coordinates of vertices are used
		/// in the <b>Coords</b> property.
		/// </summary>
		Polygon = 2
	} // enum

	/// <summary>
	/// Specifies the method used to render image.
	/// </summary>
	public enum ImageRenderMethodEnum 
	{
		/// <summary>
		/// Write the image binaries to a physical file.
		/// </summary>
		File = 0,
		/// <summary>
		/// Use Configured HttpHandler to render the image.
		/// </summary>
		HttpHandler = 1,
		/// <summary>
		/// Immediately Write binaries to Response.OutputStream.
		/// </summary>
		BinaryWrite = 2,
		/// <summary>
		/// Use a separate Asp.Net page dynamically.
		/// </summary>
		AspPage = 3,
		/// <summary>
		/// The image renders in OnRender using the Response or Graphics directly.
		/// </summary>
		Manual = 4	// control will render manually
	}

	/// <summary>
	/// Specifies how image will be transfered from the Image Rendering method to the browser.
	/// </summary>
	public enum ImageTransferMethodEnum 
	{
		/// <summary>
		/// Store in the Session using unique Id as key.
		/// </summary>
		Session = 0,
		/// <summary>
		/// Store in the Asp.Net Cache using unique Id as key.
		/// </summary>
		Cache = 1,
		/// <summary>
		/// Temporarily save image as physical file.
		/// </summary>
		File = 2,
		/// <summary>
		/// None, image rendering will return either Stream or instance to Graphics object.
		/// </summary>
		None	// if code manually calls c1Chart.DrawXXXX, both Graphics and Response objects can be get from Request.Context.Handler as Page!
	}

	/// <summary>
	/// Specifies how image unique Ids will be generated.
	/// </summary>
	public enum ImageIdGenerationEnum {
		/// <summary>
		/// Each time PPLC generates unique Id. If sharing same usercontrol for multiple place,
		/// it will always generate new Ids. So it has merit for leaking or clearing resource.
		/// </summary>
		Unique = 0,
		/// <summary>
		/// PPLC generate unique Id just for the first time, and it will always return
		/// same Id with application lifetime. If Id saved in the WebSession, it can be
		/// used for unique for each session.
		/// </summary>
		Application = 1 // if saved at WebSession, it will be unique per each user.
	} // enum
} // namespace C1.Web.C1WebChart
