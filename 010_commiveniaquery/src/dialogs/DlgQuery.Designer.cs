namespace com.mivenia.query.dialogs
{
    partial class DlgQuery {
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgQuery));
            this._txtUserInput = new System.Windows.Forms.TextBox();
            this.txtAnfrage = new System.Windows.Forms.TextBox();
            this._chkKeepMarks = new System.Windows.Forms.CheckBox();
            this.tabQuery = new System.Windows.Forms.TabControl();
            this.tabEinlesen = new System.Windows.Forms.TabPage();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnAbfrageEinlesen = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonUseRemoteFile = new System.Windows.Forms.RadioButton();
            this.radioButtonUseLocalFile = new System.Windows.Forms.RadioButton();
            this.groupRemoteFileAccessParameters = new System.Windows.Forms.GroupBox();
            this._btnSucheBegriff = new System.Windows.Forms.PictureBox();
            this._panelSuchBegriffWarning = new System.Windows.Forms.Panel();
            this.lblCountCurrentView = new System.Windows.Forms.Label();
            this.lblCountSDs = new System.Windows.Forms.Label();
            this._btnRefreshClient = new System.Windows.Forms.PictureBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.authorDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.datePublishedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.structureQueryFileInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._btnFilter = new System.Windows.Forms.PictureBox();
            this._panelFilterWarning = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this._linkPixaWebseiteQuery = new System.Windows.Forms.LinkLabel();
            this._linkPixaForumQuery = new System.Windows.Forms.LinkLabel();
            this.linkLabelQuery = new System.Windows.Forms.LinkLabel();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tabAnfrage = new System.Windows.Forms.TabPage();
            this._chkAbfrage = new System.Windows.Forms.CheckBox();
            this._chkBoxNewFile = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this._txtBeschreibung = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._btnClearSQL = new System.Windows.Forms.Button();
            this._btnGenerate = new System.Windows.Forms.Button();
            this._btnSaveQuery = new System.Windows.Forms.Button();
            this._cbStatements = new ComboBoxCommitable();
            this.tabParameter = new System.Windows.Forms.TabPage();
            this._lbPath = new System.Windows.Forms.Label();
            this.btnClearParams = new System.Windows.Forms.Button();
            this.tabBegriffe = new System.Windows.Forms.TabControl();
            this.tabSchlagworte = new System.Windows.Forms.TabPage();
            this.txtFindWort = new System.Windows.Forms.TextBox();
            this._tvWorte = new System.Windows.Forms.TreeView();
            this.tabKategorien = new System.Windows.Forms.TabPage();
            this.txtFindKategorie = new System.Windows.Forms.TextBox();
            this._tvKategorien = new System.Windows.Forms.TreeView();
            this.tabOrte = new System.Windows.Forms.TabPage();
            this.txtFindOrt = new System.Windows.Forms.TextBox();
            this._tvOrte = new System.Windows.Forms.TreeView();
            this.tabPersonen = new System.Windows.Forms.TabPage();
            this.txtFindPerson = new System.Windows.Forms.TextBox();
            this._tvPersonen = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._btnParameterEinsetzen = new System.Windows.Forms.Button();
            this._lblQueryBeschreibung = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblParam1 = new System.Windows.Forms.Label();
            this.txtParam1 = new System.Windows.Forms.TextBox();
            this.txtParam9 = new System.Windows.Forms.TextBox();
            this.lblParam9 = new System.Windows.Forms.Label();
            this.txtParam8 = new System.Windows.Forms.TextBox();
            this.lblParam2 = new System.Windows.Forms.Label();
            this.txtParam7 = new System.Windows.Forms.TextBox();
            this.txtParam2 = new System.Windows.Forms.TextBox();
            this.txtParam6 = new System.Windows.Forms.TextBox();
            this.lblParam8 = new System.Windows.Forms.Label();
            this.txtParam5 = new System.Windows.Forms.TextBox();
            this.lblParam3 = new System.Windows.Forms.Label();
            this.txtParam4 = new System.Windows.Forms.TextBox();
            this.lblParam4 = new System.Windows.Forms.Label();
            this.txtParam3 = new System.Windows.Forms.TextBox();
            this.lblParam7 = new System.Windows.Forms.Label();
            this.lblParam5 = new System.Windows.Forms.Label();
            this.lblParam6 = new System.Windows.Forms.Label();
            this.tabGenerat = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this._btnExecute = new System.Windows.Forms.Button();
            this.tabErgebnis = new System.Windows.Forms.TabPage();
            this._btnExportResult = new System.Windows.Forms.Button();
            this._btnNeueParameterEingeben = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this._txtResult = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStateOK = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStateWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStateError = new System.Windows.Forms.ToolStripStatusLabel();
            this._statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._tsSpacer = new System.Windows.Forms.ToolStripStatusLabel();
            this._tsFile = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._tsMarkiert = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsSpacer2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsNetworkConnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsNetworkDisconnected = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnoseError = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnoseWarning = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsDiagnose = new System.Windows.Forms.ToolStripStatusLabel();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this._btnNewQuery = new System.Windows.Forms.Button();
            this._btnAddQuery = new System.Windows.Forms.Button();
            this._btnClearMarks = new System.Windows.Forms.Button();
            this._btnClearResults = new System.Windows.Forms.Button();
            this._btnAbout = new System.Windows.Forms.Button();
            this._btnRefreshMarked = new System.Windows.Forms.Button();
            this._btnCopy = new System.Windows.Forms.Button();
            this.tabOverview = new System.Windows.Forms.TabControl();
            this.tabPageQuery = new System.Windows.Forms.TabPage();
            this.tabPageGrafical = new System.Windows.Forms.TabPage();
            this.panelDialog = new System.Windows.Forms.Panel();
            this.tabQuery.SuspendLayout();
            this.tabEinlesen.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupRemoteFileAccessParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnSucheBegriff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnRefreshClient)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.structureQueryFileInfoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnFilter)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabAnfrage.SuspendLayout();
            this.tabParameter.SuspendLayout();
            this.tabBegriffe.SuspendLayout();
            this.tabSchlagworte.SuspendLayout();
            this.tabKategorien.SuspendLayout();
            this.tabOrte.SuspendLayout();
            this.tabPersonen.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabGenerat.SuspendLayout();
            this.tabErgebnis.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabOverview.SuspendLayout();
            this.tabPageQuery.SuspendLayout();
            this.tabPageGrafical.SuspendLayout();
            this.SuspendLayout();
            // 
            // _txtUserInput
            // 
            this._txtUserInput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtUserInput.Location = new System.Drawing.Point(91, 105);
            this._txtUserInput.Multiline = true;
            this._txtUserInput.Name = "_txtUserInput";
            this._txtUserInput.Size = new System.Drawing.Size(559, 264);
            this._txtUserInput.TabIndex = 3;
            // 
            // txtAnfrage
            // 
            this.txtAnfrage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAnfrage.BackColor = System.Drawing.SystemColors.Control;
            this.txtAnfrage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtAnfrage.Enabled = false;
            this.txtAnfrage.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAnfrage.Location = new System.Drawing.Point(16, 50);
            this.txtAnfrage.Multiline = true;
            this.txtAnfrage.Name = "txtAnfrage";
            this.txtAnfrage.Size = new System.Drawing.Size(631, 323);
            this.txtAnfrage.TabIndex = 4;
            this.txtAnfrage.TextChanged += new System.EventHandler(this.TxtAnfrageTextChanged);
            // 
            // _chkKeepMarks
            // 
            this._chkKeepMarks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._chkKeepMarks.AutoSize = true;
            this._chkKeepMarks.Location = new System.Drawing.Point(16, 382);
            this._chkKeepMarks.Name = "_chkKeepMarks";
            this._chkKeepMarks.Size = new System.Drawing.Size(209, 17);
            this._chkKeepMarks.TabIndex = 1;
            this._chkKeepMarks.Text = "Bestehende Markierungen beibehalten";
            this._chkKeepMarks.UseVisualStyleBackColor = true;
            this._chkKeepMarks.CheckedChanged += new System.EventHandler(this.CheckBox1CheckedChanged);
            // 
            // tabQuery
            // 
            this.tabQuery.Controls.Add(this.tabEinlesen);
            this.tabQuery.Controls.Add(this.tabAnfrage);
            this.tabQuery.Controls.Add(this.tabParameter);
            this.tabQuery.Controls.Add(this.tabGenerat);
            this.tabQuery.Controls.Add(this.tabErgebnis);
            this.tabQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabQuery.Location = new System.Drawing.Point(3, 3);
            this.tabQuery.Name = "tabQuery";
            this.tabQuery.SelectedIndex = 0;
            this.tabQuery.Size = new System.Drawing.Size(966, 438);
            this.tabQuery.TabIndex = 39;
            this.tabQuery.SelectedIndexChanged += new System.EventHandler(this.TabQuerySelectedIndexChanged);
            // 
            // tabEinlesen
            // 
            this.tabEinlesen.BackColor = System.Drawing.Color.Transparent;
            this.tabEinlesen.Controls.Add(this._btnClose);
            this.tabEinlesen.Controls.Add(this._btnAbfrageEinlesen);
            this.tabEinlesen.Controls.Add(this.groupBox2);
            this.tabEinlesen.Controls.Add(this.panel2);
            this.tabEinlesen.Location = new System.Drawing.Point(4, 22);
            this.tabEinlesen.Name = "tabEinlesen";
            this.tabEinlesen.Size = new System.Drawing.Size(958, 412);
            this.tabEinlesen.TabIndex = 4;
            this.tabEinlesen.Text = "Daten einlesen";
            this.tabEinlesen.UseVisualStyleBackColor = true;
            // 
            // _btnClose
            // 
            this._btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClose.Location = new System.Drawing.Point(708, 336);
            this._btnClose.Name = "_btnClose";
            this._btnClose.Size = new System.Drawing.Size(116, 23);
            this._btnClose.TabIndex = 77;
            this._btnClose.Text = "Beenden";
            this._btnClose.UseVisualStyleBackColor = true;
            this._btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // _btnAbfrageEinlesen
            // 
            this._btnAbfrageEinlesen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAbfrageEinlesen.Location = new System.Drawing.Point(830, 336);
            this._btnAbfrageEinlesen.Name = "_btnAbfrageEinlesen";
            this._btnAbfrageEinlesen.Size = new System.Drawing.Size(116, 23);
            this._btnAbfrageEinlesen.TabIndex = 78;
            this._btnAbfrageEinlesen.Text = "Einlesen ...";
            this._btnAbfrageEinlesen.UseVisualStyleBackColor = true;
            this._btnAbfrageEinlesen.Click += new System.EventHandler(this.BtnAbfrageEinlesenClick);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.radioButtonUseRemoteFile);
            this.groupBox2.Controls.Add(this.radioButtonUseLocalFile);
            this.groupBox2.Controls.Add(this.groupRemoteFileAccessParameters);
            this.groupBox2.Location = new System.Drawing.Point(9, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(937, 316);
            this.groupBox2.TabIndex = 37;
            this.groupBox2.TabStop = false;
            // 
            // radioButtonUseRemoteFile
            // 
            this.radioButtonUseRemoteFile.AutoSize = true;
            this.radioButtonUseRemoteFile.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonUseRemoteFile.Location = new System.Drawing.Point(11, 45);
            this.radioButtonUseRemoteFile.Name = "radioButtonUseRemoteFile";
            this.radioButtonUseRemoteFile.Size = new System.Drawing.Size(140, 17);
            this.radioButtonUseRemoteFile.TabIndex = 2;
            this.radioButtonUseRemoteFile.Text = "Daten vom Server laden";
            this.radioButtonUseRemoteFile.UseVisualStyleBackColor = false;
            // 
            // radioButtonUseLocalFile
            // 
            this.radioButtonUseLocalFile.AutoSize = true;
            this.radioButtonUseLocalFile.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonUseLocalFile.Checked = true;
            this.radioButtonUseLocalFile.Location = new System.Drawing.Point(11, 19);
            this.radioButtonUseLocalFile.Name = "radioButtonUseLocalFile";
            this.radioButtonUseLocalFile.Size = new System.Drawing.Size(127, 17);
            this.radioButtonUseLocalFile.TabIndex = 1;
            this.radioButtonUseLocalFile.TabStop = true;
            this.radioButtonUseLocalFile.Text = "Lokale Datei einlesen";
            this.radioButtonUseLocalFile.UseVisualStyleBackColor = false;
            this.radioButtonUseLocalFile.CheckedChanged += new System.EventHandler(this.RadioButtonUseLocalFileCheckedChanged);
            // 
            // groupRemoteFileAccessParameters
            // 
            this.groupRemoteFileAccessParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupRemoteFileAccessParameters.Controls.Add(this._btnSucheBegriff);
            this.groupRemoteFileAccessParameters.Controls.Add(this._panelSuchBegriffWarning);
            this.groupRemoteFileAccessParameters.Controls.Add(this.lblCountCurrentView);
            this.groupRemoteFileAccessParameters.Controls.Add(this.lblCountSDs);
            this.groupRemoteFileAccessParameters.Controls.Add(this._btnRefreshClient);
            this.groupRemoteFileAccessParameters.Controls.Add(this.dataGridView1);
            this.groupRemoteFileAccessParameters.Controls.Add(this._btnFilter);
            this.groupRemoteFileAccessParameters.Controls.Add(this._panelFilterWarning);
            this.groupRemoteFileAccessParameters.Location = new System.Drawing.Point(11, 45);
            this.groupRemoteFileAccessParameters.Name = "groupRemoteFileAccessParameters";
            this.groupRemoteFileAccessParameters.Size = new System.Drawing.Size(920, 265);
            this.groupRemoteFileAccessParameters.TabIndex = 3;
            this.groupRemoteFileAccessParameters.TabStop = false;
            // 
            // _btnSucheBegriff
            // 
            this._btnSucheBegriff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnSucheBegriff.BackColor = System.Drawing.SystemColors.Control;
            this._btnSucheBegriff.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnSucheBegriff.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Find2));
            this._btnSucheBegriff.Location = new System.Drawing.Point(842, 30);
            this._btnSucheBegriff.Name = "_btnSucheBegriff";
            this._btnSucheBegriff.Size = new System.Drawing.Size(16, 16);
            this._btnSucheBegriff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._btnSucheBegriff.TabIndex = 80;
            this._btnSucheBegriff.TabStop = false;
            this._btnSucheBegriff.Click += new System.EventHandler(this.BtnSucheBegriffClick);
            // 
            // _panelSuchBegriffWarning
            // 
            this._panelSuchBegriffWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._panelSuchBegriffWarning.BackColor = System.Drawing.Color.LightSteelBlue;
            this._panelSuchBegriffWarning.Location = new System.Drawing.Point(839, 27);
            this._panelSuchBegriffWarning.Name = "_panelSuchBegriffWarning";
            this._panelSuchBegriffWarning.Size = new System.Drawing.Size(22, 22);
            this._panelSuchBegriffWarning.TabIndex = 82;
            this._panelSuchBegriffWarning.Visible = false;
            // 
            // lblCountCurrentView
            // 
            this.lblCountCurrentView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCountCurrentView.AutoSize = true;
            this.lblCountCurrentView.Location = new System.Drawing.Point(769, 33);
            this.lblCountCurrentView.Name = "lblCountCurrentView";
            this.lblCountCurrentView.Size = new System.Drawing.Size(16, 13);
            this.lblCountCurrentView.TabIndex = 77;
            this.lblCountCurrentView.Text = "...";
            // 
            // lblCountSDs
            // 
            this.lblCountSDs.AutoSize = true;
            this.lblCountSDs.Location = new System.Drawing.Point(6, 30);
            this.lblCountSDs.Name = "lblCountSDs";
            this.lblCountSDs.Size = new System.Drawing.Size(16, 13);
            this.lblCountSDs.TabIndex = 76;
            this.lblCountSDs.Text = "...";
            // 
            // _btnRefreshClient
            // 
            this._btnRefreshClient.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnRefreshClient.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnRefreshClient.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Refresh_icon));
            this._btnRefreshClient.Location = new System.Drawing.Point(895, 30);
            this._btnRefreshClient.Name = "_btnRefreshClient";
            this._btnRefreshClient.Size = new System.Drawing.Size(16, 16);
            this._btnRefreshClient.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._btnRefreshClient.TabIndex = 74;
            this._btnRefreshClient.TabStop = false;
            this._btnRefreshClient.Click += new System.EventHandler(this.BtnRefreshClientClick);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.CausesValidation = false;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridView1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.descriptionDataGridViewTextBoxColumn,
            this.Column2,
            this.authorDataGridViewTextBoxColumn,
            this.Column1,
            this.datePublishedDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.structureQueryFileInfoBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Location = new System.Drawing.Point(9, 55);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 32;
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(5);
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellErrors = false;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowEditingIcon = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.Size = new System.Drawing.Size(902, 204);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 76;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.descriptionDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.descriptionDataGridViewTextBoxColumn.HeaderText = "Beschreibung";
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Column2.DataPropertyName = "Attributes";
            this.Column2.HeaderText = "Attribute";
            this.Column2.MinimumWidth = 80;
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // authorDataGridViewTextBoxColumn
            // 
            this.authorDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.authorDataGridViewTextBoxColumn.DataPropertyName = "Author";
            this.authorDataGridViewTextBoxColumn.HeaderText = "Autor";
            this.authorDataGridViewTextBoxColumn.MinimumWidth = 70;
            this.authorDataGridViewTextBoxColumn.Name = "authorDataGridViewTextBoxColumn";
            this.authorDataGridViewTextBoxColumn.ReadOnly = true;
            this.authorDataGridViewTextBoxColumn.Width = 70;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "CountQueries";
            this.Column1.HeaderText = "Abfragen";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 75;
            // 
            // datePublishedDataGridViewTextBoxColumn
            // 
            this.datePublishedDataGridViewTextBoxColumn.DataPropertyName = "DatePublished";
            this.datePublishedDataGridViewTextBoxColumn.HeaderText = "Datum";
            this.datePublishedDataGridViewTextBoxColumn.MinimumWidth = 70;
            this.datePublishedDataGridViewTextBoxColumn.Name = "datePublishedDataGridViewTextBoxColumn";
            this.datePublishedDataGridViewTextBoxColumn.ReadOnly = true;
            this.datePublishedDataGridViewTextBoxColumn.Width = 70;
            // 
            // structureQueryFileInfoBindingSource
            // 
            this.structureQueryFileInfoBindingSource.DataSource = typeof(global::com.mivenia.query.lorneRaService.StructureQueryFileInfo);
            // 
            // _btnFilter
            // 
            this._btnFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnFilter.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnFilter.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Filter2HS));
            this._btnFilter.Location = new System.Drawing.Point(870, 30);
            this._btnFilter.Name = "_btnFilter";
            this._btnFilter.Size = new System.Drawing.Size(16, 16);
            this._btnFilter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._btnFilter.TabIndex = 77;
            this._btnFilter.TabStop = false;
            this._btnFilter.Click += new System.EventHandler(this.BtnFilterClick);
            // 
            // _panelFilterWarning
            // 
            this._panelFilterWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._panelFilterWarning.BackColor = System.Drawing.Color.LightSteelBlue;
            this._panelFilterWarning.Location = new System.Drawing.Point(867, 27);
            this._panelFilterWarning.Name = "_panelFilterWarning";
            this._panelFilterWarning.Size = new System.Drawing.Size(22, 22);
            this._panelFilterWarning.TabIndex = 79;
            this._panelFilterWarning.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this._linkPixaWebseiteQuery);
            this.panel2.Controls.Add(this._linkPixaForumQuery);
            this.panel2.Controls.Add(this.linkLabelQuery);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Location = new System.Drawing.Point(9, 365);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(705, 44);
            this.panel2.TabIndex = 99;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(353, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(25, 13);
            this.label12.TabIndex = 40;
            this.label12.Text = "und";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(503, 22);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(45, 13);
            this.label10.TabIndex = 39;
            this.label10.Text = "und das";
            // 
            // _linkPixaWebseiteQuery
            // 
            this._linkPixaWebseiteQuery.AutoSize = true;
            this._linkPixaWebseiteQuery.Location = new System.Drawing.Point(264, 22);
            this._linkPixaWebseiteQuery.Name = "_linkPixaWebseiteQuery";
            this._linkPixaWebseiteQuery.Size = new System.Drawing.Size(89, 13);
            this._linkPixaWebseiteQuery.TabIndex = 999;
            this._linkPixaWebseiteQuery.TabStop = true;
            this._linkPixaWebseiteQuery.Text = "mivenia - Webseite";
            this._linkPixaWebseiteQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkPixaWebseiteQueryLinkClicked);
            // 
            // _linkPixaForumQuery
            // 
            this._linkPixaForumQuery.AutoSize = true;
            this._linkPixaForumQuery.Location = new System.Drawing.Point(548, 22);
            this._linkPixaForumQuery.Name = "_linkPixaForumQuery";
            this._linkPixaForumQuery.Size = new System.Drawing.Size(118, 13);
            this._linkPixaForumQuery.TabIndex = 38;
            this._linkPixaForumQuery.TabStop = true;
            this._linkPixaForumQuery.Text = "mivenia - Anwenderforum";
            this._linkPixaForumQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkPixaForumQueryLinkClicked);
            // 
            // linkLabelQuery
            // 
            this.linkLabelQuery.AutoSize = true;
            this.linkLabelQuery.Location = new System.Drawing.Point(378, 22);
            this.linkLabelQuery.Name = "linkLabelQuery";
            this.linkLabelQuery.Size = new System.Drawing.Size(126, 13);
            this.linkLabelQuery.TabIndex = 9999;
            this.linkLabelQuery.TabStop = true;
            this.linkLabelQuery.Text = "Demofilm zu mivenia Query";
            this.linkLabelQuery.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelQueryLinkClicked);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 22);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(255, 13);
            this.label11.TabIndex = 36;
            this.label11.Text = "Beachten Sie dazu bitte auch die Demofilme auf  der";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(9, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(605, 13);
            this.label13.TabIndex = 35;
            this.label13.Text = "Datenbankabfragen können einfach vom mivenia Server heruntergeladen oder selbst ei" +
                "ngegeben und lokal gespeichert werden.";
            // 
            // tabAnfrage
            // 
            this.tabAnfrage.BackColor = System.Drawing.Color.Transparent;
            this.tabAnfrage.Controls.Add(this._chkAbfrage);
            this.tabAnfrage.Controls.Add(this._chkBoxNewFile);
            this.tabAnfrage.Controls.Add(this.label3);
            this.tabAnfrage.Controls.Add(this._txtBeschreibung);
            this.tabAnfrage.Controls.Add(this.label2);
            this.tabAnfrage.Controls.Add(this.label1);
            this.tabAnfrage.Controls.Add(this._txtUserInput);
            this.tabAnfrage.Controls.Add(this._btnClearSQL);
            this.tabAnfrage.Controls.Add(this._btnGenerate);
            this.tabAnfrage.Controls.Add(this._btnSaveQuery);
            this.tabAnfrage.Controls.Add(this._cbStatements);
            this.tabAnfrage.Location = new System.Drawing.Point(4, 22);
            this.tabAnfrage.Name = "tabAnfrage";
            this.tabAnfrage.Padding = new System.Windows.Forms.Padding(3);
            this.tabAnfrage.Size = new System.Drawing.Size(958, 412);
            this.tabAnfrage.TabIndex = 0;
            this.tabAnfrage.Text = "Abfrage";
            this.tabAnfrage.UseVisualStyleBackColor = true;
            // 
            // _chkAbfrage
            // 
            this._chkAbfrage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._chkAbfrage.AutoSize = true;
            this._chkAbfrage.Location = new System.Drawing.Point(481, 382);
            this._chkAbfrage.Name = "_chkAbfrage";
            this._chkAbfrage.Size = new System.Drawing.Size(119, 17);
            this._chkAbfrage.TabIndex = 56;
            this._chkAbfrage.Text = "Suche nach Bildern";
            this._chkAbfrage.UseVisualStyleBackColor = true;
            this._chkAbfrage.CheckedChanged += new System.EventHandler(this.ChkAbfrageCheckedChanged);
            // 
            // _chkBoxNewFile
            // 
            this._chkBoxNewFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._chkBoxNewFile.AutoSize = true;
            this._chkBoxNewFile.Location = new System.Drawing.Point(152, 382);
            this._chkBoxNewFile.Name = "_chkBoxNewFile";
            this._chkBoxNewFile.Size = new System.Drawing.Size(110, 17);
            this._chkBoxNewFile.TabIndex = 55;
            this._chkBoxNewFile.Text = "Speichern unter...";
            this._chkBoxNewFile.UseVisualStyleBackColor = true;
            this._chkBoxNewFile.CheckedChanged += new System.EventHandler(this.ChkBoxNewFileCheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 13);
            this.label3.TabIndex = 49;
            this.label3.Text = "SQL";
            // 
            // _txtBeschreibung
            // 
            this._txtBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtBeschreibung.Location = new System.Drawing.Point(91, 44);
            this._txtBeschreibung.Multiline = true;
            this._txtBeschreibung.Name = "_txtBeschreibung";
            this._txtBeschreibung.Size = new System.Drawing.Size(559, 53);
            this._txtBeschreibung.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 13);
            this.label2.TabIndex = 47;
            this.label2.Text = "Beschreibung";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 45;
            this.label1.Text = "Bezeichnung";
            // 
            // _btnClearSQL
            // 
            this._btnClearSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnClearSQL.Enabled = false;
            this._btnClearSQL.FlatAppearance.BorderSize = 0;
            this._btnClearSQL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnClearSQL.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.DeleteHS));
            this._btnClearSQL.Location = new System.Drawing.Point(91, 379);
            this._btnClearSQL.Name = "_btnClearSQL";
            this._btnClearSQL.Size = new System.Drawing.Size(26, 23);
            this._btnClearSQL.TabIndex = 53;
            this._btnClearSQL.UseVisualStyleBackColor = true;
            this._btnClearSQL.Click += new System.EventHandler(this.BtnClearSqlClick);
            // 
            // _btnGenerate
            // 
            this._btnGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnGenerate.Enabled = false;
            this._btnGenerate.FlatAppearance.BorderSize = 0;
            this._btnGenerate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnGenerate.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.FillRightHS));
            this._btnGenerate.Location = new System.Drawing.Point(624, 379);
            this._btnGenerate.Name = "_btnGenerate";
            this._btnGenerate.Size = new System.Drawing.Size(26, 23);
            this._btnGenerate.TabIndex = 52;
            this._btnGenerate.UseVisualStyleBackColor = true;
            this._btnGenerate.Click += new System.EventHandler(this.BtnGenerateClick);
            // 
            // _btnSaveQuery
            // 
            this._btnSaveQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnSaveQuery.Enabled = false;
            this._btnSaveQuery.FlatAppearance.BorderSize = 0;
            this._btnSaveQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnSaveQuery.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.saveHS));
            this._btnSaveQuery.Location = new System.Drawing.Point(120, 379);
            this._btnSaveQuery.Name = "_btnSaveQuery";
            this._btnSaveQuery.Size = new System.Drawing.Size(26, 23);
            this._btnSaveQuery.TabIndex = 51;
            this._btnSaveQuery.UseVisualStyleBackColor = true;
            this._btnSaveQuery.Click += new System.EventHandler(this.BtnSaveQueryClick);
            // 
            // _cbStatements
            // 
            this._cbStatements.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._cbStatements.FormattingEnabled = true;
            this._cbStatements.Location = new System.Drawing.Point(91, 15);
            this._cbStatements.Name = "_cbStatements";
            this._cbStatements.Size = new System.Drawing.Size(559, 21);
            this._cbStatements.Sorted = true;
            this._cbStatements.TabIndex = 1;
            this._cbStatements.SelectedIndexChanged += new System.EventHandler(this.CbStatementsSelectedIndexChanged);
            this._cbStatements.SelectedIndexChanging += new System.ComponentModel.CancelEventHandler(this.CbStatementsSelectedIndexChanging);
            // 
            // tabParameter
            // 
            this.tabParameter.BackColor = System.Drawing.Color.Transparent;
            this.tabParameter.Controls.Add(this._lbPath);
            this.tabParameter.Controls.Add(this.btnClearParams);
            this.tabParameter.Controls.Add(this.tabBegriffe);
            this.tabParameter.Controls.Add(this._btnParameterEinsetzen);
            this.tabParameter.Controls.Add(this._lblQueryBeschreibung);
            this.tabParameter.Controls.Add(this.tableLayoutPanel1);
            this.tabParameter.Location = new System.Drawing.Point(4, 22);
            this.tabParameter.Name = "tabParameter";
            this.tabParameter.Padding = new System.Windows.Forms.Padding(5);
            this.tabParameter.Size = new System.Drawing.Size(958, 412);
            this.tabParameter.TabIndex = 1;
            this.tabParameter.Text = "Parameter";
            this.tabParameter.UseVisualStyleBackColor = true;
            // 
            // _lbPath
            // 
            this._lbPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._lbPath.Location = new System.Drawing.Point(666, 17);
            this._lbPath.Name = "_lbPath";
            this._lbPath.Size = new System.Drawing.Size(284, 45);
            this._lbPath.TabIndex = 61;
            this._lbPath.Text = "...";
            // 
            // btnClearParams
            // 
            this.btnClearParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearParams.FlatAppearance.BorderSize = 0;
            this.btnClearParams.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearParams.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.DeleteHS));
            this.btnClearParams.Location = new System.Drawing.Point(42, 379);
            this.btnClearParams.Name = "btnClearParams";
            this.btnClearParams.Size = new System.Drawing.Size(26, 23);
            this.btnClearParams.TabIndex = 60;
            this.btnClearParams.UseVisualStyleBackColor = true;
            this.btnClearParams.Click += new System.EventHandler(this.BtnClearParamsClick);
            // 
            // tabBegriffe
            // 
            this.tabBegriffe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabBegriffe.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabBegriffe.Controls.Add(this.tabSchlagworte);
            this.tabBegriffe.Controls.Add(this.tabKategorien);
            this.tabBegriffe.Controls.Add(this.tabOrte);
            this.tabBegriffe.Controls.Add(this.tabPersonen);
            this.tabBegriffe.ImageList = this.imageList1;
            this.tabBegriffe.Location = new System.Drawing.Point(666, 68);
            this.tabBegriffe.Name = "tabBegriffe";
            this.tabBegriffe.SelectedIndex = 0;
            this.tabBegriffe.Size = new System.Drawing.Size(284, 341);
            this.tabBegriffe.TabIndex = 57;
            // 
            // tabSchlagworte
            // 
            this.tabSchlagworte.Controls.Add(this.txtFindWort);
            this.tabSchlagworte.Controls.Add(this._tvWorte);
            this.tabSchlagworte.ImageIndex = 0;
            this.tabSchlagworte.Location = new System.Drawing.Point(4, 26);
            this.tabSchlagworte.Name = "tabSchlagworte";
            this.tabSchlagworte.Padding = new System.Windows.Forms.Padding(3);
            this.tabSchlagworte.Size = new System.Drawing.Size(276, 311);
            this.tabSchlagworte.TabIndex = 0;
            this.tabSchlagworte.UseVisualStyleBackColor = true;
            // 
            // txtFindWort
            // 
            this.txtFindWort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFindWort.Location = new System.Drawing.Point(6, 285);
            this.txtFindWort.Name = "txtFindWort";
            this.txtFindWort.Size = new System.Drawing.Size(264, 20);
            this.txtFindWort.TabIndex = 84;
            this.txtFindWort.TextChanged += new System.EventHandler(this.TxtFindWortTextChanged);
            // 
            // _tvWorte
            // 
            this._tvWorte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tvWorte.HideSelection = false;
            this._tvWorte.Location = new System.Drawing.Point(6, 3);
            this._tvWorte.Name = "_tvWorte";
            this._tvWorte.Size = new System.Drawing.Size(264, 276);
            this._tvWorte.TabIndex = 81;
            // 
            // tabKategorien
            // 
            this.tabKategorien.Controls.Add(this.txtFindKategorie);
            this.tabKategorien.Controls.Add(this._tvKategorien);
            this.tabKategorien.ImageIndex = 1;
            this.tabKategorien.Location = new System.Drawing.Point(4, 26);
            this.tabKategorien.Name = "tabKategorien";
            this.tabKategorien.Padding = new System.Windows.Forms.Padding(3);
            this.tabKategorien.Size = new System.Drawing.Size(276, 311);
            this.tabKategorien.TabIndex = 1;
            this.tabKategorien.UseVisualStyleBackColor = true;
            // 
            // txtFindKategorie
            // 
            this.txtFindKategorie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFindKategorie.Location = new System.Drawing.Point(6, 285);
            this.txtFindKategorie.Name = "txtFindKategorie";
            this.txtFindKategorie.Size = new System.Drawing.Size(264, 20);
            this.txtFindKategorie.TabIndex = 84;
            this.txtFindKategorie.TextChanged += new System.EventHandler(this.TxtFindKategorieTextChanged);
            // 
            // _tvKategorien
            // 
            this._tvKategorien.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tvKategorien.HideSelection = false;
            this._tvKategorien.Location = new System.Drawing.Point(6, 3);
            this._tvKategorien.Name = "_tvKategorien";
            this._tvKategorien.Size = new System.Drawing.Size(264, 276);
            this._tvKategorien.TabIndex = 82;
            // 
            // tabOrte
            // 
            this.tabOrte.Controls.Add(this.txtFindOrt);
            this.tabOrte.Controls.Add(this._tvOrte);
            this.tabOrte.ImageIndex = 2;
            this.tabOrte.Location = new System.Drawing.Point(4, 26);
            this.tabOrte.Name = "tabOrte";
            this.tabOrte.Size = new System.Drawing.Size(276, 311);
            this.tabOrte.TabIndex = 2;
            this.tabOrte.UseVisualStyleBackColor = true;
            // 
            // txtFindOrt
            // 
            this.txtFindOrt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFindOrt.Location = new System.Drawing.Point(6, 285);
            this.txtFindOrt.Name = "txtFindOrt";
            this.txtFindOrt.Size = new System.Drawing.Size(264, 20);
            this.txtFindOrt.TabIndex = 83;
            this.txtFindOrt.TextChanged += new System.EventHandler(this.TxtFindOrtTextChanged);
            // 
            // _tvOrte
            // 
            this._tvOrte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tvOrte.HideSelection = false;
            this._tvOrte.Location = new System.Drawing.Point(6, 3);
            this._tvOrte.Name = "_tvOrte";
            this._tvOrte.Size = new System.Drawing.Size(264, 276);
            this._tvOrte.TabIndex = 80;
            // 
            // tabPersonen
            // 
            this.tabPersonen.Controls.Add(this.txtFindPerson);
            this.tabPersonen.Controls.Add(this._tvPersonen);
            this.tabPersonen.ImageIndex = 3;
            this.tabPersonen.Location = new System.Drawing.Point(4, 26);
            this.tabPersonen.Name = "tabPersonen";
            this.tabPersonen.Size = new System.Drawing.Size(276, 311);
            this.tabPersonen.TabIndex = 3;
            this.tabPersonen.UseVisualStyleBackColor = true;
            // 
            // txtFindPerson
            // 
            this.txtFindPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFindPerson.Location = new System.Drawing.Point(6, 285);
            this.txtFindPerson.Name = "txtFindPerson";
            this.txtFindPerson.Size = new System.Drawing.Size(264, 20);
            this.txtFindPerson.TabIndex = 84;
            this.txtFindPerson.TextChanged += new System.EventHandler(this.TxtFindPersonTextChanged);
            // 
            // _tvPersonen
            // 
            this._tvPersonen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tvPersonen.HideSelection = false;
            this._tvPersonen.Location = new System.Drawing.Point(6, 3);
            this._tvPersonen.Name = "_tvPersonen";
            this._tvPersonen.Size = new System.Drawing.Size(264, 276);
            this._tvPersonen.TabIndex = 83;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Schlagwort.jpg");
            this.imageList1.Images.SetKeyName(1, "Kategorie.jpg");
            this.imageList1.Images.SetKeyName(2, "Ort.jpg");
            this.imageList1.Images.SetKeyName(3, "Person.jpg");
            // 
            // _btnParameterEinsetzen
            // 
            this._btnParameterEinsetzen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnParameterEinsetzen.FlatAppearance.BorderColor = System.Drawing.Color.WhiteSmoke;
            this._btnParameterEinsetzen.FlatAppearance.BorderSize = 0;
            this._btnParameterEinsetzen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnParameterEinsetzen.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.FillRightHS));
            this._btnParameterEinsetzen.Location = new System.Drawing.Point(624, 379);
            this._btnParameterEinsetzen.Name = "_btnParameterEinsetzen";
            this._btnParameterEinsetzen.Size = new System.Drawing.Size(26, 23);
            this._btnParameterEinsetzen.TabIndex = 56;
            this._btnParameterEinsetzen.UseVisualStyleBackColor = true;
            this._btnParameterEinsetzen.Click += new System.EventHandler(this.BtnParameterEinsetzenClick);
            // 
            // _lblQueryBeschreibung
            // 
            this._lblQueryBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblQueryBeschreibung.AutoEllipsis = true;
            this._lblQueryBeschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblQueryBeschreibung.Location = new System.Drawing.Point(10, 29);
            this._lblQueryBeschreibung.Name = "_lblQueryBeschreibung";
            this._lblQueryBeschreibung.Size = new System.Drawing.Size(640, 33);
            this._lblQueryBeschreibung.TabIndex = 55;
            this._lblQueryBeschreibung.Text = "Eingabe der Parameter";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblParam1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtParam1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtParam9, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.lblParam9, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.txtParam8, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.lblParam2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtParam7, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.txtParam2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtParam6, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.lblParam8, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.txtParam5, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblParam3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtParam4, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblParam4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtParam3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblParam7, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.lblParam5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblParam6, 0, 5);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 68);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(640, 260);
            this.tableLayoutPanel1.TabIndex = 54;
            // 
            // lblParam1
            // 
            this.lblParam1.AutoSize = true;
            this.lblParam1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam1.Location = new System.Drawing.Point(5, 2);
            this.lblParam1.Name = "lblParam1";
            this.lblParam1.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam1.Size = new System.Drawing.Size(21, 26);
            this.lblParam1.TabIndex = 0;
            this.lblParam1.Text = "$1";
            this.lblParam1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtParam1
            // 
            this.txtParam1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam1.Location = new System.Drawing.Point(32, 5);
            this.txtParam1.Name = "txtParam1";
            this.txtParam1.Size = new System.Drawing.Size(603, 20);
            this.txtParam1.TabIndex = 1;
            this.txtParam1.TextChanged += new System.EventHandler(this.TxtParam1TextChanged);
            // 
            // txtParam9
            // 
            this.txtParam9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam9.Location = new System.Drawing.Point(32, 213);
            this.txtParam9.Name = "txtParam9";
            this.txtParam9.Size = new System.Drawing.Size(603, 20);
            this.txtParam9.TabIndex = 9;
            this.txtParam9.TextChanged += new System.EventHandler(this.TxtParam9TextChanged);
            // 
            // lblParam9
            // 
            this.lblParam9.AutoSize = true;
            this.lblParam9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam9.Location = new System.Drawing.Point(5, 210);
            this.lblParam9.Name = "lblParam9";
            this.lblParam9.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam9.Size = new System.Drawing.Size(21, 26);
            this.lblParam9.TabIndex = 17;
            this.lblParam9.Text = "$9";
            this.lblParam9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtParam8
            // 
            this.txtParam8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam8.Location = new System.Drawing.Point(32, 187);
            this.txtParam8.Name = "txtParam8";
            this.txtParam8.Size = new System.Drawing.Size(603, 20);
            this.txtParam8.TabIndex = 8;
            this.txtParam8.TextChanged += new System.EventHandler(this.TxtParam8TextChanged);
            // 
            // lblParam2
            // 
            this.lblParam2.AutoSize = true;
            this.lblParam2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam2.Location = new System.Drawing.Point(5, 28);
            this.lblParam2.Name = "lblParam2";
            this.lblParam2.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam2.Size = new System.Drawing.Size(21, 26);
            this.lblParam2.TabIndex = 2;
            this.lblParam2.Text = "$2";
            this.lblParam2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtParam7
            // 
            this.txtParam7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam7.Location = new System.Drawing.Point(32, 161);
            this.txtParam7.Name = "txtParam7";
            this.txtParam7.Size = new System.Drawing.Size(603, 20);
            this.txtParam7.TabIndex = 7;
            this.txtParam7.TextChanged += new System.EventHandler(this.TxtParam7TextChanged);
            // 
            // txtParam2
            // 
            this.txtParam2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam2.Location = new System.Drawing.Point(32, 31);
            this.txtParam2.Name = "txtParam2";
            this.txtParam2.Size = new System.Drawing.Size(603, 20);
            this.txtParam2.TabIndex = 2;
            this.txtParam2.TextChanged += new System.EventHandler(this.TxtParam2TextChanged);
            // 
            // txtParam6
            // 
            this.txtParam6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam6.Location = new System.Drawing.Point(32, 135);
            this.txtParam6.Name = "txtParam6";
            this.txtParam6.Size = new System.Drawing.Size(603, 20);
            this.txtParam6.TabIndex = 6;
            this.txtParam6.TextChanged += new System.EventHandler(this.TxtParam6TextChanged);
            // 
            // lblParam8
            // 
            this.lblParam8.AutoSize = true;
            this.lblParam8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam8.Location = new System.Drawing.Point(5, 184);
            this.lblParam8.Name = "lblParam8";
            this.lblParam8.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam8.Size = new System.Drawing.Size(21, 26);
            this.lblParam8.TabIndex = 15;
            this.lblParam8.Text = "$8";
            this.lblParam8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtParam5
            // 
            this.txtParam5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam5.Location = new System.Drawing.Point(32, 109);
            this.txtParam5.Name = "txtParam5";
            this.txtParam5.Size = new System.Drawing.Size(603, 20);
            this.txtParam5.TabIndex = 5;
            this.txtParam5.TextChanged += new System.EventHandler(this.TxtParam5TextChanged);
            // 
            // lblParam3
            // 
            this.lblParam3.AutoSize = true;
            this.lblParam3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam3.Location = new System.Drawing.Point(5, 54);
            this.lblParam3.Name = "lblParam3";
            this.lblParam3.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam3.Size = new System.Drawing.Size(21, 26);
            this.lblParam3.TabIndex = 4;
            this.lblParam3.Text = "$3";
            this.lblParam3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtParam4
            // 
            this.txtParam4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam4.Location = new System.Drawing.Point(32, 83);
            this.txtParam4.Name = "txtParam4";
            this.txtParam4.Size = new System.Drawing.Size(603, 20);
            this.txtParam4.TabIndex = 4;
            this.txtParam4.TextChanged += new System.EventHandler(this.TxtParam4TextChanged);
            // 
            // lblParam4
            // 
            this.lblParam4.AutoSize = true;
            this.lblParam4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam4.Location = new System.Drawing.Point(5, 80);
            this.lblParam4.Name = "lblParam4";
            this.lblParam4.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam4.Size = new System.Drawing.Size(21, 26);
            this.lblParam4.TabIndex = 7;
            this.lblParam4.Text = "$4";
            this.lblParam4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtParam3
            // 
            this.txtParam3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParam3.Location = new System.Drawing.Point(32, 57);
            this.txtParam3.Name = "txtParam3";
            this.txtParam3.Size = new System.Drawing.Size(603, 20);
            this.txtParam3.TabIndex = 3;
            this.txtParam3.TextChanged += new System.EventHandler(this.TxtParam3TextChanged);
            // 
            // lblParam7
            // 
            this.lblParam7.AutoSize = true;
            this.lblParam7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam7.Location = new System.Drawing.Point(5, 158);
            this.lblParam7.Name = "lblParam7";
            this.lblParam7.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam7.Size = new System.Drawing.Size(21, 26);
            this.lblParam7.TabIndex = 13;
            this.lblParam7.Text = "$7";
            this.lblParam7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblParam5
            // 
            this.lblParam5.AutoSize = true;
            this.lblParam5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam5.Location = new System.Drawing.Point(5, 106);
            this.lblParam5.Name = "lblParam5";
            this.lblParam5.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam5.Size = new System.Drawing.Size(21, 26);
            this.lblParam5.TabIndex = 9;
            this.lblParam5.Text = "$5";
            this.lblParam5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblParam6
            // 
            this.lblParam6.AutoSize = true;
            this.lblParam6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParam6.Location = new System.Drawing.Point(5, 132);
            this.lblParam6.Name = "lblParam6";
            this.lblParam6.Padding = new System.Windows.Forms.Padding(1);
            this.lblParam6.Size = new System.Drawing.Size(21, 26);
            this.lblParam6.TabIndex = 11;
            this.lblParam6.Text = "$6";
            this.lblParam6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tabGenerat
            // 
            this.tabGenerat.BackColor = System.Drawing.Color.Transparent;
            this.tabGenerat.Controls.Add(this.label5);
            this.tabGenerat.Controls.Add(this.txtAnfrage);
            this.tabGenerat.Controls.Add(this._chkKeepMarks);
            this.tabGenerat.Controls.Add(this._btnExecute);
            this.tabGenerat.Location = new System.Drawing.Point(4, 22);
            this.tabGenerat.Name = "tabGenerat";
            this.tabGenerat.Size = new System.Drawing.Size(958, 412);
            this.tabGenerat.TabIndex = 2;
            this.tabGenerat.Text = "Ausführen";
            this.tabGenerat.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(15, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 13);
            this.label5.TabIndex = 56;
            this.label5.Text = "Finale Datenbankabfrage";
            // 
            // _btnExecute
            // 
            this._btnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnExecute.Enabled = false;
            this._btnExecute.FlatAppearance.BorderSize = 0;
            this._btnExecute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnExecute.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.FillRightHS));
            this._btnExecute.Location = new System.Drawing.Point(624, 379);
            this._btnExecute.Name = "_btnExecute";
            this._btnExecute.Size = new System.Drawing.Size(26, 23);
            this._btnExecute.TabIndex = 54;
            this._btnExecute.UseVisualStyleBackColor = true;
            this._btnExecute.Click += new System.EventHandler(this.BtnExecuteClick);
            // 
            // tabErgebnis
            // 
            this.tabErgebnis.BackColor = System.Drawing.Color.Transparent;
            this.tabErgebnis.Controls.Add(this._btnExportResult);
            this.tabErgebnis.Controls.Add(this._btnNeueParameterEingeben);
            this.tabErgebnis.Controls.Add(this.label6);
            this.tabErgebnis.Controls.Add(this._txtResult);
            this.tabErgebnis.Location = new System.Drawing.Point(4, 22);
            this.tabErgebnis.Name = "tabErgebnis";
            this.tabErgebnis.Size = new System.Drawing.Size(958, 412);
            this.tabErgebnis.TabIndex = 3;
            this.tabErgebnis.Text = "Ergebnis";
            this.tabErgebnis.UseVisualStyleBackColor = true;
            // 
            // _btnExportResult
            // 
            this._btnExportResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnExportResult.Enabled = false;
            this._btnExportResult.FlatAppearance.BorderSize = 0;
            this._btnExportResult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnExportResult.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.export));
            this._btnExportResult.Location = new System.Drawing.Point(621, 14);
            this._btnExportResult.Name = "_btnExportResult";
            this._btnExportResult.Size = new System.Drawing.Size(26, 23);
            this._btnExportResult.TabIndex = 60;
            this._btnExportResult.TabStop = false;
            this._btnExportResult.UseVisualStyleBackColor = true;
            this._btnExportResult.Click += new System.EventHandler(this.BtnExportResultClick);
            // 
            // _btnNeueParameterEingeben
            // 
            this._btnNeueParameterEingeben.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnNeueParameterEingeben.Location = new System.Drawing.Point(496, 379);
            this._btnNeueParameterEingeben.Name = "_btnNeueParameterEingeben";
            this._btnNeueParameterEingeben.Size = new System.Drawing.Size(151, 23);
            this._btnNeueParameterEingeben.TabIndex = 58;
            this._btnNeueParameterEingeben.Text = "Abfrage erneut ausführen ";
            this._btnNeueParameterEingeben.UseVisualStyleBackColor = true;
            this._btnNeueParameterEingeben.Click += new System.EventHandler(this.Button1Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(15, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(187, 13);
            this.label6.TabIndex = 57;
            this.label6.Text = "Ergebnis der Datenbankabfrage";
            // 
            // _txtResult
            // 
            this._txtResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._txtResult.BackColor = System.Drawing.SystemColors.Control;
            this._txtResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txtResult.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtResult.Location = new System.Drawing.Point(16, 50);
            this._txtResult.Multiline = true;
            this._txtResult.Name = "_txtResult";
            this._txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this._txtResult.Size = new System.Drawing.Size(631, 310);
            this._txtResult.TabIndex = 5;
            this._txtResult.WordWrap = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStateOK,
            this.tsStateWarning,
            this.tsStateError,
            this._statusLabel,
            this._tsSpacer,
            this._tsFile,
            this.toolStripStatusLabel1,
            this._tsMarkiert,
            this.tsSpacer2,
            this.tsNetworkConnected,
            this.tsNetworkDisconnected,
            this.tsDiagnoseError,
            this.tsDiagnoseWarning,
            this.tsDiagnose});
            this.statusStrip1.Location = new System.Drawing.Point(0, 478);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(980, 22);
            this.statusStrip1.TabIndex = 41;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsStateOK
            // 
            this.tsStateOK.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Ampelgruen));
            this.tsStateOK.Name = "tsStateOK";
            this.tsStateOK.Size = new System.Drawing.Size(16, 17);
            this.tsStateOK.ToolTipText = "Keine Warnungen";
            this.tsStateOK.Click += new System.EventHandler(this.TsStateOkClick);
            // 
            // tsStateWarning
            // 
            this.tsStateWarning.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Ampelgelb));
            this.tsStateWarning.Name = "tsStateWarning";
            this.tsStateWarning.Size = new System.Drawing.Size(16, 17);
            this.tsStateWarning.ToolTipText = "Es gibt Warnungen";
            this.tsStateWarning.Click += new System.EventHandler(this.TsStateWarningClick);
            // 
            // tsStateError
            // 
            this.tsStateError.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Ampelrot));
            this.tsStateError.Name = "tsStateError";
            this.tsStateError.Size = new System.Drawing.Size(16, 17);
            this.tsStateError.ToolTipText = "Es gibt Fehler";
            this.tsStateError.Click += new System.EventHandler(this.TsStateErrorClick);
            // 
            // _statusLabel
            // 
            this._statusLabel.Name = "_statusLabel";
            this._statusLabel.Size = new System.Drawing.Size(10, 17);
            this._statusLabel.Text = " ";
            // 
            // _tsSpacer
            // 
            this._tsSpacer.Name = "_tsSpacer";
            this._tsSpacer.Size = new System.Drawing.Size(269, 17);
            this._tsSpacer.Spring = true;
            this._tsSpacer.Text = " ";
            // 
            // _tsFile
            // 
            this._tsFile.Name = "_tsFile";
            this._tsFile.Size = new System.Drawing.Size(10, 17);
            this._tsFile.Text = " ";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(269, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = " ";
            // 
            // _tsMarkiert
            // 
            this._tsMarkiert.Name = "_tsMarkiert";
            this._tsMarkiert.Size = new System.Drawing.Size(10, 17);
            this._tsMarkiert.Text = " ";
            // 
            // tsSpacer2
            // 
            this.tsSpacer2.Name = "tsSpacer2";
            this.tsSpacer2.Size = new System.Drawing.Size(269, 17);
            this.tsSpacer2.Spring = true;
            // 
            // tsNetworkConnected
            // 
            this.tsNetworkConnected.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Connected));
            this.tsNetworkConnected.Name = "tsNetworkConnected";
            this.tsNetworkConnected.Size = new System.Drawing.Size(16, 17);
            this.tsNetworkConnected.ToolTipText = "Es besteht eine Verbindung zum Internet";
            // 
            // tsNetworkDisconnected
            // 
            this.tsNetworkDisconnected.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.disconnected));
            this.tsNetworkDisconnected.Name = "tsNetworkDisconnected";
            this.tsNetworkDisconnected.Size = new System.Drawing.Size(16, 17);
            this.tsNetworkDisconnected.ToolTipText = "Es besteht keine Verbindung zum Internet";
            // 
            // tsDiagnoseError
            // 
            this.tsDiagnoseError.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.TracingError));
            this.tsDiagnoseError.Name = "tsDiagnoseError";
            this.tsDiagnoseError.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnoseError.ToolTipText = "Die Diagnosedatei ist zu groß";
            this.tsDiagnoseError.Click += new System.EventHandler(this.TsDiagnoseErrorClick);
            // 
            // tsDiagnoseWarning
            // 
            this.tsDiagnoseWarning.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.TracingWarning));
            this.tsDiagnoseWarning.Name = "tsDiagnoseWarning";
            this.tsDiagnoseWarning.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnoseWarning.ToolTipText = "Die Diagnosedatei ist groß";
            this.tsDiagnoseWarning.Click += new System.EventHandler(this.TsDiagnoseWarningClick);
            // 
            // tsDiagnose
            // 
            this.tsDiagnose.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Tracing));
            this.tsDiagnose.Name = "tsDiagnose";
            this.tsDiagnose.Size = new System.Drawing.Size(16, 17);
            this.tsDiagnose.ToolTipText = "Der Programmlauf wird protokolliert";
            this.tsDiagnose.Click += new System.EventHandler(this.TsDiagnoseClick);
            // 
            // _btnNewQuery
            // 
            this._btnNewQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnNewQuery.FlatAppearance.BorderSize = 0;
            this._btnNewQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnNewQuery.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.NeueAbfrage));
            this._btnNewQuery.Location = new System.Drawing.Point(766, 2);
            this._btnNewQuery.Name = "_btnNewQuery";
            this._btnNewQuery.Size = new System.Drawing.Size(26, 23);
            this._btnNewQuery.TabIndex = 59;
            this._btnNewQuery.TabStop = false;
            this._btnNewQuery.UseVisualStyleBackColor = true;
            this._btnNewQuery.Click += new System.EventHandler(this.BtnNewQueryClick);
            // 
            // _btnAddQuery
            // 
            this._btnAddQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAddQuery.FlatAppearance.BorderSize = 0;
            this._btnAddQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnAddQuery.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.ZusatzAbfrage));
            this._btnAddQuery.Location = new System.Drawing.Point(792, 2);
            this._btnAddQuery.Name = "_btnAddQuery";
            this._btnAddQuery.Size = new System.Drawing.Size(26, 23);
            this._btnAddQuery.TabIndex = 58;
            this._btnAddQuery.TabStop = false;
            this._btnAddQuery.UseVisualStyleBackColor = true;
            this._btnAddQuery.Click += new System.EventHandler(this.BtnAddQueryClick);
            // 
            // _btnClearMarks
            // 
            this._btnClearMarks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClearMarks.FlatAppearance.BorderSize = 0;
            this._btnClearMarks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnClearMarks.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources._14_clearmarks1));
            this._btnClearMarks.Location = new System.Drawing.Point(818, 2);
            this._btnClearMarks.Name = "_btnClearMarks";
            this._btnClearMarks.Size = new System.Drawing.Size(26, 23);
            this._btnClearMarks.TabIndex = 57;
            this._btnClearMarks.TabStop = false;
            this._btnClearMarks.UseVisualStyleBackColor = true;
            this._btnClearMarks.Click += new System.EventHandler(this.BtnClearMarksClick);
            // 
            // _btnClearResults
            // 
            this._btnClearResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnClearResults.Enabled = false;
            this._btnClearResults.FlatAppearance.BorderSize = 0;
            this._btnClearResults.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnClearResults.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Actions_edit_delete_icon));
            this._btnClearResults.Location = new System.Drawing.Point(844, 2);
            this._btnClearResults.Name = "_btnClearResults";
            this._btnClearResults.Size = new System.Drawing.Size(26, 23);
            this._btnClearResults.TabIndex = 56;
            this._btnClearResults.TabStop = false;
            this._btnClearResults.UseVisualStyleBackColor = true;
            this._btnClearResults.Click += new System.EventHandler(this.BtnClearResultsClick);
            // 
            // _btnAbout
            // 
            this._btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnAbout.FlatAppearance.BorderSize = 0;
            this._btnAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnAbout.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Help1));
            this._btnAbout.Location = new System.Drawing.Point(942, 2);
            this._btnAbout.Name = "_btnAbout";
            this._btnAbout.Size = new System.Drawing.Size(26, 23);
            this._btnAbout.TabIndex = 55;
            this._btnAbout.TabStop = false;
            this._btnAbout.UseVisualStyleBackColor = true;
            this._btnAbout.Click += new System.EventHandler(this.BtnAboutClick);
            // 
            // _btnRefreshMarked
            // 
            this._btnRefreshMarked.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnRefreshMarked.FlatAppearance.BorderSize = 0;
            this._btnRefreshMarked.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnRefreshMarked.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Refresh));
            this._btnRefreshMarked.Location = new System.Drawing.Point(896, 2);
            this._btnRefreshMarked.Name = "_btnRefreshMarked";
            this._btnRefreshMarked.Size = new System.Drawing.Size(26, 23);
            this._btnRefreshMarked.TabIndex = 54;
            this._btnRefreshMarked.TabStop = false;
            this._btnRefreshMarked.UseVisualStyleBackColor = true;
            this._btnRefreshMarked.Click += new System.EventHandler(this.BtnRefreshMarkedClick);
            // 
            // _btnCopy
            // 
            this._btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCopy.Enabled = false;
            this._btnCopy.FlatAppearance.BorderSize = 0;
            this._btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnCopy.Image = ((System.Drawing.Image)(global::com.mivenia.query.Properties.Resources.Copy));
            this._btnCopy.Location = new System.Drawing.Point(870, 2);
            this._btnCopy.Name = "_btnCopy";
            this._btnCopy.Size = new System.Drawing.Size(26, 23);
            this._btnCopy.TabIndex = 53;
            this._btnCopy.TabStop = false;
            this._btnCopy.UseVisualStyleBackColor = true;
            this._btnCopy.Click += new System.EventHandler(this.BntCopyClick);
            // 
            // tabOverview
            // 
            this.tabOverview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabOverview.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabOverview.Controls.Add(this.tabPageQuery);
            this.tabOverview.Controls.Add(this.tabPageGrafical);
            this.tabOverview.Location = new System.Drawing.Point(0, 2);
            this.tabOverview.Name = "tabOverview";
            this.tabOverview.SelectedIndex = 0;
            this.tabOverview.Size = new System.Drawing.Size(980, 473);
            this.tabOverview.TabIndex = 60;
            // 
            // tabPageQuery
            // 
            this.tabPageQuery.Controls.Add(this.tabQuery);
            this.tabPageQuery.Location = new System.Drawing.Point(4, 25);
            this.tabPageQuery.Name = "tabPageQuery";
            this.tabPageQuery.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageQuery.Size = new System.Drawing.Size(972, 444);
            this.tabPageQuery.TabIndex = 0;
            this.tabPageQuery.Text = "Abfragen und Reports";
            this.tabPageQuery.UseVisualStyleBackColor = true;
            // 
            // tabPageGrafical
            // 
            this.tabPageGrafical.Controls.Add(this.panelDialog);
            this.tabPageGrafical.Location = new System.Drawing.Point(4, 25);
            this.tabPageGrafical.Name = "tabPageGrafical";
            this.tabPageGrafical.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGrafical.Size = new System.Drawing.Size(972, 444);
            this.tabPageGrafical.TabIndex = 1;
            this.tabPageGrafical.Text = "Grafische Analyse";
            this.tabPageGrafical.UseVisualStyleBackColor = true;
            // 
            // panelDialog
            // 
            this.panelDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDialog.Location = new System.Drawing.Point(3, 3);
            this.panelDialog.Name = "panelDialog";
            this.panelDialog.Size = new System.Drawing.Size(966, 438);
            this.panelDialog.TabIndex = 1;
            // 
            // DlgQuery
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(980, 500);
            this.Controls.Add(this._btnNewQuery);
            this.Controls.Add(this._btnAddQuery);
            this.Controls.Add(this._btnClearMarks);
            this.Controls.Add(this._btnClearResults);
            this.Controls.Add(this._btnAbout);
            this.Controls.Add(this._btnRefreshMarked);
            this.Controls.Add(this._btnCopy);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabOverview);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(525, 400);
            this.Name = "DlgQuery";
            this.Text = "mivenia Query";
            this.tabQuery.ResumeLayout(false);
            this.tabEinlesen.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupRemoteFileAccessParameters.ResumeLayout(false);
            this.groupRemoteFileAccessParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnSucheBegriff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnRefreshClient)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.structureQueryFileInfoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._btnFilter)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabAnfrage.ResumeLayout(false);
            this.tabAnfrage.PerformLayout();
            this.tabParameter.ResumeLayout(false);
            this.tabParameter.PerformLayout();
            this.tabBegriffe.ResumeLayout(false);
            this.tabSchlagworte.ResumeLayout(false);
            this.tabSchlagworte.PerformLayout();
            this.tabKategorien.ResumeLayout(false);
            this.tabKategorien.PerformLayout();
            this.tabOrte.ResumeLayout(false);
            this.tabOrte.PerformLayout();
            this.tabPersonen.ResumeLayout(false);
            this.tabPersonen.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabGenerat.ResumeLayout(false);
            this.tabGenerat.PerformLayout();
            this.tabErgebnis.ResumeLayout(false);
            this.tabErgebnis.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabOverview.ResumeLayout(false);
            this.tabPageQuery.ResumeLayout(false);
            this.tabPageGrafical.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
