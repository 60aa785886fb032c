/*
 * Designer collection editor whose add action creates only CTab_ items for the collection type it
 * is given.
 */
using System;
using System.ComponentModel.Design;

namespace TorsaVel.Lib.Controls.Design
{
	public class CTabCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		public CTabCollectionEditor(Type type) : base(type) {}
    
		protected override Type[] CreateNewItemTypes()
		{
			return new Type[] { typeof(CTab_) };
		}
	}
}
