// Stand-in for the Windows Media Player ActiveX control (AxWMPLib), which needs COM and Windows.
// It plays nothing: it shows the URL it was given, so a look at the window tells what would play.

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : System.Windows.Forms.Label
    {
        public string URL
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
