using System;
using System.Linq;
using System.Windows.Forms;

namespace BrideVex
{
    public partial class MainForm
    {
        /// <summary>
        /// The recipient search: brings the first person and the first group whose name holds the
        /// searched text into view in the open main window's lists.
        /// </summary>
        public class Empfängersuche
        {
            public void FindMyStringEmpf(string text)
            {
                MainForm form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (form == null || string.IsNullOrEmpty(text)) return;
                ShowFirstMatch(form.listBox_dashboard_personen, text);
                ShowFirstMatch(form.listBox_dashboard_gruppe, text);
            }

            private static void ShowFirstMatch(ListBox list, string text)
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    if (list.Items[i].ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        list.TopIndex = i;
                        return;
                    }
                }
            }
        }
    }
}
