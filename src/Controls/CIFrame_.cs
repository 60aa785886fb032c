/*
 * Settings holder for one iframe that CIFrame renders: source, id, scrolling, z-index, visibility,
 * size with separate pixel-or-percent flags, and position. Only the source has a field declared
 * here; the other properties read and write fields this class does not declare.
 */
#region using

using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace TorsaVel.Lib.Controls
{
    public class CIFrame_ : ControlBase
    {

		#region private fields

		private string _src;

		#endregion

		#region src

		/// <summary>
		/// CIFrame writes this value into the iframe's src attribute.
		/// </summary>
		public string Scr
		{
			get	{ return _src; }
			set	{ _src = value;	}
		}

		#endregion

		#region Id

		public string Id
		{
			get	{ return _id; }
			set	{ _id = value;	}
		}

		#endregion

		#region Scrolling

		public bool Scrolling
		{
			get	{ return _scrolling; }
			set	{ _scrolling = value;	}
		}

		#endregion

		#region Zindex

		public int Zindex
		{
			get	{ return _zindex; }
			set	{ _zindex = value;	}
		}

		#endregion

	    #region Hidden

		public bool Hidden
		{
			get	{ return _hidden; }
			set	{ _hidden = value;	}
		}

        #endregion

		#region Width

		public override Unit Width
		{
			get	{ return _width; }
			set	{ _width = value;	}
		}

        #endregion

		#region WidthInPx

		/// <summary>
		/// When false, CIFrame rewrites Width's number as a percentage before rendering.
		/// </summary>
		public bool WidthInPx
		{
			get { return _widthInPx; }
			set { _widthInPx = value; }
		}

		#endregion

        #region Height

		public override Unit Height
		{
			get	{ return _height; }
			set	{ _height = value;	}
		}

        #endregion

		#region HeightInPx

		public bool HeightInPx
		{
			get { return _heightInPx; }
			set { _heightInPx = value; }
		}

		#endregion

		#region Top

		/// <summary>
		/// Written into the iframe's TOP style, just as Left is written into LEFT.
		/// </summary>
		public Unit Top
		{
			get	{ return _top; }
			set	{ _top = value;	}
		}

        #endregion

	    #region Left

		public Unit Left
		{
			get	{ return _left; }
			set	{ _left = value;	}
		}

		#endregion
    }

}
