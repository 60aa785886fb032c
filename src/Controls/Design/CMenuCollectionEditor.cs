/*
 * Design-time collection editor that limits newly created entries to CMenu_ items.
 */
#region using
using System;
using System.Windows.Forms.Design;

#endregion

namespace TorsaVel.Lib.Controls.Design
{
	/// <summary>
	/// Summary description for CMenuCollectionEditor.
	/// </summary>
	public class CMenuCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		public CMenuCollectionEditor(System.Type type) : base(type)
		{
		}

		/// <summary>
		/// Returning this single type means the editor's add action creates only CMenu_ objects.
		/// </summary>
		protected override Type[] CreateNewItemTypes()
		{
			return new Type[] { typeof(CMenu_) };
		}
	}
}
