// Stand-in for the MetroFramework UI kit (not served by a package registry here):
// thin subclasses of the WinForms controls with the members this project calls.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroProgressBar : ProgressBar
    {
    }
}
