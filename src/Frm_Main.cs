/*
 * Main window whose constructor takes its title from Program.ResourceManager in
 * Program.CultureInfo.
 */
using System.Windows.Forms;

namespace Updater
{
    public class Frm_Main : Form
    {
        public Frm_Main(string[] args)
        {
            this.Text = Program.ResourceManager.GetString("Frm_Main_Title", Program.CultureInfo);
        }
    }
}
