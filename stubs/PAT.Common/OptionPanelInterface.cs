// Stand-in for the host framework's settings page base class, which can't be had: a page of the
// host's settings dialog, which calls LoadData when it opens, WriteData on OK and
// ResetDefaultValue on Reset.
using System.Windows.Forms;

namespace PAT.Common.GUI
{
    public class OptionPanelInterface : UserControl
    {
        public virtual void LoadData() { }

        public virtual void WriteData() { }

        public virtual void ResetDefaultValue() { }
    }
}
