/*
 * Hosts a Windows Forms WebBrowser that starts hidden and is parented to the parent's canvas; Url
 * reads the browser's address and sets it by building a Uri from the string.
 */
using System;

using ObbeRa.Draw;

namespace ObbeRa.DrawControls {
    public class WebBrowser : WinControlHost {
        public WebBrowser(Draw.Object winParent) : base(winParent) {
            Control = new System.Windows.Forms.WebBrowser();
            Control.Parent = winParent.Canvas;
            Control.Visible = false;
        }

        public string Url {
            get {
                return (Control as System.Windows.Forms.WebBrowser).Url.ToString();
            }
            set {
                (Control as System.Windows.Forms.WebBrowser).Url = new Uri(value);
            }
        }
    }
}
