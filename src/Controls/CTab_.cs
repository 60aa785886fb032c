/*
 * Data holder for a tab item: action, tooltip, title, height and text, plus a ControlBase instance
 * created for each tab. ExpandableObjectConverter lets a property grid expand the item. The
 * parameterless constructor gives empty strings and a height of 10.
 */
#region using

using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using TorsaVel.Lib.Controls.Design;

#endregion

namespace TorsaVel.Lib.Controls
{
    /// <summary>
    /// Represents a tab item.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CTab_
    {

        #region fields
        //
        // fields
        //
        private string _action;
        private string _tooltip;
        private string _title;
        private Unit _height;
        private string _text;
        /// <summary>
        /// The field has the same name as its type and is set in the constructor.
        /// </summary>
        private ControlBase ControlBase;
        #endregion


        #region properties

        #region Action

        /// <summary>
        /// Gets or sets the tab action.
        /// </summary>
        public string Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        #endregion

        #region Tooltip

        /// <summary>
        /// Gets or sets the tab tooltip.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return _tooltip;
            }
            set
            {
                _tooltip = value;
            }
        }

        #endregion

        #region Title

        /// <summary>
        /// Gets or sets the tab title.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        #endregion

        #region Height

        /// <summary>
        /// Gets or sets the tab height.
        /// </summary>
        public Unit Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        #endregion

        #region Text

        /// <summary>
        /// Gets or sets the Text.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        #endregion

        #endregion


        #region public constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CTab_() : this(string.Empty, string.Empty, string.Empty, false, 10, string.Empty)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected CTab_(string action, string toolTip, string title, bool hidden, Unit height, string text)
        {
            Action = action;
            ToolTip = toolTip;
            Title = title;
            // The int 10 passed by the parameterless constructor converts implicitly to a Unit of
            // 10 pixels.
            Height = height;
            Text = text;

            // Each tab gets its own fresh ControlBase instance.
            ControlBase = new ControlBase();
        }

        #endregion


        #region public rendering methods


        /// <summary>
        /// Every tab reports the same fixed text, whatever its title.
        /// </summary>
        public override string ToString()
        {
            return "Tab Item";
        }

        #endregion

    }

}
