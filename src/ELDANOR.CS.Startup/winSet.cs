/*
 * A borderless settings window that takes a server address and a program entry, checks and
 * normalizes the address, and saves it to the ini file and to a system.txt in that program's
 * folder. The constructor fills the self-start box from the ini file and sets localized captions.
 * Load binds the combo box to MethodHelper.listPEntity, and each selection change clears the
 * self-start box. Saving also registers self-start, hides this window and shows winStartup as a
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ELDANOR.CS.Startup.Models;
using ELDANOR.CS.Startup.Util;

namespace ELDANOR.CS.Startup
{
    public partial class winSet : Form
    {
        /// <summary>
        /// Mouse-down position within the pressed control; a drag with the left button moves the
        /// form by the offset, e.g. down at (10,5) and move to (14,8) shifts it by (4,3).
        /// </summary>
        private Point _downPoint;

        public winSet()
        {
            InitializeComponent();

            // A missing or unparsable value leaves selfStart false.
            bool.TryParse(IniHelper.IniReadValue("ELDANORClient", "SelfStart"), out var selfStart);
            chbSelfStart.Checked = selfStart;
            ucTitle.Text = LanguageHelper.Language("SystemSettings");
            label1.Text = LanguageHelper.Language("SystemAddress");
            label2.Text = LanguageHelper.Language("Program");
            _save.Text = LanguageHelper.Language("Save");
            chbSelfStart.Text = LanguageHelper.Language("PowerOnSelfStart");
            MethodHelper.thisForm = null;
        }

        private void frm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter submits the form the same way the save button does.
            if (e.KeyChar == '\r')
                _save_Click(sender, e);
        }

        private void _save_Click(object sender, EventArgs e)
        {
            var url = _txtUrl.Text;
            if (url == string.Empty)
            {
                MethodHelper.ELDANORMessage("SystemAddressNoEmpty");
                return;
            }

            if (url.ToLower().IndexOf("http://", StringComparison.Ordinal) < 0 &&
                url.ToLower().IndexOf("https://", StringComparison.Ordinal) < 0)
            {
                if (url.ToLower().IndexOf("http:", StringComparison.Ordinal) < 0 &&
                    url.ToLower().IndexOf("https:", StringComparison.Ordinal) < 0)
                    url = "http://" + url;
                else
                {
                    MethodHelper.ELDANORMessage("InputCorrectSystemAddress");
                    return;
                }
            }

            if (!url.EndsWith("/"))
                url += "/";
            if (url.Length <= 7)
            {
                MethodHelper.ELDANORMessage("InputCompleteSystemAddress");
                return;
            }

            IniHelper.IniWriteValue("SetConfig", "ServerUrl", url, "ServerAddress");

            MethodHelper.entity = (ProceduralEntity)cbbCategory.SelectedItem;

            // Uses the selected item's Category as the folder name; the address is written there
            // in GB2312.
            Directory.CreateDirectory($"{Application.StartupPath}//{MethodHelper.entity.Category}");
            File.WriteAllText(
                $"{Application.StartupPath}//{MethodHelper.entity.Category}/system.txt",
                url, Encoding.GetEncoding("gb2312"));
            Hide();
            RegeditHelper.ClientRegedit(MethodHelper.entity.Category, chbSelfStart.Checked);
            var frm = new winStartup();
            frm.ShowDialog();
            Application.ExitThread();
            MethodHelper.CreateWshShell(MethodHelper.entity);
        }

        private void ucCloseBTN_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void winSet_Load(object sender, EventArgs e)
        {
            cbbCategory.DataSource = MethodHelper.listPEntity;
            cbbCategory.ValueMember = "Category";
            cbbCategory.DisplayMember = "ProceduralName";
            cbbCategory.SelectedIndex = 0;
        }

        private void cbbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            chbSelfStart.Checked = false;
            var item = (ProceduralEntity)cbbCategory.SelectedItem;
            // Self-start can only be ticked for entries with no ServiceName.
            if (item != null) chbSelfStart.Enabled = string.IsNullOrEmpty(item.ServiceName);
        }

        private void _MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                Location = new Point(Location.X + e.X - _downPoint.X, Location.Y + e.Y - _downPoint.Y);
        }

        private void _MouseDown(object sender, MouseEventArgs e)
        {
            _downPoint = new Point(e.X, e.Y);
        }
    }
}
