/*
 * Stores the window's position, size, visibility, always-on-top flag, run-at-startup choice and
 * two strings under a per-user registry key, and starts the application. Every Settings getter
 * opens HKEY_CURRENT_USER\Software\<company>\<product>, creating the key if it is missing. It then
 * reads one value with a fallback default, closes the key and returns the value, and every setter
 * writes the value back to that same key. The run-at-startup option is also copied into the
 * current user's Windows Run key. Program.Main opens MainFrm, and Resources loads three embedded
 * bitmaps by name.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;

namespace WebTV
{
    /// <summary>
    /// All members are static, so callers go through the class name. Each property access opens and
    /// closes the registry key, and nothing is kept open between calls.
    /// </summary>
    class Settings
    {
        #region Members

        /// <summary>
        /// The static fields hold only the last value read or written. Each getter reads the
        /// registry again and overwrites its field, so these fields never serve reads on their own.
        /// </summary>
        private static Point LocationValue;

        private static Size SizeValue;

        /// <summary>
        /// These initial values are replaced on the first get. The defaults that matter are the
        /// ones passed to GetValue in each getter.
        /// </summary>
        private static bool VisibleValue = true;

        private static bool AlwaysOnTopValue = true;

        private static bool RunAtStartupValue = false;

        private static string FavTVRadioAllValue = string.Empty;

        private static string ChannelOrStationValue = string.Empty;

        #endregion

        #region Properties

        public static System.Drawing.Point Location
        {
            get
            {
                // The path joins GetAssemblyInfo.AssemblyCompany and AssemblyProduct. OpenSubKey
                // with one argument opens the key read-only, which is all a getter needs.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                // On first run the key does not exist, so it is created here. This matters because
                // the setters only open the key and never create it, so some getter must have run
                // before any setter.
                if (regKey == null)
                    regKey = Registry.CurrentUser.CreateSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                // The setter stores Left and Top as integer values, which this cast expects. When
                // they are absent the window location falls back to (0, 0).
                LocationValue = new Point((int)regKey.GetValue("Left", 0), (int)regKey.GetValue("Top", 0));
                regKey.Close();

                return (LocationValue);
            }
            set
            {
                LocationValue = value;

                // The key is opened writable. It is not created here, so this relies on an earlier
                // getter having created it.
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct, true);
                // For example, setting Location to (120, 80) writes Left = 120 and Top = 80 as
                // separate values.
                regKey.SetValue("Left", LocationValue.X);
                regKey.SetValue("Top", LocationValue.Y);
                regKey.Close();
            }
        }

        public static System.Drawing.Size Size
        {
            get
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                if (regKey == null)
                    regKey = Registry.CurrentUser.CreateSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                // When Width or Height has never been saved, the size defaults to 352 by 370
                // pixels.
                SizeValue = new Size((int)regKey.GetValue("Width", 352), (int)regKey.GetValue("Height", 370));
                regKey.Close();

                return (SizeValue);
            }
            set
            {
                SizeValue = value;

                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct, true);
                regKey.SetValue("Width", SizeValue.Width);
                regKey.SetValue("Height", SizeValue.Height);
                regKey.Close();
            }
        }

        public static bool Visible
        {
            get
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                if (regKey == null)
                    regKey = Registry.CurrentUser.CreateSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                // Booleans are stored as the strings that bool.ToString produces, "True" or
                // "False", and bool.Parse reads them back. An absent value falls back to "True",
                // so the window starts visible.
                VisibleValue = bool.Parse((string)regKey.GetValue("Visible", "True"));
                regKey.Close();

                return (VisibleValue);
            }
            set
            {
                VisibleValue = value;

                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct, true);
                // Setting false stores the text "False", the same form the getter parses.
                regKey.SetValue("Visible", VisibleValue.ToString());
                regKey.Close();
            }
        }

        public static bool AlwaysOnTop
        {
            get
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                if (regKey == null)
                    regKey = Registry.CurrentUser.CreateSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                // Like Visible, this defaults to "True" when nothing has been saved.
                AlwaysOnTopValue = bool.Parse((string)regKey.GetValue("AlwaysOnTop", "True"));
                regKey.Close();

                return (AlwaysOnTopValue);
            }
            set
            {
                AlwaysOnTopValue = value;

                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct, true);
                regKey.SetValue("AlwaysOnTop", AlwaysOnTopValue.ToString());
                regKey.Close();
            }
        }

        public static bool RunAtStartup
        {
            get
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                if (regKey == null)
                    regKey = Registry.CurrentUser.CreateSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                // This defaults to "False", so startup registration stays off until it is enabled.
                RunAtStartupValue = bool.Parse((string)regKey.GetValue("RunAtStartup", "False"));

                // Reading this setting also brings the Run key into line with it. When enabled,
                // the current executable path is written under the product name, so a moved
                // executable is registered again on the next read. When disabled, the entry is
                // removed, and the false argument keeps DeleteValue from throwing when no entry
                // exists.
                RegistryKey regKeyRun = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                if(RunAtStartupValue)
                    regKeyRun.SetValue(GetAssemblyInfo.AssemblyProduct, Application.ExecutablePath);
                else
                    regKeyRun.DeleteValue(GetAssemblyInfo.AssemblyProduct, false);
                regKeyRun.Close();
                regKey.Close();

                return (RunAtStartupValue);
            }
            set
            {
                RunAtStartupValue = value;

                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct, true);
                // The saved flag is written first and the Run key second, so both hold the same
                // choice after a set.
                regKey.SetValue("RunAtStartup", RunAtStartupValue.ToString());
                regKey.Close();

                RegistryKey regKeyRun = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                if(RunAtStartupValue)
                    regKeyRun.SetValue(GetAssemblyInfo.AssemblyProduct, Application.ExecutablePath);
                else
                    regKeyRun.DeleteValue(GetAssemblyInfo.AssemblyProduct, false);
                regKeyRun.Close();
            }
        }

        public static string FavTVRadioAll
        {
            get
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                if (regKey == null)
                    regKey = Registry.CurrentUser.CreateSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                // This is a plain string value with an empty string as the default. The code
                // attaches no format to it.
                FavTVRadioAllValue = (string)regKey.GetValue("FavTVRadioAll", string.Empty);
                regKey.Close();

                return (FavTVRadioAllValue);
            }
            set
            {
                FavTVRadioAllValue = value;

                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct, true);
                regKey.SetValue("FavTVRadioAll", FavTVRadioAllValue);
                regKey.Close();
            }
        }

        public static string ChannelOrStation
        {
            get
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                if (regKey == null)
                    regKey = Registry.CurrentUser.CreateSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct);
                // This reads the same way as FavTVRadioAll, returning an empty string when nothing
                // has been saved.
                ChannelOrStationValue = (string)regKey.GetValue("ChannelOrStation", string.Empty);
                regKey.Close();

                return (ChannelOrStationValue);
            }
            set
            {
                ChannelOrStationValue = value;

                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Software\\" + GetAssemblyInfo.AssemblyCompany + "\\" + GetAssemblyInfo.AssemblyProduct, true);
                regKey.SetValue("ChannelOrStation", ChannelOrStationValue);
                regKey.Close();
            }
        }

        #endregion
    }

    #region Properties

    namespace Properties
    {
        #region Resources

        /// <summary>
        /// Gives typed access to the embedded resource set "WebTV.Properties.Resources". Every
        /// member is static, so the internal constructor is not needed to use it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal class Resources
        {

            private static global::System.Resources.ResourceManager resourceMan;

            private static global::System.Globalization.CultureInfo resourceCulture;

            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            internal Resources()
            {
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager
            {
                get
                {
                    // The ResourceManager is created on first access and reused afterwards. Its
                    // base name must match the embedded resource name, or the lookups below find
                    // nothing.
                    if (object.ReferenceEquals(resourceMan, null))
                    {
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WebTV.Properties.Resources", typeof(Resources).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Globalization.CultureInfo Culture
            {
                get
                {
                    // This stays null until it is set. With a null culture, ResourceManager uses
                    // the current UI culture.
                    return resourceCulture;
                }
                set
                {
                    resourceCulture = value;
                }
            }

            internal static System.Drawing.Bitmap _checked
            {
                get
                {
                    // The bitmap is looked up by name on every access. GetObject returns null when
                    // no resource of that name exists, and the cast then yields null.
                    object obj = ResourceManager.GetObject("_checked", Culture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap _unchecked
            {
                get
                {
                    object obj = ResourceManager.GetObject("_unchecked", Culture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap open
            {
                get
                {
                    object obj = ResourceManager.GetObject("open", Culture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
        }

        #endregion
    }

    #endregion

    #region Main

    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on its UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, which is why it comes before
            // Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            // This call blocks and pumps messages until MainFrm closes, and then Main returns.
            Application.Run(new MainFrm());
        }
    }

    #endregion
}
