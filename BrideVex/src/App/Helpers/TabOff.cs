using System.Windows.Forms;

namespace App.Helpers
{
    /// <summary>Takes every control of a form out of the tab order.</summary>
    public class TabOff
    {
        public void DisableTabStop(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                control.TabStop = false;
                DisableTabStop(control);
            }
        }
    }
}
