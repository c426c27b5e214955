using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELDANOR.CS.Startup
{
    partial class winSet
    {
        private IContainer components;

        private Panel uccontentPanel;
        private Label label2;
        private ComboBox cbbCategory;
        private Button _save;
        private TextBox _txtUrl;
        private Label label1;
        private Panel ucPanel;
        private Panel uctoolsPanel;
        private Panel panel4;
        private Label ucTitle;
        private Panel panel3;
        private PictureBox ucCloseBTN;
        private CheckBox chbSelfStart;
        private Panel panel1;
        private PictureBox PBLogo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(winSet));
            this.uccontentPanel = new Panel();
            this.chbSelfStart = new CheckBox();
            this.label2 = new Label();
            this.cbbCategory = new ComboBox();
            this._save = new Button();
            this._txtUrl = new TextBox();
            this.label1 = new Label();
            this.ucPanel = new Panel();
            this.uctoolsPanel = new Panel();
            this.panel4 = new Panel();
            this.ucTitle = new Label();
            this.panel1 = new Panel();
            this.PBLogo = new PictureBox();
            this.panel3 = new Panel();
            this.ucCloseBTN = new PictureBox();
            this.uccontentPanel.SuspendLayout();
            this.ucPanel.SuspendLayout();
            this.uctoolsPanel.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.PBLogo).BeginInit();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)this.ucCloseBTN).BeginInit();
            this.SuspendLayout();
            // 
            // uccontentPanel
            // 
            this.uccontentPanel.BackColor = Color.White;
            this.uccontentPanel.Controls.Add(this.chbSelfStart);
            this.uccontentPanel.Controls.Add(this.label2);
            this.uccontentPanel.Controls.Add(this.cbbCategory);
            this.uccontentPanel.Controls.Add(this._save);
            this.uccontentPanel.Controls.Add(this._txtUrl);
            this.uccontentPanel.Controls.Add(this.label1);
            resources.ApplyResources(this.uccontentPanel, "uccontentPanel");
            this.uccontentPanel.Name = "uccontentPanel";
            // 
            // chbSelfStart
            // 
            resources.ApplyResources(this.chbSelfStart, "chbSelfStart");
            this.chbSelfStart.Name = "chbSelfStart";
            this.chbSelfStart.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbbCategory
            // 
            this.cbbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbbCategory.FormattingEnabled = true;
            resources.ApplyResources(this.cbbCategory, "cbbCategory");
            this.cbbCategory.Name = "cbbCategory";
            this.cbbCategory.SelectedIndexChanged += this.cbbCategory_SelectedIndexChanged;
            // 
            // _save
            // 
            this._save.BackColor = Color.LimeGreen;
            this._save.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this._save, "_save");
            this._save.ForeColor = Color.White;
            this._save.Name = "_save";
            this._save.UseVisualStyleBackColor = false;
            this._save.Click += this._save_Click;
            // 
            // _txtUrl
            // 
            resources.ApplyResources(this._txtUrl, "_txtUrl");
            this._txtUrl.Name = "_txtUrl";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ucPanel
            // 
            this.ucPanel.BorderStyle = BorderStyle.FixedSingle;
            this.ucPanel.Controls.Add(this.uccontentPanel);
            this.ucPanel.Controls.Add(this.uctoolsPanel);
            resources.ApplyResources(this.ucPanel, "ucPanel");
            this.ucPanel.Name = "ucPanel";
            // 
            // uctoolsPanel
            // 
            this.uctoolsPanel.BackColor = Color.FromArgb(45, 141, 206);
            this.uctoolsPanel.Controls.Add(this.panel4);
            this.uctoolsPanel.Controls.Add(this.panel1);
            this.uctoolsPanel.Controls.Add(this.panel3);
            resources.ApplyResources(this.uctoolsPanel, "uctoolsPanel");
            this.uctoolsPanel.Name = "uctoolsPanel";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ucTitle);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            this.panel4.MouseDown += this._MouseDown;
            this.panel4.MouseMove += this._MouseMove;
            // 
            // ucTitle
            // 
            resources.ApplyResources(this.ucTitle, "ucTitle");
            this.ucTitle.ForeColor = Color.White;
            this.ucTitle.Name = "ucTitle";
            this.ucTitle.MouseDown += this._MouseDown;
            this.ucTitle.MouseMove += this._MouseMove;
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(45, 141, 206);
            this.panel1.Controls.Add(this.PBLogo);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.MouseDown += this._MouseDown;
            this.panel1.MouseMove += this._MouseMove;
            // 
            // PBLogo
            // 
            this.PBLogo.Cursor = Cursors.Hand;
            resources.ApplyResources(this.PBLogo, "PBLogo");
            this.PBLogo.Name = "PBLogo";
            this.PBLogo.TabStop = false;
            this.PBLogo.MouseDown += this._MouseDown;
            this.PBLogo.MouseMove += this._MouseMove;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ucCloseBTN);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // ucCloseBTN
            // 
            this.ucCloseBTN.Cursor = Cursors.Hand;
            resources.ApplyResources(this.ucCloseBTN, "ucCloseBTN");
            this.ucCloseBTN.Name = "ucCloseBTN";
            this.ucCloseBTN.TabStop = false;
            this.ucCloseBTN.Click += this.ucCloseBTN_Click;
            // 
            // winSet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ucPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "winSet";
            this.Load += this.winSet_Load;
            this.KeyPress += this.frm_KeyPress;
            this.uccontentPanel.ResumeLayout(false);
            this.uccontentPanel.PerformLayout();
            this.ucPanel.ResumeLayout(false);
            this.uctoolsPanel.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.PBLogo).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((ISupportInitialize)this.ucCloseBTN).EndInit();
            this.ResumeLayout(false);
        }
    }
}
