// Stand-in for the MetroFramework UI kit (not served by a package registry here):
// the interfaces its controls, forms and components share.
using MetroFramework.Components;

namespace MetroFramework.Interfaces
{
    public interface IMetroComponent
    {
        MetroColorStyle Style { get; set; }
        MetroThemeStyle Theme { get; set; }
        MetroStyleManager StyleManager { get; set; }
    }

    public interface IMetroControl : IMetroComponent
    {
        bool UseCustomBackColor { get; set; }
        bool UseCustomForeColor { get; set; }
        bool UseStyleColors { get; set; }
        bool UseSelectable { get; set; }
    }

    public interface IMetroForm : IMetroComponent
    {
    }
}
