// Stand-in for the MetroFramework UI kit (not served by a package registry here):
// the style manager and tool tip components.
using System.ComponentModel;
using System.Windows.Forms;
using MetroFramework.Interfaces;

namespace MetroFramework.Components
{
    /// <summary>Holds a style and theme for a form; the stand-in's controls ask their form for its style.</summary>
    public class MetroStyleManager : Component
    {
        public MetroStyleManager() { }
        public MetroStyleManager(IContainer container) { container?.Add(this); }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Blue;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Light;

        private ContainerControl _owner;
        public ContainerControl Owner
        {
            get => _owner;
            set
            {
                _owner = value;
                if (value is IMetroForm f) f.StyleManager = this;
            }
        }

        public void Update() => _owner?.Invalidate(true);
    }

    /// <summary>A WinForms tool tip with the kit's style properties.</summary>
    public class MetroToolTip : ToolTip
    {
        public MetroToolTip() { }
        public MetroToolTip(IContainer container) : base(container) { }
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
        public MetroStyleManager StyleManager { get; set; }
    }
}
