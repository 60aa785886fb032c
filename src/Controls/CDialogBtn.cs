/*
 * Renders one HTML button input and hands its behaviour to the client-side CButtonGroup script.
 * Pre-render queues a stylesheet and four libraries. It then registers a per-instance block that
 * pushes an onload_CButtonGroup call with the id, the click script and the hidden flag. Render
 * places the input between the base design-mode start and stop markers.
 */
#region using

using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace TorsaVel.Lib.Controls 
{

	/// <summary>
	/// CDialogBtn class.
	/// </summary>
    [ToolboxData("<{0}:CDialogBtn runat=server></{0}:CDialogBtn>")]
	[DefaultProperty("Text")]
	public class CDialogBtn : ControlBase
	{
        #region constructor

        /// <summary>
        /// Defaults are 100 by 24, the label "Click me!" and the CSS class
        /// "btn_selected_onmouseout".
        /// </summary>
        public CDialogBtn()
		{
			_width		= 100;
			_height		= 24;
			_text		= "Click me!";
			_cssClass	= "btn_selected_onmouseout";
		}

        #endregion

        #region properties

        #region Onclick

        /// <summary>
        /// Never written onto the input element; it reaches the browser only as an argument of the
        /// client onload call.
        /// </summary>
        public string Onclick
        {
            get { return _onclick; }
            set { _onclick = value; }
        }

        #endregion

        #region Hidden

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
        }

        #endregion

        #region ID

        public override string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        #region Text

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        #endregion

        #region Width

        public override Unit Width
        {
            get { return _width; }
            set { _width = value; }
        }

        #endregion

        #region Height

        public override Unit Height
        {
            get { return _height; }
            set { _height = value; }
        }

        #endregion

        #region CssClass

        public override string CssClass
        {
            get { return _cssClass; }
            set { _cssClass = value; }
        }

        #endregion

        #endregion

        #region renderers

        #region Render

        protected override void Render(HtmlTextWriter output)
        {
            base.Render( output);   

			RenderButton();
		}

		#endregion

		#region OnPreRender

		protected override void OnPreRender(EventArgs e)
		{
		    base.OnPreRender(e);

			Rendering.StylesheetFile("hlp_frames");
		    Rendering.StartupLibJsFile("CCommon");
			Rendering.StartupLibJsFile("CHtmlElement");
			Rendering.StartupLibJsFile("CStylesheet");
			Rendering.StartupLibJsFile("CButtonGroup");

			// renders onloads for library
			string callCode = "\r\n";
			// Emitted without quotes, so the client receives a JavaScript boolean literal.
			string hidden = (_hidden) ? "true" : "false";

			// The click script sits inside a double-quoted argument that is itself inside the
			// single-quoted queued statement, so it is nested two string levels deep, and
			// getJSstring is applied once for each level.
			callCode += "CButtonGroup_onloads[CButtonGroup_onloads.length] = 'onload_CButtonGroup(\"" + _id + "\", \"" + getJSstring(getJSstring(_onclick)) + "\", " + hidden + ");'; ";
			callCode += "\r\n";

			Rendering.EndingJsCode( _id + "_onload", callCode);
		}

		#endregion

		#region RenderButton

		private void RenderButton()
		{
			output.WriteLine("");

			renderDesignModeStart();

			// Position comes from getRuntimePosition, and size is set as inline style through
			// getStyleDim.
			output.WriteLine("\t\t\t<input id='" + _id + "' type='button' style='" + getRuntimePosition() + getStyleVisibility() + getStyleDim() + getZindex() + "' ");
			// The label is HTML-attribute-encoded before it goes into the value attribute.
			output.WriteLine("\t\t\tclass='" + _cssClass + "' value='" + System.Web.HttpUtility.HtmlAttributeEncode(_text) + "' />");

			renderDesignModeStop();
		}

		#endregion

		#endregion
    }
}
