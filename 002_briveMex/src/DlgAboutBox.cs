/*
 * Shows a fixed-size "about" dialog for the backup program. It displays the executing assembly's
 * version, two pictures, and a three-column grid of labels and link labels; each link opens one
 * fixed web page in Internet Explorer. Escape, the Schließen button or the Enter key close the
 * form. F1 and the Hilfe button open the help page "backup.htm" through DlgBackup.ShowOnlineHelp.
 * The Assembly* properties read the assembly's attributes and fall back to an empty string or the
 * file name when an attribute is missing.
 */
#region Using directives

using System;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

#endregion

namespace briveMex
{
	/// <summary>
	/// Summary description for DlgAboutBox.
	/// </summary>
	internal class DlgAboutBox : System.Windows.Forms.Form
	{
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and the null check in
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _labelVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel _layoutPanel;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Label _lblpixafe;
        private System.Windows.Forms.LinkLabel _linkKonzept;
        private System.Windows.Forms.Label _lblMobile;
        private System.Windows.Forms.LinkLabel _lblpixafeMobileWeb;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel _lblDemoMobile;
        private System.Windows.Forms.LinkLabel _lblLinkWebserver;
        private System.Windows.Forms.LinkLabel _lblMiveniaForum;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.LinkLabel _linkMiveniaEarth;
        private System.Windows.Forms.LinkLabel _linkPixafewww;
        private System.Windows.Forms.LinkLabel _linkPresse;
        private System.Windows.Forms.Label _lblPpt;
        private System.Windows.Forms.LinkLabel _lblLinkPPT;
        private System.Windows.Forms.LinkLabel _linkOnlinehilfe;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Button button1;

        private bool _bOnline;

        /// <summary>
        /// Releases the component container only on an explicit dispose; the finalizer path
        /// (disposing false) goes straight to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgAboutBox));
            this.label1 = new System.Windows.Forms.Label();
            this._labelVersion = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._layoutPanel = new System.Windows.Forms.TableLayoutPanel();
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
            this._btnOK = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this._layoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(318, 132);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "mivenia Backup";
            // 
            // _labelVersion
            // 
            this._labelVersion.AutoSize = true;
            this._labelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._labelVersion.Location = new System.Drawing.Point(411, 132);
            this._labelVersion.Name = "_labelVersion";
            this._labelVersion.Size = new System.Drawing.Size(42, 13);
            this._labelVersion.TabIndex = 2;
            this._labelVersion.Text = "Version";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(318, 145);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "(C) 2010 mivenia GbR";
            // 
            // _layoutPanel
            // 
            this._layoutPanel.ColumnCount = 3;
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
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
            this._layoutPanel.Location = new System.Drawing.Point(319, 191);
            this._layoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._layoutPanel.Name = "_layoutPanel";
            this._layoutPanel.RowCount = 5;
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this._layoutPanel.Size = new System.Drawing.Size(333, 85);
            this._layoutPanel.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 34);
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
            this._lblLinkWebserver.Location = new System.Drawing.Point(169, 34);
            this._lblLinkWebserver.Name = "_lblLinkWebserver";
            this._lblLinkWebserver.Size = new System.Drawing.Size(52, 13);
            this._lblLinkWebserver.TabIndex = 9;
            this._lblLinkWebserver.TabStop = true;
            this._lblLinkWebserver.Text = "Webseite";
            this._lblLinkWebserver.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblLinkWebserver_LinkClicked);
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
            this._linkPixafewww.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkPixafewww_LinkClicked);
            // 
            // _lblMiveniaForum
            // 
            this._lblMiveniaForum.AutoSize = true;
            this._lblMiveniaForum.Location = new System.Drawing.Point(252, 34);
            this._lblMiveniaForum.Name = "_lblMiveniaForum";
            this._lblMiveniaForum.Size = new System.Drawing.Size(36, 13);
            this._lblMiveniaForum.TabIndex = 5;
            this._lblMiveniaForum.TabStop = true;
            this._lblMiveniaForum.Text = "Forum";
            this._lblMiveniaForum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblMiveniaForum_LinkClicked);
            // 
            // _linkMiveniaEarth
            // 
            this._linkMiveniaEarth.AutoSize = true;
            this._linkMiveniaEarth.Location = new System.Drawing.Point(169, 17);
            this._linkMiveniaEarth.Name = "_linkMiveniaEarth";
            this._linkMiveniaEarth.Size = new System.Drawing.Size(52, 13);
            this._linkMiveniaEarth.TabIndex = 12;
            this._linkMiveniaEarth.TabStop = true;
            this._linkMiveniaEarth.Text = "Webseite";
            this._linkMiveniaEarth.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkMiveniaEarth_LinkClicked);
            // 
            // _lblMobile
            // 
            this._lblMobile.AutoSize = true;
            this._lblMobile.Location = new System.Drawing.Point(0, 51);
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
            this._lblpixafeMobileWeb.Location = new System.Drawing.Point(169, 51);
            this._lblpixafeMobileWeb.Name = "_lblpixafeMobileWeb";
            this._lblpixafeMobileWeb.Size = new System.Drawing.Size(52, 13);
            this._lblpixafeMobileWeb.TabIndex = 3;
            this._lblpixafeMobileWeb.TabStop = true;
            this._lblpixafeMobileWeb.Text = "Webseite";
            this._lblpixafeMobileWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblpixafeMobileWeb_LinkClicked);
            // 
            // _lblPpt
            // 
            this._lblPpt.AutoSize = true;
            this._lblPpt.Location = new System.Drawing.Point(0, 68);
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
            this._lblLinkPPT.Location = new System.Drawing.Point(169, 68);
            this._lblLinkPPT.Name = "_lblLinkPPT";
            this._lblLinkPPT.Size = new System.Drawing.Size(52, 13);
            this._lblLinkPPT.TabIndex = 7;
            this._lblLinkPPT.TabStop = true;
            this._lblLinkPPT.Text = "Webseite";
            this._lblLinkPPT.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblLinkPPT_LinkClicked);
            // 
            // _lblDemoMobile
            // 
            this._lblDemoMobile.AutoSize = true;
            this._lblDemoMobile.Location = new System.Drawing.Point(252, 0);
            this._lblDemoMobile.Name = "_lblDemoMobile";
            this._lblDemoMobile.Size = new System.Drawing.Size(56, 13);
            this._lblDemoMobile.TabIndex = 4;
            this._lblDemoMobile.TabStop = true;
            this._lblDemoMobile.Text = "Demofilme";
            this._lblDemoMobile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblDemoMobile_LinkClicked);
            // 
            // _linkKonzept
            // 
            this._linkKonzept.AutoSize = true;
            this._linkKonzept.Location = new System.Drawing.Point(252, 17);
            this._linkKonzept.Name = "_linkKonzept";
            this._linkKonzept.Size = new System.Drawing.Size(46, 13);
            this._linkKonzept.TabIndex = 1;
            this._linkKonzept.TabStop = true;
            this._linkKonzept.Text = "Konzept";
            this._linkKonzept.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkKonzept_LinkClicked);
            // 
            // _linkPresse
            // 
            this._linkPresse.AutoSize = true;
            this._linkPresse.Location = new System.Drawing.Point(252, 51);
            this._linkPresse.Name = "_linkPresse";
            this._linkPresse.Size = new System.Drawing.Size(77, 13);
            this._linkPresse.TabIndex = 13;
            this._linkPresse.TabStop = true;
            this._linkPresse.Text = "Pressestimmen";
            this._linkPresse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkPresse_LinkClicked);
            // 
            // _linkOnlinehilfe
            // 
            this._linkOnlinehilfe.AutoSize = true;
            this._linkOnlinehilfe.Location = new System.Drawing.Point(252, 68);
            this._linkOnlinehilfe.Name = "_linkOnlinehilfe";
            this._linkOnlinehilfe.Size = new System.Drawing.Size(56, 13);
            this._linkOnlinehilfe.TabIndex = 15;
            this._linkOnlinehilfe.TabStop = true;
            this._linkOnlinehilfe.Text = "Onlinehilfe";
            this._linkOnlinehilfe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._linkOnlinehilfe_LinkClicked);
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
            this.label5.Location = new System.Drawing.Point(0, 17);
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(63, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "mivenia Earth";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _btnOK
            // 
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(524, 289);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(128, 23);
            this._btnOK.TabIndex = 8;
            this._btnOK.Text = "Schließen";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(322, 12);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(329, 108);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::briveMex.Properties.Resources.PlakatMIVENIA2;
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(300, 299);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(390, 289);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(128, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "Hilfe";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DlgAboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(661, 326);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this._layoutPanel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._labelVersion);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgAboutBox";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Über mivenia Backup";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DlgAboutBox_KeyDown);
            this._layoutPanel.ResumeLayout(false);
            this._layoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The online flag is read only by _miveniaWebsite_LinkClicked; the other link handlers
        /// open their pages without checking it.
        /// </summary>
        public DlgAboutBox(bool online)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // With KeyPreview on, DlgAboutBox_KeyDown sees keys before the focused control, so
            // Escape and F1 still work while a link label has focus.
            this.KeyPreview = true;

            // Pressing Enter clicks _btnOK, which closes the form.
            this.AcceptButton = _btnOK;
            
            // The flag is set once here and never changed afterwards.
            _bOnline = online;

            // Version.ToString gives all four assembly version parts as
            // major.minor.build.revision, each separated by a dot.
            _labelVersion.Text = "Version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// Uses the first AssemblyTitleAttribute if its title is not empty. Otherwise it returns
		/// the assembly's file name without extension, so a code base ending in "briveMex.exe"
		/// yields "briveMex".
		/// </summary>
		public string AssemblyTitle
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (attributes.Length > 0)
				{
					AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
					if (titleAttribute.Title != "")
						return titleAttribute.Title;
				}
				// CodeBase is a file URI, but GetFileNameWithoutExtension only looks at the text
				// after the last slash, so the URI form does not matter here.
				return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
			}
		}

		public string AssemblyVersion
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		/// <summary>
		/// This and the following attribute properties return an empty string when the attribute is
		/// absent, and otherwise the value of the first one found.
		/// </summary>
		public string AssemblyDescription
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}

		public string AssemblyProduct
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}

		public string AssemblyCopyright
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}

		public string AssemblyCompany
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}

        /// <summary>
        /// The two key checks are independent; Escape closes the form and F1 opens help without
        /// closing it.
        /// </summary>
        private void DlgAboutBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                this.Close();
            }
            
            if (e.KeyCode == Keys.F1)
            {
                DlgBackup.ShowOnlineHelp("backup.htm");
            }
        }

        /// <summary>
        /// When the dialog was created offline, a click here does nothing.
        /// </summary>
        private void _miveniaWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (_bOnline) 
            { 
                System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example"); 
            }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each link handler passes its page address as the argument to IExplore.exe. If
        /// Process.Start cannot launch that program, it throws, and none of these handlers catch
        /// the exception.
        /// </summary>
        private void _linkPixafewww_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example");
        }

        private void _lblDemoMobile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/_demo.html");
        }

        private void _linkKonzept_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/_konzept.html");
        }

        private void _lblMiveniaForum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/_forum.html");
        }

        private void _linkPresse_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/ref.html");
        }

        private void _linkOnlinehilfe_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/earth/hilfe/inhalt.htm");
        }

        private void _lblLinkPPT_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/_ppt.html");
        }

        private void _lblpixafeMobileWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/_mobile.html");
        }

        private void _lblLinkWebserver_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/webserver.html");
        }

        private void _linkMiveniaEarth_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore.exe", "http://www.mivenia.example/_earth.html");
        }

        /// <summary>
        /// Because this button's DialogResult is OK, a dialog opened with ShowDialog also closes
        /// after the help page is requested.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DlgBackup.ShowOnlineHelp("backup.htm");
        }

	}
}
