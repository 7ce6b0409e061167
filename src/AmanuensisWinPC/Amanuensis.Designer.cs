namespace AmanuensisWinPC
{
    partial class Amanuensis
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Amanuensis));
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctm_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.ctm_copyall = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctm_searchHSLemma = new System.Windows.Forms.ToolStripMenuItem();
            this.ctm_zoomin = new System.Windows.Forms.ToolStripMenuItem();
            this.ctm_zoomout = new System.Windows.Forms.ToolStripMenuItem();
            this.ctm_zoomreset = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageStandard = new System.Windows.Forms.TabPage();
            this.panel7 = new System.Windows.Forms.Panel();
            this.checkBoxHS = new System.Windows.Forms.CheckBox();
            this.checkBoxGreek = new System.Windows.Forms.CheckBox();
            this.checkBoxStayOnTop = new System.Windows.Forms.CheckBox();
            this.textBoxStandardFind = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHistoryBack = new System.Windows.Forms.Button();
            this.buttonStartSearch = new System.Windows.Forms.Button();
            this.buttonHistoryForward = new System.Windows.Forms.Button();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.textBoxErc3 = new System.Windows.Forms.TextBox();
            this.textBoxErc1 = new System.Windows.Forms.TextBox();
            this.textBoxErc2 = new System.Windows.Forms.TextBox();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.panel6 = new System.Windows.Forms.Panel();
            this.buttonSearchRegularEx = new System.Windows.Forms.Button();
            this.textBoxRegulEx = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.linkLabelAmanuensis = new System.Windows.Forms.LinkLabel();
            this.labelA2 = new System.Windows.Forms.Label();
            this.linkLabelWellavo = new System.Windows.Forms.LinkLabel();
            this.linkLabelEvdetix = new System.Windows.Forms.LinkLabel();
            this.labelA4 = new System.Windows.Forms.Label();
            this.linkLabelPeter = new System.Windows.Forms.LinkLabel();
            this.linkLabelEster = new System.Windows.Forms.LinkLabel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.textBoxCourtesy = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.comboBoxFont = new System.Windows.Forms.ComboBox();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.tabControlRomtext = new System.Windows.Forms.TabControl();
            this.tabPageSearch = new System.Windows.Forms.TabPage();
            this.tabPageSearchDigest = new System.Windows.Forms.TabPage();
            this.newSearchOut = new FastColoredTextBoxNS.MyFCTB();
            this.newSearchDigestOut = new FastColoredTextBoxNS.MyFCTB();
            this.tabPageBook = new System.Windows.Forms.TabPage();
            this.fctbBook = new FastColoredTextBoxNS.MyFCTB();
            this.tabPageFoundWords = new System.Windows.Forms.TabPage();
            this.foundWords = new FastColoredTextBoxNS.MyFCTB();
            this.panel3 = new System.Windows.Forms.Panel();
            this.HSGroupBox = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonNavigationForward = new System.Windows.Forms.Button();
            this.buttonNavigationBackward = new System.Windows.Forms.Button();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHSHistoryBack = new System.Windows.Forms.Button();
            this.buttonStartHSSearch = new System.Windows.Forms.Button();
            this.buttonHSHistoryForward = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.ComboLemmas = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxSearchHS = new System.Windows.Forms.TextBox();
            this.tabControlHS = new System.Windows.Forms.TabControl();
            this.tabHSSearch = new System.Windows.Forms.TabPage();
            this.HSSearchOut = new FastColoredTextBoxNS.MyFCTB();
            this.tabHSPageBook = new System.Windows.Forms.TabPage();
            this.HSFctbBook = new FastColoredTextBoxNS.MyFCTB();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.openFileDialogDatabase = new System.Windows.Forms.OpenFileDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.contextMenu.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabPageStandard.SuspendLayout();
            this.panel7.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panel5.SuspendLayout();
            this.tabPageAdvanced.SuspendLayout();
            this.panel6.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            this.panel4.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panel9.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControlRomtext.SuspendLayout();
            this.tabPageSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newSearchOut)).BeginInit();
            this.tabPageSearchDigest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newSearchDigestOut)).BeginInit();
            this.tabPageBook.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fctbBook)).BeginInit();
            this.tabPageFoundWords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.foundWords)).BeginInit();
            this.panel3.SuspendLayout();
            this.HSGroupBox.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.tabControlHS.SuspendLayout();
            this.tabHSSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HSSearchOut)).BeginInit();
            this.tabHSPageBook.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.HSFctbBook)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctm_copy,
            this.ctm_copyall,
            this.toolStripSeparator1,
            this.ctm_searchHSLemma,
            this.ctm_zoomin,
            this.ctm_zoomout,
            this.ctm_zoomreset});
            this.contextMenu.Name = "contextmenue";
            this.contextMenu.Size = new System.Drawing.Size(191, 154);
            this.contextMenu.Text = "Contextmenue";
            // 
            // ctm_copy
            // 
            this.ctm_copy.Name = "ctm_copy";
            this.ctm_copy.Size = new System.Drawing.Size(190, 24);
            this.ctm_copy.Text = "copy";
            this.ctm_copy.Click += new System.EventHandler(this.ctm_copy_Click);
            // 
            // ctm_copyall
            // 
            this.ctm_copyall.Name = "ctm_copyall";
            this.ctm_copyall.Size = new System.Drawing.Size(190, 24);
            this.ctm_copyall.Text = "Copy all";
            this.ctm_copyall.Click += new System.EventHandler(this.ctm_copyall_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            //
            // ctm_searchHSLemma
            //
            this.ctm_searchHSLemma.Name = "ctm_searchHSLemma";
            this.ctm_searchHSLemma.Size = new System.Drawing.Size(190, 24);
            this.ctm_searchHSLemma.Text = "Heumann-Seckel";
            this.ctm_searchHSLemma.Click += new System.EventHandler(this.ctm_searchHSLemma_Click);
            // 
            // ctm_zoomin
            // 
            this.ctm_zoomin.Name = "ctm_zoomin";
            this.ctm_zoomin.Size = new System.Drawing.Size(190, 24);
            this.ctm_zoomin.Text = "Zoom in";
            this.ctm_zoomin.Click += new System.EventHandler(this.ctm_zoomin_Click);
            // 
            // ctm_zoomout
            // 
            this.ctm_zoomout.Name = "ctm_zoomout";
            this.ctm_zoomout.Size = new System.Drawing.Size(190, 24);
            this.ctm_zoomout.Text = "Zoom out";
            this.ctm_zoomout.Click += new System.EventHandler(this.ctm_zoomout_Click);
            // 
            // ctm_zoomreset
            // 
            this.ctm_zoomreset.Name = "ctm_zoomreset";
            this.ctm_zoomreset.Size = new System.Drawing.Size(190, 24);
            this.ctm_zoomreset.Text = "Zoom reset";
            this.ctm_zoomreset.Click += new System.EventHandler(this.ctm_zoomreset_Click);

            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Controls.Add(this.statusStrip1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1685, 849);
            this.panel1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel1.Controls.Add(this.tabControlRomtext);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.tabControlHS);
            this.splitContainer1.Size = new System.Drawing.Size(1685, 824);
            this.splitContainer1.SplitterDistance = 1063;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControlMain);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1063, 223);
            this.panel2.TabIndex = 0;
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageStandard);
            this.tabControlMain.Controls.Add(this.tabPageAdvanced);
            this.tabControlMain.Controls.Add(this.tabPageAbout);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(1063, 223);
            this.tabControlMain.TabIndex = 0;
            // 
            // tabPageStandard
            // 
            this.tabPageStandard.BackColor = System.Drawing.Color.OldLace;
            this.tabPageStandard.Controls.Add(this.panel7);
            this.tabPageStandard.Location = new System.Drawing.Point(4, 29);
            this.tabPageStandard.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageStandard.Name = "tabPageStandard";
            this.tabPageStandard.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageStandard.Size = new System.Drawing.Size(1055, 190);
            this.tabPageStandard.TabIndex = 0;
            this.tabPageStandard.Text = "Standard Search";
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.OldLace;
            this.panel7.Controls.Add(this.checkBoxHS);
            this.panel7.Controls.Add(this.checkBoxGreek);
            this.panel7.Controls.Add(this.checkBoxStayOnTop);
            this.panel7.Controls.Add(this.textBoxStandardFind);
            this.panel7.Controls.Add(this.label1);
            this.panel7.Controls.Add(this.flowLayoutPanel1);
            this.panel7.Controls.Add(this.flowLayoutPanel3);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(5, 5);
            this.panel7.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(1045, 180);
            this.panel7.TabIndex = 0;
            // 
            // checkBoxHS
            // 
            this.checkBoxHS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxHS.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxHS.AutoSize = true;
            this.checkBoxHS.Location = new System.Drawing.Point(878, 7);
            this.checkBoxHS.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.checkBoxHS.Name = "checkBoxHS";
            this.checkBoxHS.Size = new System.Drawing.Size(131, 30);
            this.checkBoxHS.TabIndex = 10;
            this.checkBoxHS.Text = "Heumann-Seckel";
            this.checkBoxHS.UseVisualStyleBackColor = true;
            this.checkBoxHS.CheckedChanged += new System.EventHandler(this.checkBoxHS_CheckedChanged);
            //
            // checkBoxGreek
            //
            this.checkBoxGreek.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxGreek.AutoSize = true;
            this.checkBoxGreek.Location = new System.Drawing.Point(597, 11);
            this.checkBoxGreek.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.checkBoxGreek.Name = "checkBoxGreek";
            this.checkBoxGreek.Size = new System.Drawing.Size(69, 24);
            this.checkBoxGreek.TabIndex = 8;
            this.checkBoxGreek.Text = "Greek";
            this.checkBoxGreek.UseVisualStyleBackColor = true;
            this.checkBoxGreek.CheckedChanged += new System.EventHandler(this.checkBoxGreek_CheckedChanged);
            // 
            // checkBoxStayOnTop
            // 
            this.checkBoxStayOnTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxStayOnTop.AutoSize = true;
            this.checkBoxStayOnTop.Location = new System.Drawing.Point(755, 11);
            this.checkBoxStayOnTop.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.checkBoxStayOnTop.Name = "checkBoxStayOnTop";
            this.checkBoxStayOnTop.Size = new System.Drawing.Size(109, 24);
            this.checkBoxStayOnTop.TabIndex = 3;
            this.checkBoxStayOnTop.Text = "Stay on Top";
            this.checkBoxStayOnTop.UseVisualStyleBackColor = true;
            this.checkBoxStayOnTop.CheckedChanged += new System.EventHandler(this.checkBoxStayOnTop_CheckedChanged);
            // 
            // textBoxStandardFind
            // 
            this.textBoxStandardFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStandardFind.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.textBoxStandardFind.Location = new System.Drawing.Point(33, 47);
            this.textBoxStandardFind.Margin = new System.Windows.Forms.Padding(33, 5, 33, 5);
            this.textBoxStandardFind.Name = "textBoxStandardFind";
            this.textBoxStandardFind.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBoxStandardFind.Size = new System.Drawing.Size(977, 26);
            this.textBoxStandardFind.TabIndex = 1;
            this.toolTip1.SetToolTip(this.textBoxStandardFind, "tip");
            this.textBoxStandardFind.TextChanged += new System.EventHandler(this.textBoxStandardFind_TextChanged);
            this.textBoxStandardFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxStandardFind_KeyPress);
            this.textBoxStandardFind.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxStandardFind_KeyUp);
            this.textBoxStandardFind.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fctbBook_MouseUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Find text:";
            // 
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.buttonHistoryBack);
            this.flowLayoutPanel1.Controls.Add(this.buttonStartSearch);
            this.flowLayoutPanel1.Controls.Add(this.buttonHistoryForward);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(33, 88);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(33, 5, 33, 5);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(325, 83);
            this.flowLayoutPanel1.TabIndex = 6;
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // buttonHistoryBack
            // 
            this.buttonHistoryBack.Enabled = false;
            this.buttonHistoryBack.Image = global::AmanuensisWinPC.Properties.Resources.arrow_back_16xLG;
            this.buttonHistoryBack.Location = new System.Drawing.Point(0, 23);
            this.buttonHistoryBack.Margin = new System.Windows.Forms.Padding(0, 23, 8, 5);
            this.buttonHistoryBack.Name = "buttonHistoryBack";
            this.buttonHistoryBack.Size = new System.Drawing.Size(55, 35);
            this.buttonHistoryBack.TabIndex = 4;
            this.buttonHistoryBack.UseVisualStyleBackColor = true;
            this.buttonHistoryBack.Click += new System.EventHandler(this.buttonHistoryBack_Click);
            //
            // buttonStartSearch
            //
            this.buttonStartSearch.AutoSize = true;
            this.buttonStartSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonStartSearch.Location = new System.Drawing.Point(71, 23);
            this.buttonStartSearch.Margin = new System.Windows.Forms.Padding(8, 23, 8, 5);
            this.buttonStartSearch.MinimumSize = new System.Drawing.Size(133, 35);
            this.buttonStartSearch.Name = "buttonStartSearch";
            this.buttonStartSearch.Size = new System.Drawing.Size(133, 35);
            this.buttonStartSearch.TabIndex = 2;
            this.buttonStartSearch.Text = "Start Searching";
            this.buttonStartSearch.UseVisualStyleBackColor = true;
            this.buttonStartSearch.Click += new System.EventHandler(this.buttonStartSearch_Click);
            //
            // buttonHistoryForward
            //
            this.buttonHistoryForward.Enabled = false;
            this.buttonHistoryForward.Image = global::AmanuensisWinPC.Properties.Resources.arrow_Forward_16xLG;
            this.buttonHistoryForward.Location = new System.Drawing.Point(220, 23);
            this.buttonHistoryForward.Margin = new System.Windows.Forms.Padding(8, 23, 8, 5);
            this.buttonHistoryForward.Name = "buttonHistoryForward";
            this.buttonHistoryForward.Size = new System.Drawing.Size(55, 35);
            this.buttonHistoryForward.TabIndex = 5;
            this.buttonHistoryForward.UseVisualStyleBackColor = true;
            this.buttonHistoryForward.Click += new System.EventHandler(this.buttonHistoryForward_Click);
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel3.Controls.Add(this.pictureBox3);
            this.flowLayoutPanel3.Controls.Add(this.panel5);
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(573, 83);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0, 0, 33, 0);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(472, 100);
            this.flowLayoutPanel3.TabIndex = 9;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.InitialImage = null;
            this.pictureBox3.Location = new System.Drawing.Point(359, 0);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(13, 0, 33, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(80, 92);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 9;
            this.pictureBox3.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.textBoxErc3);
            this.panel5.Controls.Add(this.textBoxErc1);
            this.panel5.Controls.Add(this.textBoxErc2);
            this.panel5.Location = new System.Drawing.Point(50, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0, 0, 7, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(289, 93);
            this.panel5.TabIndex = 11;
            //
            // textBoxErc3
            //
            this.textBoxErc3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxErc3.BackColor = System.Drawing.Color.OldLace;
            this.textBoxErc3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxErc3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
            this.textBoxErc3.Location = new System.Drawing.Point(43, 63);
            this.textBoxErc3.Margin = new System.Windows.Forms.Padding(0, 19, 0, 0);
            this.textBoxErc3.Name = "textBoxErc3";
            this.textBoxErc3.ReadOnly = true;
            this.textBoxErc3.ShortcutsEnabled = false;
            this.textBoxErc3.Size = new System.Drawing.Size(243, 16);
            this.textBoxErc3.TabIndex = 12;
            this.textBoxErc3.TabStop = false;
            this.textBoxErc3.Text = "AntCoCo";
            this.textBoxErc3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxErc3.WordWrap = false;
            //
            // textBoxErc1
            //
            this.textBoxErc1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxErc1.BackColor = System.Drawing.Color.OldLace;
            this.textBoxErc1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxErc1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
            this.textBoxErc1.Location = new System.Drawing.Point(43, 12);
            this.textBoxErc1.Margin = new System.Windows.Forms.Padding(0, 19, 0, 0);
            this.textBoxErc1.Name = "textBoxErc1";
            this.textBoxErc1.ReadOnly = true;
            this.textBoxErc1.ShortcutsEnabled = false;
            this.textBoxErc1.Size = new System.Drawing.Size(243, 16);
            this.textBoxErc1.TabIndex = 10;
            this.textBoxErc1.TabStop = false;
            this.textBoxErc1.Text = "brought";
            this.textBoxErc1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxErc1.WordWrap = false;
            //
            // textBoxErc2
            //
            this.textBoxErc2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxErc2.BackColor = System.Drawing.Color.OldLace;
            this.textBoxErc2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxErc2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
            this.textBoxErc2.Location = new System.Drawing.Point(43, 37);
            this.textBoxErc2.Margin = new System.Windows.Forms.Padding(0, 19, 0, 0);
            this.textBoxErc2.Name = "textBoxErc2";
            this.textBoxErc2.ReadOnly = true;
            this.textBoxErc2.ShortcutsEnabled = false;
            this.textBoxErc2.Size = new System.Drawing.Size(243, 16);
            this.textBoxErc2.TabIndex = 11;
            this.textBoxErc2.TabStop = false;
            this.textBoxErc2.Text = "ACO";
            this.textBoxErc2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxErc2.WordWrap = false;
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.BackColor = System.Drawing.Color.OldLace;
            this.tabPageAdvanced.Controls.Add(this.panel6);
            this.tabPageAdvanced.Location = new System.Drawing.Point(4, 29);
            this.tabPageAdvanced.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageAdvanced.Size = new System.Drawing.Size(1055, 190);
            this.tabPageAdvanced.TabIndex = 1;
            this.tabPageAdvanced.Text = "Advanced Search";
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.OldLace;
            this.panel6.Controls.Add(this.buttonSearchRegularEx);
            this.panel6.Controls.Add(this.textBoxRegulEx);
            this.panel6.Controls.Add(this.label2);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(5, 5);
            this.panel6.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1045, 180);
            this.panel6.TabIndex = 0;
            // 
            // buttonSearchRegularEx
            // 
            this.buttonSearchRegularEx.AutoSize = true;
            this.buttonSearchRegularEx.Location = new System.Drawing.Point(33, 123);
            this.buttonSearchRegularEx.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.buttonSearchRegularEx.MinimumSize = new System.Drawing.Size(133, 35);
            this.buttonSearchRegularEx.Name = "buttonSearchRegularEx";
            this.buttonSearchRegularEx.Size = new System.Drawing.Size(160, 47);
            this.buttonSearchRegularEx.TabIndex = 5;
            this.buttonSearchRegularEx.Text = "Start Searching";
            this.buttonSearchRegularEx.UseVisualStyleBackColor = true;
            this.buttonSearchRegularEx.Click += new System.EventHandler(this.buttonSearchRegularEx_Click);
            // 
            // textBoxRegulEx
            // 
            this.textBoxRegulEx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRegulEx.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.textBoxRegulEx.Location = new System.Drawing.Point(33, 69);
            this.textBoxRegulEx.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.textBoxRegulEx.Name = "textBoxRegulEx";
            this.textBoxRegulEx.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBoxRegulEx.Size = new System.Drawing.Size(965, 26);
            this.textBoxRegulEx.TabIndex = 4;
            this.toolTip1.SetToolTip(this.textBoxRegulEx, "tip");
            this.textBoxRegulEx.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRegulEx_KeyPress);
            this.textBoxRegulEx.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxRegulEx_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(33, 23);
            this.label2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(226, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Find text with regular expression:";
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.BackColor = System.Drawing.Color.OldLace;
            this.tabPageAbout.Controls.Add(this.panel4);
            this.tabPageAbout.Location = new System.Drawing.Point(4, 29);
            this.tabPageAbout.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.Size = new System.Drawing.Size(1055, 190);
            this.tabPageAbout.TabIndex = 3;
            this.tabPageAbout.Text = "About";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.OldLace;
            this.panel4.Controls.Add(this.flowLayoutPanel2);
            this.panel4.Controls.Add(this.panel9);
            this.panel4.Controls.Add(this.groupBox1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1055, 190);
            this.panel4.TabIndex = 0;
            // 
            //flowLayoutPanel2
            //
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.flowLayoutPanel2.Controls.Add(this.linkLabelAmanuensis);
            this.flowLayoutPanel2.Controls.Add(this.labelA2);
            this.flowLayoutPanel2.Controls.Add(this.linkLabelWellavo);
            this.flowLayoutPanel2.Controls.Add(this.linkLabelEvdetix);
            this.flowLayoutPanel2.Controls.Add(this.labelA4);
            this.flowLayoutPanel2.Controls.Add(this.linkLabelPeter);
            this.flowLayoutPanel2.Controls.Add(this.linkLabelEster);
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(11, 5);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(269, 184);
            this.flowLayoutPanel2.TabIndex = 13;
            //
            // linkLabelAmanuensis
            //
            this.linkLabelAmanuensis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelAmanuensis.AutoSize = true;
            this.linkLabelAmanuensis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.linkLabelAmanuensis.Location = new System.Drawing.Point(13, 5);
            this.linkLabelAmanuensis.Margin = new System.Windows.Forms.Padding(13, 5, 5, 0);
            this.linkLabelAmanuensis.Name = "linkLabelAmanuensis";
            this.linkLabelAmanuensis.Size = new System.Drawing.Size(163, 20);
            this.linkLabelAmanuensis.TabIndex = 10;
            this.linkLabelAmanuensis.TabStop = true;
            this.linkLabelAmanuensis.Text = "Amanuensis";
            this.linkLabelAmanuensis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.linkLabelAmanuensis, "Web");
            this.linkLabelAmanuensis.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAmanuensis_LinkClicked);
            // 
            // labelA2
            // 
            this.labelA2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelA2.AutoSize = true;
            this.labelA2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.labelA2.Location = new System.Drawing.Point(13, 28);
            this.labelA2.Margin = new System.Windows.Forms.Padding(13, 3, 5, 0);
            this.labelA2.Name = "labelA2";
            this.labelA2.Size = new System.Drawing.Size(163, 20);
            this.labelA2.TabIndex = 7;
            this.labelA2.Text = "©";
            this.labelA2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabelWellavo
            // 
            this.linkLabelWellavo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelWellavo.AutoSize = true;
            this.linkLabelWellavo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.linkLabelWellavo.Location = new System.Drawing.Point(13, 51);
            this.linkLabelWellavo.Margin = new System.Windows.Forms.Padding(13, 3, 5, 0);
            this.linkLabelWellavo.Name = "linkLabelWellavo";
            this.linkLabelWellavo.Size = new System.Drawing.Size(163, 20);
            this.linkLabelWellavo.TabIndex = 4;
            this.linkLabelWellavo.TabStop = true;
            this.linkLabelWellavo.Text = "Anton Berger";
            this.linkLabelWellavo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.linkLabelWellavo, "Web");
            this.linkLabelWellavo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWellavo_LinkClicked);
            //
            // linkLabelEvdetix
            //
            this.linkLabelEvdetix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelEvdetix.AutoSize = true;
            this.linkLabelEvdetix.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.linkLabelEvdetix.Location = new System.Drawing.Point(13, 76);
            this.linkLabelEvdetix.Margin = new System.Windows.Forms.Padding(13, 5, 5, 0);
            this.linkLabelEvdetix.Name = "linkLabelEvdetix";
            this.linkLabelEvdetix.Size = new System.Drawing.Size(163, 20);
            this.linkLabelEvdetix.TabIndex = 11;
            this.linkLabelEvdetix.TabStop = true;
            this.linkLabelEvdetix.Text = "Marc";
            this.linkLabelEvdetix.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.linkLabelEvdetix, "Web");
            this.linkLabelEvdetix.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEvdetix_linkClicked);
            // 
            // labelA4
            // 
            this.labelA4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelA4.AutoSize = true;
            this.labelA4.BackColor = System.Drawing.Color.Transparent;
            this.labelA4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.labelA4.Location = new System.Drawing.Point(13, 99);
            this.labelA4.Margin = new System.Windows.Forms.Padding(13, 3, 5, 0);
            this.labelA4.Name = "labelA4";
            this.labelA4.Size = new System.Drawing.Size(163, 20);
            this.labelA4.TabIndex = 8;
            this.labelA4.Text = "&&";
            this.labelA4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabelPeter
            // 
            this.linkLabelPeter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelPeter.AutoSize = true;
            this.linkLabelPeter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.linkLabelPeter.Location = new System.Drawing.Point(13, 122);
            this.linkLabelPeter.Margin = new System.Windows.Forms.Padding(13, 3, 5, 0);
            this.linkLabelPeter.Name = "linkLabelPeter";
            this.linkLabelPeter.Size = new System.Drawing.Size(163, 20);
            this.linkLabelPeter.TabIndex = 3;
            this.linkLabelPeter.TabStop = true;
            this.linkLabelPeter.Text = "Paul Keller";
            this.linkLabelPeter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.linkLabelPeter, "Web");
            this.linkLabelPeter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPeter_LinkClicked);
            // 
            // linkLabelEster
            // 
            this.linkLabelEster.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelEster.AutoSize = true;
            this.linkLabelEster.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.linkLabelEster.Location = new System.Drawing.Point(13, 147);
            this.linkLabelEster.Margin = new System.Windows.Forms.Padding(13, 5, 5, 0);
            this.linkLabelEster.Name = "linkLabelEster";
            this.linkLabelEster.Size = new System.Drawing.Size(163, 20);
            this.linkLabelEster.TabIndex = 9;
            this.linkLabelEster.TabStop = true;
            this.linkLabelEster.Text = "Lena";
            this.linkLabelEster.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.linkLabelEster, "Web");
            this.linkLabelEster.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEster_LinkClicked);
            //
            // panel9
            //
            this.panel9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel9.Controls.Add(this.textBoxCourtesy);
            this.panel9.Location = new System.Drawing.Point(276, 3);
            this.panel9.Margin = new System.Windows.Forms.Padding(67, 0, 0, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(453, 187);
            this.panel9.TabIndex = 12;
            // 
            // textBoxCourtesy
            // 
            this.textBoxCourtesy.BackColor = System.Drawing.Color.OldLace;
            this.textBoxCourtesy.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCourtesy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.textBoxCourtesy.Location = new System.Drawing.Point(179, 5);
            this.textBoxCourtesy.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxCourtesy.Multiline = true;
            this.textBoxCourtesy.Name = "textBoxCourtesy";
            this.textBoxCourtesy.ReadOnly = true;
            this.textBoxCourtesy.ShortcutsEnabled = false;
            this.textBoxCourtesy.Size = new System.Drawing.Size(272, 179);
            this.textBoxCourtesy.TabIndex = 7;
            this.textBoxCourtesy.TabStop = false;
            this.textBoxCourtesy.Text = resources.GetString("textBoxCourtesy.Text");
            this.textBoxCourtesy.UseSystemPasswordChar = true;
            this.textBoxCourtesy.WordWrap = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonUpdate);
            this.groupBox1.Controls.Add(this.buttonReset);
            this.groupBox1.Controls.Add(this.comboBoxFont);
            this.groupBox1.Controls.Add(this.buttonHelp);
            this.groupBox1.Controls.Add(this.comboBoxLanguage);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox1.Location = new System.Drawing.Point(735, 0);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.groupBox1.Size = new System.Drawing.Size(320, 190);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Language";
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonUpdate.Location = new System.Drawing.Point(19, 131);
            this.buttonUpdate.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonUpdate.Size = new System.Drawing.Size(89, 35);
            this.buttonUpdate.TabIndex = 6;
            this.buttonUpdate.Text = "&Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.download_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonReset.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonReset.Location = new System.Drawing.Point(112, 131);
            this.buttonReset.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonReset.Size = new System.Drawing.Size(89, 35);
            this.buttonReset.TabIndex = 7;
            this.buttonReset.Text = "&Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.Reset_Click);
            //
            // comboBoxFont
            //
            this.comboBoxFont.BackColor = System.Drawing.Color.OldLace;
            this.comboBoxFont.FormattingEnabled = true;
            this.comboBoxFont.IntegralHeight = false;
            this.comboBoxFont.Location = new System.Drawing.Point(16, 77);
            this.comboBoxFont.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.comboBoxFont.Name = "comboBoxFont";
            this.comboBoxFont.Size = new System.Drawing.Size(291, 28);
            this.comboBoxFont.TabIndex = 5;
            this.comboBoxFont.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFont_SelectionChangeCommitted);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Image = global::AmanuensisWinPC.Properties.Resources.StatusAnnotations_Help_and_inconclusive_16xLG_color;
            this.buttonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonHelp.Location = new System.Drawing.Point(219, 129);
            this.buttonHelp.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.buttonHelp.Size = new System.Drawing.Size(89, 35);
            this.buttonHelp.TabIndex = 4;
            this.buttonHelp.Text = "  &Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.BackColor = System.Drawing.Color.OldLace;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.IntegralHeight = false;
            this.comboBoxLanguage.Location = new System.Drawing.Point(16, 29);
            this.comboBoxLanguage.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(291, 28);
            this.comboBoxLanguage.TabIndex = 2;
            this.comboBoxLanguage.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLanguage_SelectionChangeCommitted);
            //
            // tabControlRomtext
            //
            this.tabControlRomtext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlRomtext.Controls.Add(this.tabPageSearch);
            this.tabControlRomtext.Controls.Add(this.tabPageBook);
            this.tabControlRomtext.Controls.Add(this.tabPageSearchDigest);
            this.tabControlRomtext.Controls.Add(this.tabPageFoundWords);
            this.tabControlRomtext.Location = new System.Drawing.Point(0, 221);
            this.tabControlRomtext.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabControlRomtext.Name = "tabControlRomtext";
            this.tabControlRomtext.SelectedIndex = 0;
            this.tabControlRomtext.Size = new System.Drawing.Size(1063, 616);
            this.tabControlRomtext.TabIndex = 3;
            this.tabControlRomtext.SelectedIndexChanged += new System.EventHandler(this.TabControlRomtext_SelectedIndexChanged);
            // 
            // tabPageSearch
            // 
            this.tabPageSearch.BackColor = System.Drawing.Color.OldLace;
            this.tabPageSearch.Controls.Add(this.newSearchOut);
            this.tabPageSearch.Location = new System.Drawing.Point(4, 29);
            this.tabPageSearch.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageSearch.Name = "tabPageSearch";
            this.tabPageSearch.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageSearch.Size = new System.Drawing.Size(1055, 583);
            this.tabPageSearch.TabIndex = 0;
            this.tabPageSearch.Text = "Search Result";
            // 
            // tabPageSearchDigest
            // 
            this.tabPageSearchDigest.BackColor = System.Drawing.Color.OldLace;
            this.tabPageSearchDigest.Controls.Add(this.newSearchDigestOut);
            this.tabPageSearchDigest.Location = new System.Drawing.Point(4, 29);
            this.tabPageSearchDigest.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageSearchDigest.Name = "tabPageSearchDigest";
            this.tabPageSearchDigest.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageSearchDigest.Size = new System.Drawing.Size(1055, 583);
            this.tabPageSearchDigest.TabIndex = 0;
            this.tabPageSearchDigest.Text = "D. chron.";
            // 
            // newSearchOut
            // 
            this.newSearchOut.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.newSearchOut.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\r\n^\\s*(case|default)\\s*[^" +
    ":]*(?<range>:)\\s*(?<range>[^;]+);";
            this.newSearchOut.AutoScrollMinSize = new System.Drawing.Size(0, 18);
            this.newSearchOut.BackBrush = null;
            this.newSearchOut.BackColor = System.Drawing.Color.OldLace;
            this.newSearchOut.BookmarkColor = System.Drawing.Color.Blue;
            this.newSearchOut.CharHeight = 18;
            this.newSearchOut.CharWidth = 10;
            this.newSearchOut.ContextMenuStrip = this.contextMenu;
            this.newSearchOut.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.newSearchOut.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.newSearchOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newSearchOut.IndentBackColor = System.Drawing.Color.Wheat;
            this.newSearchOut.IsReplaceMode = false;
            this.newSearchOut.LeftPadding = 20;
            this.newSearchOut.Location = new System.Drawing.Point(5, 5);
            this.newSearchOut.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.newSearchOut.Name = "newSearchOut";
            this.newSearchOut.PaddingBackColor = System.Drawing.Color.OldLace;
            this.newSearchOut.Paddings = new System.Windows.Forms.Padding(0);
            this.newSearchOut.ReadOnly = true;
            this.newSearchOut.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.newSearchOut.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("newSearchOut.ServiceColors")));
            this.newSearchOut.ShowLineNumbers = false;
            this.newSearchOut.Size = new System.Drawing.Size(1045, 573);
            this.newSearchOut.TabIndex = 3;
            this.newSearchOut.TextAreaBorderColor = System.Drawing.Color.Salmon;
            this.newSearchOut.WordWrap = true;
            this.newSearchOut.WordWrapAutoIndent = false;
            this.newSearchOut.Zoom = 100;
            this.newSearchOut.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.newSearchOut_TextChanged);
            this.newSearchOut.KeyUp += new System.Windows.Forms.KeyEventHandler(this.newSearchOut_KeyUp);
            this.newSearchOut.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.newSearchOut_MouseDoubleClick);
            this.newSearchOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.newSearchOut_MouseDown);
            this.newSearchOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.newSearchOut_MouseUp);
            // 
            // newSearchDigestOut
            // 
            this.newSearchDigestOut.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.newSearchDigestOut.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\r\n^\\s*(case|default)\\s*[^" +
    ":]*(?<range>:)\\s*(?<range>[^;]+);";
            this.newSearchDigestOut.AutoScrollMinSize = new System.Drawing.Size(0, 18);
            this.newSearchDigestOut.BackBrush = null;
            this.newSearchDigestOut.BackColor = System.Drawing.Color.OldLace;
            this.newSearchDigestOut.BookmarkColor = System.Drawing.Color.Blue;
            this.newSearchDigestOut.CharHeight = 18;
            this.newSearchDigestOut.CharWidth = 10;
            this.newSearchDigestOut.ContextMenuStrip = this.contextMenu;
            this.newSearchDigestOut.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.newSearchDigestOut.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.newSearchDigestOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newSearchDigestOut.IndentBackColor = System.Drawing.Color.Wheat;
            this.newSearchDigestOut.IsReplaceMode = false;
            this.newSearchDigestOut.LeftPadding = 20;
            this.newSearchDigestOut.Location = new System.Drawing.Point(5, 5);
            this.newSearchDigestOut.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.newSearchDigestOut.Name = "newSearchDigestOut";
            this.newSearchDigestOut.PaddingBackColor = System.Drawing.Color.OldLace;
            this.newSearchDigestOut.Paddings = new System.Windows.Forms.Padding(0);
            this.newSearchDigestOut.ReadOnly = true;
            this.newSearchDigestOut.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.newSearchDigestOut.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("newSearchDigestOut.ServiceColors")));
            this.newSearchDigestOut.ShowLineNumbers = false;
            this.newSearchDigestOut.Size = new System.Drawing.Size(1045, 573);
            this.newSearchDigestOut.TabIndex = 3;
            this.newSearchDigestOut.TextAreaBorderColor = System.Drawing.Color.Salmon;
            this.newSearchDigestOut.WordWrap = true;
            this.newSearchDigestOut.WordWrapAutoIndent = false;
            this.newSearchDigestOut.Zoom = 100;
            this.newSearchDigestOut.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.newSearchDigestOut_TextChanged);
            this.newSearchDigestOut.KeyUp += new System.Windows.Forms.KeyEventHandler(this.newSearchDigestOut_KeyUp);
            this.newSearchDigestOut.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.newSearchDigestOut_MouseDoubleClick);
            this.newSearchDigestOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.newSearchDigestOut_MouseDown);
            this.newSearchDigestOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.newSearchDigestOut_MouseUp);
            // 
            // tabPageBook
            // 
            this.tabPageBook.BackColor = System.Drawing.Color.OldLace;
            this.tabPageBook.Controls.Add(this.fctbBook);
            this.tabPageBook.Location = new System.Drawing.Point(4, 29);
            this.tabPageBook.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageBook.Name = "tabPageBook";
            this.tabPageBook.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageBook.Size = new System.Drawing.Size(1055, 568);
            this.tabPageBook.TabIndex = 1;
            this.tabPageBook.Text = "Context";
            // 
            // fctbBook
            // 
            this.fctbBook.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.fctbBook.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\r\n^\\s*(case|default)\\s*[^" +
    ":]*(?<range>:)\\s*(?<range>[^;]+);";
            this.fctbBook.AutoScrollMinSize = new System.Drawing.Size(0, 18);
            this.fctbBook.BackBrush = null;
            this.fctbBook.BackColor = System.Drawing.Color.OldLace;
            this.fctbBook.BookmarkColor = System.Drawing.Color.MediumBlue;
            this.fctbBook.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.fctbBook.CharHeight = 18;
            this.fctbBook.CharWidth = 10;
            this.fctbBook.ContextMenuStrip = this.contextMenu;
            this.fctbBook.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.fctbBook.DescriptionFile = "";
            this.fctbBook.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.fctbBook.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fctbBook.IndentBackColor = System.Drawing.Color.Wheat;
            this.fctbBook.IsReplaceMode = false;
            this.fctbBook.LeftPadding = 20;
            this.fctbBook.Location = new System.Drawing.Point(5, 5);
            this.fctbBook.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.fctbBook.Name = "fctbBook";
            this.fctbBook.PaddingBackColor = System.Drawing.Color.OldLace;
            this.fctbBook.Paddings = new System.Windows.Forms.Padding(0);
            this.fctbBook.ReadOnly = true;
            this.fctbBook.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.fctbBook.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("fctbBook.ServiceColors")));
            this.fctbBook.ShowLineNumbers = false;
            this.fctbBook.Size = new System.Drawing.Size(1045, 558);
            this.fctbBook.TabIndex = 4;
            this.fctbBook.TextAreaBorderColor = System.Drawing.Color.Salmon;
            this.fctbBook.WordWrap = true;
            this.fctbBook.WordWrapAutoIndent = false;
            this.fctbBook.Zoom = 100;
            this.fctbBook.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.fctbBook_TextChangedDelayed);
            this.fctbBook.DoubleClick += new System.EventHandler(this.fctbBook_DoubleClick);
            this.fctbBook.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Amanuensis_KeyUp);
            this.fctbBook.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fctbBook_MouseDown);
            this.fctbBook.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fctbBook_MouseUp);
            //
            // tabPageFoundWords
            //
            this.tabPageFoundWords.BackColor = System.Drawing.Color.OldLace;
            this.tabPageFoundWords.Controls.Add(this.foundWords);
            this.tabPageFoundWords.Location = new System.Drawing.Point(4, 29);
            this.tabPageFoundWords.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageFoundWords.Name = "tabPageFoundWords";
            this.tabPageFoundWords.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabPageFoundWords.Size = new System.Drawing.Size(1055, 568);
            this.tabPageFoundWords.TabIndex = 2;
            this.tabPageFoundWords.Text = "    ?    ";
            // 
            // foundWords
            // 
            this.foundWords.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.foundWords.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\r\n^\\s*(case|default)\\s*[^" +
    ":]*(?<range>:)\\s*(?<range>[^;]+);";
            this.foundWords.AutoScrollMinSize = new System.Drawing.Size(0, 18);
            this.foundWords.BackBrush = null;
            this.foundWords.BackColor = System.Drawing.Color.OldLace;
            this.foundWords.BookmarkColor = System.Drawing.Color.MediumBlue;
            this.foundWords.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.foundWords.CharHeight = 18;
            this.foundWords.CharWidth = 10;
            this.foundWords.ContextMenuStrip = this.contextMenu;
            this.foundWords.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.foundWords.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.foundWords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.foundWords.Font = new System.Drawing.Font("Courier New", 9.75F);
            this.foundWords.IndentBackColor = System.Drawing.Color.Wheat;
            this.foundWords.IsReplaceMode = false;
            this.foundWords.LeftPadding = 20;
            this.foundWords.Location = new System.Drawing.Point(5, 5);
            this.foundWords.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.foundWords.Name = "foundWords";
            this.foundWords.PaddingBackColor = System.Drawing.Color.OldLace;
            this.foundWords.Paddings = new System.Windows.Forms.Padding(0);
            this.foundWords.ReadOnly = true;
            this.foundWords.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.foundWords.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("foundWords.ServiceColors")));
            this.foundWords.ShowLineNumbers = false;
            this.foundWords.Size = new System.Drawing.Size(1045, 558);
            this.foundWords.TabIndex = 0;
            this.foundWords.TextAreaBorderColor = System.Drawing.Color.Salmon;
            this.foundWords.WordWrap = true;
            this.foundWords.WordWrapAutoIndent = false;
            this.foundWords.Zoom = 100;
            this.foundWords.MouseDown += new System.Windows.Forms.MouseEventHandler(this.foundWords_MouseDown);
            // 
            //panel3
            //
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.panel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel3.BackColor = System.Drawing.Color.OldLace;
            this.panel3.Controls.Add(this.HSGroupBox);
            this.panel3.Location = new System.Drawing.Point(3, 15);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(624, 208);
            this.panel3.TabIndex = 1;
            //
            // HSGroupBox
            //
            this.HSGroupBox.AutoSize = true;
            this.HSGroupBox.Controls.Add(this.flowLayoutPanel5);
            this.HSGroupBox.Controls.Add(this.flowLayoutPanel4);
            this.HSGroupBox.Controls.Add(this.label4);
            this.HSGroupBox.Controls.Add(this.ComboLemmas);
            this.HSGroupBox.Controls.Add(this.label3);
            this.HSGroupBox.Controls.Add(this.textBoxSearchHS);
            this.HSGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HSGroupBox.Location = new System.Drawing.Point(0, 0);
            this.HSGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.HSGroupBox.Name = "HSGroupBox";
            this.HSGroupBox.Padding = new System.Windows.Forms.Padding(0);
            this.HSGroupBox.Size = new System.Drawing.Size(624, 208);
            this.HSGroupBox.TabIndex = 11;
            this.HSGroupBox.TabStop = false;
            this.HSGroupBox.Text = "Heumann-Seckel";
            //
            // flowLayoutPanel5
            //
            this.flowLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel5.Controls.Add(this.buttonNavigationForward);
            this.flowLayoutPanel5.Controls.Add(this.buttonNavigationBackward);
            this.flowLayoutPanel5.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel5.Location = new System.Drawing.Point(363, 117);
            this.flowLayoutPanel5.Margin = new System.Windows.Forms.Padding(33, 5, 33, 5);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(229, 35);
            this.flowLayoutPanel5.TabIndex = 16;
            this.flowLayoutPanel5.WrapContents = false;
            //
            // buttonNavigationForward
            //
            this.buttonNavigationForward.Enabled = false;
            this.buttonNavigationForward.Image = global::AmanuensisWinPC.Properties.Resources.arrow_Forward_16xLG;
            this.buttonNavigationForward.Location = new System.Drawing.Point(166, 0);
            this.buttonNavigationForward.Margin = new System.Windows.Forms.Padding(8, 0, 8, 5);
            this.buttonNavigationForward.Name = "buttonNavigationForward";
            this.buttonNavigationForward.Size = new System.Drawing.Size(55, 35);
            this.buttonNavigationForward.TabIndex = 5;
            this.buttonNavigationForward.UseVisualStyleBackColor = true;
            this.buttonNavigationForward.Click += new System.EventHandler(this.buttonNavigationForward_Click);
            //
            // buttonNavigationBackward
            //
            this.buttonNavigationBackward.Enabled = false;
            this.buttonNavigationBackward.Image = global::AmanuensisWinPC.Properties.Resources.arrow_back_16xLG;
            this.buttonNavigationBackward.Location = new System.Drawing.Point(95, 0);
            this.buttonNavigationBackward.Margin = new System.Windows.Forms.Padding(0, 0, 8, 5);
            this.buttonNavigationBackward.Name = "buttonNavigationBackward";
            this.buttonNavigationBackward.Size = new System.Drawing.Size(55, 35);
            this.buttonNavigationBackward.TabIndex = 4;
            this.buttonNavigationBackward.UseVisualStyleBackColor = true;
            this.buttonNavigationBackward.Click += new System.EventHandler(this.buttonNavigationBackward_Click);
            //
            // flowLayoutPanel4
            //
            this.flowLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel4.Controls.Add(this.buttonHSHistoryBack);
            this.flowLayoutPanel4.Controls.Add(this.buttonStartHSSearch);
            this.flowLayoutPanel4.Controls.Add(this.buttonHSHistoryForward);
            this.flowLayoutPanel4.Location = new System.Drawing.Point(16, 117);
            this.flowLayoutPanel4.Margin = new System.Windows.Forms.Padding(33, 5, 33, 5);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(307, 35);
            this.flowLayoutPanel4.TabIndex = 15;
            this.flowLayoutPanel4.WrapContents = false;
            //
            // buttonHSHistoryBack
            //
            this.buttonHSHistoryBack.Enabled = false;
            this.buttonHSHistoryBack.Image = global::AmanuensisWinPC.Properties.Resources.arrow_back_16xLG;
            this.buttonHSHistoryBack.Location = new System.Drawing.Point(0, 0);
            this.buttonHSHistoryBack.Margin = new System.Windows.Forms.Padding(0, 0, 8, 5);
            this.buttonHSHistoryBack.Name = "buttonHSHistoryBack";
            this.buttonHSHistoryBack.Size = new System.Drawing.Size(55, 35);
            this.buttonHSHistoryBack.TabIndex = 4;
            this.buttonHSHistoryBack.UseVisualStyleBackColor = true;
            this.buttonHSHistoryBack.Click += new System.EventHandler(this.buttonHSHistoryBack_Click);
            //
            // buttonStartHSSearch
            //
            this.buttonStartHSSearch.AutoSize = true;
            this.buttonStartHSSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonStartHSSearch.Location = new System.Drawing.Point(71, 0);
            this.buttonStartHSSearch.Margin = new System.Windows.Forms.Padding(8, 0, 8, 5);
            this.buttonStartHSSearch.MinimumSize = new System.Drawing.Size(133, 35);
            this.buttonStartHSSearch.Name = "buttonStartHSSearch";
            this.buttonStartHSSearch.Size = new System.Drawing.Size(133, 35);
            this.buttonStartHSSearch.TabIndex = 2;
            this.buttonStartHSSearch.Text = "Start Searching";
            this.buttonStartHSSearch.UseVisualStyleBackColor = true;
            this.buttonStartHSSearch.Click += new System.EventHandler(this.buttonStartHSSearch_Click);
            //
            // buttonHSHistoryForward
            //
            this.buttonHSHistoryForward.Enabled = false;
            this.buttonHSHistoryForward.Image = global::AmanuensisWinPC.Properties.Resources.arrow_Forward_16xLG;
            this.buttonHSHistoryForward.Location = new System.Drawing.Point(220, 0);
            this.buttonHSHistoryForward.Margin = new System.Windows.Forms.Padding(8, 0, 8, 5);
            this.buttonHSHistoryForward.Name = "buttonHSHistoryForward";
            this.buttonHSHistoryForward.Size = new System.Drawing.Size(55, 35);
            this.buttonHSHistoryForward.TabIndex = 5;
            this.buttonHSHistoryForward.UseVisualStyleBackColor = true;
            this.buttonHSHistoryForward.Click += new System.EventHandler(this.buttonHSHistoryForward_Click);
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(363, 65);
            this.label4.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 20);
            this.label4.TabIndex = 14;
            this.label4.Text = "Lemma:";
            // 
            // ComboLemmas
            //
            this.ComboLemmas.AllowDrop = true;
            this.ComboLemmas.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ComboLemmas.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ComboLemmas.BackColor = System.Drawing.Color.OldLace;
            this.ComboLemmas.FormattingEnabled = true;
            this.ComboLemmas.IntegralHeight = false;
            this.ComboLemmas.Location = new System.Drawing.Point(435, 66);
            this.ComboLemmas.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.ComboLemmas.MaxDropDownItems = 16;
            this.ComboLemmas.Name = "ComboLemmas";
            this.ComboLemmas.Size = new System.Drawing.Size(156, 28);
            this.ComboLemmas.TabIndex = 13;
            this.ComboLemmas.SelectedIndexChanged += new System.EventHandler(this.comboBoxLemmas_SelectedIndexChanged);
            this.ComboLemmas.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxLemmas_KeyDown);
            // 
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 29);
            this.label3.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(112, 20);
            this.label3.TabIndex = 12;
            this.label3.Text = "Full-text search:";
            //
            // textBoxSearchHS
            // 
            this.textBoxSearchHS.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.textBoxSearchHS.Location = new System.Drawing.Point(16, 67);
            this.textBoxSearchHS.Margin = new System.Windows.Forms.Padding(33, 5, 33, 5);
            this.textBoxSearchHS.Name = "textBoxSearchHS";
            this.textBoxSearchHS.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBoxSearchHS.Size = new System.Drawing.Size(305, 26);
            this.textBoxSearchHS.TabIndex = 11;
            this.toolTip1.SetToolTip(this.textBoxSearchHS, "Search into H.-S.");
            this.textBoxSearchHS.TextChanged += new System.EventHandler(this.textBoxSearchHS_TextChanged);
            this.textBoxSearchHS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxSearchHS_KeyPress);
            this.textBoxSearchHS.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxSearchHS_KeyUp);
            this.textBoxSearchHS.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textBoxSearchHS_MouseUp);
            //
            // tabControlHS
            //
            this.tabControlHS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlHS.Controls.Add(this.tabHSSearch);
            this.tabControlHS.Controls.Add(this.tabHSPageBook);
            this.tabControlHS.Location = new System.Drawing.Point(0, 221);
            this.tabControlHS.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlHS.Name = "tabControlHS";
            this.tabControlHS.SelectedIndex = 0;
            this.tabControlHS.Size = new System.Drawing.Size(609, 607);
            this.tabControlHS.TabIndex = 0;
            //
            // tabHSSearch
            //
            this.tabHSSearch.BackColor = System.Drawing.Color.OldLace;
            this.tabHSSearch.Controls.Add(this.HSSearchOut);
            this.tabHSSearch.Location = new System.Drawing.Point(4, 29);
            this.tabHSSearch.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabHSSearch.Name = "tabHSSearch";
            this.tabHSSearch.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabHSSearch.Size = new System.Drawing.Size(601, 574);
            this.tabHSSearch.TabIndex = 4;
            this.tabHSSearch.Text = "Search Result";
            // 
            // HSSearchOut
            // 
            this.HSSearchOut.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.HSSearchOut.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\r\n^\\s*(case|default)\\s*[^" +
    ":]*(?<range>:)\\s*(?<range>[^;]+);";
            this.HSSearchOut.AutoScrollMinSize = new System.Drawing.Size(0, 18);
            this.HSSearchOut.BackBrush = null;
            this.HSSearchOut.BackColor = System.Drawing.Color.OldLace;
            this.HSSearchOut.BookmarkColor = System.Drawing.Color.Blue;
            this.HSSearchOut.CharHeight = 18;
            this.HSSearchOut.CharWidth = 10;
            this.HSSearchOut.ContextMenuStrip = this.contextMenu;
            this.HSSearchOut.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.HSSearchOut.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.HSSearchOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HSSearchOut.IndentBackColor = System.Drawing.Color.Wheat;
            this.HSSearchOut.IsReplaceMode = false;
            this.HSSearchOut.LeftPadding = 20;
            this.HSSearchOut.Location = new System.Drawing.Point(5, 5);
            this.HSSearchOut.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.HSSearchOut.Name = "HSSearchOut";
            this.HSSearchOut.PaddingBackColor = System.Drawing.Color.OldLace;
            this.HSSearchOut.Paddings = new System.Windows.Forms.Padding(0);
            this.HSSearchOut.ReadOnly = true;
            this.HSSearchOut.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.HSSearchOut.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("HSSearchOut.ServiceColors")));
            this.HSSearchOut.ShowLineNumbers = false;
            this.HSSearchOut.Size = new System.Drawing.Size(591, 564);
            this.HSSearchOut.TabIndex = 3;
            this.HSSearchOut.TextAreaBorderColor = System.Drawing.Color.Salmon;
            this.HSSearchOut.WordWrap = true;
            this.HSSearchOut.WordWrapIndent = 2;
            this.HSSearchOut.Zoom = 100;
            this.HSSearchOut.TextChanged += new System.EventHandler<FastColoredTextBoxNS.TextChangedEventArgs>(this.HSSearchOut_TextChanged);
            this.HSSearchOut.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.HSSearchOut_MouseDoubleClick);
            this.HSSearchOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HSSearchOut_MouseDown);
            this.HSSearchOut.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HSSearchOut_MouseMove);
            this.HSSearchOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HSSearchOut_MouseUp);
            //
            // tabHSPageBook
            //
            this.tabHSPageBook.BackColor = System.Drawing.Color.OldLace;
            this.tabHSPageBook.Controls.Add(this.HSFctbBook);
            this.tabHSPageBook.Location = new System.Drawing.Point(4, 29);
            this.tabHSPageBook.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabHSPageBook.Name = "tabHSPageBook";
            this.tabHSPageBook.Padding = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.tabHSPageBook.Size = new System.Drawing.Size(601, 559);
            this.tabHSPageBook.TabIndex = 3;
            this.tabHSPageBook.Text = "H.-S.";
            // 
            // HSFctbBook
            // 
            this.HSFctbBook.AutoCompleteBracketsList = new char[] {
        '(',
        ')',
        '{',
        '}',
        '[',
        ']',
        '\"',
        '\"',
        '\'',
        '\''};
            this.HSFctbBook.AutoIndentCharsPatterns = "^\\s*[\\w\\.]+(\\s\\w+)?\\s*(?<range>=)\\s*(?<range>[^;=]+);\r\n^\\s*(case|default)\\s*[^" +
    ":]*(?<range>:)\\s*(?<range>[^;]+);";
            this.HSFctbBook.AutoScrollMinSize = new System.Drawing.Size(0, 18);
            this.HSFctbBook.BackBrush = null;
            this.HSFctbBook.BackColor = System.Drawing.Color.OldLace;
            this.HSFctbBook.BookmarkColor = System.Drawing.Color.MediumBlue;
            this.HSFctbBook.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HSFctbBook.CharHeight = 18;
            this.HSFctbBook.CharWidth = 10;
            this.HSFctbBook.ContextMenuStrip = this.contextMenu;
            this.HSFctbBook.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.HSFctbBook.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.HSFctbBook.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HSFctbBook.IndentBackColor = System.Drawing.Color.Wheat;
            this.HSFctbBook.IsReplaceMode = false;
            this.HSFctbBook.LeftPadding = 20;
            this.HSFctbBook.Location = new System.Drawing.Point(5, 5);
            this.HSFctbBook.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.HSFctbBook.Name = "HSFctbBook";
            this.HSFctbBook.PaddingBackColor = System.Drawing.Color.OldLace;
            this.HSFctbBook.Paddings = new System.Windows.Forms.Padding(0);
            this.HSFctbBook.ReadOnly = true;
            this.HSFctbBook.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
            this.HSFctbBook.ServiceColors = ((FastColoredTextBoxNS.ServiceColors)(resources.GetObject("HSFctbBook.ServiceColors")));
            this.HSFctbBook.ShowLineNumbers = false;
            this.HSFctbBook.Size = new System.Drawing.Size(591, 549);
            this.HSFctbBook.TabIndex = 4;
            this.HSFctbBook.TextAreaBorderColor = System.Drawing.Color.Salmon;
            this.HSFctbBook.WordWrap = true;
            this.HSFctbBook.WordWrapIndent = 2;
            this.HSFctbBook.Zoom = 100;
            this.HSFctbBook.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HSFctbBook_MouseDown);
            this.HSFctbBook.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HSFctbBook_MouseMove);
            this.HSFctbBook.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HSFctbBook_MouseUp);
            // 
            // statusStrip1
            //
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripProgressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 824);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1685, 25);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            //
            this.toolStripStatusLabel1.BackColor = System.Drawing.Color.Transparent;
            this.toolStripStatusLabel1.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Padding = new System.Windows.Forms.Padding(10, 0, 9, 0);
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(139, 20);
            this.toolStripStatusLabel1.Text = "Amanuensis V1.0";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            //
            this.toolStripStatusLabel2.BackColor = System.Drawing.Color.Transparent;
            this.toolStripStatusLabel2.Margin = new System.Windows.Forms.Padding(0, 3, 5, 2);
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(1516, 20);
            this.toolStripStatusLabel2.Spring = true;
            this.toolStripStatusLabel2.Text = "(C) 2024 Anton Berger && Paul Keller";
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(133, 29);
            this.toolStripProgressBar.Visible = false;
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // openFileDialogDatabase
            // 
            this.openFileDialogDatabase.FileName = "openFileDialog1";
            this.openFileDialogDatabase.Filter = "dBase File|*.dbf|All Files|*.*";
            this.openFileDialogDatabase.Title = "Read Database";
            // 
            // Amanuensis
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.OldLace;
            this.ClientSize = new System.Drawing.Size(1685, 849);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.MinimumSize = new System.Drawing.Size(909, 688);
            this.Name = "Amanuensis";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Amanuensis";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Amanuensis_FormClosing);
            this.Load += new System.EventHandler(this.Amanuensis_FormLoad);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Amanuensis_KeyUp);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.JustLatin_Layout);
            this.contextMenu.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageStandard.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.tabPageAdvanced.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.tabPageAbout.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tabControlRomtext.ResumeLayout(false);
            this.tabPageSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.newSearchOut)).EndInit();
            this.tabPageSearchDigest.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.newSearchDigestOut)).EndInit();
            this.tabPageBook.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fctbBook)).EndInit();
            this.tabPageFoundWords.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.foundWords)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.HSGroupBox.ResumeLayout(false);
            this.HSGroupBox.PerformLayout();
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.tabControlHS.ResumeLayout(false);
            this.tabHSSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HSSearchOut)).EndInit();
            this.tabHSPageBook.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.HSFctbBook)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
