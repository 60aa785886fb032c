/*
 * Renders a combo box as an HTML table: a text input and a dropdown image in the first row, and in
 * the second an empty select list that starts hidden with zero height. During pre-render it queues
 * three client script libraries and registers a per-instance script block. That block appends a
 * CComboBox_onload call, carrying the control id, image path and maximum list height, to a
 * client-side array. The text box and list take their ids from the control id with the prefixes
 * "txb" and "lst", and the client calls receive the bare id.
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
	/// CComboBox class.
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:CComboBox runat=server></{0}:CComboBox>")]
    public class CComboBox : ControlBase
    {
        #region constructor

        /// <summary>
        /// Sets defaults of 200 by 16 in the inherited size fields, which the Width and Height
        /// properties read back.
        /// </summary>
        public CComboBox()
		{
			_width = 200;
			_height = 16;
		}

        #endregion

        #region properties

        #region ID

        public override string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        #endregion

        #region Hidden

        public bool Hidden
        {
            get { return _hidden; }
            set { _hidden = value; }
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

        #region MaxListHeight

        /// <summary>
        /// Passed as text, unchanged, into the client onload call; a null value is concatenated as
        /// an empty string.
        /// </summary>
        public string MaxListHeight
        {
            get { return _maxListHeight; }
            set { _maxListHeight = value; }
        }

        #endregion

         #region OnChange

        /// <summary>
        /// Raw script placed in the list's onchange attribute, with a semicolon added after it.
        /// </summary>
        public string OnChange
        {
            get { return _onchange; }
            set { _onchange = value; }
        }

        #endregion

        #region onclick

		/// <summary>
		/// Raw script that runs in the text box's onclick after CComboBox_onchangeText for this id.
		/// </summary>
		public string OnClick
		{
			get	{ return _onclick; }
			set	{ _onclick = value;	}
		}

        #endregion

        #endregion

    #region private fields
   
		private string _maxListHeight;
    #endregion

    #region renderers

		#region Render

		/// <summary>
		/// RenderCCombo takes no writer parameter and writes through the inherited output member.
		/// </summary>
		protected override void Render(HtmlTextWriter output)
		{
			base.Render( output);   

			RenderCCombo();
		}

		#endregion

        #region OnPreRender

        protected override void OnPreRender(EventArgs e)
		{
		    base.OnPreRender(e);

		    Rendering.StartupLibJsFile("CCommon");
			Rendering.StartupLibJsFile("CHtmlElement");
			Rendering.StartupLibJsFile("CComboBox");

			// renders onloads for library
			string callCode = "";

			// For id "cb1", image path "/img/" and height "150", this emits
			// CComboBox_onloads[CComboBox_onloads.length] = 'CComboBox_onload("cb1", "/img/",
			// "150");'; which pushes the call onto the array as a string.
			callCode += "CComboBox_onloads[CComboBox_onloads.length] = 'CComboBox_onload(\"" + _id + "\", \"" + iPath + "\", \"" + _maxListHeight + "\");'; ";
			callCode += "\r\n";

			// The key is built from the control id, so each combo box on a page registers its own
			// block.
			Rendering.EndingJsCode( _id + "_onload", callCode);
			
		}

		#endregion

        #region renderCCombo()

		private void RenderCCombo()
		{
			output.WriteLine("");

			// The table id is the control id itself. Size, position, visibility and z-index come
			// from the base helpers.
			output.WriteLine("<table id='" + _id + "' border='0' cellspacing='0' cellpadding='0' " + getDim() + " style='border-collapse: collapse; " + getStylePosition() + getStyleVisibility() + getZindex() + "' >");

			output.WriteLine("<tr>");
			output.WriteLine("<td width='85%' height='" + _height + "' align='center' valign='top' >");
			output.WriteLine("<input type='text' id='txb" + _id + "' name='txb" + _id + "' onclick=\"CComboBox_onchangeText('" + _id + "');" + _onclick + ";\" class='" + _cssClass + "' style='border:1px solid #C0C0C0; height: " + _height + "; width: 100%' /></td>");

            // BEGIN <button>
			output.WriteLine("<td width='5%' align='center'>");
			output.WriteLine("<img onmouseover='CComboBox_button_on(\"" + _id + "\", this);' onmouseout='CComboBox_button_off(\"" + _id + "\", this);' onclick=\"CComboBox_click('" + _id + "');\" style='width: 19; height: 19' src='" + iPath + "ddlButton_off.gif' ></td>");
			// button END
			output.WriteLine("</tr>");
		
            // list BEGIN
			output.WriteLine("<tr>");
			    output.WriteLine("<td colspan='2' align='center' valign='top' >");               
			    // Size 2 makes the select a list box rather than a dropdown. No options are
			    // written here, and height 0 with visibility hidden keeps it collapsed.
			    output.WriteLine("<select size='2' id='lst" + _id + "' onchange=\"" + _onchange + ";\" onblur=\"CComboBox_blur('" + _id + "');\" onclick=\"CComboBox_select('" + _id + "');\" style='border:0 solid #C0C0C0; height:0; width:100%; visibility: hidden'>");
			    output.WriteLine("</select></td>");
			output.WriteLine("</tr>");
            // list END   
            
            // TABLE end
			output.WriteLine("</table>");
		}
		#endregion

        #endregion

    }

}
