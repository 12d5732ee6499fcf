namespace com.mivenia.gfx.dialogs
{
	partial class DlgGfxMain
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGfxMain));
			this._imageViewer = new Atalasoft.Imaging.WinControls.WorkspaceViewer();
			this._statusBar = new System.Windows.Forms.StatusStrip();
			this.tsStateOK = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsStateWarning = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsStateError = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsSpacer2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsCurrentFile = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsSpacer = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsNetworkConnected = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsNetworkDisconnected = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsDiagnoseError = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsDiagnoseWarning = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsDiagnose = new System.Windows.Forms.ToolStripStatusLabel();
			this.imgWorking = new System.Windows.Forms.PictureBox();
			this.btnMinimize = new System.Windows.Forms.PictureBox();
			this.btnAbout = new System.Windows.Forms.PictureBox();
			this.btnSpeed = new System.Windows.Forms.PictureBox();
			this.btnNoSpeed = new System.Windows.Forms.PictureBox();
			this.btnShowMetadata = new System.Windows.Forms.PictureBox();
			this._lblCurrentAction = new System.Windows.Forms.Label();
			this.txtCharset = new System.Windows.Forms.Label();
			this.comboCharset = new System.Windows.Forms.ComboBox();
			this._statusBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgWorking)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinimize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnAbout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnNoSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnShowMetadata)).BeginInit();
			this.SuspendLayout();
			// 
			// _imageViewer
			// 
			this._imageViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._imageViewer.Centered = true;
			this._imageViewer.DisplayProfile = null;
			this._imageViewer.Location = new System.Drawing.Point(12, 27);
			this._imageViewer.Magnifier.BackColor = System.Drawing.Color.White;
			this._imageViewer.Magnifier.BorderColor = System.Drawing.Color.Black;
			this._imageViewer.Magnifier.Size = new System.Drawing.Size(100, 100);
			this._imageViewer.Name = "_imageViewer";
			this._imageViewer.OutputProfile = null;
			this._imageViewer.ScrollBarStyle = Atalasoft.Imaging.WinControls.ScrollBarVisibility.Standard;
			this._imageViewer.Selection = null;
			this._imageViewer.Size = new System.Drawing.Size(390, 279);
			this._imageViewer.SmoothScroll = false;
			this._imageViewer.TabIndex = 38;
			this._imageViewer.Text = "workspaceViewer1";
			// 
			// _statusBar
			// 
			this._statusBar.BackColor = System.Drawing.SystemColors.Control;
			this._statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsStateOK,
			this.tsStateWarning,
			this.tsStateError,
			this.tsSpacer2,
			this.tsCurrentFile,
			this.tsSpacer,
			this.toolStripStatusLabel1,
			this.tsNetworkConnected,
			this.tsNetworkDisconnected,
			this.tsDiagnoseError,
			this.tsDiagnoseWarning,
			this.tsDiagnose});
			this._statusBar.Location = new System.Drawing.Point(0, 318);
			this._statusBar.Name = "_statusBar";
			this._statusBar.Size = new System.Drawing.Size(414, 22);
			this._statusBar.TabIndex = 46;
			this._statusBar.Text = "_statusBar";
			// 
			// tsStateOK
			// 
			this.tsStateOK.Image = global::com.mivenia.gfx.Properties.Resources.Ampelgruen;
			this.tsStateOK.Name = "tsStateOK";
			this.tsStateOK.Size = new System.Drawing.Size(16, 17);
			this.tsStateOK.ToolTipText = "Keine Warnungen";
			this.tsStateOK.Click += new System.EventHandler(this.TsStateOkClick);
			// 
			// tsStateWarning
			// 
			this.tsStateWarning.Image = global::com.mivenia.gfx.Properties.Resources.Ampelgelb;
			this.tsStateWarning.Name = "tsStateWarning";
			this.tsStateWarning.Size = new System.Drawing.Size(16, 17);
			this.tsStateWarning.ToolTipText = "Es gibt Warnungen";
			this.tsStateWarning.Click += new System.EventHandler(this.TsStateWarningClick);
			// 
			// tsStateError
			// 
			this.tsStateError.Image = global::com.mivenia.gfx.Properties.Resources.Ampelrot;
			this.tsStateError.Name = "tsStateError";
			this.tsStateError.Size = new System.Drawing.Size(16, 17);
			this.tsStateError.ToolTipText = "Es gibt Fehler";
			this.tsStateError.Click += new System.EventHandler(this.TsStateErrorClick);
			// 
			// tsSpacer2
			// 
			this.tsSpacer2.Name = "tsSpacer2";
			this.tsSpacer2.Size = new System.Drawing.Size(13, 17);
			this.tsSpacer2.Text = "  ";
			// 
			// tsCurrentFile
			// 
			this.tsCurrentFile.Name = "tsCurrentFile";
			this.tsCurrentFile.Size = new System.Drawing.Size(22, 17);
			this.tsCurrentFile.Text = " ---";
			// 
			// tsSpacer
			// 
			this.tsSpacer.Name = "tsSpacer";
			this.tsSpacer.Size = new System.Drawing.Size(236, 17);
			this.tsSpacer.Spring = true;
			this.tsSpacer.Text = " ";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// tsNetworkConnected
			// 
			this.tsNetworkConnected.Image = global::com.mivenia.gfx.Properties.Resources.Connected;
			this.tsNetworkConnected.Name = "tsNetworkConnected";
			this.tsNetworkConnected.Size = new System.Drawing.Size(16, 17);
			this.tsNetworkConnected.ToolTipText = "Es besteht eine Verbindung zum Internet";
			// 
			// tsNetworkDisconnected
			// 
			this.tsNetworkDisconnected.Image = global::com.mivenia.gfx.Properties.Resources.disconnected;
			this.tsNetworkDisconnected.Name = "tsNetworkDisconnected";
			this.tsNetworkDisconnected.Size = new System.Drawing.Size(16, 17);
			this.tsNetworkDisconnected.ToolTipText = "Es besteht keine Verbindung zum Internet";
			// 
			// tsDiagnoseError
			// 
			this.tsDiagnoseError.Image = global::com.mivenia.gfx.Properties.Resources.TracingError;
			this.tsDiagnoseError.Name = "tsDiagnoseError";
			this.tsDiagnoseError.Size = new System.Drawing.Size(16, 17);
			this.tsDiagnoseError.ToolTipText = "Die Diagnosedatei ist zu groß";
			this.tsDiagnoseError.Click += new System.EventHandler(this.TsDiagnoseErrorClick);
			// 
			// tsDiagnoseWarning
			// 
			this.tsDiagnoseWarning.Image = global::com.mivenia.gfx.Properties.Resources.TracingWarning;
			this.tsDiagnoseWarning.Name = "tsDiagnoseWarning";
			this.tsDiagnoseWarning.Size = new System.Drawing.Size(16, 17);
			this.tsDiagnoseWarning.ToolTipText = "Die Diagnosedatei ist groß";
			this.tsDiagnoseWarning.Click += new System.EventHandler(this.TsDiagnoseWarningClick);
			// 
			// tsDiagnose
			// 
			this.tsDiagnose.Image = global::com.mivenia.gfx.Properties.Resources.Tracing;
			this.tsDiagnose.Name = "tsDiagnose";
			this.tsDiagnose.Size = new System.Drawing.Size(16, 17);
			this.tsDiagnose.ToolTipText = "Der Programmlauf wird protokolliert";
			this.tsDiagnose.Click += new System.EventHandler(this.TsDiagnoseClick);
			// 
			// imgWorking
			// 
			this.imgWorking.Image = ((System.Drawing.Image)(resources.GetObject("imgWorking.Image")));
			this.imgWorking.Location = new System.Drawing.Point(12, 5);
			this.imgWorking.Name = "imgWorking";
			this.imgWorking.Size = new System.Drawing.Size(16, 16);
			this.imgWorking.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.imgWorking.TabIndex = 45;
			this.imgWorking.TabStop = false;
			this.imgWorking.Visible = false;
			// 
			// btnMinimize
			// 
			this.btnMinimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMinimize.Image = global::com.mivenia.gfx.Properties.Resources.Minimize;
			this.btnMinimize.Location = new System.Drawing.Point(364, 5);
			this.btnMinimize.Name = "btnMinimize";
			this.btnMinimize.Size = new System.Drawing.Size(16, 16);
			this.btnMinimize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnMinimize.TabIndex = 43;
			this.btnMinimize.TabStop = false;
			this.btnMinimize.Click += new System.EventHandler(this.BtnMinimizeClick);
			// 
			// btnAbout
			// 
			this.btnAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAbout.Image = global::com.mivenia.gfx.Properties.Resources.Help;
			this.btnAbout.Location = new System.Drawing.Point(386, 5);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(16, 16);
			this.btnAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnAbout.TabIndex = 34;
			this.btnAbout.TabStop = false;
			this.btnAbout.Click += new System.EventHandler(this.BtnAboutClick);
			// 
			// btnSpeed
			// 
			this.btnSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSpeed.Image = ((System.Drawing.Image)(resources.GetObject("btnSpeed.Image")));
			this.btnSpeed.Location = new System.Drawing.Point(342, 5);
			this.btnSpeed.Name = "btnSpeed";
			this.btnSpeed.Size = new System.Drawing.Size(16, 16);
			this.btnSpeed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnSpeed.TabIndex = 47;
			this.btnSpeed.TabStop = false;
			this.btnSpeed.Click += new System.EventHandler(this.BtnSpeedClick);
			// 
			// btnNoSpeed
			// 
			this.btnNoSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNoSpeed.Image = ((System.Drawing.Image)(resources.GetObject("btnNoSpeed.Image")));
			this.btnNoSpeed.Location = new System.Drawing.Point(342, 5);
			this.btnNoSpeed.Name = "btnNoSpeed";
			this.btnNoSpeed.Size = new System.Drawing.Size(16, 16);
			this.btnNoSpeed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnNoSpeed.TabIndex = 48;
			this.btnNoSpeed.TabStop = false;
			this.btnNoSpeed.Visible = false;
			this.btnNoSpeed.Click += new System.EventHandler(this.BtnNoSpeedClick);
			// 
			// btnShowMetadata
			// 
			this.btnShowMetadata.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnShowMetadata.Image = ((System.Drawing.Image)(resources.GetObject("btnShowMetadata.Image")));
			this.btnShowMetadata.Location = new System.Drawing.Point(320, 5);
			this.btnShowMetadata.Name = "btnShowMetadata";
			this.btnShowMetadata.Size = new System.Drawing.Size(16, 16);
			this.btnShowMetadata.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnShowMetadata.TabIndex = 49;
			this.btnShowMetadata.TabStop = false;
			this.btnShowMetadata.Visible = false;
			this.btnShowMetadata.Click += new System.EventHandler(this.BtnShowMetadataClick);
			// 
			// _lblCurrentAction
			// 
			this._lblCurrentAction.AutoSize = true;
			this._lblCurrentAction.Location = new System.Drawing.Point(74, 8);
			this._lblCurrentAction.Name = "_lblCurrentAction";
			this._lblCurrentAction.Size = new System.Drawing.Size(0, 13);
			this._lblCurrentAction.TabIndex = 50;
			// 
			// txtCharset
			// 
			this.txtCharset.AutoSize = true;
			this.txtCharset.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.txtCharset.Location = new System.Drawing.Point(34, 8);
			this.txtCharset.Name = "txtCharset";
			this.txtCharset.Size = new System.Drawing.Size(34, 13);
			this.txtCharset.TabIndex = 51;
			this.txtCharset.Text = "UTF8";
			this.txtCharset.Click += new System.EventHandler(this.TxtCharsetClick);
			// 
			// comboCharset
			// 
			this.comboCharset.FormattingEnabled = true;
			this.comboCharset.Location = new System.Drawing.Point(37, 5);
			this.comboCharset.Name = "comboCharset";
			this.comboCharset.Size = new System.Drawing.Size(170, 21);
			this.comboCharset.TabIndex = 52;
			this.comboCharset.Visible = false;
			this.comboCharset.SelectedIndexChanged += new System.EventHandler(this.ComboCharsetSelectedIndexChanged);
			// 
			// DlgGfxMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(414, 340);
			this.Controls.Add(this._lblCurrentAction);
			this.Controls.Add(this.btnShowMetadata);
			this.Controls.Add(this.btnNoSpeed);
			this.Controls.Add(this.btnSpeed);
			this.Controls.Add(this._statusBar);
			this.Controls.Add(this.imgWorking);
			this.Controls.Add(this.btnMinimize);
			this.Controls.Add(this._imageViewer);
			this.Controls.Add(this.btnAbout);
			this.Controls.Add(this.txtCharset);
			this.Controls.Add(this.comboCharset);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "DlgGfxMain";
			this.Text = "mivenia Gfx Kernel";
			this._statusBar.ResumeLayout(false);
			this._statusBar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.imgWorking)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnMinimize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnAbout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnNoSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnShowMetadata)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.PictureBox btnAbout;
		private Atalasoft.Imaging.WinControls.WorkspaceViewer _imageViewer;
		private System.Windows.Forms.PictureBox btnMinimize;
		private System.Windows.Forms.PictureBox imgWorking;
		private System.Windows.Forms.StatusStrip _statusBar;
		private System.Windows.Forms.ToolStripStatusLabel tsSpacer;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripStatusLabel tsDiagnose;
		private System.Windows.Forms.ToolStripStatusLabel tsDiagnoseWarning;
		private System.Windows.Forms.ToolStripStatusLabel tsDiagnoseError;
		private System.Windows.Forms.ToolStripStatusLabel tsNetworkDisconnected;
		private System.Windows.Forms.ToolStripStatusLabel tsNetworkConnected;
		private System.Windows.Forms.ToolStripStatusLabel tsCurrentFile;
		private System.Windows.Forms.ToolStripStatusLabel tsStateOK;
		private System.Windows.Forms.ToolStripStatusLabel tsStateWarning;
		private System.Windows.Forms.ToolStripStatusLabel tsStateError;
		private System.Windows.Forms.ToolStripStatusLabel tsSpacer2;
		private System.Windows.Forms.PictureBox btnSpeed;
		private System.Windows.Forms.PictureBox btnNoSpeed;
		private System.Windows.Forms.PictureBox btnShowMetadata;
		private System.Windows.Forms.Label _lblCurrentAction;
		private System.Windows.Forms.Label txtCharset;
		private System.Windows.Forms.ComboBox comboCharset;
	}
}
