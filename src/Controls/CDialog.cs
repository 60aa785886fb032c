/*
 * Renders a dialog as a bordered HTML table. The first row is a title bar with a close image, and
 * the second is a message cell filled by the inherited text renderer. Pre-render queues five
 * client libraries and registers a per-instance block. That block pushes a CDialog_onload call for
 * this id onto a client-side array and then appends the caller's Onload script as it stands.
 * Clicking the close image runs OnPreClose, then CDialog_onclose for this id, then OnClose, in
 * that order.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace TorsaVel.Lib.Controls 
{
	/// <summary>
	/// CDialog class.
	/// </summary>
    [ToolboxData("<{0}:CDialog runat=server></{0}:CDialog>")]
	[DefaultProperty("Text")]
	public class CDialog : ControlBase
	{
        #region constructor

        /// <summary>
        /// Defaults are a 200 by 200 size with placeholder title and message text.
        /// </summary>
        public CDialog()
		{
			_width	= 200;
			_height	= 200;
			_title	= "Your title goes here";
			_text	= "Your message goes here";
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

        #region Text

        /// <summary>
        /// Stored in the inherited text field; RenderDialog writes the message body through
        /// renderText(false).
        /// </summary>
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

        #region Title

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        #endregion

        #region Onload

        /// <summary>
        /// Emitted as a statement in the registered block, outside the queued string, so it runs
        /// when the browser runs the block rather than when the onload array is processed.
        /// </summary>
        public string Onload
        {
            get { return _onload; }
            set { _onload = value; }
        }

        #endregion

	    #region OnPreClose

		/// <summary>
		/// Placed right before CDialog_onclose in the close handler with only a space between them,
		/// so a value has to end with its own semicolon.
		/// </summary>
		public string OnPreClose
		{
			get	{ return _onpreclose; }
			set	{ _onpreclose = value;	}
		}

		#endregion

		#region OnClose

		/// <summary>
		/// Placed after CDialog_onclose in the close handler, so it runs after the client close
		/// call.
		/// </summary>
		public string OnClose
		{
			get	{ return _onclose; }
			set	{ _onclose = value;	}
		}

		#endregion

        #endregion

        #region renderers

        #region Render

        protected override void Render(HtmlTextWriter output)
        {
            base.Render( output);   

			RenderDialog();
		}

		#endregion

		#region OnPreRender

		protected override void OnPreRender(EventArgs e)
		{
		    base.OnPreRender(e);

		    Rendering.StartupLibJsFile("CCommon");
			Rendering.StartupLibJsFile("CHtmlElement");
			Rendering.StartupLibJsFile("CTable");
			Rendering.StartupLibJsFile("CDrag");
			Rendering.StartupLibJsFile("CDialog");

			// renders onloads for library
			string callCode = "";

			// For id "dlg1" this pushes the string 'CDialog_onload("dlg1");' onto CDialog_onloads.
			callCode += "CDialog_onloads[CDialog_onloads.length] = 'CDialog_onload(\"" + _id + "\");'; ";
			callCode += "\r\n";
			callCode += _onload;
			callCode += "\r\n";

			// The key comes from the control id, which gives one block per dialog instance.
			Rendering.EndingJsCode( _id + "_onload", callCode);
			
		}

		#endregion

		#region RenderDialog

		private void RenderDialog()
		{
			//
			// table BEGIN
			//
			output.WriteLine("");
			output.WriteLine("	<table id='" + _id + "' border='1' cellpadding='0' cellspacing='0' " + getDim() + " style='" + getStylePosition() + getStyleVisibility() + getZindex() + "' >");

			//
			//	header BEGIN
			//
			output.WriteLine("		<tr id='" + _id + "_header' >");

				// The title cell uses the fixed id 'dlg_title', which does not come from the
				// control id.
				output.WriteLine("			<td id='dlg_title' bgcolor='#c8c8ff' bordercolor='#4271ad' height='0%' style='font-size: 8pt; font-family: Verdana; color:#FFFFFF; cursor:default' width='94%' background='" + iPath + "app_frame_10.gif'>");
				// The title is written as raw HTML with no encoding.
				output.WriteLine("			" + _title + "</td>");

				output.WriteLine("			<td bgcolor='#c8c8ff' bordercolor='#4271ad' height='0%' style='font-weight: bold;");
				output.WriteLine("				font-size: 10pt; font-family: Verdana; color:#FFFFFF; width: 0%;' background='" + iPath + "app_frame_10.gif'>");
				// The handler joins OnPreClose, the client close call and OnClose in that fixed
				// order.
				output.WriteLine("				<img onclick=\"" + _onpreclose + " CDialog_onclose('" + _id + "'); " + _onclose + "\" style='cursor: pointer' border='0' src='" + iPath + "app_frame_close_10.gif' ></td>");

			output.WriteLine("		</tr>");
			//
			//	header END
			//

			//
			// message BEGIN
			//
			output.WriteLine("		<tr>");

				output.WriteLine("			<td id='dlg_message' align='center' height='96%' style='font-size: 10pt; font-family: Verdana; cursor:default'");
				output.WriteLine("				valign='top' width='98%' colspan='2' bgcolor='#FFFFFF' bordercolordark='#C0C0C0'>");
				// Writes an indentation line, then lets renderText write the message, then writes
				// another indentation line.
				output.WriteLine("				" + ""); renderText(false); output.WriteLine("				");
				output.WriteLine("				</td>");

			output.WriteLine("		</tr>");
			//
			// message END
			//

			//
			// table END
			//
			output.WriteLine("	</table>");
		}

		#endregion

		#endregion
    }
}
