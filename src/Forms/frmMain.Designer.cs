using System.Resources;
namespace ralriVel.Forms
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class frmMain
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal frmMain()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("ralriVel.Forms.frmMain", typeof(frmMain).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static System.Drawing.Point hpMain_TrayLocation
        {
            get
            {
                object obj = ResourceManager.GetObject("hpMain.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }

        public static System.Drawing.Point mmMain_TrayLocation
        {
            get
            {
                object obj = ResourceManager.GetObject("mmMain.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }

        public static System.Drawing.Bitmap panel6_BackgroundImage
        {
            get
            {
                object obj = ResourceManager.GetObject("panel6.BackgroundImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap panel7_BackgroundImage
        {
            get
            {
                object obj = ResourceManager.GetObject("panel7.BackgroundImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap panel8_BackgroundImage
        {
            get
            {
                object obj = ResourceManager.GetObject("panel8.BackgroundImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap panel9_BackgroundImage
        {
            get
            {
                object obj = ResourceManager.GetObject("panel9.BackgroundImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Point ssMain_TrayLocation
        {
            get
            {
                object obj = ResourceManager.GetObject("ssMain.TrayLocation", resourceCulture);
                return ((System.Drawing.Point)(obj));
            }
        }
    }
}
