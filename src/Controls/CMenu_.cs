/*
 * Describes one menu item: action, tooltip, title, width, separator flag, an indicator (none,
 * radio or check) with its value and radio group, and a child collection so items can nest. The
 * class attributes let inner page markup fill CMenu_s and let a property grid expand the item. The
 * Separator and IndicatorType setters clear fields that conflict with them, so the order of
 * assignment decides what survives.
 */
#region using
using System;
using System.ComponentModel;
using System.Web.UI;
using TorsaVel.Lib.Controls.Design;

#endregion

namespace TorsaVel.Lib.Controls
{

    /// <summary>
    /// ParseChildren(true, "CMenu_s") parses the item's inner markup into the CMenu_s property
    /// rather than into child controls.
    /// </summary>
    [DefaultProperty("CMenu_s"), ParseChildren(true, "CMenu_s")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CMenu_
    {
        #region private fields

        private int _width;
        private string _action;
        private string _tooltip;
        private string _title;
        private bool _separator;
        private enumIndicatorType _indicatorType;
        private bool _indicatorValue;
        private string _radioGroup;
        /// <summary>
        /// Null until CMenu_s is first read.
        /// </summary>
        private CMenuCollection cMenu_s;

        #endregion


        #region public fields

		public enum enumIndicatorType
		{
			None,
			Radio,
			Check
		};

        #endregion


        #region constructor

        /// <summary>
        /// Default item: width 130, empty strings, not a separator and no indicator.
        /// </summary>
        public CMenu_() : this(string.Empty, string.Empty, string.Empty, false, 130, false, enumIndicatorType.None, false, string.Empty)
        {
        }

        /// <summary>
        /// Order matters. Separator is set after the text fields, so true wipes them. IndicatorType
        /// is set next, and None clears the value and group. IndicatorValue and RadioGroup are set
        /// last, so their arguments survive that reset.
        /// </summary>
        protected CMenu_(string action, string toolTip, string title, bool hidden, int width, bool separator, enumIndicatorType indicatorType, bool indicatorValue, string radioGroup)
        {
            Action = action;
            ToolTip = toolTip;
            Title = title;
            Width = width;
            Separator = separator;
            IndicatorType = indicatorType;
            IndicatorValue = indicatorValue;
            RadioGroup = radioGroup;
        }

        #endregion

        #region properties

        #region Action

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

        #region Width

		public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        #endregion

        #region Separator

        public bool Separator
        {
            get
            {
                return _separator;
            }
            // Only true triggers the reset below; setting false clears nothing.
            set
            {
                _separator = value;

                // reset all props
                if (_separator)
                {
                    _title = "";
                    _action = "";
                    _tooltip = "";
                    _indicatorType = enumIndicatorType.None;
                    _indicatorValue = false;
                    _radioGroup = "";
                }
            }
        }

        #endregion

        #region IndicatorType

        public enumIndicatorType IndicatorType
        {
            get
            {
                return _indicatorType;
            }
            // Check clears the separator and the radio group, Radio clears only the separator, and
            // None clears the value and the group. Example: RadioGroup "a" followed by
            // IndicatorType Check leaves the group as "". It writes _separator directly, so
            // Separator's own reset does not run.
            set
            {
                _indicatorType = value;

                // reset
                if (_indicatorType == enumIndicatorType.Check)
                {
                    _separator = false;
                    _radioGroup = "";
                }
                else if (_indicatorType == enumIndicatorType.Radio)
                {
                    _separator = false;
                }
                else
                {
                    _indicatorValue = false;
                    _radioGroup = "";
                }
            }
        }

        #endregion

        #region IndicatorValue

        /// <summary>
        /// No checks, so a value set after IndicatorType None is kept.
        /// </summary>
        public bool IndicatorValue
        {
            get
            {
                return _indicatorValue;
            }
            set
            {
                _indicatorValue = value;
            }
        }

        #endregion

        #region RadioGroup

        public string RadioGroup
        {
            get
            {
                return _radioGroup;
            }
            set
            {
                _radioGroup = value;
            }
        }

        #endregion
	
		#region CMenu_s

		/// <summary>
		/// Persisted as inner default-property content, and edits notify the parent in the
		/// designer.
		/// </summary>
		[Category("Behavior"), Description("The collection of menu items."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerDefaultProperty), NotifyParentProperty(true)]
		public CMenuCollection CMenu_s
		{
			get
			{
				// Created on first read, so callers never get null.
				if (cMenu_s == null) cMenu_s = new CMenuCollection();
				return cMenu_s;
			}
		}

		#endregion
		
		#endregion


        #region toString

		/// <summary>
		/// Every item reports the same fixed text, whatever its title.
		/// </summary>
		public override string ToString()
        {
            return "Menu Item";
        }
		#endregion

    }

}
