using System;
using System.Web.UI;

namespace TorsaVel.Lib.Controls
{
    /// <summary>
    /// Common methods for new Controls based on the ControlDesigner:
    /// 
    ///   1. Every time when Render() is called Init() is executed to create the Rendering object Rendering 
    ///   2. Init() is executed during Rendering and also at Design-Time to determine designMode
    ///   3. RenderDesignMode() renders HTML (e.g. dummy,img) for the Client Side Design-Mode
    ///   4. RenderRuntime() renders HTML for the Runtime Environment
    ///   5. When OnPreRender() is called the required JavaScripts&Styles are registrated at the Rendering object
    ///
    /// </summary>
    public abstract class ControlBaseEx : ControlBase
    {
        protected int scriptCounter;

        protected abstract void RenderDesignMode();
        protected abstract void RenderRuntime();
        protected abstract void OnPreRenderLib();
        protected abstract void OnPreRenderDependGlobal();
        protected abstract void OnPreRenderDependUnique();
        protected abstract void OnPreRenderDScript();
        protected abstract void OnPreRenderMods();
        protected abstract void OnPreRenderControl();
        protected abstract void OnPreRenderOnload();

        protected override void Render(HtmlTextWriter output)
        {
            // The base output is written first. Then exactly one of the two paths runs, chosen by
            // designMode.
            base.Render(output);
            if (designMode)
                RenderDesignMode();
            else
                RenderRuntime();
        }

		protected override void OnPreRender(EventArgs e)
		{
            base.OnPreRender(e);
            // The counter starts at zero on every pre-render, before any hook can use it.
            scriptCounter = 0;

            // The hooks always run in this fixed order, from the library registrations through to
            // the onload scripts. Each override runs after the ones above it.
            OnPreRenderLib();
            OnPreRenderDependGlobal();
            OnPreRenderDependUnique();
            OnPreRenderDScript();
            OnPreRenderMods();
            OnPreRenderControl();
            OnPreRenderOnload();
        }
	}
}
