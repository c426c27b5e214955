/*
 * Runs a borderless updater window that brings a client program's files up to the server's version
 * before launching it. On load it picks the client entry by the registry category, stops that
 * entry's Windows service or checks for its process, moves files into a per-category folder, and
 * starts a BackgroundWorker. The worker reads the server's ver.txt, compares it with the version
 * stored in the INI file, downloads and unpacks the full package and numbered upgrade archives,
 * and records the version it reached. On completion the service is restarted or the program
 * launched, and the updater exits. State is shared through static fields here and on MethodHelper.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Drawing;
using System.Threading;
using System.ServiceProcess;
using System.Diagnostics;
using System.ComponentModel;
using ELDANOR.CS.Startup.Util;

namespace ELDANOR.CS.Startup {
    public class winStartup : Form {
        /// <summary>
        /// Server base URL shared by every instance; filled in the constructor and read by
        /// winStartup_Load and UpdateProgram.
        /// </summary>
        static string _systemUrl = "";
        /// <summary>
        /// Adds an extended style so Windows paints the window and all its children
        /// double-buffered, which reduces flicker while the labels and progress bar repaint.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                //获取和设置forms的Windows窗口
                CreateParams cp = base.CreateParams;

                cp.ExStyle = cp.ExStyle | 0x02000000; // 0x02000000 = WS_EX_COMPOSITED

                return cp;
            }
        }

        /// <summary>
        /// Kept in a static field so the named mutex stays referenced for the whole life of the
        /// process.
        /// </summary>
        static Mutex mutex;
        public winStartup() {
            InitializeComponent();
            // The address is looked up only while it is still empty: first from the INI ServerUrl
            // key, then from system.txt beside the executable; if both are empty it stays empty
            // and winStartup_Load shows the settings dialog.
            if (string.IsNullOrEmpty(_systemUrl)) {
                _systemUrl = IniHelper.IniReadValue("SetConfig", "ServerUrl", "ServerAddress");
                if (string.IsNullOrEmpty(_systemUrl)) {
                    _systemUrl = GetFileText(Application.StartupPath + "/system.txt");
                }
            }
            // The entity list is built once and kept on MethodHelper, where winStartup_Load
            // searches it by category.
            if (MethodHelper.listPEntity == null) {
                MethodHelper.listPEntity = Models.ProceduralEntity.InitEntityList();
            }
            MethodHelper.thisForm = this;
            // Ownership is granted only when this call creates the named mutex; if another process
            // already holds it, the zero-timeout WaitOne returns false and this instance exits
            // unless Mutex/IsMutex in the INI file holds a non-empty value.
            mutex = new Mutex(true, "ELDANOR.CS.Startup");
            if (mutex.WaitOne(0, false) == false && string.IsNullOrEmpty(IniHelper.IniReadValue("Mutex", "IsMutex"))) {
                MethodHelper.ELDANORMessage("ProgramAlreadyRunning");
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Returns the whole text of a file decoded as GB2312, or an empty string when the file
        /// does not exist, so callers can test the result with IsNullOrEmpty.
        /// </summary>
        public static string GetFileText(string Path) {
            if (!System.IO.File.Exists(Path)) {
                return "";
            } else {
                System.IO.StreamReader sr = new System.IO.StreamReader(Path, System.Text.Encoding.GetEncoding("gb2312"));
                string text = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                return text;
            }
        }

        private void winStartup_Load(object sender, EventArgs e) {
            try {
                // An empty registry category falls back to the default key used to find the
                // entity.
                string _Category = RegeditHelper.GetClientCategory();
                if (string.IsNullOrEmpty(_Category))
                    _Category = "umsproline4.0";

                // Without a server address the form hides and shows the settings dialog; whatever
                // the dialog returns, this UI thread's message loop then ends.
                if (string.IsNullOrEmpty(_systemUrl)) {
                    this.Hide();
                    winSet _winSet = new winSet();
                    if (_winSet.ShowDialog() == DialogResult.Cancel) {
                        Application.ExitThread();
                        return;
                    }
                    Application.ExitThread();
                } else {
                    // Category matching ignores case; when no entity matches, entity is null and
                    // the next line throws, which the catch below only logs.
                    var p = MethodHelper.listPEntity.Where(x => x.Category.Equals(_Category, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                    MethodHelper.entity = p;
                    if (!string.IsNullOrEmpty(MethodHelper.entity.ServiceName)) {
                        // The service is stopped before files are replaced; WaitForStatus has no
                        // timeout, so this blocks until the service reports Stopped.
                        MethodHelper.ExecuteCmd("net stop " + MethodHelper.entity.ServiceName);
                        ServiceController control = ServiceController.GetServices().FirstOrDefault(service => service.ServiceName == MethodHelper.entity.ServiceName);
                        if (control != null)
                            control.WaitForStatus(ServiceControllerStatus.Stopped);
                        MethodHelper.WriteLog("winStartup_Load Service stop");
                    }
                    // A program without a service must not be running yet; if a process with its
                    // name exists, the update is refused and the form closes.
                    if (string.IsNullOrEmpty(MethodHelper.entity.ServiceName)) {
                        if (Process.GetProcessesByName(MethodHelper.entity.ProceduralName).Length > 0) {
                            MethodHelper.ELDANORMessage("ProgramAlreadyRunning");
                            Close();
                            return;
                        } else {
                            MethodHelper.CreateWshShell(MethodHelper.entity);
                            // Centres the form on the screen under the cursor using that screen's
                            // size; for a 1920x1080 screen and this 292x93 form the location is
                            // (814, 493).
                            Screen poScreen = Screen.FromPoint(new Point(Cursor.Position.X, Cursor.Position.Y));
                            this.Location = new Point((poScreen.Bounds.Width - this.Width) / 2, (poScreen.Bounds.Height - this.Height) / 2);
                        }
                    }
                    // When the program's exe still sits directly in the base path, its files are
                    // moved into the per-category subfolder that UpdateProgram and CompleteWork
                    // use.
                    if (System.IO.File.Exists(MethodHelper._strPath + "\\" + MethodHelper.entity.ProceduralName + ".exe")) {
                        CopyDirectory(MethodHelper._strPath, MethodHelper._strPath + "\\" + MethodHelper.entity.Category);
                    }
                    // Handlers are attached here rather than in the designer; Load runs once per
                    // form, so each is attached once before RunWorkerAsync starts DoWork on a pool
                    // thread.
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;
                    worker.DoWork += new DoWorkEventHandler(DoWork);
                    worker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompleteWork);
                    worker.RunWorkerAsync();
                }

                LBTitle.Text = LanguageHelper.Language("UpdateELDANORVersion");
                lbState.Text = LanguageHelper.Language("Updating");
            } catch (Exception ex) {
                MethodHelper.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Moves, not copies, the contents of srcPath into destPath, recursing into subfolders and
        /// skipping destPath itself, which lies inside srcPath when called from winStartup_Load.
        /// Log files, a file named like this assembly and the entity's lnkTName file stay in place.
        /// Any exception, such as File.Move finding an existing destination file, is logged and
        /// ends the whole walk, leaving later entries unmoved.
        /// </summary>
        public void CopyDirectory(string srcPath, string destPath) {
            try {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();
                if (!Directory.Exists(destPath)) {
                    Directory.CreateDirectory(destPath);
                }
                foreach (FileSystemInfo i in fileinfo) {
                    if (i.FullName == new DirectoryInfo(destPath).FullName)
                        continue;
                    if (i is DirectoryInfo) {
                        if (!Directory.Exists(destPath + "\\" + i.Name)) {
                            Directory.CreateDirectory(destPath + "\\" + i.Name);
                        }
                        CopyDirectory(i.FullName, destPath + "\\" + i.Name);
                        // A source subfolder is removed once no files remain anywhere below it
                        // after its contents have been moved.
                        if (Directory.GetFiles(i.FullName, "*.*", SearchOption.AllDirectories).Length == 0)
                            Directory.Delete(i.FullName);
                    } else {
                        if (Path.GetExtension(i.FullName) != ".log" && Path.GetFileNameWithoutExtension(i.FullName) != Path.GetFileNameWithoutExtension(this.GetType().Assembly.Location) && Path.GetFileNameWithoutExtension(i.FullName) != MethodHelper.entity.LnkEntity.lnkTName) {
                            // Before being moved, a ver file's text becomes the Ver value in the
                            // INI file, and a system file's text becomes ServerUrl both in the
                            // default INI file and in the one under srcPath's config folder.
                            if (Path.GetFileNameWithoutExtension(i.FullName) == "ver") {
                                IniHelper.IniSetReadValue("ELDANORProline", "Ver", GetFileText(i.FullName), "Ver");
                            }
                            if (Path.GetFileNameWithoutExtension(i.FullName) == "system") {
                                IniHelper.IniWriteValue("SetConfig", "ServerUrl", GetFileText(i.FullName), "ServerAddress");
                                IniHelper.IniWriteValue(srcPath + "//config//", "SetConfig", "ServerUrl", GetFileText(i.FullName), "ServerAddress");
                            }
                            System.IO.File.Move(i.FullName, destPath + "\\" + i.Name);
                        }
                    }
                }
            } catch (Exception e) {
                MethodHelper.WriteLog(e.ToString());
            }
        }

        /// <summary>
        /// Runs on the worker thread; the worker is passed along so UpdateProgram can report
        /// progress.
        /// </summary>
        public void DoWork(object sender, DoWorkEventArgs e) {
            UpdateProgram(worker, e);
        }

        /// <summary>
        /// Raised on the UI thread from ReportProgress; the values sent are 10, the per-archive
        /// steps, 95 and 98, all within the bar's default 0 to 100 range.
        /// </summary>
        public void ProgressChanged(object sender, ProgressChangedEventArgs e) {
            progresser.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the UI thread after UpdateProgram returns. On success a downloaded NewFileName
        /// exe replaces the program's exe in the base directory. Then either the service is started
        /// and awaited until Running, or, when no process of that name exists, the program is
        /// launched from the category folder with the argument ELDANOR. Every path ends by closing
        /// the form and exiting the application.
        /// </summary>
        public void CompleteWork(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Cancelled) {
                MethodHelper.ELDANORMessage("Cancel");
            } else if (e.Error != null) {
                MethodHelper.ELDANORMessage("Abnormal");
            } else {
                try {
                    if (!string.IsNullOrEmpty(MethodHelper.entity.NewFileName)) {
                        MethodHelper.MoveFile(AppDomain.CurrentDomain.BaseDirectory + "\\" + MethodHelper.entity.NewFileName + ".exe", AppDomain.CurrentDomain.BaseDirectory + "\\" + MethodHelper.entity.ProceduralName + ".exe");
                    }
                    if (!string.IsNullOrEmpty(MethodHelper.entity.ServiceName)) {
                        ServiceController services = new ServiceController(MethodHelper.entity.ServiceName);
                        string displayname = services.DisplayName;
                        MethodHelper.ExecuteCmd("net start " + MethodHelper.entity.ServiceName);
                        ServiceController controller = ServiceController.GetServices().FirstOrDefault(service => service.ServiceName == MethodHelper.entity.ServiceName);
                        if (controller != null)
                            controller.WaitForStatus(ServiceControllerStatus.Running);
                        MethodHelper.WriteLog("Update complete");
                    } else if (Process.GetProcessesByName(MethodHelper.entity.ProceduralName).Length <= 0) {
                        Process.Start(MethodHelper._strPath + "\\" + MethodHelper.entity.Category + "\\" + MethodHelper.entity.ProceduralName + ".exe", "ELDANOR");
                    }
                } catch (Exception ex) {
                    MethodHelper.WriteLog(ex.ToString());
                }
            }
            Close();
            this.Dispose();
            Application.Exit();
        }

        /// <summary>
        /// Compares the seven-digit server version with the stored one: the first three digits are
        /// the major part and the next four the minor part, so 1010005 is major 101, minor 5. A
        /// shorter or non-numeric string throws in Substring or Convert and reaches the general
        /// catch.
        /// </summary>
        private void UpdateProgram(object sender, DoWorkEventArgs e) {
            try {
                if (string.IsNullOrEmpty(_systemUrl)) {
                    MethodHelper.ELDANORMessage("TheServerAddressCannotBeEmpty");
                    return;
                }
                // The one-argument DownloadFile returns the text of the server's ver.txt; 1010001
                // is the stored version used when the INI has none.
                string UpgradeNumber = GZipCompress.DownloadFile(_systemUrl + "/upgrade/" + MethodHelper.entity.Category + "/ver.txt");
                string CurrentNumber = IniHelper.IniSetReadValue("ELDANORProline", "Ver", "1010001", "Ver");
                string RarPath = MethodHelper._strPath + "\\" + MethodHelper.entity.Category + "\\download\\";
                if (!Directory.Exists(RarPath)) {
                    Directory.CreateDirectory(RarPath);
                }
                string ProceduralPath = MethodHelper._strPath + "\\" + MethodHelper.entity.Category + "\\" + MethodHelper.entity.ProceduralName + ".exe";
                worker.ReportProgress(10);
                int _iSysConfig = Convert.ToInt32(UpgradeNumber.Substring(0, 3));
                int _iClientConfig = Convert.ToInt32(CurrentNumber.Substring(0, 3));
                int _minSysConfig = Convert.ToInt32(UpgradeNumber.Substring(3, 4));
                int _minClientConfig = Convert.ToInt32(CurrentNumber.Substring(3, 4));
                // Both bounds equal the server major part, so the outer loop runs once with i set
                // to it.
                int _tempMin = _iSysConfig;
                int _tempMax = _iSysConfig >= _iClientConfig ? _iSysConfig : _iSysConfig;
                int _tempMinTwo = _minClientConfig;
                int _tempMaxTwo = _minSysConfig;
                double _iProcessbar = 10;
                double factor = 1;
                for (int i = _tempMin; i <= _tempMax; i++) {
                    // Labels belong to the UI thread, so status text is set through BeginInvoke
                    // from this worker thread.
                    this.BeginInvoke(new MethodInvoker(() => {
                        lbState.Text = LanguageHelper.Language("Updating");
                    }));
                    // The full app.rar package is downloaded and unpacked into the category folder
                    // when the exe is missing or the major parts differ; a failed unpack reports
                    // an error and returns without recording a new version.
                    if (!File.Exists(ProceduralPath) || _iSysConfig != _iClientConfig) {
                        GZipCompress.DownloadFile(_systemUrl + "/upgrade/" + MethodHelper.entity.Category + "/setup/app.rar", RarPath + "app_rar");
                        if (!GZipCompress.DeCompress(RarPath + "app_rar", MethodHelper._strPath + "\\" + MethodHelper.entity.Category + "\\")) {
                            MethodHelper.ELDANORMessage("ProgramUpdateException");
                            Close();
                            return;
                        }
                        GZipCompress.SearchFile(MethodHelper._strPath + "\\" + MethodHelper.entity.Category, "ELDANOR_RAR_");
                    }

                    // Minor range for equal majors: client 1010001 and server 1010005 give bounds
                    // 1 and 5, so archives 1010002 to 1010005 are applied. If the client minor is
                    // ahead, say 7 against 5, the bounds become 4 and 5 and only 1010005 is
                    // fetched again.
                    if (_iSysConfig == _iClientConfig) {
                        if (_tempMinTwo > _tempMaxTwo) {
                            _tempMinTwo = _minSysConfig - 1;
                            _tempMaxTwo = _minSysConfig;
                        }
                    } else {
                        // With different majors the range starts at 0 and, because i equals the
                        // server major, ends at the server minor, so archives from minor 1 up to
                        // it are applied after the full package.
                        _tempMinTwo = 0;
                        if (i == _iClientConfig) {
                            _tempMinTwo = _minClientConfig;
                        }
                        _tempMaxTwo = 9999;
                        if (i == _iSysConfig) {
                            _tempMaxTwo = _minSysConfig;
                        }
                    }
                    // Spreads 80 percentage points over the counted steps; for bounds 1 and 5 the
                    // factor is 80 / 5 = 16, and the four archives move the bar from 10 to 26, 42,
                    // 58 and 74.
                    factor = 80.00 / ((_tempMax - _tempMin + 1) * (_tempMaxTwo - _tempMinTwo + 1));
                    for (int j = _tempMinTwo + 1; j <= _tempMaxTwo; j++)
                    {
                        try {
                            // Archive URLs join the major part with the minor padded to four
                            // digits; for example, i 101 and j 3 give
                            // .../upgrade/1010003/upgrade.rar.
                            string UpgradeUrl = _systemUrl + "/upgrade/" + MethodHelper.entity.Category + "/upgrade/" + i.ToString() + j.ToString().PadLeft(4, '0') + "/upgrade.rar";
                            // A missing archive or any exception stops the sequence and sets
                            // UpgradeNumber to the last version applied, so a failure at 1010003
                            // records 1010002.
                            if (!GZipCompress.DownloadFile(UpgradeUrl, RarPath + "upgrade_rar")) {
                                UpgradeNumber = i.ToString() + (j - 1).ToString().PadLeft(4, '0');
                                break;
                            }
                            this.BeginInvoke(new MethodInvoker(() => {
                                lbState.Text = LanguageHelper.Language("Decompressing");
                            }));
                            if (!GZipCompress.DeCompress(RarPath + "upgrade_rar", MethodHelper._strPath + "\\" + MethodHelper.entity.Category + "\\")) {
                                MethodHelper.ELDANORMessage("ProgramUpdateException");
                                Close();
                                return;
                            }
                            GZipCompress.SearchFile(MethodHelper._strPath + "\\" + MethodHelper.entity.Category, "ELDANOR_RAR_");
                            MethodHelper.WriteLog(UpgradeUrl);
                            _iProcessbar += factor;
                            worker.ReportProgress((int)_iProcessbar);
                        } catch (Exception ex) {
                            MethodHelper.WriteLog(ex.ToString());
                            UpgradeNumber = i.ToString() + (j - 1).ToString().PadLeft(4, '0');
                            break;
                        }
                    }
                }
                // After the loop the download folder is removed, and the reached version is
                // written both to the INI Ver key and, as GB2312, to ver.txt in the category
                // folder.
                worker.ReportProgress(95);
                if (System.IO.Directory.Exists(RarPath))
                    System.IO.Directory.Delete(RarPath, true);
                this.BeginInvoke(new MethodInvoker(() => {
                    lbState.Text = LanguageHelper.Language("UpdateComplete");
                }));
                IniHelper.IniWriteValue("ELDANORProline", "Ver", UpgradeNumber, "Ver");
                System.IO.File.WriteAllText(Application.StartupPath + "//" + MethodHelper.entity.Category + "/ver.txt", UpgradeNumber, Encoding.GetEncoding("gb2312"));
                worker.ReportProgress(98);
            } catch (System.Net.WebException we) {
                MethodHelper.WriteLog(we.ToString());
                MethodHelper.ELDANORMessage("SystemAddressError");
                IniHelper.IniWriteValue("SetConfig", "ServerUrl", null, "ServerAddress");
            } catch (Exception ex) {
                MethodHelper.WriteLog(ex.ToString());
                MethodHelper.ELDANORMessage("ProgramUpdateException");
                IniHelper.IniWriteValue("SetConfig", "ServerUrl", null, "ServerAddress");
            }
        }

        /// <summary>
        /// Disposes the designer components only on explicit disposal, then the form's own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Designer layout: a blue header holding the logo and title sits above a white panel with
        /// a thin filled progress bar and a status label. The form is borderless, hidden from the
        /// taskbar and centred on screen, and its Load event is wired to winStartup_Load.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(winStartup));
            this.progresser = new System.Windows.Forms.ProgressBar();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.lbState = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.uctoolsPanel = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.LBTitle = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.PBLogo = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.uctoolsPanel.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // progresser
            // 
            this.progresser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progresser.Location = new System.Drawing.Point(8, 8);
            this.progresser.Name = "progresser";
            this.progresser.Size = new System.Drawing.Size(276, 5);
            this.progresser.TabIndex = 0;
            // 
            // lbState
            // 
            this.lbState.AutoSize = true;
            this.lbState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbState.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbState.ForeColor = System.Drawing.Color.Silver;
            this.lbState.Location = new System.Drawing.Point(5, 5);
            this.lbState.Name = "lbState";
            this.lbState.Size = new System.Drawing.Size(68, 21);
            this.lbState.TabIndex = 1;
            this.lbState.Text = "更新……";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.progresser);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panel1.Location = new System.Drawing.Point(0, 42);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(8);
            this.panel1.Size = new System.Drawing.Size(292, 51);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lbState);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(8, 13);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(276, 30);
            this.panel2.TabIndex = 2;
            // 
            // uctoolsPanel
            // 
            this.uctoolsPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(141)))), ((int)(((byte)(206)))));
            this.uctoolsPanel.Controls.Add(this.panel4);
            this.uctoolsPanel.Controls.Add(this.panel3);
            this.uctoolsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.uctoolsPanel.Location = new System.Drawing.Point(0, 0);
            this.uctoolsPanel.Name = "uctoolsPanel";
            this.uctoolsPanel.Size = new System.Drawing.Size(292, 42);
            this.uctoolsPanel.TabIndex = 13;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(141)))), ((int)(((byte)(206)))));
            this.panel4.Controls.Add(this.LBTitle);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(45, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(247, 42);
            this.panel4.TabIndex = 13;
            // 
            // LBTitle
            // 
            this.LBTitle.AutoSize = true;
            this.LBTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(141)))), ((int)(((byte)(206)))));
            this.LBTitle.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.LBTitle.ForeColor = System.Drawing.Color.White;
            this.LBTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.LBTitle.Location = new System.Drawing.Point(2, 11);
            this.LBTitle.Name = "LBTitle";
            this.LBTitle.Size = new System.Drawing.Size(116, 21);
            this.LBTitle.TabIndex = 14;
            this.LBTitle.Text = "ELDANOR 版本更新";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(141)))), ((int)(((byte)(206)))));
            this.panel3.Controls.Add(this.PBLogo);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(45, 42);
            this.panel3.TabIndex = 14;
            // 
            // PBLogo
            // 
            this.PBLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PBLogo.Image = ((System.Drawing.Image)(resources.GetObject("PBLogo.Image")));
            this.PBLogo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.PBLogo.Location = new System.Drawing.Point(7, 5);
            this.PBLogo.Name = "PBLogo";
            this.PBLogo.Size = new System.Drawing.Size(32, 32);
            this.PBLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PBLogo.TabIndex = 1;
            this.PBLogo.TabStop = false;
            // 
            // winStartup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 93);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.uctoolsPanel);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "winStartup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.winStartup_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.uctoolsPanel.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBLogo)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar progresser;
        /// <summary>
        /// Runs UpdateProgram off the UI thread; its work, progress and completion handlers are
        /// attached in winStartup_Load.
        /// </summary>
        private System.ComponentModel.BackgroundWorker worker;
        private System.Windows.Forms.Label lbState;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel uctoolsPanel;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label LBTitle;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox PBLogo;
    }
}
