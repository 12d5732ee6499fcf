/*
 * Shows an About dialog for the video application. InitializeComponent builds a fixed-size window
 * with two images, a version line, a grid of labels and links, and three buttons. The constructor
 * then fills in the assembly version and attaches the key and load handlers. Every link handler
 * sends a fixed address to OpenLink, which checks the online flag set at construction. If the flag
 * is set it starts an external browser process; otherwise it shows a no-connection message. The
 * Diagnose button opens a second modal dialog, and Help and F1 both call the main window's static
 * help method.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using com.mivenia.framework.common.logging;

namespace com.mivenia.video.dialogs
{
    public class DlgAbout : Form
    {
        /// <summary>
        /// One logger is shared by all instances; each handler opens a tracer from it in a using
        /// block, so the trace scope ends when the handler returns.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgAbout));

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label _labelVersion;
        private Label label2;
        private TableLayoutPanel _layoutPanel;
        private Button btnClose;
        private Label _lblpixafe;
        private LinkLabel _linkKonzept;
        private Label _lblMobile;
        private LinkLabel _lblpixafeMobileWeb;
        private Label label3;
        private LinkLabel _lblDemoMobile;
        private LinkLabel _lblLinkWebserver;
        private LinkLabel _lblMiveniaForum;
        private Label label5;
        private LinkLabel _linkMiveniaEarth;
        private LinkLabel _linkPixafewww;
        private LinkLabel _linkPresse;
        private Label _lblPpt;
        private LinkLabel _lblLinkPPT;
        private LinkLabel _linkOnlinehilfe;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Label _lbl3264;
        private Button btnHilfe;
        private Label label4;
        private LinkLabel _lblLinkThesaurus;
        private LinkLabel _linkStudenten;
        private Button btnDiagnose;
        /// <summary>
        /// Set once in the constructor and read only by OpenLink to choose between launching a
        /// browser and showing the offline message.
        /// </summary>
        private readonly bool _bOnline;

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose (disposing true); during
        /// finalization only the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and places the product labels in column 0 of a 3-column, 6-row
        /// table, with their links in columns 1 and 2. Each LinkClicked event is wired to a handler
        /// below. Layout is suspended while controls are added and resumed at the end, so sizes are
        /// computed once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAbout));
            this.label1 = new System.Windows.Forms.Label();
            this._labelVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this._lblLinkWebserver = new System.Windows.Forms.LinkLabel();
            this._linkPixafewww = new System.Windows.Forms.LinkLabel();
            this._lblMiveniaForum = new System.Windows.Forms.LinkLabel();
            this._linkMiveniaEarth = new System.Windows.Forms.LinkLabel();
            this._lblMobile = new System.Windows.Forms.Label();
            this._lblpixafeMobileWeb = new System.Windows.Forms.LinkLabel();
            this._lblPpt = new System.Windows.Forms.Label();
            this._lblLinkPPT = new System.Windows.Forms.LinkLabel();
            this._lblDemoMobile = new System.Windows.Forms.LinkLabel();
            this._linkKonzept = new System.Windows.Forms.LinkLabel();
            this._linkPresse = new System.Windows.Forms.LinkLabel();
            this._linkOnlinehilfe = new System.Windows.Forms.LinkLabel();
            this._lblpixafe = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._lblLinkThesaurus = new System.Windows.Forms.LinkLabel();
            this._linkStudenten = new System.Windows.Forms.LinkLabel();
            this.btnClose = new System.Windows.Forms.Button();
            this._lbl3264 = new System.Windows.Forms.Label();
            this.btnHilfe = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnDiagnose = new System.Windows.Forms.Button();
            this._layoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(361, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "mivenia Video";
            // 
            // _labelVersion
            // 
            this._labelVersion.AutoSize = true;
            this._labelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelVersion.Location = new System.Drawing.Point(442, 90);
            this._labelVersion.Name = "_labelVersion";
            this._labelVersion.Size = new System.Drawing.Size(42, 13);
            this._labelVersion.TabIndex = 2;
            this._labelVersion.Text = "Version";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(361, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "(C) 2000 - 2012 mivenia GbR";
            // 
            // _layoutPanel
            // 
            this._layoutPanel.ColumnCount = 3;
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.42042F));
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.72973F));
            this._layoutPanel.Controls.Add(this.label4, 0, 5);
            this._layoutPanel.Controls.Add(this.label3, 0, 2);
            this._layoutPanel.Controls.Add(this._lblLinkWebserver, 1, 2);
            this._layoutPanel.Controls.Add(this._linkPixafewww, 1, 0);
            this._layoutPanel.Controls.Add(this._lblMiveniaForum, 2, 2);
            this._layoutPanel.Controls.Add(this._linkMiveniaEarth, 1, 1);
            this._layoutPanel.Controls.Add(this._lblMobile, 0, 3);
            this._layoutPanel.Controls.Add(this._lblpixafeMobileWeb, 1, 3);
            this._layoutPanel.Controls.Add(this._lblPpt, 0, 4);
            this._layoutPanel.Controls.Add(this._lblLinkPPT, 1, 4);
            this._layoutPanel.Controls.Add(this._lblDemoMobile, 2, 0);
            this._layoutPanel.Controls.Add(this._linkKonzept, 2, 1);
            this._layoutPanel.Controls.Add(this._linkPresse, 2, 3);
            this._layoutPanel.Controls.Add(this._linkOnlinehilfe, 2, 4);
            this._layoutPanel.Controls.Add(this._lblpixafe, 0, 0);
            this._layoutPanel.Controls.Add(this.label5, 0, 1);
            this._layoutPanel.Controls.Add(this._lblLinkThesaurus, 1, 5);
            this._layoutPanel.Controls.Add(this._linkStudenten, 2, 5);
            this._layoutPanel.Location = new System.Drawing.Point(362, 140);
            this._layoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._layoutPanel.Name = "_layoutPanel";
            this._layoutPanel.RowCount = 6;
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._layoutPanel.Size = new System.Drawing.Size(333, 98);
            this._layoutPanel.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0, 75);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "mivenia Thesaurus";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 30);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "mivenia Webserver";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLinkWebserver
            // 
            this._lblLinkWebserver.AutoSize = true;
            this._lblLinkWebserver.Location = new System.Drawing.Point(169, 30);
            this._lblLinkWebserver.Name = "_lblLinkWebserver";
            this._lblLinkWebserver.Size = new System.Drawing.Size(52, 13);
            this._lblLinkWebserver.TabIndex = 9;
            this._lblLinkWebserver.TabStop = true;
            this._lblLinkWebserver.Text = "Webseite";
            this._lblLinkWebserver.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkWebserverLinkClicked);
            // 
            // _linkPixafewww
            // 
            this._linkPixafewww.AutoSize = true;
            this._linkPixafewww.Location = new System.Drawing.Point(169, 0);
            this._linkPixafewww.Name = "_linkPixafewww";
            this._linkPixafewww.Size = new System.Drawing.Size(52, 13);
            this._linkPixafewww.TabIndex = 14;
            this._linkPixafewww.TabStop = true;
            this._linkPixafewww.Text = "Webseite";
            this._linkPixafewww.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkPixafewwwLinkClicked);
            // 
            // _lblMiveniaForum
            // 
            this._lblMiveniaForum.AutoSize = true;
            this._lblMiveniaForum.Location = new System.Drawing.Point(236, 30);
            this._lblMiveniaForum.Name = "_lblMiveniaForum";
            this._lblMiveniaForum.Size = new System.Drawing.Size(36, 13);
            this._lblMiveniaForum.TabIndex = 5;
            this._lblMiveniaForum.TabStop = true;
            this._lblMiveniaForum.Text = "Forum";
            this._lblMiveniaForum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblMiveniaForumLinkClicked);
            // 
            // _linkMiveniaEarth
            // 
            this._linkMiveniaEarth.AutoSize = true;
            this._linkMiveniaEarth.Location = new System.Drawing.Point(169, 15);
            this._linkMiveniaEarth.Name = "_linkMiveniaEarth";
            this._linkMiveniaEarth.Size = new System.Drawing.Size(52, 13);
            this._linkMiveniaEarth.TabIndex = 12;
            this._linkMiveniaEarth.TabStop = true;
            this._linkMiveniaEarth.Text = "Webseite";
            this._linkMiveniaEarth.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkMiveniaEarthLinkClicked);
            // 
            // _lblMobile
            // 
            this._lblMobile.AutoSize = true;
            this._lblMobile.Location = new System.Drawing.Point(0, 45);
            this._lblMobile.Margin = new System.Windows.Forms.Padding(0);
            this._lblMobile.Name = "_lblMobile";
            this._lblMobile.Size = new System.Drawing.Size(68, 13);
            this._lblMobile.TabIndex = 2;
            this._lblMobile.Text = "mivenia mobile";
            this._lblMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblpixafeMobileWeb
            // 
            this._lblpixafeMobileWeb.AutoSize = true;
            this._lblpixafeMobileWeb.Location = new System.Drawing.Point(169, 45);
            this._lblpixafeMobileWeb.Name = "_lblpixafeMobileWeb";
            this._lblpixafeMobileWeb.Size = new System.Drawing.Size(52, 13);
            this._lblpixafeMobileWeb.TabIndex = 3;
            this._lblpixafeMobileWeb.TabStop = true;
            this._lblpixafeMobileWeb.Text = "Webseite";
            this._lblpixafeMobileWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblpixafeMobileWebLinkClicked);
            // 
            // _lblPpt
            // 
            this._lblPpt.AutoSize = true;
            this._lblPpt.Location = new System.Drawing.Point(0, 60);
            this._lblPpt.Margin = new System.Windows.Forms.Padding(0);
            this._lblPpt.Name = "_lblPpt";
            this._lblPpt.Size = new System.Drawing.Size(95, 13);
            this._lblPpt.TabIndex = 6;
            this._lblPpt.Text = "mivenia Power Point";
            this._lblPpt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLinkPPT
            // 
            this._lblLinkPPT.AutoSize = true;
            this._lblLinkPPT.Location = new System.Drawing.Point(169, 60);
            this._lblLinkPPT.Name = "_lblLinkPPT";
            this._lblLinkPPT.Size = new System.Drawing.Size(52, 13);
            this._lblLinkPPT.TabIndex = 7;
            this._lblLinkPPT.TabStop = true;
            this._lblLinkPPT.Text = "Webseite";
            this._lblLinkPPT.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkPptLinkClicked);
            // 
            // _lblDemoMobile
            // 
            this._lblDemoMobile.AutoSize = true;
            this._lblDemoMobile.Location = new System.Drawing.Point(236, 0);
            this._lblDemoMobile.Name = "_lblDemoMobile";
            this._lblDemoMobile.Size = new System.Drawing.Size(56, 13);
            this._lblDemoMobile.TabIndex = 4;
            this._lblDemoMobile.TabStop = true;
            this._lblDemoMobile.Text = "Demofilme";
            this._lblDemoMobile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblDemoMobileLinkClicked);
            // 
            // _linkKonzept
            // 
            this._linkKonzept.AutoSize = true;
            this._linkKonzept.Location = new System.Drawing.Point(236, 15);
            this._linkKonzept.Name = "_linkKonzept";
            this._linkKonzept.Size = new System.Drawing.Size(46, 13);
            this._linkKonzept.TabIndex = 1;
            this._linkKonzept.TabStop = true;
            this._linkKonzept.Text = "Konzept";
            this._linkKonzept.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkKonzeptLinkClicked);
            // 
            // _linkPresse
            // 
            this._linkPresse.AutoSize = true;
            this._linkPresse.Location = new System.Drawing.Point(236, 45);
            this._linkPresse.Name = "_linkPresse";
            this._linkPresse.Size = new System.Drawing.Size(77, 13);
            this._linkPresse.TabIndex = 13;
            this._linkPresse.TabStop = true;
            this._linkPresse.Text = "Pressestimmen";
            this._linkPresse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkPresseLinkClicked);
            // 
            // _linkOnlinehilfe
            // 
            this._linkOnlinehilfe.AutoSize = true;
            this._linkOnlinehilfe.Location = new System.Drawing.Point(236, 60);
            this._linkOnlinehilfe.Name = "_linkOnlinehilfe";
            this._linkOnlinehilfe.Size = new System.Drawing.Size(56, 13);
            this._linkOnlinehilfe.TabIndex = 15;
            this._linkOnlinehilfe.TabStop = true;
            this._linkOnlinehilfe.Text = "Onlinehilfe";
            this._linkOnlinehilfe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkOnlinehilfeLinkClicked);
            // 
            // _lblpixafe
            // 
            this._lblpixafe.AutoSize = true;
            this._lblpixafe.Location = new System.Drawing.Point(0, 0);
            this._lblpixafe.Margin = new System.Windows.Forms.Padding(0);
            this._lblpixafe.Name = "_lblpixafe";
            this._lblpixafe.Size = new System.Drawing.Size(138, 13);
            this._lblpixafe.TabIndex = 0;
            this._lblpixafe.Text = "mivenia - die Bilderdatenbank";
            this._lblpixafe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(0, 15);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "mivenia Earth";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblLinkThesaurus
            // 
            this._lblLinkThesaurus.AutoSize = true;
            this._lblLinkThesaurus.Location = new System.Drawing.Point(169, 75);
            this._lblLinkThesaurus.Name = "_lblLinkThesaurus";
            this._lblLinkThesaurus.Size = new System.Drawing.Size(52, 13);
            this._lblLinkThesaurus.TabIndex = 16;
            this._lblLinkThesaurus.TabStop = true;
            this._lblLinkThesaurus.Text = "Webseite";
            this._lblLinkThesaurus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblLinkThesaurusLinkClicked);
            // 
            // _linkStudenten
            // 
            this._linkStudenten.AutoSize = true;
            this._linkStudenten.Location = new System.Drawing.Point(236, 75);
            this._linkStudenten.Name = "_linkStudenten";
            this._linkStudenten.Size = new System.Drawing.Size(90, 13);
            this._linkStudenten.TabIndex = 17;
            this._linkStudenten.TabStop = true;
            this._linkStudenten.Text = "Studentenversion";
            this._linkStudenten.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkStudentenLinkClicked);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(613, 259);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(82, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Schließen";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // _lbl3264
            // 
            this._lbl3264.AutoSize = true;
            this._lbl3264.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lbl3264.Location = new System.Drawing.Point(661, 103);
            this._lbl3264.Name = "_lbl3264";
            this._lbl3264.Size = new System.Drawing.Size(34, 13);
            this._lbl3264.TabIndex = 11;
            this._lbl3264.Text = "32 Bit";
            // 
            // btnHilfe
            // 
            this.btnHilfe.Location = new System.Drawing.Point(525, 259);
            this.btnHilfe.Name = "btnHilfe";
            this.btnHilfe.Size = new System.Drawing.Size(82, 23);
            this.btnHilfe.TabIndex = 12;
            this.btnHilfe.Text = "Hilfe";
            this.btnHilfe.UseVisualStyleBackColor = true;
            this.btnHilfe.Click += new System.EventHandler(this.BtnHilfeClick);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = com.mivenia.video.Properties.Resources.PlakatMIVENIA2;
            this.pictureBox2.Location = new System.Drawing.Point(12, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(339, 270);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(362, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(260, 72);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // btnDiagnose
            // 
            this.btnDiagnose.Location = new System.Drawing.Point(437, 259);
            this.btnDiagnose.Name = "btnDiagnose";
            this.btnDiagnose.Size = new System.Drawing.Size(82, 23);
            this.btnDiagnose.TabIndex = 13;
            this.btnDiagnose.Text = "Diagnose";
            this.btnDiagnose.UseVisualStyleBackColor = true;
            this.btnDiagnose.Click += new System.EventHandler(this.BtnDiagnoseClick);
            // 
            // DlgAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(712, 296);
            this.Controls.Add(this.btnDiagnose);
            this.Controls.Add(this.btnHilfe);
            this.Controls.Add(this._lbl3264);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this._layoutPanel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._labelVersion);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAbout";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Über mivenia Video";
            this._layoutPanel.ResumeLayout(false);
            this._layoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// online decides for the dialog's whole lifetime whether link clicks may open web pages.
        /// </summary>
        public DlgAbout(bool online)
        {
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();

                
                // With KeyPreview on, the form sees Escape and F1 before the focused child control
                // does.
                KeyPreview = true;
                KeyDown += DlgAboutBoxKeyDown;
                Load += DlgAboutBoxLoad;
                // Enter triggers btnClose, whose DialogResult of OK ends a modal ShowDialog call.
                AcceptButton = btnClose;
                _bOnline = online;
                
                _labelVersion.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                _lbl3264.Text = "32 Bit";
            }

        }
        /// <summary>
        /// Tooltips are attached on Load, after the constructor has created every control.
        /// </summary>
        void DlgAboutBoxLoad(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                ApplyToolTips();
            }
        }

        private void ApplyToolTips()
        {
            using (LogManager.GetTracer(Logger))
            {
                ToolTip tp = new ToolTip();

                // ShowAlways lets the tips appear even when the form is not the active window.
                tp.ShowAlways = true;
                tp.SetToolTip(btnDiagnose, "Diagnosedaten anzeigen");
                tp.SetToolTip(btnHilfe, "Onlinehilfe zu mivenia Video");
                tp.SetToolTip(btnClose, "Dialog schließen");
            }
        }
        private void OpenLink(string url)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The flag is fixed when the dialog is created and is not re-checked at click
                // time.
                if (_bOnline)
                {
                    System.Diagnostics.Process.Start("IExplore.exe", url);
                }
                else
                {
                    MessageBox.Show("Es besteht keine Internetverbindung." + Environment.NewLine + "Ohne Internetverbindung kann auf die gewünschte Webseite nicht zugrgriffen werden.",
                                    "Keine Internetverbindung",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                }
            }
        }
        /// <summary>
        /// The two checks are independent. Escape closes the dialog, and F1 opens the same help
        /// page as the Help button.
        /// </summary>
        void DlgAboutBoxKeyDown(object sender, KeyEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (e.KeyCode == Keys.Escape)
                {
                    Close();
                }
                if (e.KeyCode == Keys.F1)
                {
                    DlgVideoconverterMain.ShowOnlineHelp("elbeLio.htm");
                }
            }
        }

        /// <summary>
        /// Each link handler differs only in the page address it passes to OpenLink.
        /// </summary>
        void LinkPixafewwwLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example");
        }
        void LblDemoMobileLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/_demo.html");
        }
        void LinkKonzeptLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/_konzept.html");
        }
        void LblMiveniaForumLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/_forum.html");
        }
        void LinkPresseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/ref.html");
        }
        void LinkOnlinehilfeLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/earth/hilfe/inhalt.htm");
        }
        void LblLinkPptLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/_ppt.html");
        }
        void LblpixafeMobileWebLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/_mobile.html");
        }
        void LblLinkWebserverLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/webserver.html");
        }
        void LinkMiveniaEarthLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/_earth.html");
        }
        void LblLinkThesaurusLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/_thesaurus.html");
        }
        void LinkStudentenLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://www.photo-vendor.example/produkte/editionen/universityedition.html");
        }
        void BtnDiagnoseClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DlgDiagnose dg = new DlgDiagnose();
                // ShowDialog blocks here until the diagnose dialog is closed.
                dg.ShowDialog();
            }
        }
        void BtnOkClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                Close();
            }
        }
        void BtnHilfeClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                DlgVideoconverterMain.ShowOnlineHelp("elbeLio.htm");
            }
        }
    }
}
