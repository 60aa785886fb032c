/*
 * Renders an HTML button whose background image reflects the enabled state and queues a
 * client-side onload call that hands the button's settings and state images to the CImageBtn
 * script. OnPreRender first lets the base create the Rendering object, then registers the
 * stylesheet and script files and appends the call string; Render then writes the input element
 * through the output the base has stored.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TorsaVel.Lib.Controls
{	/// <summary>
	/// TorsaVel .NET Image Button Control.
	/// </summary>
	[DefaultProperty("Text"),
	ToolboxData("<{0}:CImageBtn runat=server></{0}:CImageBtn>")]

	public class CImageBtn : ControlBase
	{
		/// <summary>
		/// Image paths passed to the client script; MouseOut and Disabled are also used server-side
		/// as the initial background.
		/// </summary>
		private string _Image_MouseOver;
		private string _Image_MouseOut;
		private string _Image_Disabled;
		private string _Image_Selected;
		/// <summary>
		/// Defaults: 100 by 24 pixels, placeholder text and the mouse-out CSS class.
		/// </summary>
		public CImageBtn()
		{
			this.Width = 100;
			this.Height = 24;
			this.Text = "Click me!";
			this.CssClass = "btn_selected_onmouseout";
		}

		// Properties

		public string Onclick
		{
			get
			{
				return _onclick;
			}
			set
			{
				_onclick = value;
			}
		}
		
		public bool Hidden
		{
			get
			{
				return _hidden;
			}
			set
			{
				_hidden = value;
			}
		
		}

		public override string ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}
		
		public string Text
		{
			get{return _text;}
			set{_text = value;}
		}
		
		public string ToolTip
		{
			get{return _tooltip;}
			set{_tooltip = value;}
		}
		
		public override Unit Width
		{
			get{return _width;}
			set{_width = value;}
		}
		
		public override Unit Height
		{
			get{return _height;}
			set{_height = value;}
		}
		
		public override string CssClass
		{
			get{return _cssClass;}
			set{_cssClass = value;}
		}
		
		public string Image_MouseOver
		{
			get{return _Image_MouseOver;}
			set{_Image_MouseOver = value;}
		}
		
		public string Image_MouseOut
		{
			get{return _Image_MouseOut;}
			set{_Image_MouseOut = value;}
		}
		
		public string Image_Disabled
		{
			get{return _Image_Disabled;}
			set{_Image_Disabled = value;}
		}
		
		public string Image_Selected
		{
			get{return _Image_Selected;}
			set{_Image_Selected = value;}
		}
		
		public bool Selected
		{
			get{return _selected;}
			set{_selected = value;}
		}

		protected override void Render(HtmlTextWriter output)
		{
			base.Render(output);
			this.RenderButton();
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			Rendering.StylesheetFile("hlp_frames");
			Rendering.StartupLibJsFile("CCommon");
			Rendering.StartupLibJsFile("CHtmlElement");
			Rendering.StartupLibJsFile("CStylesheet");
			Rendering.StartupLibJsFile("CImageBtn");

			string newline = "\r\n";
			// The entry is a single-quoted string of script holding double-quoted arguments, so
			// the click handler and tooltip are JavaScript-encoded twice to stay escaped through
			// both quoting levels; booleans are written as true or false literals.
			string s = newline + "CImageBtn_onloads[CImageBtn_onloads.length] = 'onload_CImageBtn(\"" + 
				this._id + "\", \"" + 
				getJSstring(getJSstring(this._onclick)) + "\", " + 
				((this.Enabled==true)?"true":"false") + ", " + 
				((this._hidden==true)?"true":"false") + ", \"" + 
				this._Image_MouseOver + "\" , \"" + 
				this._Image_MouseOut + "\" , \"" + 
				this._Image_Disabled + "\" , \"" + 
				this._Image_Selected + "\" , " + 
				((this._selected==true)?"true":"false") + " , \"" + 
				getJSstring(getJSstring(this._tooltip)) + "\" );'; ";
			s += "\r\n";
			Rendering.EndingJsCode( this._id + "_onload", s);
		}

		private void RenderButton()
		{
			output.WriteLine("");
			renderDesignModeStart();  // HTML Element defining the positon
			// In design mode renderDesignModeStart's wrapper div carries the position and
			// getRuntimePosition returns nothing, so position is written on exactly one element.
			output.WriteLine( "\t\t\t<input id='" + _id + "' " + "type='button' " + "style='" + getBackgroundStyle() + getRuntimePosition() + getStyleVisibility() + getStyleDim() + getZindex() + "' " );
			// The text is attribute-encoded because it sits inside a quoted value attribute.
			output.WriteLine( "\t\t\tclass='" + _cssClass + "' value='" + HttpUtility.HtmlAttributeEncode(_text) + "' />" );
			renderDesignModeStop();
		}

		private string getBackgroundStyle()
		{
			// Enabled buttons show the mouse-out image with a pointer; disabled ones show the
			// disabled image with the default cursor.
			if ( this.Enabled == true )
				return "cursor: pointer; " + "background-image: url(" + _Image_MouseOut + "); ";
			else
				return "cursor: default; " + "background-image: url(" + _Image_Disabled + "); ";
		}
	}
}
