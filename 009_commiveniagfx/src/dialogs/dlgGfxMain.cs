/*
 * Serves image requests that arrive as '#'-separated text on a Windows mailslot and answers each
 * one on a second mailslot. The constructor names both slots, and FormLoad starts a
 * BackgroundWorker whose loop in ServerTransaction reads each message. ServerCall maps the leading
 * function name to a code, and Answer dispatches to one Do* method, which walks the arguments with
 * NextArg and builds a '#'-separated reply for MailSlotWriteMessage. The Do* methods zoom, rotate,
 * annotate and convert images through the Atalasoft viewer and TransformImage, and read or write
 * EXIF, IPTC, XMP and shell file properties. Worker-thread code reaches the window only through
 * BeginInvoke helpers such as ShowWorking, SetLabel, ShowGfx and SetFastExif, and RegistryLock
 * serializes registry access. State carried between calls includes the current image path and
 * type, the fast-EXIF flag reread before every request, and static code-page settings that
 * DetermineIptcCodePage leaves for CleanString.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;
using System.Xml;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Tiff;
using Atalasoft.Imaging.Metadata;
using Atalasoft.Imaging.Drawing;
using Atalasoft.Imaging.ColorManagement;
using Atalasoft.Imaging.ImageProcessing;
using Atalasoft.Imaging.ImageProcessing.Transforms;
using Atalasoft.Imaging.WinControls;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.gfx.main;
using com.mivenia.gfx.xmp;
using com.mivenia.metadata;
using com.mivenia.video.dialogs;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using Shell32;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace com.mivenia.gfx.dialogs
{
	public partial class DlgGfxMain : Form
	{
		#region Logging fields
		private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgGfxMain));
		#endregion

		#region Private constants
		/// <summary>
		/// Prefix for shell extended-property names. GetExtendedProperty appends a numeric property
		/// id to it, and the trailing space separates the set id from that number.
		/// </summary>
		private const string SummaryInformationFmtId = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9} ";

		/// <summary>
		/// Function names a request may carry before its first '#'. ServerCall compares them
		/// exactly and case-sensitively, so a request starting "Zoom#" counts as unknown.
		/// </summary>
		private const string ServerCallZoom = "zoom";
		private const string ServerCallGetImageAttributes = "getImageAttributes";
		private const string ServerCallGetImageHasGPSData = "getImageHasGPSData";
		private const string ServerCallTimeshiftExif = "timeshiftExif";
		private const string ServerCallGetImageattributesAndZoom = "getImageAttribsAndzoom";
		private const string ServerCallRotate = "rotate";
		private const string ServerCallAnnotate = "annotate";
		private const string ServerCallCvtTif = "convertTIF";
		private const string ServerCallCvtRaw = "convertRAW";
		private const string ServerCallIptc = "writeIPTC";

		private const string ServerCallGetExif = "getEXIFData";
		private const string ServerCallGetIptc = "getIPTCData";
		private const string ServerCallShutdown = "shutdown";

		/// <summary>
		/// Codes returned by ServerCall and by the Do* methods. FunctionCodeOk and FunctionCodeZoom
		/// share the value 0. ServerTransaction only compares Answer's result with
		/// FunctionCodeIpcError and FunctionCodeShutdown, and ShowWorking receives ServerCall's
		/// code rather than Answer's, so the two uses never meet.
		/// </summary>
		private const int FunctionCodeOk = 0;
		private const int FunctionCodeZoom = 0;
		private const int FunctionCodeGetImageAttributes = 1;
		private const int FunctionCodeGetimageattributesandzoom = 2;
		private const int FunctionCodeRotate = 3;
		private const int FunctionCodeShutdown = 4;
		private const int FunctionCodeUnknown = 5;
		private const int FunctionCodeAnnotate = 6;
		private const int FunctionCodeCvtTif = 7;
		private const int FunctionCodeWriteIptc = 8;
		private const int FunctionCodeGetExifData = 9;
		private const int FunctionCodeCvtRaw = 10;
		private const int FunctionCodeGetIptcData = 11;
	    private const int FunctionCodegetImageHasGPSData = 12;
	    private const int FunctionCodetimeshiftExif = 13;
		/// <summary>
		/// Returned for an unknown function name or missing arguments. ServerTransaction then
		/// replaces the reply with the bare text "Error".
		/// </summary>
		private const int FunctionCodeIpcError = 99;
		
		/// <summary>
		/// Key under HKEY_CURRENT_USER. Both values below are read as strings and count as set only
		/// when they equal "Ja", ignoring case.
		/// </summary>
		private const string MiveniaRegistryKey = "Software\\VB and VBA Program Settings\\PictureDB\\picdb";
		private const string MiveniaFastExifSetting = "GeoDatenPruefen";
	    private const string MiveniaKeepAliveSetting = "KeepAlive";
		// The worker reads these settings while the window writes them. Mono's registry loses values
		// when two threads open the same key at once, so each access holds this lock.
		private static readonly object RegistryLock = new object();

		/// <summary>
		/// Upper bound, in characters, for an outgoing message. MailSlotWriteMessage refuses longer
		/// ones, and DoGetIptcData turns a longer reply into its error text.
		/// </summary>
		private const int MaxMsgSize = 5000;
		/// <summary>
		/// Milliseconds to wait between idle polls of the mailslot and between read or write
		/// retries.
		/// </summary>
		private const int Sleep = 1;

		/// <summary>
		/// Tolerance RotateExifData uses when it compares the requested angle with 90 or -90
		/// degrees. An angle of -90.0004 still counts as -90.
		/// </summary>
		private const double Epsilon = 0.001;

		/// <summary>
		/// Win32 mailslot namespace. The constructor appends the slot name given at start-up.
		/// </summary>
		private const string Slot = @"\\.\mailslot\";
		private const string ErrorDetails = "Details finden Sie in der Diagnose des Gfx-Kernels.";
		/// <summary>
		/// IPTC dataset numbers for record 2. DoGetIptcData switches on them when reading and
		/// TransferIptcData uses them when writing. DetermineIptcCodePage reuses the value 90 for
		/// record 1.
		/// </summary>
		private const int IptcObjectName = 5;
		private const int IptcEditState = 7;
		private const int IptcPriority = 10;
		private const int IptcCategory = 15;
		private const int IptcSupplementalCategories = 20;
		private const int IptcFixtureIdentifier = 22;
		private const int IptcKeyword = 25;
		private const int IptcDateReleased = 30;
		private const int IptcTimeReleased = 35;
		private const int IptcSpecialInstructions = 40;
		private const int IptcRefrenceService = 45;
		private const int IptcRefrenceDate = 47;
		private const int IptcRefrenceNumber = 50;
		private const int IptcDateCreated = 55;
		private const int IptcTimeCreated = 60;
		private const int IptcProgramCreated = 65;
		private const int IptcProgramversionCreated = 70;
		private const int IptcObjectCycle = 75;
		private const int IptcByline = 80;
		private const int IptcBylineTitle = 85;
		private const int IptcCity = 90;
		private const int IptcState = 95;
		private const int IptcCountryCode = 100;
		private const int IptcCountry = 101;
		private const int IptcOriginalTransmissionReference = 103;
		private const int IptcHeadline = 105;
		private const int IptcCredits = 110;
		private const int IptcSource = 115;
		private const int IptcCopyrightNotice = 116;
		private const int IptcCaption = 120;
		private const int IptcLocalCaption = 121;
		private const int IptcCaptionWriter = 122;

	    #endregion

		#region Private Structures / Classes

		/// <summary>
		/// Wraps a TiffTag to show readable text for its ID and data, copying ID, data and type
		/// from the wrapped tag.
		/// </summary>
		public class TiffTagExtended : TiffTag
		{
			public TiffTagExtended(TiffTag tag) :
				base(tag.ID, tag.Data, tag.Type)
			{
			
			}

			public string TagDescription
			{
				get
				{
					// Uses the TiffTagID enum name when the numeric ID is a defined member,
					// otherwise the number itself, so unknown tags still get a label.
					if (Enum.IsDefined(typeof(TiffTagID), base.ID))
					{
						return ((TiffTagID)base.ID).ToString(CultureInfo.InvariantCulture);
					}
					return base.ID.ToString(CultureInfo.InvariantCulture);
				}
			}

			public string DataString
			{
				get
				{
                    string ret = "";
                    // Array data shows only its first eight elements joined by ", ", with "..."
                    // appended when more exist. Ten values 1 to 10 give "1, 2, 3, 4, 5, 6, 7,
                    // 8...". An empty array gives "".
                    if (Data.GetType().IsArray)
                    {
                        Array a = (Array)Data;
                        int stop = Math.Min(a.Length, 8);
                        for (int i = 0; i < stop; ++i)
                        {
                            ret += a.GetValue(i).ToString();
                            if (i != stop - 1) ret += ", ";
                        }
                        if (a.Length > 8) ret += "...";
                    }
                    else
                    {
                        ret = Data.ToString();
                    }
                    return ret;
				}
				set
				{
				    if (Data.GetType().IsArray)
				    {
				        Logger.Error("Editing of array tag items is not implemented.");
				    }
				    Data = value;
				}
			}
		}

		/// <summary>
		/// Typed list of TiffTagExtended kept in CollectionBase's InnerList. The constructor that
		/// takes a TiffTagCollection wraps each tag in order.
		/// </summary>
		public class TiffTagExtendedCollection : CollectionBase
		{
			public TiffTagExtendedCollection()
			{
			}

			public TiffTagExtendedCollection(TiffTagCollection tags)
			{
				foreach (TiffTag tag in tags)
				{
					this.InnerList.Add(new TiffTagExtended(tag));
				}
			}

			public TiffTagExtended this[int index]
			{
				get
				{
					return ((TiffTagExtended)(this.InnerList[index]));
				}
			}

			public void CopyTo(TiffTagExtended[] tags, int index)
			{
				for (int i = index; (i < this.Count); i = (i + 1))
				{
					tags[i] = ((TiffTagExtended)(this.InnerList[(i + index)]));
				}
			}

			public void Add(TiffTagExtended tag)
			{
				this.InnerList.Add(tag);
			}

			public void Remove(TiffTagExtended tag)
			{
				this.InnerList.Remove(tag);
			}

			public int IndexOf(TiffTagExtended tag)
			{
				return this.InnerList.IndexOf(tag);
			}

			public void Insert(int index, TiffTagExtended source)
			{
				this.InnerList.Insert(index, source);
			}

			public bool Contains(TiffTagExtended source)
			{
				return this.InnerList.Contains(source);
			}
		}

		/// <summary>
		/// Carries the text, font, color and position used for drawing in DoAnnotate, on top of the
		/// TextFormat layout settings it inherits. Smoothing level and font quality are constants,
		/// the same for every instance.
		/// </summary>
		private class TextParameters : TextFormat
		{
			private string _text = "mivenia GbR";
			private Font _font = new Font("Verdana", 32);
			private Color _fillColor = Color.Black;
			private const Double _smoothingLevel = 20f;
			private const FontQuality Quality = FontQuality.AntiAliased;
			private Point _position = Point.Empty;

		
			public string Text
			{
				get { return _text; }
				set { _text = value; }
			}

			public Font Font
			{
				get { return _font; }
				// The instance owns its font: assigning a new one disposes the previous one. This
				// lets DoAnnotate assign a fresh font at every step of its size search without
				// piling up undisposed fonts. A font handed in here must not be disposed elsewhere
				// while still in use.
				set
				{
					if (_font != null)
						_font.Dispose();
					_font = value;
				}
			}

			[Description("The color of the text.")]
			public Color Color
			{
				get { return _fillColor; }
				set { _fillColor = value; }
			}

			public static Double SmoothingLevel
			{
				get { return _smoothingLevel; }
			}

			public TextFormat GetTextFormat()
			{
				// Builds a plain TextFormat from the inherited alignment, angle and character
				// spacing. This is the form DoAnnotate passes to Canvas.DrawText.
				TextFormat retVal = new TextFormat(Alignment, Angle, InterCharacterSpace);
				
				return retVal;
			}

			[Description("The top/left position to place the text.\nThis is ignored is a selection is visible.")]
			public Point Position
			{
				get { return _position; }
				set { _position = value; }
			}

			public static FontQuality FontQuality
			{
				get { return Quality; }
			}
		}

		#endregion

		#region Private Delegates

		/// <summary>
		/// Delegates used to repost a call through Control.BeginInvoke, so a method called from the
		/// worker thread runs again on the UI thread with the same arguments.
		/// </summary>
		private delegate void SetShowWorkingDelegate(bool b, int request);
		private delegate void ShowDelegate();
		private delegate void SetBoolDelegate(bool b);
		private delegate void SetTextDelegate(string p);
		#endregion

		#region Private fields

		/// <summary>
		/// Runs the endless server loop off the UI thread. Cancellation stays off because the loop
		/// never checks for it.
		/// </summary>
		private readonly BackgroundWorker _workerThread = new BackgroundWorker();
		private readonly NetworkConnectionAvailability _networkConnectionAvailability = new NetworkConnectionAvailability();

		/// <summary>
		/// True means EXIF is read without GPS data. DoGetExifData tries FastGetExifDaza first, and
		/// DoGetImageAttributes and DoGetIptcData skip ExifAnalyzer. It is only set through
		/// SetFastExif.
		/// </summary>
		private bool _fastExif;

		/// <summary>
		/// Full mailslot paths. Requests are read from _slotName and replies are written to
		/// _slotNameBack.
		/// </summary>
		readonly string _slotName;
		readonly string _slotNameBack;

		/// <summary>
		/// DetermineIptcCodePage sets all three and CleanString reads them, so CleanString converts
		/// by whatever the most recent DetermineIptcCodePage call found.
		/// </summary>
		private static bool _convertCodeNecessary;
		private static Encoding _codepageSource;
		private static Encoding _codepageDestination;
		/// <summary>
		/// Metadata window opened by BtnShowMetadataClick. ShowWorking closes it and clears this
		/// field when the next request starts.
		/// </summary>
		private DlgMetaData _dlgMetadata;

		/// <summary>
		/// Shell summary properties of the file being read. GetFileInfos fills them, and
		/// DoGetIptcData uses them as fallbacks for empty fields. DoGetIptcData resets them to ""
		/// first, so values from an earlier file never carry over.
		/// </summary>
		private string _fileInfoAuthor;
		private string _fileInfoTitle;
		private string _fileInfoComment;
		private string _fileInfoKeywords;
		private string _fileInfoCategories;
		private string _fileInfoSubject;
		
		/// <summary>
		/// Set by ServerTransaction just before Application.Exit. It lets the Closing handler pass
		/// and stops DiagnoseError from showing the window again.
		/// </summary>
		private bool _appIsShutDown;
		/// <summary>
		/// Image type and path of the file last opened by OpenImage or TransferIptcData.
		/// TransformImage and RotateExifData choose the encoder from the type. Some Do* methods
		/// overwrite the type with Jpeg so their result is written as JPEG.
		/// </summary>
		private ImageType _currentImageType;
		private string _currentImagePath;
		/// <summary>
		/// Set in FormLoad and read through Logpath.
		/// </summary>
		private static string _logpath;

		#endregion

		#region Constructor

		/// <summary>
		/// slotName is the mailslot name agreed with the caller. For "gfx" the kernel reads
		/// "\\.\mailslot\gfx" and answers on "\\.\mailslot\BACK\gfx". The worker is only wired up
		/// here. FormLoad starts it once the window handle exists, because the worker reports
		/// progress through BeginInvoke, which needs that handle.
		/// </summary>
		public DlgGfxMain(string slotName)
		{
			using (LogManager.GetTracer(Logger))
			{
				InitializeComponent();
				ApplyToolTips();
				KeyPreview = true;

				KeyDown += MiveniaGfxFormKeyDown;
				Closing += MiveniaGfxFormClosing;
				Load += FormLoad;

				// Each decoder is inserted at the front. The final order therefore starts with the
				// JpegDecoder, then the RawDecoder, then the decoders registered before.
				RegisteredDecoders.Decoders.Insert(0, new RawDecoder());
				RegisteredDecoders.Decoders.Insert(0, new JpegDecoder());

				_workerThread.WorkerSupportsCancellation = false;
				_workerThread.DoWork += WorkerDoWork;

				_slotName = Slot + slotName;
				_slotNameBack = Slot + @"BACK\" + slotName;

				// Viewer operations run synchronously, so an opened image is available, and a save
				// has finished, before the next line runs.
				_imageViewer.Asynchronous = false;

				string version = "Gfx Kernel Version " + Assembly.GetExecutingAssembly().GetName().Version;
				tsCurrentFile.Text = version;

				Logger.Info("Starting GFX Kernel " + version);

				// Reads the fast-EXIF setting once at start. Answer rereads it before every
				// request, so a change in the registry takes effect without a restart.
				CheckFastExif();
			}
		}

		
		/// <summary>
		/// Maps the GeoDatenPruefen value to the fast-EXIF flag. "Ja" in any case turns fast mode
		/// off, so GPS data is read; any other value or a missing key turns it on. An exception is
		/// logged and leaves the flag unchanged. SetFastExif writes the value back, so a stored
		/// "JA" comes back as "ja".
		/// </summary>
		private void CheckFastExif()
		{
			using (LogManager.GetTracer(Logger))
			{
				try
				{
					// SetFastExif is called while this lock is held. On the UI thread it takes the
					// same lock again, which Monitor allows for the owning thread. From the worker
					// it only posts itself to the UI thread and returns, and the posted call waits
					// for the lock.
					lock (RegistryLock)
					using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
					{
						if (key != null)
						{
							String geoDatenPruefen = (String) key.GetValue(MiveniaFastExifSetting);
							if (geoDatenPruefen != null && geoDatenPruefen.Equals("Ja", StringComparison.CurrentCultureIgnoreCase))
							{
								SetFastExif(false);
								Logger.Info(
									"Schnelles EXIF Daten lesen ist eingeschaltet, es werden keine GEO Daten ermittelt!");
							}
							else
							{
								SetFastExif(true);
								Logger.Info("Schnelles EXIF Daten lesen ist ausgeschaltet, Geodaten werden eingelesen");
							}
						}
						else
						{
							SetFastExif(true);
							Logger.Info("Schnelles EXIF Daten lesen ist ausgeschaltet, Geodaten werden eingelesen");
						}
					}
				}
				catch (Exception e)
				{
					Logger.Warn("Failed to read registry setting for GeoDatenPruefen : " + e.Message);
				}
			}
		}

        /// <summary>
        /// Returns true only when the KeepAlive value equals "Ja", ignoring case. A missing key, a
        /// missing value or an error all give false, so by default a shutdown request ends the
        /// kernel. ServerTransaction calls this each time a shutdown arrives.
        /// </summary>
        private bool IsKeepAlive()
        {
            bool isKeepAlive = false;
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    lock (RegistryLock)
                    using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
                    {
                        if (key != null)
                        {
                            String keepAlive = (String)key.GetValue(MiveniaKeepAliveSetting);
                            if (keepAlive != null && keepAlive.Equals("Ja", StringComparison.CurrentCultureIgnoreCase))
                            {
                                Logger.Info("mivenia Keep Alive ist eingeschaltet!");
                                isKeepAlive = true;
                            }
                            else
                            {
                                Logger.Info("mivenia Keep Alive ist ausgeschaltet!");
                            }
                        }
                        else
                        {
                            Logger.Info("mivenia Keep Alive ist ausgeschaltet!");
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn("Failed to read registry setting for KeepAlive : " + e.Message);
                }
            }
            return isKeepAlive;
        }

		/// <summary>
		/// Path of the image last opened or processed. BtnShowMetadataClick analyzes this file.
		/// </summary>
		public String CurrentImagePath
		{
			get { return _currentImagePath; }
		}

		#endregion

		#region Events manipulating the main form
		/// <summary>
		/// F1 opens the help topic for this window. KeyPreview, set in the constructor, lets the
		/// form see the key before the focused control does.
		/// </summary>
		private static void MiveniaGfxFormKeyDown(object sender, KeyEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (e.KeyCode == Keys.F1)
				{
					ShowOnlineHelp("gfx.htm");
				}
			}
		}

		/// <summary>
		/// Closing is always cancelled while the kernel runs. The user can only hide the window
		/// (Yes) or keep it as it is (No, Cancel).
		/// </summary>
		private void MiveniaGfxFormClosing(object sender, CancelEventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Mono raises Closing on Application.Exit as well (Windows does not): the planned shutdown passes.
				if (_appIsShutDown) return;
				if (MessageBox.Show(this,
				                    "Der gfx-Kernel kann nur von mivenia geschlossen werden." +
				                    Environment.NewLine + Environment.NewLine +
				                    "Möchten Sie das Fenster für den aktuellen Programmlauf minimieren?",
				                    "Gfx-Kernel minimieren",
				                    MessageBoxButtons.YesNoCancel,
				                    MessageBoxIcon.Asterisk) == DialogResult.Yes)
				{
					Logger.Info("GFX Window wurde für die laufende Session minimiert");
					Hide();
				}
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Runs once the window handle exists. It subscribes to network, trace and health events,
		/// sets the starting status icons and fills the character set list. Only then does it start
		/// the worker, whose BeginInvoke calls need that handle.
		/// </summary>
		private void FormLoad(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{               
				_networkConnectionAvailability.OnlineStateChangedEvent +=
					NetworkConnectionAvailability_OnlineStateChangedEvent;
				LogManager.TraceEnabledChanged +=
					LogManagerTraceEnabledChanged;
				LogManager.HealthChanged +=
					LogManagerOnHealthChanged;

				_logpath = Io.ApplicationPath + @"\log\miveniaGfx.log";

				_statusBar.ShowItemToolTips = true;
				// Shows exactly one of the two network icons. OnlineStateChangedEvent keeps them
				// in step afterwards.
				tsNetworkConnected.Visible = IsOnline;
				tsNetworkDisconnected.Visible = !IsOnline;

				tsStateOK.Visible = true;
				tsStateError.Visible = false;
				tsStateWarning.Visible = false;

				LogManager.CheckLogfiles();

				Logger.Info("Verwende Logdatei: " + _logpath);

				foreach (String cs in ExifAnalyzer.CharacterSets)
				{
					comboCharset.Items.Add(cs);
				}
				// Setting SelectedIndex raises SelectedIndexChanged when the index changes, as it
				// does from the initial -1 for any valid index. ComboCharsetSelectedIndexChanged
				// therefore runs here too, handing the set back to ExifAnalyzer and the label.
				comboCharset.SelectedIndex = ExifAnalyzer.CurrentCharacterSetIndex;
			
				_workerThread.RunWorkerAsync();
			}
		}

        /// <summary>
        /// Keeps exactly one status light visible. Green means no warnings and no errors, yellow
        /// means warnings but no errors, and red means at least one error. With counts 5, 2 and 0
        /// only the yellow light shows.
        /// </summary>
        private void LogManagerOnHealthChanged(int countInformations, int countWarnings, int countErrors)
        {
            tsStateOK.Visible = (countWarnings == 0 && countErrors == 0);
            tsStateOK.ToolTipText = countInformations + " Infos, keine Warnungen, keine Fehler";

            tsStateWarning.Visible = (countErrors == 0 && countWarnings > 0);
            tsStateWarning.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, keine Fehler";

            tsStateError.Visible = (countErrors > 0);
            tsStateError.ToolTipText = countErrors + " Fehler";
            tsStateError.ToolTipText = countInformations + " Infos, " + countWarnings + " Warnungen, " + countErrors + " Fehler";
        }

	    private void NetworkConnectionAvailability_OnlineStateChangedEvent(bool bIsOnline)
		{
			using (LogManager.GetTracer(Logger))
			{
				tsNetworkConnected.Visible = bIsOnline;
				tsNetworkDisconnected.Visible = !bIsOnline;
				Logger.Info("Änderung in der Netzverbindung " + ((bIsOnline) ? "verbunden" : "nicht verbunden"));
			}
		}

		/// <summary>
		/// At most one diagnose icon is visible, and none when tracing is off. An error state wins
		/// over a warning, which wins over plain tracing.
		/// </summary>
		private void LogManagerTraceEnabledChanged(bool isTraceEnabled, bool isTraceWarning, bool isTraceError)
		{
			using (LogManager.GetTracer(Logger))
			{
				tsDiagnoseError.Visible = false;
				tsDiagnoseWarning.Visible = false;
				tsDiagnose.Visible = false;

				if (isTraceEnabled)
				{
					if (isTraceError)
					{
						tsDiagnoseError.Visible = true;
					}
					else if (isTraceWarning)
					{
						tsDiagnoseWarning.Visible = true;
					}
					else
					{
						tsDiagnose.Visible = true;
					}
				}
			}
		}

		private void ApplyToolTips()
		{
			using (LogManager.GetTracer(Logger))
			{
				ToolTip tip = new ToolTip();
				tip.ShowAlways = true;
				tip.SetToolTip(btnAbout, "Informationen und Diagnose zum GFX Kernel");
				tip.SetToolTip(btnMinimize, "Minimiert den GFX-Kernel bis zum nächsten Start von mivenia");
				tip.SetToolTip(btnNoSpeed, "Bei Metatdatenanalyse Bilder anzeigen");
				tip.SetToolTip(btnSpeed, "Metadatenanalyse beschleunigen");
				tip.SetToolTip(btnShowMetadata, "Metadaten zum aktuellen Bild anzeigen");
				tip.SetToolTip(txtCharset, "Zeichensatz zum Einlesen von Metadaten einstellen");
			}
		}
		private void BtnAboutClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Opens the About dialog modally and passes it the current online state.
				DlgAbout dlg = new DlgAbout(IsOnline);
				dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Hides the window instead of minimizing it. DiagnoseError shows it again when an error is
		/// reported.
		/// </summary>
		private void BtnMinimizeClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				Logger.Info("GFX Window wurde für die laufende Session minimiert");
				Hide();
			}
		}

		/// <summary>
		/// Logs an error and, unless shutdown is under way, brings the window back. It may be
		/// called from any thread because ShowGfx marshals to the UI thread.
		/// </summary>
		private void DiagnoseError(string text)
		{
			Logger.Error(text);
			if (!_appIsShutDown)
			{
				ShowGfx();
			}
		}

		/// <summary>
		/// From another thread the call is posted with BeginInvoke and returns at once, so the Show
		/// happens later on the UI thread.
		/// </summary>
		private void ShowGfx()
		{
			if (_statusBar.InvokeRequired)
			{
				_statusBar.BeginInvoke(new ShowDelegate(ShowGfx));
			}
			else
			{
				// We're on the UI thread already
				Show();
			}
		}

		/// <summary>
		/// -1 matches no function code, so a true value shows "---" as the current action.
		/// </summary>
		private void ShowWorking(bool work)
		{
			ShowWorking(work, -1);
		}

		/// <summary>
		/// Called from the worker at the start and end of each request. Starting work shows the
		/// busy image and the action text for the request code, and closes an open metadata window
		/// because it belongs to the previous image. Ending work clears the text. The metadata
		/// button is offered only when idle with an image in the viewer. Errors are only logged as
		/// warnings, so the status display cannot break a request.
		/// </summary>
		private void ShowWorking(bool work, int request)
		{
			try
			{
				if (_statusBar.InvokeRequired)
				{
					_statusBar.BeginInvoke(
						new SetShowWorkingDelegate(ShowWorking),
						new object[] {work, request});
				}
				else
				{
					// We're on the UI thread already
					imgWorking.Visible = work;
					if (work)
					{
						switch (request)
						{
							case FunctionCodeZoom:
								_lblCurrentAction.Text = @"Zoom";
								break;
							case FunctionCodeGetImageAttributes:
								_lblCurrentAction.Text = @"Lese Bildinformationen";
								break;
						    case FunctionCodegetImageHasGPSData:
						        _lblCurrentAction.Text = @"Prüfe GPS Daten";
						        break;
						    case FunctionCodetimeshiftExif:
						        _lblCurrentAction.Text = @"Korrigiere EXIF-Daten";
						        break;
                            case FunctionCodeGetimageattributesandzoom:
								_lblCurrentAction.Text = @"Lese Bildinformationen / Zoom";
								break;
							case FunctionCodeRotate:
								_lblCurrentAction.Text = @"Drehe Bild";
								break;
							case FunctionCodeCvtTif:
								_lblCurrentAction.Text = @"Konvertiere TIF";
								break;
							case FunctionCodeCvtRaw:
								_lblCurrentAction.Text = @"Konvertiere RAW";
								break;
							case FunctionCodeAnnotate:
								_lblCurrentAction.Text = @"Annotiere Bild";
								break;
							case FunctionCodeWriteIptc:
								_lblCurrentAction.Text = @"Schreibe IPTC Daten";
								break;
							case FunctionCodeGetExifData:
								_lblCurrentAction.Text = @"Ermittle EXIF Daten";
								break;
							case FunctionCodeGetIptcData:
								_lblCurrentAction.Text = @"Ermittle IPTC Daten";
								break;
							case FunctionCodeShutdown:
								_lblCurrentAction.Text = @"Shutdown";
								break;
							default:
								_lblCurrentAction.Text = @"---";
								break;
						}
					}
					else
					{
						_lblCurrentAction.Text = @"";
					}
					if (work && _dlgMetadata != null)
					{
						_dlgMetadata.Close();
						_dlgMetadata = null;
						btnShowMetadata.Enabled = true;
					}
					btnShowMetadata.Visible = (!work && _imageViewer.Image != null);
				}
			}
			catch (Exception exc)
			{
				Logger.Warn("Problem bei der Anzeige des Arbeitsstatus: " + exc.Message);
			}
		}

		/// <summary>
		/// Shows a file path in the status bar. A path longer than 25 characters is cut to the
		/// first three characters of its directory, "...\" and the file name, so
		/// "D:\Bilder\Urlaub\IMG_0001.jpg" shows as "D:\...\IMG_0001.jpg". A path without a
		/// directory uses "c:\" as the prefix.
		/// </summary>
		private void SetLabel(string text)
		{
			if (_statusBar.InvokeRequired)
			{
				_statusBar.BeginInvoke(
					new SetTextDelegate(SetLabel),
					new object[] { text });
			}
			else
			{
				// We're on the UI thread already
				string pfad = Path.GetDirectoryName(text);
				if (String.IsNullOrEmpty(pfad)) pfad = @"c:\";

				string dateiname = Path.GetFileName(text);

				string angezeigt = text;
				if ((text.Length > 25))
				{
					angezeigt = pfad.Substring(0, 3) + @"...\" + dateiname;
				}
				tsCurrentFile.Text = angezeigt;
			}
		}
		#endregion

		#region MiveNia IPC
		/// <summary>
		/// Reads exactly nSize characters from the slot into msgRead, and fewer characters raise an
		/// exception. It returns false only when the stream cannot be read. Any exception is
		/// reported through DiagnoseError and rethrown, which ends the current ServerTransaction
		/// pass through its catch.
		/// </summary>
		private bool MailSlotReadMessage(SafeHandle slotHandle, int nSize, out string msgRead)
		{
			using (LogManager.GetTracer(Logger))
			{
				bool returncode = false;
				msgRead = "";
				try
				{
					if (slotHandle.IsInvalid)
					{
						throw(new Exception("Problem in MailSlotReadMessage: ungültiger Mailslot"));
					}

					if (slotHandle.IsClosed)
					{
						throw (new Exception("Problem in MailSlotReadMessage: geschlossener Mailslot"));
					}

					// Wraps the raw handle with ownsHandle false, so disposing the FileStream here
					// does not close the mailslot, which ServerTransaction keeps using.
					SafeFileHandle mfh = new SafeFileHandle(slotHandle.DangerousGetHandle(), false);
					using (FileStream fs = new FileStream(mfh, FileAccess.Read))
					{
						using (StreamReader sr = new StreamReader(fs, Encoding.Default, true, nSize))
						{
							if (fs.CanRead)
							{
								// The whole buffer becomes the message string, so positions not
								// filled by Read would remain '\0'. The count check below turns
								// that case into an exception.
								char[] buffer = new char[nSize];
								int number = sr.Read(buffer, 0, nSize);
								msgRead = new string(buffer);
								if (number != nSize)
								{
									throw (new Exception("Anzahl gelesen " + number.ToString(CultureInfo.InvariantCulture) + " != " + nSize.ToString(CultureInfo.InvariantCulture) + " sollten gelesen werden!"));
								}

								returncode = true;
							}
						}
					}
				}
				catch (Exception exc)
				{
					DiagnoseError("[MailSlot_ReadMessage] " + exc.Message);
					throw;
				}
				return returncode;
			}
		}

		/// <summary>
		/// Opens the reply slot as a client, writes the message in the system default encoding and
		/// flushes. Every failure, including a message over MaxMsgSize, is logged as a warning and
		/// returns false, so ServerTransaction can retry.
		/// </summary>
		private static bool MailSlotWriteMessage(string slotName, string message)
		{
			using (LogManager.GetTracer(Logger))
			{
				bool returncode = false;
				try
				{
					if (message.Length > MaxMsgSize)
					{
						throw (new Exception("Message too long: " + message.Length.ToString(CultureInfo.InvariantCulture) + " Bytes"));
					}

					SafeFileHandle hClient = External.CreateFile(slotName, 2, 1, 0, 3, 128, 0);

					// ownsHandle is false here too, so disposing the FileStream does not close
					// hClient.
					SafeFileHandle mfh = new SafeFileHandle(hClient.DangerousGetHandle(), false);
					using (FileStream fs = new FileStream(mfh, FileAccess.Write))
					{
						if (hClient.IsInvalid)
						{
							throw (new Exception("slot is invalid: " + slotName + " Nachricht " + message));
						}

						if (mfh.IsInvalid)
						{
							throw (new Exception("SafeFileHandle is invalid: " + slotName + " Nachricht " + message));
						}

						if (hClient.IsClosed)
						{
							throw (new Exception("slot is closed: " + slotName + " Nachricht " + message));
						}

						if (mfh.IsClosed)
						{
							throw(new Exception("SafeFileHandle is closed: " + slotName + " Nachricht " + message));
						}

						if (fs.CanWrite)
						{
							// Same default encoding that MailSlotReadMessage reads with.
							using (StreamWriter sw = new StreamWriter(fs, Encoding.Default))
							{
								sw.Write(message);
								sw.Flush();
								returncode = true;
							}
						}
					}
				}
				catch (Exception exception)
				{
					string text = "[MailSlot_WriteMessage] Error " + exception.Message + " Args: " + message + " - Retrying ...";
					Logger.Warn(text);
				}
				return returncode;
			}
		}
		#endregion

		#region Main server loop
		/// <summary>
		/// Creates the request mailslot and polls it. Each pass asks how many messages wait, serves
		/// them one by one and then sleeps Sleep milliseconds. Any exception ends the method
		/// through DiagnoseError after the finally block closes the handle. WorkerDoWork then calls
		/// this method again, which creates the slot anew.
		/// </summary>
		private void ServerTransaction()
		{
			using (LogManager.GetTracer(Logger))
			{
				SafeFileHandle mHandle = External.CreateMailslot(_slotName, 0, -1, IntPtr.Zero);
				try
				{
					while (true)
					{
						if (mHandle.IsInvalid)
						{
							throw (new Exception("ungültiger Mailslot"));
						}

						if (mHandle.IsClosed)
						{
							throw (new Exception("geschlossener Mailslot"));
						}

						IntPtr lpMaximumMessageSize;
						IntPtr lpNextSize;
						IntPtr lpMessageCount;
						IntPtr lpReadTimeout;
						// GetMailslotInfo reports the number of waiting messages and the size of
						// the next one. This first query only supplies the count.
						if (!External.GetMailslotInfo(mHandle, out lpMaximumMessageSize,
							out lpNextSize, out lpMessageCount, out lpReadTimeout))
						{
							throw (new Exception("GetMailslotInfo nicht möglich"));
						}

						// One read per message queued at the first query. Info is queried again before
						// each read so the size matches the message about to be read. With nothing
						// queued the loop is skipped and only the sleep below runs.
						int lMessageCount = lpMessageCount.ToInt32();
						for (int lCounter = 0; lCounter < lMessageCount; lCounter++)
						{
							if (!External.GetMailslotInfo(mHandle, out lpMaximumMessageSize,
								out lpNextSize, out lpMessageCount, out lpReadTimeout))
							{
								throw (new Exception("GetMailslotInfo nicht möglich"));
							}

							// Up to ten attempts with Sleep between them. Only a false return from
							// MailSlotReadMessage leads to a retry, since an exception leaves the
							// loop at once.
							int lRetries = 10;
							string pszRequest;
							while (!MailSlotReadMessage(mHandle, lpNextSize.ToInt32(), out pszRequest) && lRetries > 0)
							{
								Thread.Sleep(Sleep);
								lRetries -= 1;
							}

							if (lRetries == 0)
							{
								throw (new Exception("MailSlot_ReadMessage nicht möglich"));
							}

                            // ServerCall splits the request at its first '#'. For
                            // "zoom#a.jpg#b.jpg#800#600#", rq is FunctionCodeZoom and args is
                            // "a.jpg#b.jpg#800#600#".
                            String args;
							var rq = ServerCall(pszRequest, out args);
							ShowWorking(true, rq);

							string pszReply;
						    // Answer returns FunctionCodeOk for a handled request even when the
						    // operation failed. The failure then travels in the reply text, which
						    // starts with "ERROR#".
						    var ans = Answer(rq, args, out pszReply);
						    if (ans == FunctionCodeIpcError)
						    {
						        pszReply = "Error";
						    }
                            
                            // Without KeepAlive the handle is closed and the application exit is
                            // requested, and the loop still goes on to write the reply Answer
                            // built. With KeepAlive the for loop is left, so no reply goes out for
                            // the shutdown request. Messages counted but not yet read are served
                            // on the next pass, which queries the count again.
                            if (ans == FunctionCodeShutdown)
							{
                                if (!IsKeepAlive())
							    {
							        Logger.Info("Beende den GFX Kernel planmäßig durch Beenden von mivenia.");
							        External.CloseHandle(mHandle);
							        // The handle is closed already: the SafeFileHandle must not close it again.
							        mHandle.SetHandleAsInvalid();
							        _appIsShutDown = true;
							        Application.Exit();
							    }
							    else
							    {
							        ShowWorking(false);
							        Logger.Info("GFX Kernel wird nicht beendet, da die Konfiguration KeepAlive eingeschaltet ist.");
							        break;
							    }
							}

							// Writes the reply to the BACK slot. Ten failed attempts end the pass
							// with an exception.
							lRetries = 10;
							while (!MailSlotWriteMessage(_slotNameBack, pszReply) && lRetries > 0)
							{
								Thread.Sleep(Sleep);
								lRetries -= 1;
							}

							if (lRetries == 0)
							{
								throw (new Exception("MailslotWriteMessage nicht möglich"));
							}
							// Clears the busy indicator only after the reply has been sent.
							ShowWorking(false);
						}
						Thread.Sleep(Sleep);
					}
				}
				catch (Exception exc)
				{
					DiagnoseError("[Serverloop] " + exc.Message);
				}
				finally
				{
					// A shutdown has closed the handle already.
					if (!mHandle.IsClosed)
					{
						External.CloseHandle(mHandle);
						mHandle.SetHandleAsInvalid();
					}
				}
			}
		}

		#endregion

		#region Event handling

		/// <summary>
		/// Restarts ServerTransaction whenever it returns, which happens only after a caught
		/// exception, with a 100 ms pause in between. The loop never ends by itself.
		/// </summary>
		private void WorkerDoWork(object sender, DoWorkEventArgs e)
		{
			while (true)
			{
				ServerTransaction();
				Thread.Sleep(100);
			}
		}

		#endregion

		#region Main Tools
		/// <summary>
		/// Opens mivenia.chm from the folder of the executing assembly at the given topic.
		/// </summary>
		public static void ShowOnlineHelp(string topic)
		{
			using (LogManager.GetTracer(Logger))
			{
				// The path comes from the first module of the executing assembly, so the help file
				// must sit next to that module.
				string basePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
				string fileToLaunch = basePath + @"\mivenia.chm";
				Help.ShowHelp(null, fileToLaunch, default(HelpNavigator), topic);
			}
		}

		
		/// <summary>
		/// Open an image and tune the settings on the ImageViewer for presentation.
		/// </summary>
		/// <param name="path">The path to the file to open.</param>
		void OpenImage(string path)
		{
			using (LogManager.GetTracer(Logger))
			{
				// A missing file throws here, before any state changes, so _currentImagePath still
				// names the previous image.
				if (!File.Exists(path))
				{
					throw (new Exception("[OpenImage] Bild nicht gefunden: " + path));
				}
				Logger.Info("Opened Image: " + path);

				_currentImagePath = path;
				// The type is read through RegisteredDecoders before the viewer loads the file.
				// TransformImage and RotateExifData later choose the encoder from it.
				_currentImageType = RegisteredDecoders.GetImageInfo(path).ImageType;
				_imageViewer.Open(path);
				_imageViewer.AutoZoom = AutoZoomMode.BestFit;
				SetLabel(path);
			}
		}

		
		/// <summary>
		/// Turns a tag value into text. Arrays list at most eight elements, like
		/// TiffTagExtended.DataString. Other values take the tag's ToString from two characters
		/// after its first ':', which skips the ": " between name and value.
		/// </summary>
		private static String GetExifDataString(TiffTag exif)
		{
		    String retVal = "";
            using (LogManager.GetTracer(Logger))
            {
                if (exif.Data.GetType().IsArray)
                {
                    Array a = (Array) exif.Data;
                    int stop = Math.Min(a.Length, 8);
                    for (int i = 0; i < stop; ++i)
                    {
                        retVal += a.GetValue(i);
                        if (i != stop - 1) retVal += ", ";
                    }
                    if (a.Length > 8) retVal += "...";
                }
                else
                {
                    String s = exif.ToString();
                    retVal = s.Substring(s.IndexOf(":", 0, StringComparison.Ordinal) + 2);
                }
            }
            return retVal;
		}

		/// <summary>
		/// Tells whether another '#' follows position idx. The caller's idx is not changed because
		/// the parameter is a copy. DoConvertRaw uses this to detect optional fields.
		/// </summary>
		private bool HasNextArg(string args, int idx)
		{
			using (LogManager.GetTracer(Logger))
			{
				String fraction = args.Substring(idx + 1);
				idx = fraction.IndexOf('#');

				return (idx != -1);
			}
		}


		/// <summary>
		/// Advances the argument cursor. It returns the text after position idx and sets idx to the
		/// first '#' in that remainder, so the next field is result.Substring(0, idx). With
		/// "a.jpg#b.jpg#800#" and idx 5 it returns "b.jpg#800#" and idx becomes 5. When no '#' is
		/// left, idx becomes -1, the error is reported, and the caller returns
		/// FunctionCodeIpcError.
		/// </summary>
		private string NextArg(string args, ref int idx)
		{
			using (LogManager.GetTracer(Logger))
			{
				String fraction = args.Substring(idx + 1);
				idx = fraction.IndexOf('#');
				if (idx == -1)
				{
					DiagnoseError("Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
				}

				return fraction;
			}
		}

		/// <summary>
		/// Splits a request into function name and arguments at its first '#'. A request without
		/// '#' keeps args empty and yields FunctionCodeUnknown, as does an unmatched name. Answer
		/// answers both with FunctionCodeIpcError.
		/// </summary>
		private static int ServerCall(string pszRequest, out String args)
		{
			using (LogManager.GetTracer(Logger))
			{
				int fn;
				string ipcServerFncLib = pszRequest;
				fn = FunctionCodeUnknown;
				args = "";

				int i = ipcServerFncLib.IndexOf('#');
				if (i == -1)
				{
					return fn;
				}

				string ipcServerFnc = ipcServerFncLib.Substring(0, i);
				args = ipcServerFncLib.Substring(i + 1);

			    switch (ipcServerFnc)
			    {
			        case ServerCallZoom:      fn = FunctionCodeZoom; break;
			        case ServerCallGetImageAttributes:  fn = FunctionCodeGetImageAttributes; break;
			        case ServerCallGetImageHasGPSData:  
			            fn = FunctionCodegetImageHasGPSData; 
			            break;
			        case ServerCallTimeshiftExif:  
			            fn = FunctionCodetimeshiftExif; 
			            break;
			        case ServerCallGetImageattributesAndZoom:     
	                    fn = FunctionCodeGetimageattributesandzoom; 
	                    break;
			        case ServerCallRotate:    fn = FunctionCodeRotate; break;
			        case ServerCallAnnotate:  fn = FunctionCodeAnnotate; break;
			        case ServerCallCvtTif:  fn = FunctionCodeCvtTif; break;
			        case ServerCallCvtRaw:  fn = FunctionCodeCvtRaw; break;
			        case ServerCallIptc: fn = FunctionCodeWriteIptc; break;
			        case ServerCallShutdown: fn = FunctionCodeShutdown; break;
			        case ServerCallGetExif:   fn = FunctionCodeGetExifData; break;
			        case ServerCallGetIptc:   fn = FunctionCodeGetIptcData; break;
			        default:
			            Logger.Warn("Unbekannte Serverfunktion aufgerufen: " + ipcServerFnc);
			            fn = FunctionCodeUnknown;
			            break;
			    }

		        return fn;
			}
		}

		/// <summary>
		/// Dispatches a function code to its Do* method after rereading the fast-EXIF setting.
		/// reply starts as a generic error text, which a shutdown request and unknown codes keep.
		/// </summary>
		private int Answer(int request, string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				reply = "Error: Generic!";
				CheckFastExif();

				switch (request)
				{
				    case FunctionCodeZoom:
				        return (DoZoom(args, out reply));
				    case FunctionCodeGetImageAttributes:
				        return (DoGetImageAttributes(args, out reply));
				    case FunctionCodegetImageHasGPSData:
				        return (DoGetImageHasGPSData(args, out reply));
				    case FunctionCodetimeshiftExif:
				        return (DoTimeshiftExif(args, out reply));
				    case FunctionCodeGetimageattributesandzoom:
				        return (DoGetImageAttribsAndZoom(args, out reply));
				    case FunctionCodeRotate:
				        return (DoRotate(args, out reply));
				    case FunctionCodeCvtTif:
				        return (DoConvertTif(args, out reply));
				    case FunctionCodeCvtRaw:
				        return (DoConvertRaw(args, out reply));
				    case FunctionCodeAnnotate:
				        return (DoAnnotate(args, out reply));
				    case FunctionCodeWriteIptc:
				        return (DoWriteIptc(args, out reply));
				    case FunctionCodeGetExifData:
				        return (DoGetExifData(args, out reply));
				    case FunctionCodeGetIptcData:
				        return (DoGetIptcData(args, out reply));
				    case FunctionCodeShutdown:
				        return (FunctionCodeShutdown);
				    default:
				        return (FunctionCodeIpcError);
				}
			}
		}

		/// <summary>
		/// Formats a date as two-digit day, two-digit month and the unpadded year, joined by dots,
		/// whatever the current culture.
		/// </summary>
		private static string ConvertDate(DateTime d)
		{
			using (LogManager.GetTracer(Logger))
			{
				string day = d.Day.ToString(CultureInfo.InvariantCulture);
				string month = d.Month.ToString(CultureInfo.InvariantCulture);
				string year = d.Year.ToString(CultureInfo.InvariantCulture);

				if (day.Length == 1)
				{
					day = "0" + day;
				}
				if (month.Length == 1)
				{
					month = "0" + month;
				}

				return day + "." + month + "." + year;
			}
		}

		/// <summary>
		/// Formats a time as two-digit hours, minutes and seconds, so 7:05:09 gives "07:05:09".
		/// </summary>
		private static string ConvertTime(DateTime d)
		{
			using (LogManager.GetTracer(Logger))
			{
				string hour = d.Hour.ToString(CultureInfo.InvariantCulture);
				string minute = d.Minute.ToString(CultureInfo.InvariantCulture);
				string second = d.Second.ToString(CultureInfo.InvariantCulture);

				if (hour.Length == 1)
				{
					hour = "0" + hour;
				}
				if (minute.Length == 1)
				{
					minute = "0" + minute;
				}
				if (second.Length == 1)
				{
					second = "0" + second;
				}
				return hour + ":" + minute + ":" + second;
			}
		}

		/// <summary>
		/// Euklidischen Algorithmus
		/// </summary>
		private static int GgT(int a, int b)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Subtraction form of the algorithm. Both arguments must be positive, since with a
				// zero the values never meet. GgT(10, 250) subtracts 10 from b until both are 10.
				while (a != b)
				{
					if (a > b)
					{
						a = a - b;
					}
					else
					{
						b = b - a;
					}
				}

				return a;
			}
		}

		/// <summary>
		/// Encodes the text with the source encoding, converts those bytes to the destination
		/// encoding and decodes them with the destination. A null or empty input gives "".
		/// </summary>
		private static string ConvertCodePage(string stringForConversion, Encoding codepageSource, Encoding codepageDestination)
		{
			using(LogManager.GetTracer(Logger))
			{
				string result = "";

				if (!string.IsNullOrEmpty(stringForConversion))
				{
					byte[] specialCharsUni8Bit = codepageSource.GetBytes(stringForConversion);
					byte[] specialCharsUni = Encoding.Convert(codepageSource, codepageDestination, specialCharsUni8Bit);

					result = codepageDestination.GetString(specialCharsUni);
				}

                Logger.Debug("Konvertierte Zeichenkette '" + stringForConversion + "' [" + codepageSource.EncodingName + "] -> '" + result + "' [" + codepageDestination.EncodingName + "]");
				return result;
			}
		}

        /// <summary>
        /// Applies fixed literal replacements in the listed order, each on the result of the
        /// previous one. They turn text decoded with the wrong code page back into umlauts, ß and a
        /// few symbols. The order matters wherever one search string is part of another.
        /// </summary>
        private static string ConvertStringFromMac(string stringFromMac)
        {
			using (LogManager.GetTracer(Logger))
			{
				//ä	ö	ü	Ä	Ö	Ü	ß
				//ä	ö	ü	Ä	Ö	Ü	ß  UTF8 codepage 1252
				//ä	ö	ü	Ü	Ï	Ü	ß  MacRoman
				stringFromMac = stringFromMac.Replace("Ã„", "Ä");
				stringFromMac = stringFromMac.Replace("Ã¤", "ä");
				stringFromMac = stringFromMac.Replace("Ã–", "Ö");
				stringFromMac = stringFromMac.Replace("Ã¶", "ö");
				
				stringFromMac = stringFromMac.Replace("Ãü", "ß");
				stringFromMac = stringFromMac.Replace("ÃŸ", "ß");

				stringFromMac = stringFromMac.Replace("š", "ö");
				stringFromMac = stringFromMac.Replace("†", "Ü");
				stringFromMac = stringFromMac.Replace("Ÿ", "ü");
				stringFromMac = stringFromMac.Replace("Š", "ä");
				stringFromMac = stringFromMac.Replace("§", "ß");
				stringFromMac = stringFromMac.Replace("Ãœ", "Ü");
				stringFromMac = stringFromMac.Replace("Ã¼", "ü");
				stringFromMac = stringFromMac.Replace("ÃŸ", "ß");

				// accents in separated form
				stringFromMac = stringFromMac.Replace("uÌˆ", "ü");
				stringFromMac = stringFromMac.Replace("UÌˆ", "Ü");
				stringFromMac = stringFromMac.Replace("aÌˆ", "ä");
				stringFromMac = stringFromMac.Replace("AÌˆ", "Ä");
				stringFromMac = stringFromMac.Replace("oÌˆ", "ö");
				stringFromMac = stringFromMac.Replace("OÌˆ", "Ö");

                stringFromMac = stringFromMac.Replace("Â", "");
				stringFromMac = stringFromMac.Replace("Â©", "©");
				stringFromMac = stringFromMac.Replace("Â®", "®");
				return stringFromMac;
			}
        }

		/// <summary>
		/// Prepares one metadata value for a '#'-separated reply, in this order: drop a character
		/// set marker stored as a field value; convert the code page if DetermineIptcCodePage asked
		/// for it; cut to maxLen; remove '#', the field separator; turn quotes, '^' and '~' into
		/// '-'; repair umlauts via ConvertStringFromMac; without a code page conversion, replace
		/// every character outside the allowed set with a space; collapse whitespace runs and trim.
		/// No later step lengthens the text, so the result never exceeds maxLen. Example: "Köln
		/// #Dom's" becomes "Köln Dom-s".
		/// </summary>
		private static string CleanString(string read, int maxLen)
		{
			using (LogManager.GetTracer(Logger))
			{
				string cleaned = read;

				// This is the same escape sequence that DetermineIptcCodePage maps to UTF-8.
				if (cleaned.Equals("" + ((char) 0x1B) + ((char) 0x25) + ((char) 0x47)))
				{
					Logger.Warn("Ein IPTC-Tag der Section 1 wurde falsch verwendet.");
					cleaned = "";
				}
   
				if (_convertCodeNecessary)
				{
					cleaned = ConvertCodePage(read, _codepageSource, _codepageDestination);
				}

				// The cut happens before the replacements below. With maxLen 29, a 40-character
				// value keeps its first 29 characters and then loses trailing spaces.
				if (cleaned.Length > maxLen)
				{
					cleaned = cleaned.Remove(maxLen).Trim();
				}

				cleaned = cleaned.Replace("#", string.Empty);
				cleaned = cleaned.Replace("'", "-");
				cleaned = cleaned.Replace("\"", "-");
				cleaned = cleaned.Replace("^", "-");
				cleaned = cleaned.Replace("~", "-");
                cleaned = ConvertStringFromMac(cleaned);
                if(!_convertCodeNecessary) 
                {
                    // Keeps letters, digits, German umlauts, ß and a few punctuation marks.
                    // Whitespace also becomes a space here and is collapsed on the next line.
                    cleaned = Regex.Replace(cleaned, @"[^a-zA-Z0-9@©\(\)\+\-\.,\&äÄüÜöÖß\[\]]", " ");
                }
				cleaned = Regex.Replace(cleaned, @"\s\s+", " ");
				cleaned = cleaned.Trim();

				// Logs only when the length changed, so a same-length substitution such as ' to -
				// is not logged.
				if (read.Length != cleaned.Length)
				{
					Logger.Info("Bereinige Zeichenfolge von '" + read + "' nach '" + cleaned + "'");
				}

				return cleaned;
			}
		}

        /// <summary>
        /// Collapses each "\\" pair to one backslash, then restores the leading "\\" of a UNC path.
        /// Example: "\\srv\share\\img.jpg" becomes "\\srv\share\img.jpg", and "C:\\a\\b.jpg"
        /// becomes "C:\a\b.jpg". Replace works on non-overlapping pairs, so four backslashes become
        /// two. An empty input stays empty.
        /// </summary>
        private static string UncRemoveDoubleSlashes(string strIn)
        {
			using (LogManager.GetTracer(Logger))
			{
				string remain = strIn.Replace(@"\\", @"\");
				// handling start of server path => do not change to single '\'
				// otherwise file not found!
				if (remain.Length > 0 && remain[0].Equals('\\'))
				{
					remain = @"\" + remain;
				}
				return remain;
			}
        }

		private bool IsOnline
		{
			get
			{
				bool retVal;
				using(LogManager.GetTracer(Logger))
				{
					retVal = _networkConnectionAvailability.IsOnline;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Null until FormLoad sets it.
		/// </summary>
		public static String Logpath
		{
			get
			{
				String logpath;
				using (LogManager.GetTracer(Logger))
				{
					logpath = _logpath;
				}
				return logpath;
			}
		}

		/// <summary>
		/// Computes a target size that keeps the curX:curY ratio, truncating fractions. If one
		/// requested side is 0, the other is derived: 4000x2000 to width 800 gives 800x400. With
		/// both sides set, the result fits inside the box. For 800x800 the width-based 800x400
		/// fits; for 800x300 the height decides, giving 600x300.
		/// </summary>
		private static Size Resample(int newX, int newY, int curX, int curY)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Both sides zero, or a zero current side, leave no ratio to work with, so they
				// throw, and the caller turns that into an error reply.
				if (newX == 0 && newY == 0)
				{
					throw (new Exception("Neue Breite und Höhe sind 0"));
				}
				if (curX == 0)
				{
					throw (new Exception("Aktuelle Breite ist 0"));
				}
				if (curY == 0)
				{
					throw (new Exception("Aktuelle Höhe ist 0"));
				}

				double aspect = ((double) curX)/((double) curY);
				if (newX == 0)
				{
					return new Size((int) (newY*aspect), newY);
				}

				if (newY == 0)
				{
					return new Size(newX, (int) (newX/aspect));
				}

				double dy = ((double) newX)/aspect;
				double dx = dy*aspect;
				if (dy <= newY && dx <= newX)
				{
					return new Size((int) dx, (int) dy);
				}

				dx = newY*aspect;
				dy = dx/aspect;
				return new Size((int) dx, (int) dy);
            }
        }

		/// <summary>
		/// Linear search that returns the first tag with the given ID, or null.
		/// </summary>
		private static TiffTag GetTagWithId(int id, IEnumerable col)
		{
			using (LogManager.GetTracer(Logger))
			{
				foreach (TiffTag tag in col)
				{
					if (tag.ID == id)
					{
						return tag;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Adds tag to col after removing a different tag object with the same ID, so the
		/// collection keeps one entry per ID and the new value wins.
		/// </summary>
		private static void MergeTagInto(TiffTag tag, TiffTagCollection col)
		{
			using (LogManager.GetTracer(Logger))
			{
				TiffTag dupTag = GetTagWithId(tag.ID, col);
				if (dupTag != null && dupTag != tag)
				{
					col.Remove(dupTag);
				}
				col.Add(tag);
			}
		}

		/// <summary>
		/// Trims data and adds a record only when something remains, so empty request fields never
		/// create empty IPTC records.
		/// </summary>
		private static void AddIptc(ref IptcCollection iptc, int section, int id, int index, String data)
		{
		    using (LogManager.GetTracer(Logger))
		    {
		        String write = data.Trim();
		        if (write.Length > 0)
		        {
		            iptc.Add(new IptcTag(section, id, index, write));
		        }
		    }
		}

	    #endregion

		#region Transform routines

		/// <summary>
		/// Copy all relevant data from one file to another adjusting the relevant iptc data records.
		/// </summary>
		/// <param name="fileNameSrc">Name of the input file</param>
		/// <param name="fileNameDst">Name of the output file</param>
		/// <param name="strObjektbeschreibung">object caption</param>
		/// <param name="strAutor">author</param>
		/// <param name="strUeberschrift">headline</param>
		/// <param name="strHinweise">instructions</param>
		/// <param name="strSchlagworte">keywords</param>
		/// <param name="strKategorien">categories</param>
		/// <param name="strAutorname">byline</param>
		/// <param name="strTitel">byline title</param>
		/// <param name="strRechte">credits</param>
		/// <param name="strQuelle">source</param>
		/// <param name="strObjektname">object title</param>
		/// <param name="strErstellungsdatum">date created</param>
		/// <param name="strOrte">city</param>
		/// <param name="strStaat">state</param>
		/// <param name="strLand">country</param>
		/// <param name="strAuftraggeberCode">art number</param>
		/// <param name="strCopyrightVermerk">copyright notice</param>
		/// <param name="strDringlichkeit">Priority (Dringlichkeit)</param>
		private void TransferIptcData(
			string fileNameSrc, string fileNameDst,
			string strObjektbeschreibung,
			string strAutor,
			string strUeberschrift,
			string strHinweise,
			string strSchlagworte,
			string strKategorien,
			string strAutorname,
			string strTitel,
			string strRechte,
			string strQuelle,
			string strObjektname,
			string strErstellungsdatum,
			string strOrte,
			string strStaat,
			string strLand,
			string strAuftraggeberCode,
			string strCopyrightVermerk,
			string strDringlichkeit)
		{
			using (LogManager.GetTracer(Logger))
			{
				// The source must exist. The exception travels to DoWriteIptc, which reports it.
				if (!File.Exists(fileNameSrc))
				{
					throw (new Exception("TransferIptcData: Quelldatei: " + fileNameSrc + " existiert nicht"));
				}

				// The source becomes the current image, and its type selects the branch below.
				_currentImagePath = fileNameSrc;
				_currentImageType = RegisteredDecoders.GetImageInfo(_currentImagePath).ImageType;

				ExifParser exif = new ExifParser();
				IptcParser iptc = new IptcParser();
				ExifCollection exifData = exif.ParseFromImage(fileNameSrc);
				IptcCollection iptcData = iptc.ParseFromImage(fileNameSrc);

				// Comma lists become repeated records numbered by position, so "Köln, Bonn" gives
				// city 0 "Köln" and city 1 "Bonn". Empty pieces are skipped but still counted, so
				// "a,,b" uses indices 0 and 2.
				int i = 0;
				foreach (String s in strOrte.Split(','))
				{
					AddIptc(ref iptcData, 2, IptcCity, i, s);
					i++;
				}

				i = 0;
				foreach (String s in strSchlagworte.Split(','))
				{
					AddIptc(ref iptcData, 2, IptcKeyword, i, s);
					i++;
				}

				i = 0;
				foreach (String s in strKategorien.Split(','))
				{
					AddIptc(ref iptcData, 2, IptcSupplementalCategories, i, s);
					i++;
				}

				// Single-valued fields are added with index 0 to the collection parsed from the
				// source file.
				AddIptc(ref iptcData, 2, IptcCaptionWriter, 0, strAutor);
				AddIptc(ref iptcData, 2, IptcHeadline, 0, strUeberschrift);
				AddIptc(ref iptcData, 2, IptcSpecialInstructions, 0, strHinweise);
				AddIptc(ref iptcData, 2, IptcByline, 0, strAutorname);
				AddIptc(ref iptcData, 2, IptcBylineTitle, 0, strTitel);
				AddIptc(ref iptcData, 2, IptcCredits, 0, strRechte);
				AddIptc(ref iptcData, 2, IptcSource, 0, strQuelle);
				AddIptc(ref iptcData, 2, IptcObjectName, 0, strObjektname);
				AddIptc(ref iptcData, 2, IptcState, 0, strStaat);
				AddIptc(ref iptcData, 2, IptcCountry, 0, strLand);
				AddIptc(ref iptcData, 2, IptcOriginalTransmissionReference, 0, strAuftraggeberCode);
				AddIptc(ref iptcData, 2, IptcCopyrightNotice, 0, strCopyrightVermerk);
				AddIptc(ref iptcData, 2, IptcPriority, 0, strDringlichkeit);
				AddIptc(ref iptcData, 2, IptcCaption, 0, strObjektbeschreibung);
				// JPEG is copied with a new set of markers, TIFF has its first directory
				// rewritten, and other types are decoded and saved again.
				switch (_currentImageType)
				{
					case ImageType.Jpeg:
						JpegMarkerCollection markers = new JpegMarkerCollection(fileNameSrc);
						JpegEncoder encoder = new JpegEncoder();
						encoder.IptcTags = iptcData;
						encoder.ComText = new ComTextCollection();
						// Only the first APP1 marker is removed. The parsed EXIF is then appended
						// as a fresh APP1.
						foreach (JpegMarker marker in markers)
						{
							if (marker.Type == JpegMarkerTypes.Application1)
							{
								markers.Remove(marker);
								break;
							}
						}
						encoder.AppMarkers = markers;

						if (exifData != null)
						{
							if (encoder.AppMarkers == null)
							{
								encoder.AppMarkers = new JpegMarkerCollection();
							}

							encoder.AppMarkers.Add(new JpegMarker(JpegMarkerTypes.Application1, exifData.ToByteArray()));
						}

						// Writing onto the source goes through a name from Path.GetRandomFileName,
						// which has no folder, so the intermediate file lands in the working
						// directory. It is then moved over the deleted source.
						if (fileNameSrc.Equals(fileNameDst))
						{
							fileNameDst = Path.GetRandomFileName();
							Logger.Debug("Verwende Zwischendatei " + fileNameDst);
							encoder.CopyJpegWithNewMarkers(fileNameSrc, fileNameDst);
							File.Delete(fileNameSrc);
							File.Move(fileNameDst, fileNameSrc);
						}
						else
						{
							encoder.CopyJpegWithNewMarkers(fileNameSrc, fileNameDst);
						}

						break;
					case ImageType.Tiff:
						const int iptcBlockCode = 33723; // 0x83BB;
						const int iPhotoRecord  = 34377; // 0x8649;

						// The TIFF branch always replaces the source file. fileNameDst is
						// overwritten with a random intermediate name, and the result is moved
						// onto fileNameSrc after both streams are closed.
						using (FileStream fs = new FileStream(fileNameSrc, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							fileNameDst = Path.GetRandomFileName();
							Logger.Debug("Verwende Zwischendatei " + fileNameDst);
							using (FileStream output = new FileStream(fileNameDst, FileMode.Create, FileAccess.Write, FileShare.Write))
							{
								TiffTagExtendedCollection tags = new TiffTagExtendedCollection(new TiffTagCollection());
							
								TiffFile tifFile = new TiffFile();
							
								tifFile.Read(fs);
							
								// Only the first image directory receives the EXIF and the IPTC
								// block.
								TiffDirectory directory = tifFile.Images[0];

							
								if (exifData != null)
								{
									directory.ExifTags = exifData;
								}
								if (iptcData != null && iptcData.Count > 0)
								{
									TiffTagExtended t = new TiffTagExtended(new TiffTag(iptcBlockCode, iptcData.CreateIptcDataBlock(), TiffTagDataType.Byte));
									tags.Add(t);

									foreach (TiffTagExtended tg in tags)
									{
										if (tg.ID == iPhotoRecord)
										{
											tags.Remove(tg);
											break;
										}
									}
								}

								// MergeTagInto replaces any tag with the same ID already in the
								// directory, so an existing IPTC block is superseded rather than
								// duplicated.
								foreach (TiffTag tag in tags)
								{
									MergeTagInto(tag, directory.Tags);
								}

								tifFile.Save(output);
							}
						}

                        	
						File.Delete(fileNameSrc);
						File.Move(fileNameDst, fileNameSrc);

						break;
					default: // Ask Atalasoft, incomplete transfer of metadata...
						// Other types are decoded and saved to fileNameDst with the encoder for
						// their type, and no metadata collection is passed to Save.
						AtalaImage aImage = new AtalaImage(fileNameSrc);
						aImage.Save(fileNameDst, GetEncoder(_currentImageType), null);
						aImage.Dispose();
						break;
				}
			}
		}

		/// <summary>
		/// Examine extended properties of a file.
		/// </summary>
		/// <param name="item">The item to examin.</param>
		/// <param name="idItem">The item to search.</param>
		/// <param name="separator">The delimiter to use for concatenation.</param>
		/// <returns></returns>
		private static string GetExtendedProperty(ShellFolderItem item, int idItem, Char separator)
		{
			// Asks the shell for property idItem of the SummaryInformationFmtId set. A string value is
			// returned trimmed. A string array is joined with separator, with leading empty
			// entries dropped. Any error is logged and gives "".
			using (LogManager.GetTracer(Logger))
			{
				string sResult = "";
				String name;

				try
				{
					name = SummaryInformationFmtId + idItem;
					Object val = item.ExtendedProperty(name);

					if (val != null)
					{
						String[] valueArray = val as String[];
						String valueString = val as String;

						if (valueString != null)
						{
							sResult = valueString;
						}

						if (valueArray != null)
						{
							foreach (string s in valueArray)
							{
								if (string.IsNullOrEmpty(sResult))
								{
									sResult = s;
								}
								else
								{
									sResult = sResult + separator + s;
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					Logger.Warn("Problem beim Lesen des erweiterten Dateiattributes: " + idItem + " : " + e.Message);
				}
				if (!string.IsNullOrEmpty(sResult))
				{
					sResult = sResult.Trim();
				}
				return sResult;
			}
		}

		/// <summary>
		/// Reads six summary properties of the file through the Windows shell. Keywords and
		/// categories are joined with ',', the others with a space, and the author goes through
		/// CorrectPersonName. Returns false when any shell step throws, and fields assigned before
		/// that keep their values.
		/// </summary>
		private bool GetFileInfos(string fileName)
		{
			using (LogManager.GetTracer(Logger))
			{
				try
				{
					Shell shell = new ShellClass();
					Folder folder = shell.NameSpace(Path.GetDirectoryName(fileName));

					FolderItem item = folder.ParseName(Path.GetFileName(fileName));
					ShellFolderItem sfi = (ShellFolderItem) item;

					_fileInfoTitle = GetExtendedProperty(sfi, 2, ' ');
					_fileInfoSubject = GetExtendedProperty(sfi, 3, ' ');
					_fileInfoAuthor = GetExtendedProperty(sfi, 4, ' ');
					_fileInfoAuthor = CorrectPersonName(_fileInfoAuthor);
					_fileInfoKeywords = GetExtendedProperty(sfi, 5, ',');
					_fileInfoComment = GetExtendedProperty(sfi, 6, ' ');
					_fileInfoCategories = GetExtendedProperty(sfi, 7, ',');

					return true;
				}
				catch (Exception ex)
				{
					Logger.Warn("Problems accessing detail file attributes: " + ex.Message);
				}
				return false;
			}
		}

		/// <summary>
		/// Normalizes a person name to the "first,last" form. "Vorname Nachname" becomes
		/// "Vorname,Nachname", and a name already containing a comma is kept. Anything else, such
		/// as one word or three words, becomes "" with a warning. Null and "" are returned
		/// unchanged.
		/// </summary>
		private static string CorrectPersonName(string name)
		{
			using (LogManager.GetTracer(Logger))
			{
				string corrected = name;
				if (!string.IsNullOrEmpty(corrected))
				{
					if (corrected.Contains(" ") && ! corrected.Contains(","))
					{
						string[] parts = corrected.Split(' ');
						if ((parts.Length == 2))
						{
							string first = parts[0];
							string second = parts[1];
							corrected = first + ("," + second);
							Logger.Info("Personenname korrigiert: " + corrected);
						}
						else
						{
							Logger.Warn("Personenname '" + corrected +
							            "' wurde entfernt, da er nicht der Vorgabe Vorname,Nachname entspricht.");
							corrected = "";
						}
					}
					if (!corrected.Contains(","))
					{
						Logger.Warn("Personenname '" + corrected + "' wurde entfernt, da er nicht der Vorgabe Vorname,Nachname entspricht.");
						corrected = "";
					}
				}
				return corrected;
			}
		}

		/// <summary>
		/// Read exif data and possibly iptc data from the image
		/// </summary>
		/// <param name="args"> the image id</param>
		/// <param name="reply"> the exif image data args are: date Hour Minute</param>
		/// <returns> request status code for Pipe </returns>
		private int DoGetIptcData(string args, out string reply)
		{
			int returnFunctionCode = FunctionCodeIpcError;
			using (LogManager.GetTracer(Logger))
			{
				reply = "ERROR# - Fehler beim Ermitteln der IPTC-Daten." + ErrorDetails;

				// Only a missing first '#' gives FunctionCodeIpcError. Every later failure still
				// returns FunctionCodeOk, with the error text in reply.
				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[GetIPTCData] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Ermitteln der IPTC-Daten aus Datei " + fileIn);
				_fileInfoAuthor = "";
				_fileInfoTitle = "";
				_fileInfoComment = "";
				_fileInfoKeywords = "";
				_fileInfoCategories = "";
				_fileInfoSubject = "";

				// Shell properties are read first but used only where the image itself leaves a
				// field empty.
				bool fileInfosResolved = GetFileInfos(fileIn);

				try
				{
					string strObjektbeschreibung = "";
					string strAutor = "";
					string strUeberschrift = "";
					string strHinweise = "";
					string strSchlagworte = "";
					string strKategorien = "";
					string strAutorname = "";
					string strTitel = "";
					string strRechte = "";
					string strQuelle = "";
					string strObjektname = "";
					string strErstellungsdatum = "";
					string strOrte = "";
					string strStaat = "";
					string strLand = "";
					string strAuftraggeberCode = "";
					string strCopyrightVermerk = "";
					string strDringlichkeit = "";


					// Outside fast mode, the XMP rating and label and the IPTC sub-location from
					// ExifAnalyzer seed keywords, categories and cities, and the IPTC records
					// below are appended to them. A rating of 3 adds the keyword "RATING:3"; a
					// rating of 0 adds nothing.
					if (!_fastExif)
					{
						ExifAnalyzer exifAnalyzer = new ExifAnalyzer(fileIn);

						// XMP Rating 0 ist lt. Adobe bedeutungslos und wird nicht übernommen
						String xmpRate = exifAnalyzer.GetTagByNameAndSectionIgnoreCase("Rating", "XMP");
						if (!string.IsNullOrEmpty(xmpRate) && xmpRate != "0")
						{
							if (strSchlagworte.Length > 0)
							{
								strSchlagworte = strSchlagworte + ",RATING:" + xmpRate;
							}
							else
							{
								strSchlagworte = "RATING:" + xmpRate;
							}
						}

						String xmpLabel = exifAnalyzer.GetTagByNameAndSectionIgnoreCase("Label", "XMP");
						if(!string.IsNullOrEmpty(xmpLabel))
						{
                            xmpLabel = ConvertStringFromMac(xmpLabel);
							if (strKategorien.Length > 0)
							{
								strKategorien = strKategorien + "," + CleanString(xmpLabel, 29);
							}
							else
							{
								strKategorien = CleanString(xmpLabel, 29);
							}
						}
						String iptcSubLocation = exifAnalyzer.GetTagByNameAndSectionIgnoreCase("Sub-Location", "IPTC");
						if (!string.IsNullOrEmpty(iptcSubLocation))
						{
							iptcSubLocation = ConvertStringFromMac(iptcSubLocation);
							if (strOrte.Length > 0)
							{
								strOrte = strOrte + "," + CleanString(iptcSubLocation, 64);
							}
							else
							{
								strOrte = CleanString(iptcSubLocation, 64);
							}
						}
					}

					IptcParser iptc = new IptcParser();
					// Parsed independently of ExifAnalyzer, so this part runs in fast mode too.
					IptcCollection iptcData = iptc.ParseFromImage(fileIn);

                    // Must run before the CleanString calls in the loop below, so those calls
                    // convert by the marker found in this file.
                    DetermineIptcCodePage(iptcData);

					if (iptcData.Count > 0)
					{
						Logger.Info("Es wurden IPTC-Daten gefunden.");
						foreach (IptcTag tag in iptcData)
						{
							// Record 1 holds envelope data such as the character set marker. Only
							// records of the other sections are mapped to fields.
							if (tag.Section == 1) continue;

							switch (tag.ID)
							{
								case IptcObjectName:
									strObjektname = CleanString(tag.Data, 63);
									break;
								case IptcEditState:
									break;
								case IptcPriority:
									strDringlichkeit = tag.Data;
									break;
								// Category and supplemental categories feed one comma list, each
								// entry cut to 29 characters.
								case IptcCategory:
								case IptcSupplementalCategories:
									string iptcResult = CleanString(tag.Data, 29);
									if (strKategorien.Length > 0)
									{
										strKategorien = strKategorien + "," + iptcResult;
									}
									else
									{
										strKategorien = iptcResult;
									}
									break;
								case IptcFixtureIdentifier:
									break;
								case IptcKeyword:
									string iptcKeyWords = CleanString(tag.Data, 59);
									if (strSchlagworte.Length > 0)
									{
										strSchlagworte = strSchlagworte + "," + iptcKeyWords;
									}
									else
									{
										strSchlagworte = iptcKeyWords;
									}
									break;
								case IptcDateReleased:
									break;
								case IptcTimeReleased:
									break;
								case IptcSpecialInstructions:
									strHinweise = tag.Data;
									break;
								case IptcRefrenceService:
									break;
								case IptcRefrenceDate:
									break;
								case IptcRefrenceNumber:
									break;
								case IptcDateCreated:
									strErstellungsdatum = tag.Data;
									break;
								case IptcTimeCreated:
									break;
								case IptcProgramCreated:
									break;
								case IptcProgramversionCreated:
									break;
								case IptcObjectCycle:
									break;
								case IptcByline:
									strAutorname = CleanString(tag.Data, 59);
									break;
								case IptcBylineTitle:
									strTitel = CleanString(tag.Data, 31);
									break;
								case IptcCity:
									string iptcOrte = CleanString(tag.Data, 64);
									if (strOrte.Length > 0)
									{
										strOrte = strOrte + "," + iptcOrte;
									}
									else
									{
										strOrte = iptcOrte;
									}
									break;
								case IptcState:
									strStaat = CleanString(tag.Data, 31);
									break;
								case IptcCountryCode:
									break;
								case 102:
									break;
								case IptcCountry:
									strLand = CleanString(tag.Data, 63);
									break;
                                case IptcOriginalTransmissionReference:
									strAuftraggeberCode = tag.Data;
									break;
								case IptcHeadline:
									strUeberschrift = CleanString(tag.Data, 254);
									break;
								case IptcCredits:
									strRechte = CleanString(tag.Data, 31);
									break;
								case IptcSource:
									strQuelle = CleanString(tag.Data, 31);
									break;
								case IptcCopyrightNotice:
									strCopyrightVermerk = CleanString(tag.Data, 127);
									break;
								case 118: // Contact
									break;
								case IptcCaption:
									strObjektbeschreibung = CleanString(tag.Data, 254);
									break;
								case IptcLocalCaption:
									break;
								case IptcCaptionWriter:
									strAutor = CleanString(tag.Data, 31);
									break;
								default:
									break;
							}
						}
					}
					else
					{
						try
						{
							XmpParser xmpParser = new XmpParser();
							XmlDocument xmp = xmpParser.ParseFromImage(fileIn);

							if (xmp != null)
							{
								XmpMetadata meta = new XmpMetadata(xmp);

								Logger.Info("Es wurden IPTC-Daten in der XMP Sektion gefunden.");

								if (!String.IsNullOrEmpty(meta.XmpDcMetadata.Description))
									strObjektbeschreibung = meta.XmpDcMetadata.Description;

								if (!String.IsNullOrEmpty(meta.XmpDcMetadata.Title))
									strObjektname = meta.XmpDcMetadata.Title;

								if (!String.IsNullOrEmpty(meta.XmpDcMetadata.Creator))
									strAutor = meta.XmpDcMetadata.Creator;

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.Headline))
									strUeberschrift = meta.XmpPhotoshopMetadata.Headline;

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.Instructions))
									strHinweise = meta.XmpPhotoshopMetadata.Instructions;

								if (!String.IsNullOrEmpty(meta.XmpDcMetadata.Subject))
								{
									strSchlagworte = meta.XmpDcMetadata.Subject;
									strSchlagworte = strSchlagworte.Replace(';', ',');
								}

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.Category))
								{
									strKategorien = meta.XmpPhotoshopMetadata.Category;
									strKategorien = strKategorien.Replace(';', ',');
								}

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.SupplementalCategories))
								{
									if (!String.IsNullOrEmpty(strKategorien)) strKategorien += ",";
									strKategorien += meta.XmpPhotoshopMetadata.SupplementalCategories;
									strKategorien = strKategorien.Replace(';', ',');
								}

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.AuthorsPosition))
									strTitel = meta.XmpPhotoshopMetadata.AuthorsPosition;

								if (!String.IsNullOrEmpty(meta.XmpDcMetadata.Rights))
									strRechte = meta.XmpDcMetadata.Rights;

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.Source))
									strQuelle = meta.XmpPhotoshopMetadata.Source;

								if (!String.IsNullOrEmpty(meta.XmpExifMetadata.DateTimeOriginal))
									strErstellungsdatum = meta.XmpExifMetadata.DateTimeOriginal;

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.City))
								{
									strOrte = meta.XmpPhotoshopMetadata.City;
									strOrte = strOrte.Replace(';', ',');
								}

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.State))
									strStaat = meta.XmpPhotoshopMetadata.State;

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.Country))
									strLand = meta.XmpPhotoshopMetadata.Country;

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.TransmissionReference))
									strAuftraggeberCode = meta.XmpPhotoshopMetadata.TransmissionReference;

								if (!String.IsNullOrEmpty(meta.XmpDcMetadata.Rights))
									strCopyrightVermerk = meta.XmpDcMetadata.Rights;

								if (!String.IsNullOrEmpty(meta.XmpPhotoshopMetadata.Urgency))
									strDringlichkeit = meta.XmpPhotoshopMetadata.Urgency;
							}
						}
						catch (Exception xmpex)
						{
							Logger.Warn("Problem bei der Ermittlung der IPTC (xmp) Daten: " + xmpex.Message);
						}
					}

					// From here on each field gets its shell fallback if it is still empty, then
					// CleanString with its own length limit.
					if (string.IsNullOrEmpty(strObjektbeschreibung))
					{
						if (fileInfosResolved)
						{
							strObjektbeschreibung = _fileInfoSubject;
						}
					}
					strObjektbeschreibung = CleanString(strObjektbeschreibung, 2000);
					Logger.Info("Objektbeschreibung: " + strObjektbeschreibung);
				

					// A name taken from the image goes through CorrectPersonName here. The shell
					// author was corrected in GetFileInfos already.
					if (string.IsNullOrEmpty(strAutor) && fileInfosResolved)
					{
						strAutor = _fileInfoAuthor;
					}
					else
					{
						strAutor = CorrectPersonName(strAutor);
					}
					strAutor = CleanString(strAutor, 32);
					Logger.Info("Autor: " + strAutor);

					if (string.IsNullOrEmpty(strAutorname) && fileInfosResolved)
					{
						strAutorname = _fileInfoAuthor;
					}
					else
					{
						strAutorname = CorrectPersonName(strAutorname);
					}
					strAutorname = CleanString(strAutorname, 32);
					Logger.Info("Autorname: " + strAutorname);

					if (string.IsNullOrEmpty(strUeberschrift))
					{
						if (fileInfosResolved)
						{
							strUeberschrift = _fileInfoTitle;
						}
					}
					strUeberschrift = CleanString(strUeberschrift, 255);
					Logger.Info("Überschrift: " + strUeberschrift);

					if (string.IsNullOrEmpty(strHinweise))
					{
						if (fileInfosResolved)
						{
							strHinweise = _fileInfoComment;
						}
					}
					strHinweise = CleanString(strHinweise, 255);
					Logger.Info("Hinweise: " + strHinweise);

					// Keywords and categories are not passed through CleanString again. Their IPTC
					// entries were cleaned one by one above; shell and XMP values (the XMP cities
					// too) are sent as read, only without the field separator '#'.
					if (string.IsNullOrEmpty(strSchlagworte))
					{
						if (fileInfosResolved)
						{
							strSchlagworte = _fileInfoKeywords;
						}
					}
					strSchlagworte = strSchlagworte.Replace("#", string.Empty);
					Logger.Info("Schlagworte: " + strSchlagworte);

					if (string.IsNullOrEmpty(strKategorien))
					{
						if (fileInfosResolved)
						{
							strKategorien = _fileInfoCategories;
						}
					}
					strKategorien = strKategorien.Replace("#", string.Empty);
					strOrte = strOrte.Replace("#", string.Empty);
					Logger.Info("Kategorien: " + strKategorien);

					strTitel = CleanString(strTitel, 32);
					Logger.Info("Titel: " + strTitel);

					strRechte = CleanString(strRechte, 32);
					Logger.Info("Rechte: " + strRechte);

					strQuelle = CleanString(strQuelle, 32);
					Logger.Info("Quelle: " + strQuelle);

					if (string.IsNullOrEmpty(strObjektname))
					{
						if (fileInfosResolved)
						{
							strObjektname = _fileInfoSubject;
						}
					}
					strObjektname = CleanString(strObjektname, 64);
					Logger.Info("Objektname: " + strObjektname);

					// Values of at least 10 characters are parsed and rewritten as "dd.MM.yyyy
					// HH:mm:ss", and unparsable ones are dropped. Shorter values, such as the
					// eight-digit IPTC date form, are sent unchanged.
					if (!String.IsNullOrEmpty(strErstellungsdatum) && strErstellungsdatum.Length >= 10)
					{
						DateTime? dt = StringManipulation.UmwandelnZuDatum(strErstellungsdatum);
						if (dt != null)
						{
							string datum = ConvertDate(dt.Value);
							string zeit = ConvertTime(dt.Value);
							strErstellungsdatum = datum + " " + zeit;
							Logger.Info("Erstellungsdatum: " + strErstellungsdatum);
						}
						else
						{
							Logger.Info("Erstellungsdatum in ungültigem Format: " + strErstellungsdatum);
							strErstellungsdatum = "";
						}
					}
					else
					{
						Logger.Info("Erstellungsdatum: nicht verfügbar");
					}

					strStaat = CleanString(strStaat, 32);
					Logger.Info("Staat: " + strStaat);

					strLand = CleanString(strLand, 64);
					Logger.Info("Land: " + strLand);

					strAuftraggeberCode = CleanString(strAuftraggeberCode, 32);
					Logger.Info("AuftraggeberCode: " + strAuftraggeberCode);

					strCopyrightVermerk = CleanString(strCopyrightVermerk, 128);
					Logger.Info("CopyrightVermerk: " + strCopyrightVermerk);

					strDringlichkeit = CleanString(strDringlichkeit, 4);
					Logger.Info("Dringlichkeit: " + strDringlichkeit);

					// Eighteen fields, each followed by '#'. The order is the same one in which
					// DoWriteIptc reads its fields after its two file names.
					reply = strObjektbeschreibung + '#' +
						   strAutor + '#' +
						   strUeberschrift + '#' +
						   strHinweise + '#' +
						   strSchlagworte + '#' +
						   strKategorien + '#' +
						   strAutorname + '#' +
						   strTitel + '#' +
						   strRechte + '#' +
						   strQuelle + '#' +
						   strObjektname + '#' +
						   strErstellungsdatum + '#' +
						   strOrte + '#' +
						   strStaat + '#' +
						   strLand + '#' +
						   strAuftraggeberCode + '#' +
						   strCopyrightVermerk + '#' +
						   strDringlichkeit + '#';

					// A reply over MaxMsgSize could not be sent, so it becomes the error reply
					// instead.
					if (reply.Length > MaxMsgSize)
					{
						throw(new Exception("Zu viele IPTC Daten"));
					}
				}
				catch (Exception exc)
				{
					DiagnoseError("[GetIPTCData] Datei: " + fileIn + " Meldung: " + exc.Message);
					reply = "ERROR# - Fehler beim Ermitteln der IPTC-Daten." + ErrorDetails;
				}
				// Reached after success and after a caught failure alike.
				returnFunctionCode = FunctionCodeOk;
			}
			return returnFunctionCode;
		}

        /// <summary>
        /// Looks up dataset 90 of record 1, which IPTC uses for the coded character set marker; the
        /// constant IptcCity only supplies the number 90. A known marker selects the source
        /// encoding and enables conversion to the system default encoding. A missing or unknown
        /// marker, or an encoding that cannot be loaded, disables conversion.
        /// </summary>
        private static void DetermineIptcCodePage(IptcCollection iptcTags)
        {
			using (LogManager.GetTracer(Logger))
			{
				try
				{
					IptcTag tag = iptcTags.LookupTag(1, IptcCity, 0);
					if (tag != null)
					{
						_convertCodeNecessary = true;
						_codepageDestination = Encoding.Default;
						switch (tag.Data)
						{
							case "\u001B%G":
								_codepageSource = Encoding.GetEncoding(65001);
								Logger.Info("Codepage UTF-8");
								break;
							case "\u001B%s":
								_codepageSource = Encoding.GetEncoding(10000);
								Logger.Info("Codepage Macroman");
								break;
							case "\u001B(B":
								_codepageSource = Encoding.GetEncoding(20127);
								Logger.Info("Codepage US-ASCII");
								break;
							case "\u001B,A":
							case "\u001B.A":
							case "\u001B-A":
							case "\u001B/A":
								_codepageSource = Encoding.GetEncoding(28591);
								Logger.Info("Codepage ISO-8859-1");
								break;
							case "\u001B,b":
							case "\u001B-b":
							case "\u001B.b":
							case "\u001B/b":
								_codepageSource = Encoding.GetEncoding(28605);
								Logger.Info("Codepage ISO-8859-15");
								break;
						default:
							Logger.Warn("Keine Codepageinformation zu Steuerzeichen '" + tag.Data + "' gefunden.");
							_convertCodeNecessary = false;
							break;
						}
					}
					else
					{
						Logger.Info("Keine spezielle Codepageinformation hinterlegt");
						_convertCodeNecessary = false;
					}
				}
				catch (Exception exc)
				{
					_convertCodeNecessary = false;
					Logger.Warn("Konnte Encoding nicht laden: " + exc.Message);
				}
			}
        }

	    /// <summary>
	    /// Rewrites a JPEG that was just rotated so its EXIF fits the new pixels. It reopens
	    /// imageFile in the viewer, removes the read-only attribute, drops the maker note and,
	    /// where the rotation cancels the stored orientation, the Orientation tag. The viewer image
	    /// is then saved over the file with the old IPTC and the filtered EXIF. A file without EXIF
	    /// is left alone; for a non-JPEG file only the attribute is cleared.
	    /// </summary>
	    private void RotateExifData(string imageFile, double angle)
		{
			using (LogManager.GetTracer(Logger))
			{
				ExifCollection oldExif = null;
				IptcCollection oldIptc = null;
				_imageViewer.Asynchronous = false;
				OpenImage(imageFile);
				try
				{
					ExifParser exifparser = new ExifParser();
					oldExif = exifparser.ParseFromImage(imageFile);

					IptcParser iptcparser = new IptcParser();
					oldIptc = iptcparser.ParseFromImage(imageFile);
				}
				catch (Exception exc)
				{
					Logger.Info("Ergebnis des Versuchs Exif / IPTC Daten zu lesen: " + exc.Message);
				}

				if (oldExif != null)
				{
					try
					{
						File.SetAttributes(imageFile, FileAttributes.Normal);
					}
					catch (Exception exc)
					{
						Logger.Error("Konnte den Schreibschutz der Datei " + imageFile + " nicht entfernen: " + exc.Message);
						return;
					}

					{
						ImageEncoder encoder = GetEncoder(_currentImageType);
						if (_currentImageType == ImageType.Jpeg)
						{
							JpegEncoder jencoder = (JpegEncoder) encoder;
							jencoder.AppMarkers = new JpegMarkerCollection();

							bool eraseOrientation = false;
							// looking for orientation
							TiffTag orienTag = oldExif.LookupTag(ExifTagID.Orientation, ExifTagIfd.Root);
							if (orienTag != null)
							{
								string orientation = GetExifDataString(orienTag);
								Logger.Debug("Orientation gefunden: " + orientation);

								// Left Bottom with a -90 degree turn, or Right Top with +90, means
								// the pixels now stand upright. Keeping the tag would turn them a
								// second time in programs that honour it.
								if (orientation.Equals("Left Bottom"))
								{
									if (Math.Abs(angle - -90) < Epsilon)
									{
										eraseOrientation = true;
										Logger.Debug("Orientation wird entfernt (LB)");
									}

								}
								else if (orientation.Equals("Right Top"))
								{
									if (Math.Abs(angle - 90) < Epsilon)
									{
										eraseOrientation = true;
										Logger.Debug("Orientation wird entfernt (RT)");
									}
								}
							}

							ExifCollection newExif = new ExifCollection();

							// Every tag is copied except the maker note and, when eraseOrientation
							// is set, the Orientation tag found above.
							foreach (ExifTag tag in oldExif)
							{
								// skip maker note
								if (tag.ID == 0x927c)  // 37500
									continue;
								if (eraseOrientation && (tag != orienTag))
								{
									newExif.Add(tag);
								}
								else if (!eraseOrientation)
								{
									newExif.Add(tag);
								}
							}

							// If the EXIF cannot be serialized, the file is still saved, just
							// without an EXIF marker.
							try
							{
								jencoder.IptcTags = oldIptc;
								byte[] exifData = newExif.ToByteArray();
								if (exifData != null)
								{
									jencoder.AppMarkers.Add(new JpegMarker(JpegMarkerTypes.Application1, exifData));
								}
							}
							catch (Exception)
							{
								Logger.Info("Exifcollection wurden nicht übertragen...");
							}

							_imageViewer.Save(imageFile, jencoder);
							Logger.Info("Datei wurde nach Rotieren der EXIF Daten erfolgreich geschrieben: " + imageFile);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a new encoder for an image type. JPEG gets JpegEncoder(100), and any type not
		/// listed falls back to a default JpegEncoder, so unlisted types are written as JPEG.
		/// </summary>
		private static ImageEncoder GetEncoder(ImageType t)
		{
			using (LogManager.GetTracer(Logger))
			{
				ImageEncoder retVal;
				switch (t)
				{
					case ImageType.Jpeg:
						Logger.Debug("verwende JpegEncoder(100)");
						retVal = new JpegEncoder(100);
						break;
					case ImageType.Png:
						Logger.Debug("verwende PngEncoder");
						retVal = new PngEncoder();
						break;
					case ImageType.Tiff:
						Logger.Debug("verwende TiffEncoder");
						retVal = new TiffEncoder();
						break;
					case ImageType.Pcx:
						Logger.Debug("verwende PcxEncoder");
						retVal = new PcxEncoder();
						break;
					case ImageType.Tga:
						Logger.Debug("verwende TgaEncoder");
						retVal = new TgaEncoder();
						break;
					case ImageType.Bmp:
						Logger.Debug("verwende BmpEncoder");
						retVal = new BmpEncoder();
						break;
					case ImageType.Wmf:
						Logger.Debug("verwende WmfEncoder");
						retVal = new WmfEncoder();
						break;
					case ImageType.Emf:
						Logger.Debug("verwende EmfEncoder");
						retVal = new EmfEncoder();
						break;
					case ImageType.Psd:
						Logger.Debug("verwende PsdEncoder");
						retVal = new PsdEncoder();
						break;
					case ImageType.Wbmp:
						Logger.Debug("verwende WbmpEncoder");
						retVal = new WbmpEncoder();
						break;
					case ImageType.Gif:
						Logger.Debug("verwende GifEncoder");
						retVal = new GifEncoder();
						break;
					case ImageType.Tla:
						Logger.Debug("verwende TlaEncoder");
						retVal = new TlaEncoder();
						break;
					default:
						Logger.Debug("verwende JpegEncoder");
						retVal = new JpegEncoder();
						break;
				}

				Assert.AssertNotNull(retVal, "Encoder darf nicht null sein");

				return retVal;
			}
		}

		/// <summary>
		/// Applies cmd, or nothing when it is null, to the image OpenImage loaded into the viewer,
		/// and saves it in _currentImageType to fileNameOut. For JPEG the EXIF of _currentImagePath
		/// is carried over. An empty target, the source itself or an existing file is written to a
		/// temporary file first and copied over the target afterwards. Errors are logged and
		/// rethrown for the Do* caller to report.
		/// </summary>
		private void TransformImage(string fileNameOut, ImageCommand cmd)
		{
			using (LogManager.GetTracer(Logger))
			{
				SetLabel(_currentImagePath);
				bool newfile = false;
				bool cmykReplaced = false;
				String originalFileNameOut = fileNameOut;

				try
				{
					if (fileNameOut.Length == 0 || _currentImagePath == fileNameOut || File.Exists(fileNameOut))
					{
						fileNameOut = Path.GetTempFileName();
						newfile = true;
						Logger.Info("Bildbearbeitung der Datei: " + _currentImagePath);
					}
					else
					{
						Logger.Info("Bildbearbeitung der Datei: " + _currentImagePath + " nach " + fileNameOut);
					}

					_imageViewer.Asynchronous = false;

					// EXIF is parsed from the file on disk before the command runs, and is null
					// when the file has none.
					ExifCollection exifData = GetExifCollection();

					if (cmd != null)
					{
						// CMYK erkannt und Resample -> konvertiere nach RGB
						if (cmd is ResampleCommand)
						{
							// For a resample, an image whose profile color space or pixel format
							// equals one of the two values tested here is first converted to
							// 32-bit BGR without a profile. cmykReplaced then keeps the old EXIF
							// block out of the result.
							ColorProfile imgProfile = _imageViewer.Image.ColorProfile;
							if (imgProfile != null && (int) imgProfile.ColorSpace == 1129142603 ||
							    _imageViewer.Image.PixelFormat == (PixelFormat) 4333699)
							{
								_imageViewer.Image = _imageViewer.Image.GetChangedPixelFormat(PixelFormat.Pixel32bppBgr);
								_imageViewer.Image.ColorProfile = null;
								cmykReplaced = true;
								Logger.Info("CMYK Farbprofil im Thumbnail ersetzt mit RGB");
							}
						}

						_imageViewer.ApplyCommand(cmd);
						Logger.Info("Kommando: " + cmd + " wurde erfolgreich ausgeführt.");
					}
					ImageEncoder encoder = GetEncoder(_currentImageType);
					Assert.AssertNotNull(encoder, "Der Encoder darf nicht null sein");
					if (exifData != null)
					{
						if (_currentImageType == ImageType.Jpeg)
						{
							JpegEncoder jencoder = (JpegEncoder) encoder;
							// Markers come from the source file with its first APP1 removed, and
							// the filtered EXIF is appended as the new APP1. When cmykReplaced is
							// set, these markers are not attached at all.
							JpegMarkerCollection markers = new JpegMarkerCollection(_currentImagePath);
							foreach (JpegMarker marker in markers)
							{
								if (marker.Type == JpegMarkerTypes.Application1)
								{
									markers.Remove(marker);
									break;
								}
							}
							if (!cmykReplaced)
							// if CMYK was replaced, the EXIF data block is not valid for RGB
							{
								jencoder.AppMarkers = markers;
								{
									ExifCollection newExif = new ExifCollection();
									foreach (ExifTag tag in exifData)
									{
										// skip maker note
										if (tag.ID != 0x927c) // 37500
											newExif.Add(tag);
									}

									try
									{
										byte[] exifDataByteArray = newExif.ToByteArray();
										if (exifDataByteArray != null)
										{
											jencoder.AppMarkers.Add(new JpegMarker(JpegMarkerTypes.Application1, exifDataByteArray));
										}
									}
									catch (Exception)
									{
										Logger.Info("Exifcollecttion wurde nicht übertragen.");
									}
								}
							}
							_imageViewer.Save(fileNameOut, jencoder);
						}
						else
						{
							_imageViewer.Save(fileNameOut, encoder);
						}
					}
					else
					{
						_imageViewer.Save(fileNameOut, encoder);
					}

					Logger.Info("Ergebnis der Grafikoperation erfolgreich gespeichert.");
				}
				catch (Exception exc)
				{
					Logger.Error("Problem bei der grafischen Operation : " + exc.Message);
					throw;
				}

				// Replacement order: clear attributes, delete the target, copy the temp file over
				// it, delete the temp file. On failure the temp file is removed and a new
				// exception carries the message.
				if (newfile)
				{
					try
					{
						File.SetAttributes(originalFileNameOut, FileAttributes.Normal);
						File.Delete(originalFileNameOut);
						File.Copy(fileNameOut, originalFileNameOut);
						File.Delete(fileNameOut);
					}
					catch (Exception exc)
					{
						try
						{
							File.Delete(fileNameOut);
						}
						catch (Exception ex)
						{
							Logger.Warn("Die temp. Datei " + fileNameOut + " konnte nicht gelöscht werden: " + ex.Message);
						}
						throw (new Exception("Die gewünschte Grafik-Operation konnte nicht durchgeführt werden: " + exc.Message));
					}
				}
			}
		}

		/// <summary>
		/// Returns the EXIF of the current image file, or null when parsing throws. Callers treat
		/// null as no EXIF.
		/// </summary>
		private ExifCollection GetExifCollection()
		{
			using (LogManager.GetTracer(Logger))
			{
				ExifCollection retVal = null;
				try
				{
					ExifParser exifparser = new ExifParser();
					retVal = exifparser.ParseFromImage(_currentImagePath);
					Logger.Info("In '" + _currentImagePath + "' wurden Exif-Daten gefunden");
				}	
				catch (Exception ex)
				{
					Logger.Info("In '" + _currentImagePath + "' wurden keine Exif Daten gefunden: " + ex.Message);
				}
				return retVal;
			}
		}

		/// <summary>
		/// Arguments are source, target, width and height, each followed by '#'.
		/// "a.jpg#b.jpg#800#0#" asks for width 800 with the height derived. The image is resampled
		/// to the size from Resample and saved by TransformImage.
		/// </summary>
		private int DoZoom(string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Zoomen. " + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[Zoom] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);

					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Zoome Datei " + fileIn);
				args = NextArg(args, ref i);

				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string fileOut = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Zieldatei " + fileOut);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string sx = args.Substring(0, i);
				Logger.Info("X " + sx);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string sy = args.Substring(0, i);
				Logger.Info("Y " + sy);

				try
				{
					int x = int.Parse(sx);
					int y = int.Parse(sy);
					OpenImage(fileIn);
					// PSD input is switched to JPEG so the resampled result is written as JPEG.
					if (_currentImageType == ImageType.Psd)
					{
						_currentImageType = ImageType.Jpeg;
					}
					TransformImage(fileOut, new ResampleCommand(Resample(x, y, _imageViewer.Image.Width, _imageViewer.Image.Height)));
					reply = "Zoom done";
				}
				catch (Exception exc)
				{
					DiagnoseError("[Zoom] Datei: " + fileIn + " Meldung: " + exc.Message);
				}

				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
		}

		/// <summary>
		/// Arguments are source, target and angle, each followed by '#'. TransformImage rotates the
		/// source into the target, then RotateExifData reopens the target to fix its EXIF
		/// orientation.
		/// </summary>
		private int DoRotate(string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Rotieren. " + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[Rotate] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);

					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Rotiere Datei " + fileIn);
				args = NextArg(args, ref i);

				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileOut = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Ziel-Datei " + fileOut);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				// Each '.' becomes ',' before double.Parse, which uses the current culture. "90.5"
				// is thus read as 90.5 where the comma is the decimal separator.
				string angleText = args.Substring(0, i).Replace('.', ',');
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				Logger.Info("Winkel " + angleText);

				double angle = double.Parse(angleText);
                    
				try
				{
					OpenImage(fileIn);
					TransformImage(fileOut, new RotateCommand(angle));
					RotateExifData(fileOut, angle);
					reply = "FunctionCodeRotate done.";
				}
				catch (Exception exc)
				{
					DiagnoseError("[Rotate] Datei: " + fileIn + " Meldung: " + exc.Message);
					reply = "ERROR# - Fehler beim Rotieren. " + ErrorDetails;
				}
				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
		}

		/// <summary>
		/// Replies "width#height#gps#colors#". A file the viewer cannot open counts as no image and
		/// gives 0 for width, height and colors. gps is "1" or "0" outside fast mode and "?" in it,
		/// and colors is 9999 when counting throws.
		/// </summary>
		private int DoGetImageAttributes(string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Ermitteln der Bilddaten. " + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[GetImageAttributes] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Ermitteln der Bilddaten aus Datei " + fileIn);

				try
				{
					bool isImage = true;

					int width = 0;
					int height = 0;
					int colors = 0;
					try
					{
						OpenImage(fileIn);
					}
					catch (Exception)
					{
						isImage = false;
						Logger.Info("Kein Bild");
					}

					if (isImage)
					{
						width = _imageViewer.Image.Width;
						height = _imageViewer.Image.Height;
						try
						{
							colors = (int) _imageViewer.Image.CountColors();
						}
						catch (Exception cex)
						{
							colors = 9999;// hack, ab an exception doku für count colors
							Logger.Info("Anzahl Farben bei CMYK auf 9999 gesetzt ( " + cex.Message + ")");
						}
					}

					string hasgpsdata = "?";
					if (!_fastExif)
					{
						ExifAnalyzer exifAnalyzer = new ExifAnalyzer(fileIn);
						int gps = exifAnalyzer.HasGpsData ? 1 : 0;
						hasgpsdata = gps.ToString(CultureInfo.InvariantCulture);
						Logger.Info("Bildinformationen zu " + fileIn + " x: " + width + " y: " + height + " Farben: " + colors + " GPSDaten: " + gps);
					}
					else
					{
						Logger.Info("Bildinformationen zu " + fileIn + " x: " + width + " y: " + height + " Farben: " + colors + " GPSDaten: nicht ermittelt.");
					}

					reply = width.ToString(CultureInfo.InvariantCulture) + '#' +
						   height.ToString(CultureInfo.InvariantCulture) + '#' +
						   hasgpsdata + '#' +
						   colors.ToString(CultureInfo.InvariantCulture) + '#';
				}
				catch (Exception exc)
				{
					DiagnoseError("[GetImageAttributes] Datei: " + fileIn + " Meldung: " + exc.Message);
				}

				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
		}

        /// <summary>
        /// Replies "1#" or "0#" from ExifAnalyzer, whatever the fast-EXIF setting.
        /// </summary>
        private int DoGetImageHasGPSData(string args, out string reply)
        {
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Ermitteln der Bilddaten. " + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[GetImageHasGPSData] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Ermitteln der Bilddaten aus Datei " + fileIn);

				try
				{
					ExifAnalyzer exifAnalyzer = new ExifAnalyzer(fileIn);
					int gps = exifAnalyzer.HasGpsData ? 1 : 0;
					Logger.Info("Bildinformationen zu " + fileIn + " GPSDaten: " + gps);

					reply = gps.ToString(CultureInfo.InvariantCulture) + '#';
				}
				catch (Exception exc)
				{
					DiagnoseError("[GetImageHasGPSData] Datei: " + fileIn + " Meldung: " + exc.Message);
				}

				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
        }

	    /// <summary>
	    /// Arguments are the file and six signed offsets for year, month, day, hour, minute and
	    /// second, each followed by '#'. "a.jpg#0#0#0#1#0#0#" passes an hour offset of 1 and zeros
	    /// for the rest. ExifAnalyzer.TimeShift receives the offsets, and the reply is "OK#".
	    /// </summary>
	    private int DoTimeshiftExif(string args, out string reply)
	    {
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Korrigieren der EXIF Daten. " + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[TimeShiftExif] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Ermitteln der Bilddaten aus Datei " + fileIn);

                args = NextArg(args, ref i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                string timeShiftYear = args.Substring(0, i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                Logger.Info("Jahr += " + timeShiftYear);
                int yearOffset = int.Parse(timeShiftYear);

                args = NextArg(args, ref i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                string timeShiftMonth = args.Substring(0, i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                Logger.Info("Monat += " + timeShiftMonth);
                int monthOffset = int.Parse(timeShiftMonth);

                args = NextArg(args, ref i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                string timeShiftDay = args.Substring(0, i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                Logger.Info("Tag += " + timeShiftDay);
                int dayOffset = int.Parse(timeShiftDay);

                args = NextArg(args, ref i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                string timeShiftHour = args.Substring(0, i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                Logger.Info("Stunde += " + timeShiftHour);
                int hourOffset = int.Parse(timeShiftHour);

                args = NextArg(args, ref i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                string timeShiftMin = args.Substring(0, i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                Logger.Info("Minute += " + timeShiftMin);
                int minOffset = int.Parse(timeShiftMin);

                args = NextArg(args, ref i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                string timeShiftSec = args.Substring(0, i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                Logger.Info("Sekunde += " + timeShiftSec);
                int secOffset = int.Parse(timeShiftSec);

	            try
				{
					ExifAnalyzer exifAnalyzer = new ExifAnalyzer(fileIn);
                    exifAnalyzer.TimeShift(yearOffset, monthOffset, dayOffset, hourOffset, minOffset, secOffset);

                    Logger.Info("TimeShiftExif zu " + fileIn + ": " + yearOffset + "." + monthOffset + "." + dayOffset + " " + hourOffset + ":" + minOffset + ":" + secOffset);
					reply = "OK#";
				}
				catch (Exception exc)
				{
					DiagnoseError("[TimeShiftExif] Datei: " + fileIn + " Meldung: " + exc.Message);
				}
				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
	    }

	    /// <summary>
	    /// Arguments are source, target and a pixel value, each followed by '#'. Width, height and
	    /// color count are taken before the resample, so the reply "width#height#colors#" describes
	    /// the original image. TransformImage writes the target with a ResampleCommand built from
	    /// the pixel value.
	    /// </summary>
	    private int DoGetImageAttribsAndZoom(string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Zoomen / EXIF-Daten Ermitteln. " + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[GetImageAttributesAndZoom] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("GetImageAttributesAndZoom / EXIF-Daten Ermitteln aus Datei " + fileIn);
				args = NextArg(args, ref i);

				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string fileOut = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("GetImageAttributesAndZoom / EXIF-Daten Ermitteln in Datei " + fileOut);
				args = NextArg(args, ref i);

				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string spx = args.Substring(0, i);
				Logger.Info("Spalten " + spx);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				try
				{
					OpenImage(fileIn);
					int width = _imageViewer.Image.Width;
					int height = _imageViewer.Image.Height;
					int colors;
					try
					{
						colors = (int) _imageViewer.Image.CountColors();
					}
					catch (Exception cex)
					{
						colors = 9999;// hack, ab an exception doku für count colors
						Logger.Info("Anzahl Farben bei CMYK auf 9999 gesetzt ( " + cex.Message + ")");
					}

					int px = int.Parse(spx);
					if (_currentImageType == ImageType.Psd)
					{
						_currentImageType = ImageType.Jpeg;
					}
					TransformImage(fileOut, new ResampleCommand(px));
					reply = width.ToString(CultureInfo.InvariantCulture) + '#' +
						   height.ToString(CultureInfo.InvariantCulture) + '#' +
						   colors.ToString(CultureInfo.InvariantCulture) + '#';

				}
				catch (Exception exc)
				{
					DiagnoseError("[GetImageAttributesAndZoom] Datei: " + fileIn + " Meldung: " + exc.Message);
				}

				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
		}

		/// <summary>
		/// Arguments are source, target and eighteen metadata fields, each followed by '#', in the
		/// order DoGetIptcData replies with them. The fields go unchanged to TransferIptcData, and
		/// the reply is "OK#" or the error text.
		/// </summary>
		private int DoWriteIptc(string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Schreiben von IPTC-Daten.Details finden Sie in der Diagnose des Gfx-Kernels.";

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[WriteIPTC] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Schreiben von IPTC-Daten aus Datei " + fileIn);
				args = NextArg(args, ref i);

				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string fileOut = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Schreiben von IPTC-Daten in Datei " + fileOut);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strObjektbeschreibung = args.Substring(0, i);
				Logger.Info("Objektbeschreibung: " + strObjektbeschreibung);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strAutor = args.Substring(0, i);
				Logger.Info("Autor: " + strAutor);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strUeberschrift = args.Substring(0, i);
				Logger.Info("Ueberschrift: " + strUeberschrift);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strHinweise = args.Substring(0, i);
				Logger.Info("Hinweise: " + strHinweise);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strSchlagworte = args.Substring(0, i);
				Logger.Info("Schlagworte: " + strSchlagworte);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strKategorien = args.Substring(0, i);
				Logger.Info("Kategorien: " + strKategorien);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strAutorname = args.Substring(0, i);
				Logger.Info("Autorname: " + strAutorname);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strTitel = args.Substring(0, i);
				Logger.Info("Titel: " + strTitel);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strRechte = args.Substring(0, i);
				Logger.Info("Rechte: " + strRechte);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strQuelle = args.Substring(0, i);
				Logger.Info("Quelle: " + strQuelle);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strObjektname = args.Substring(0, i);
				Logger.Info("Objektname: " + strObjektname);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strErstellungsdatum = args.Substring(0, i);
				Logger.Info("Erstellungsdatum: " + strErstellungsdatum);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strOrte = args.Substring(0, i);
				Logger.Info("Orte: " + strOrte);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strStaat = args.Substring(0, i);
				Logger.Info("Staat: " + strStaat);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strLand = args.Substring(0, i);
				Logger.Info("Land: " + strLand);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strAuftraggeberCode = args.Substring(0, i);
				Logger.Info("AuftraggeberCode: " + strAuftraggeberCode);

				args = NextArg(args, ref i);
				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string strCopyrightVermerk = args.Substring(0, i);
				Logger.Info("CopyrightVermerk: " + strCopyrightVermerk);

                args = NextArg(args, ref i);
                if (i == -1)
                {
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
                }
                string strDringlichkeit = args.Substring(0, i);
                Logger.Info("Dringlichkeit: " + strDringlichkeit);

                try
                {
                    TransferIptcData(fileIn, fileOut,
                        strObjektbeschreibung,
                        strAutor,
                        strUeberschrift,
                        strHinweise,
                        strSchlagworte,
                        strKategorien,
                        strAutorname,
                        strTitel,
                        strRechte,
                        strQuelle,
                        strObjektname,
                        strErstellungsdatum,
                        strOrte,
                        strStaat,
                        strLand,
                        strAuftraggeberCode,
                        strCopyrightVermerk,
                        strDringlichkeit);
					reply = "OK#";
                }
                catch (Exception exc)
                {
					DiagnoseError("[WriteIPTC] Datei: " + fileIn + "Meldung: " + exc.Message);
                }
				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
		}

		/// <summary>
		/// Draws text into an image. Arguments, each followed by '#', are source, target, text,
		/// font file, size in percent, x and y in percent, red, green, blue, outline mode and
		/// gravity. At least one more '#'-terminated field must follow gravity. The target file
		/// must exist already, since its attributes are set before saving.
		/// </summary>
		private int DoAnnotate(string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Signieren." + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[FunctionCodeAnnotate] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

            string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
            Logger.Info("Signiere Datei " + fileIn);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string fileOut = UncRemoveDoubleSlashes(args.Substring(0, i));
            Logger.Info("Zieldatei " + fileOut);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string text = args.Substring(0, i);
            Logger.Info("Text " + text);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strFont = args.Substring(0, i);
            Logger.Info("Font " + strFont);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strGroesse = args.Substring(0, i);
            Logger.Info("Größe " + strGroesse);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strX = args.Substring(0, i);
            Logger.Info("X " + strX);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strY = args.Substring(0, i);
            Logger.Info("Y " + strY);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strRot = args.Substring(0, i);
            Logger.Info("Red " + strRot);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strGruen = args.Substring(0, i);
            Logger.Info("Green " + strGruen);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strBlau = args.Substring(0, i);
            Logger.Info("Blue " + strBlau);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strOutline = args.Substring(0, i);
            Logger.Info("Back " + strOutline);
            args = NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
            string strGravity = args.Substring(0, i);
            Logger.Info("Gravity " + strGravity);
            NextArg(args, ref i);
            if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				try
				{
					OpenImage(fileIn);
					Canvas c = new Canvas(_imageViewer.Image);
					TextParameters p = new TextParameters();
					// Each channel value is multiplied by 255, so 0 and 1 give 0 and 255. Values
					// above 1 are out of range for Color.FromArgb and end in the error reply.
					p.Color = Color.FromArgb(Convert.ToInt32(strRot) * 255, Convert.ToInt32(strGruen) * 255, Convert.ToInt32(strBlau) * 255);
					int grav = Convert.ToInt32(strGravity);
					// Gravity 1 to 9 picks a cell of a 3x3 grid read row by row from the top left.
					// 5 is the centre, and any other value means the bottom right. The cell origin
					// is refined below once the text size is known.
					int stepX = _imageViewer.Image.Width / 3;
					int stepY = _imageViewer.Image.Height / 3;
					Point pos = new Point();
					switch (grav)
					{
						case 1:
							pos.X = 0;
							pos.Y = 0;
							break;
						case 2:
							pos.X = stepX;
							pos.Y = 0;
							break;
						case 3:
							pos.X = 2 * stepX;
							pos.Y = 0;
							break;
						case 4:
							pos.X = 0;
							pos.Y = stepY;
							break;
						case 5:
							pos.X = stepX;
							pos.Y = stepY;
							break;
						case 6:
							pos.X = 2 * stepX;
							pos.Y = stepY;
							break;
						case 7:
							pos.X = 0;
							pos.Y = 2 * stepY;
							break;
						case 8:
							pos.X = stepX;
							pos.Y = 2 * stepY;
							break;
						default:
							pos.X = 2 * stepX;
							pos.Y = 2 * stepY;
							break;
					}
					p.Position = new Point(0, 2 * stepY);
					// The font is loaded from the file named in the request, and its first family
					// is used.
					PrivateFontCollection pfc = new PrivateFontCollection();
					pfc.AddFontFile(strFont);
					p.Text = text;
					int sz = 5;
					bool found = false;
					// Grows the font size one point at a time from 5, stopping at the first size
					// whose text reaches the image width.
					while (!found)
					{
					    p.Font = new Font(pfc.Families[0], (float) sz);
						SizeF ext = (SizeF) Canvas.CalculateTextSize(p.Text, p.Font);
						// An empty text has no width at any size: it is drawn at the first size.
						if (ext.Width > 0 && ext.Width < _imageViewer.Image.Width)
						{
							sz++;
						}
						else
						{
							found = true;
						}
					}
					// The size field scales that width-filling size by percent, so a search ending
					// at 40 with size 50 gives 20.
					int psg = Convert.ToInt32(strGroesse);
					const double psgMax = 100.0;
					double sizeP = sz/psgMax*psg;
					int size = (int) sizeP;
					p.Position = new Point(pos.X, pos.Y);
					p.Font = new Font(pfc.Families[0], (float) size);
					SizeF extent = (SizeF)Canvas.CalculateTextSize(p.Text, p.Font);
					int posX = Convert.ToInt32(strX);
					int posY = Convert.ToInt32(strY);
					// Explicit x or y percents override gravity. Integer division by 100 comes
					// first, so width 1234 with x 50 gives 12 * 50 = 600.
					if (posX > 0 || posY > 0)
					{
						int px = (_imageViewer.Image.Width/100) * posX;
						int py = (_imageViewer.Image.Height/100) * posY;
						p.Position = new Point(px, py);
					}
					else
					{
						// Without an explicit position the gravity cell is aligned using the
						// measured text extent: bottom row to the bottom edge, centre column and
						// middle row centred, right column to the right edge.
						if ((grav == 7) || (grav == 8) || (grav == 9))
						{
							p.Position = new Point(p.Position.X, _imageViewer.Image.Height - Convert.ToInt32(extent.Height));
						}
						if ((grav == 2) || (grav == 5) || (grav == 8))
						{
							p.Position = new Point(Convert.ToInt32((_imageViewer.Image.Width - extent.Width)/2f), p.Position.Y);
						}
						if ((grav == 4) || (grav == 5) || (grav == 6))
						{
							p.Position = new Point(p.Position.X, Convert.ToInt32((_imageViewer.Image.Height - extent.Height)/2f));
						}
						if ((grav == 3) || (grav == 6) || (grav == 9))
						{
							p.Position = new Point(Convert.ToInt32(_imageViewer.Image.Width - extent.Width), p.Position.Y);
						}
					}
					c.SmoothingLevel = TextParameters.SmoothingLevel;
					c.FontQuality = TextParameters.FontQuality;
					TextFormat format = p.GetTextFormat();
					int outline = Convert.ToInt32(strOutline);
					Color outlineColor;
					// Outline mode 1 is white, 2 is black, and anything else is transparent.
					switch (outline)
					{
						case 1:
							outlineColor = Color.White;
							break;
						case 2:
							outlineColor = Color.Black;
							break;
						default:
							outlineColor = Color.Transparent;
							break;
					}
				
					c.DrawText(p.Text, p.Position, p.Font, new SolidFill(p.Color), new SolidFill(outlineColor), format);
					File.SetAttributes(fileOut, FileAttributes.Normal);
					// Saved to the target with the encoder for the source type, so the source
					// stays unchanged.
					_imageViewer.Save(fileOut, GetEncoder(_currentImageType));
					reply = "OK#";
				}
				catch (Exception exc)
				{
					DiagnoseError("[Annotate] Datei: " + fileIn + " Meldung: " + exc.Message);
					reply = "ERROR# - Fehler beim Signieren." + ErrorDetails;
				}
				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
		}
    
		private int DoConvertTif(string args, out string reply)
		{
			int retVal;
			using (LogManager.GetTracer(Logger))
			{
				// TIF conversion takes the same path as RAW conversion.
				retVal = DoConvertRaw(args, out reply);
			}
			return retVal;
		}

		/// <summary>
		/// Converts an image to JPEG. Arguments are the source and an output folder, then
		/// optionally width, height and a scale flag. The file is named after the source plus
		/// "__.jpg", so "D:\raw\IMG_1.CR2" with "D:\out\" gives "D:\out\IMG_1__.jpg". The folder
		/// text is joined without a separator and must end with '\'. The reply "OK#" does not name
		/// the file, so the caller has to build the name the same way.
		/// </summary>
		private int DoConvertRaw(string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				// RAW to JPG conversion
				reply = "ERROR# - Fehler beim Konvertieren einer RAW- oder TIF-Datei. " + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[ConvertRAW] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);

					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string input = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Konvertieren der RAW- oder TIF-Datei nach JPG " + input);
				args = NextArg(args, ref i);

				if (i == -1)
				{
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}
				string output = UncRemoveDoubleSlashes(args.Substring(0, i));
				output = output + Path.GetFileNameWithoutExtension(input) + "__.jpg"; // intermediate filename to avoid convert to pdf over gfx
				Logger.Debug("Erstelle Zwischendatei: " + output);

				string sx = "0";
				string sy = "0";
				string sk = "0";

				// Width, height and scale are optional. When absent they stay "0", and the image
				// is converted without resampling.
				if (HasNextArg(args, i))
				{
					args = NextArg(args, ref i);
					if (i != -1)
					{
						sx = args.Substring(0, i);
						Logger.Info("X " + sx);
						args = NextArg(args, ref i);
						if (i == -1)
						{
							returnFunctionCode = FunctionCodeIpcError;
							return returnFunctionCode;
						}
						sy = args.Substring(0, i);
						Logger.Info("Y " + sy);
						args = NextArg(args, ref i);
						if (i == -1)
						{
							returnFunctionCode = FunctionCodeIpcError;
							return returnFunctionCode;
						}
						sk = args.Substring(0, i);
						Logger.Info("Skalierung " + sk);
					}
				}
                
				// A leftover output file is deleted first. If that fails, TransformImage still
				// writes through a temporary file because the target exists.
				if (File.Exists(output))
				{
					try
					{
						Logger.Debug("Zwischendatei existiert schon und wird gelöscht.");
						File.Delete(output);
					}
					catch (Exception e)
					{
						Logger.Error("Konnte Zwischendatei " + output + " nicht löschen: " + e.Message);
					}
				}

				try
				{
					int x = int.Parse(sx);
					int y = int.Parse(sy);
					int scale = int.Parse(sk);
					OpenImage(input);
					_currentImageType = ImageType.Jpeg;
					// A non-zero scale resamples to the requested size; otherwise TransformImage
					// only re-encodes.
					TransformImage(output, scale != 0 ? new ResampleCommand(Resample(x, y, _imageViewer.Image.Width, _imageViewer.Image.Height)) : null);
					reply = "OK#";
				}
				catch (Exception exc)
				{
					DiagnoseError("[ConvertRAW] Datei: " + input + " Meldung: " + exc.Message);
				}

				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
		}

		/// <summary>
		/// Shortens an EXIF number to at most maxLength characters. A trailing ".0" or ",0" and the
		/// given suffixes are stripped, and an integer fraction is reduced, so "10/250" gives
		/// "1/25". A reduced fraction longer than 10 characters becomes a decimal with two places,
		/// and a "/1" or ".0" left at the end is removed. "200/10" becomes "20", and "56.0 mm" with
		/// suffix "mm" becomes "56".
		/// </summary>
		private static String KuerzeBruch(string bruch, int maxLength, params string[] lstSufficesToRemove)
		{
			using (LogManager.GetTracer(Logger))
			{
				string ret = String.IsNullOrEmpty(bruch) ? "" : bruch;
				if (ret.EndsWith(".0") || ret.EndsWith(",0"))
				{
					ret = ret.Substring(0, ret.Length - 2).Trim();
				}

				// Suffixes are tried in the given order on the shrinking string, so "mm" must come
				// before "m". With that order, "5 mm" loses "mm" and no longer ends in "m".
				foreach (String delSuffix in lstSufficesToRemove)
				{
					if (ret.EndsWith(delSuffix))
					{
						ret = ret.Substring(0, ret.Length - delSuffix.Length).Trim();
					}
				}

				if (ret.Contains("/"))
				{
					string[] teile = ret.Split('/');
					if (teile.Length == 2)
					{
						Int32 iZaehler;
						Int32 iNenner;
						if (Int32.TryParse(teile[0], out iZaehler) && Int32.TryParse(teile[1], out iNenner))
						{
							if (iZaehler > 0 && iNenner > 0)
							{
								// Wir haben einen Bruch
								int gT = GgT(iZaehler, iNenner);
								int n1 = iNenner/gT;
								int z1 = iZaehler/gT;

								ret = z1.ToString(CultureInfo.InvariantCulture) + '/' + n1.ToString(CultureInfo.InvariantCulture);
								if (ret.Length > 10)
								{
									try
									{
										double d1 = Math.Round((double)z1 / n1, 2);
										ret = d1.ToString(CultureInfo.InvariantCulture);
										if (ret.Contains(","))
										{
											ret = ret.Replace(',', '.');
										}
									}
									catch (Exception exc)
									{
										Logger.Warn("Problem beim Kürzen von " + bruch + " :" + exc.Message);
										ret = "";
									}
								}
							}
						}
						else
						{
							// We probably have a double --> 200.0/1.0
							try
							{
								double dZaehler = double.Parse(teile[0]);
								double dNenner = double.Parse(teile[1]);
								double dWert = Math.Round(dZaehler / dNenner, 2);

								ret = dWert.ToString(CultureInfo.InvariantCulture);
								if (ret.Contains(","))
								{
									ret = ret.Replace(',', '.');
								}
							}
							catch (Exception exc)
							{
								Logger.Warn("Problem beim Kürzen des Bruches: " + bruch + " :" + exc.Message);
								ret = "";
							}
						}
					}
				}

				// Remove trailing .0 stuff that may have resulted...
				if (ret.EndsWith(".0") || ret.EndsWith(",0"))
				{
					ret = ret.Substring(0, ret.Length - 2).Trim();
				}
				if (ret.EndsWith("/1"))
				{
					ret = ret.Substring(0, ret.Length - 2).Trim();
				}

				if (ret.Length > maxLength)
				{
					ret = ret.Substring(0, maxLength);
					Logger.Warn("Exifelement '" + bruch + "' wird gekürzt auf " + maxLength + " Zeichen gekürzt zu " + ret);
				}

				return ret;
			}
		}

		/// <summary>
		/// Reads EXIF with ExifParser only, without geo data, and builds the same reply layout as
		/// DoGetExifData with "?" as the GPS field. Returns false when the file has no EXIF or
		/// anything throws, and DoGetExifData then takes its full path.
		/// </summary>
		private static bool FastGetExifDaza(String strFileIn, out String reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				reply = "ERROR# - Fehler beim Ermitteln der EXIF-Daten. " + ErrorDetails;
				Logger.Info("Ermittle EXIF Daten (ohne Geodaten) aus Datei " + strFileIn);
				try
				{
					string manufacturer = "";
					string model = "";
					string flash = "NEIN";
					string colorspace = "JA";
					string foc = "";
					string fstop = "";
					string exp = "";
					string fl = "";
					string sp = "";
					string orient = "0";
					string datum = "";
					string uhr = "";

					ExifParser exifParser = new ExifParser();
                    ExifCollection exifCol = exifParser.ParseFromImage(strFileIn);
                    if (exifCol != null)
                    {
                        Logger.Info("Exifdaten im Bild vorhanden.");
                        TiffTag makeTag = exifCol.LookupTag(ExifTagID.Make, ExifTagIfd.Root);
                        if (makeTag != null)
                        {
                            manufacturer = GetExifDataString(makeTag);
                            // There are bugs possible in exif library at this point. Let's just be nice about it.
                            if (manufacturer.Contains("\0"))
                            {
                                manufacturer = manufacturer.Replace('\0', ' ');
                                if (manufacturer.Contains("   "))
                                {
                                    manufacturer = manufacturer.Replace("   ", "|");
                                    String[] teile = manufacturer.Split('|');
                                    manufacturer = teile[0];
                                    model = teile[1];
                                }
                                else
                                {
                                    model = "";
                                }
                            }
                            if (manufacturer.Length > 31)
                            {
                                Logger.Warn("Originalmarke: '" + manufacturer + "' wird gekürzt auf 31 Zeichen.");
                                manufacturer = manufacturer.Substring(0, 31);
                            }
                            Logger.Info("Marke: " + manufacturer);
                        }

                        TiffTag modelTag = exifCol.LookupTag(ExifTagID.Model, ExifTagIfd.Root);
                        if (modelTag != null)
                        {
                            model = GetExifDataString(modelTag);
                            model = model.Replace('\0', ' ');
                            if (model.Length > 41)
                            {
                                Logger.Warn("Originalmodell: '" + model + "' wird gekürzt auf 41 Zeichen.");
                                model = model.Substring(0, 41);
                            }
                            Logger.Info("Modell: " + model);
                        }
                         
                        TiffTag flashTag = exifCol.LookupTag(ExifTagID.Flash, ExifTagIfd.Exif);
                        if (flashTag != null)
                        {
                            // Blitz im Bild enthalten
                            string s = GetExifDataString(flashTag);
                            // Flash counts as fired unless its text contains "did not" or "no
                            // flash", in any case.
                            flash = (s.ToLower().Contains("did not") || s.ToLower().Contains("no flash")) ? "NEIN" : "JA";
                            Logger.Info("Blitz: " + flash);
                        }

                        TiffTag colorSpaceTag = exifCol.LookupTag(ExifTagID.ColorSpace, ExifTagIfd.Exif);
                        if (colorSpaceTag != null)
                        {
                            // Farbraum enthalten
                            string s = GetExifDataString(colorSpaceTag);
                            // Only the exact text "sRGB" counts as color space "JA" here.
                            colorspace = s == "sRGB" ? "JA" : "NEIN";
                            Logger.Info("Farbe: " + colorspace);
                        }

                        TiffTag subjectDistanceTag = exifCol.LookupTag(ExifTagID.SubjectDistance, ExifTagIfd.Exif);
                        if (subjectDistanceTag != null)
                        {
                            foc = KuerzeBruch(GetExifDataString(subjectDistanceTag), 10);
                            Logger.Info("Fokus: " + foc);
                        }

                        TiffTag fNumberTag = exifCol.LookupTag(ExifTagID.FNumber, ExifTagIfd.Exif);
                        if (fNumberTag != null)
                        {
                            fstop = KuerzeBruch(GetExifDataString(fNumberTag), 10);
                            Logger.Info("Blende: " + fstop);
                        }

                        TiffTag exposureTimeTag = exifCol.LookupTag(ExifTagID.ExposureTime, ExifTagIfd.Exif);
                        if (exposureTimeTag != null)
                        {
                            exp = KuerzeBruch(GetExifDataString(exposureTimeTag), 10);
                            Logger.Info("Belichtungszeit: " + exp);
                        }

                        {
                            // Focal length
                            TiffTag focalLengthTag = exifCol.LookupTag(ExifTagID.FocalLength, ExifTagIfd.Exif);
                            if (focalLengthTag != null)
                            {
                                fl = KuerzeBruch(GetExifDataString(focalLengthTag), 10, "mm");
                                Logger.Info("Brennweite: " + fl);
                            }
                        }

                        {
                            // ISO-Speed
                            TiffTag isoTag = exifCol.LookupTag(ExifTagID.IsoSpeed, ExifTagIfd.Exif);
                            if (isoTag != null)
                            {
                                sp = GetExifDataString(isoTag);
                                Logger.Info("ISO: " + sp);
                            }
                        }

                        TiffTag orientationTag = exifCol.LookupTag(ExifTagID.Orientation, ExifTagIfd.Root);
                        if (orientationTag != null)
                        {
                            orient = GetExifDataString(orientationTag);
                            // Orientation is reduced to "L" for Left Bottom, "R" for Right Top and
                            // "0" for anything else.
                            if (orient.Equals("Left Bottom"))
                            {
                                orient = "L";
                            }
                            else
                            {
                                orient = orient.Equals("Right Top") ? "R" : "0";
                            }
                            Logger.Info("Orientierung: " + orient);
                        }

                        TiffTag dateTimeOriginalTag = exifCol.LookupTag(ExifTagID.DateTimeOriginal, ExifTagIfd.Exif);
                        if (dateTimeOriginalTag != null)
                        {
                            try
                            {
                                // A date that cannot be parsed falls back to the file's last write
                                // time. Either one is formatted with ConvertDate and ConvertTime.
                                string dt = GetExifDataString(dateTimeOriginalTag);
                                DateTime? parsedDate = StringManipulation.UmwandelnZuDatum(dt);
                                if (parsedDate == null)
                                {
                                    DateTime tr = File.GetLastWriteTime(strFileIn);
                                    // Only a last write time strictly between MinValue and
                                    // MaxValue is used; otherwise date and time stay empty.
                                    if (tr > DateTime.MinValue && tr < DateTime.MaxValue)
                                    {
                                        datum = ConvertDate(tr);
                                        uhr = ConvertTime(tr);
                                    }
                                    else
                                    {
                                        datum = "";
                                        uhr = "";
                                    }
                                }
                                else
                                {
                                    datum = ConvertDate(parsedDate.Value);
                                    uhr = ConvertTime(parsedDate.Value);
                                }
                                Logger.Info("Bilddatum: " + datum + " - Uhrzeit: " + uhr);
                            }
                            catch (Exception texc)
                            {
                                Logger.Warn("Problem bei der Ermittlung des Bilddatums und Uhrzeit aus den EXIF Daten: " + texc.Message);
                                datum = "";
                                uhr = "";
                            }
                        }

                        // Fields are make, model, flash, color space, focus distance, f-number,
                        // exposure, focal length, ISO, an empty field, orientation, date, time and
                        // GPS. The doubled '#' after ISO produces the empty field.
                        reply = manufacturer + '#' +
                            model + '#' +
                            flash + '#' +
                            colorspace + '#' +
                            foc + '#' +
                            fstop + '#' +
                            exp + '#' +
                            fl + '#' +
                            sp + "##" +
                            orient + '#' +
                            datum + '#' +
                            uhr + "#?#";

                        return true;
                    }  
				}
				catch (Exception eex)
				{
					Logger.Warn("Problem in FastGetExifDaza: " + eex.Message);
				}
			}
			return false;
		}

		/// <summary>
		/// Read exif data (incuding geo data) from the image
		/// </summary>
		/// <param name="args"> the image id</param>
		/// <param name="reply"> the exif image data args are: MakerNote Model Flash Colour FocusDist FNumber ExposureTime Focal-Length ISOspeed rotation internal-date internal-hour internal-minute</param>
		/// <returns> request status code for Pipe </returns>
		private int DoGetExifData(string args, out string reply)
		{
			using (LogManager.GetTracer(Logger))
			{
				int returnFunctionCode;
				reply = "ERROR# - Fehler beim Ermitteln der EXIF-Daten. " + ErrorDetails;

				int i = args.IndexOf('#');
				if (i == -1)
				{
					DiagnoseError("[GetEXIFData] Argumente nicht in korrekter Form!");
					Logger.Debug("Argumente: " + args);
					returnFunctionCode = FunctionCodeIpcError;
					return returnFunctionCode;
				}

				string fileIn = UncRemoveDoubleSlashes(args.Substring(0, i));
				Logger.Info("Ermittle EXIF Daten aus Datei " + fileIn);

				try
				{
					// Outside fast mode the image is opened only so it shows in the viewer; the
					// values come from ExifAnalyzer below. In fast mode the file name is just
					// shown and FastGetExifDaza is tried first.
					if (!_fastExif)
					{
						OpenImage(fileIn);
					}
					else
					{
						SetLabel(fileIn);
						if (FastGetExifDaza(fileIn, out reply))
						{
							returnFunctionCode = FunctionCodeOk;
							return returnFunctionCode;
						}
						Logger.Info("Schnelles EXIF Daten einlesen aus Datei " + fileIn + " fehlgeschlagen. Retry... ");
					}

					string manufacturer = "";
					string model = "";
					string flash = "NEIN";
					string colorspace = "JA";
					string foc = "";
					string fstop = "";
					string exp = "";
					string fl = "";
					string sp = "";
					string orient = "0";
					string datum = "";
					string uhr = "";
					string hasGpsData = "?";

					ExifAnalyzer exifAnalyzer = new ExifAnalyzer(fileIn);
					if (exifAnalyzer.HasExifData)
					{
						manufacturer = exifAnalyzer.GetTagByNameIgnoreCase("Make");
						if (!string.IsNullOrEmpty(manufacturer))
						{
							if (manufacturer.Length > 31)
							{
								Logger.Warn("Originalmarke: '" + manufacturer + "' wird gekürzt auf 31 Zeichen.");
								manufacturer = manufacturer.Substring(0, 31);
							}
							Logger.Info("Marke: " + manufacturer);
						}

						model = exifAnalyzer.GetTagByNameIgnoreCase("Model");
						if (!string.IsNullOrEmpty(model))
						{
							if (model.Length > 41)
							{
								Logger.Warn("Originalmodell: '" + model + "' wird gekürzt auf 41 Zeichen.");
								model = model.Substring(0, 41);
							}
							Logger.Info("Modell: " + model);
						}

						flash = exifAnalyzer.GetTagByNameIgnoreCase("Flash");
						if (!string.IsNullOrEmpty(flash))
						{
							flash = (flash.ToLower().Contains("did not") || flash.ToLower().Contains("no flash")) ? "NEIN" : "JA";
							Logger.Info("Blitz: " + flash);
						}

						colorspace = exifAnalyzer.GetTagByNameIgnoreCase("ColorSpace");
						if (!string.IsNullOrEmpty(colorspace))
						{
							// Any color space text containing "RGB" counts as "JA", a wider test
							// than the one in FastGetExifDaza.
							colorspace = colorspace.Contains("RGB") ? "JA" : "NEIN";
							Logger.Info("Farbe: " + colorspace);
						}

					    {
							string subjectDistance = exifAnalyzer.GetTagByNameIgnoreCase("SubjectDistance");
							if(!string.IsNullOrEmpty(subjectDistance))
							{
								// Subject distance loses a trailing "mm" or "m" before it is
								// reduced.
								foc = KuerzeBruch(subjectDistance, 10, "mm", "m");
								Logger.Info("Fokus: " + foc);
							}
						}

                        {
							string fNumber = exifAnalyzer.GetTagByNameIgnoreCase("FNumber");
							if (!string.IsNullOrEmpty(fNumber))
							{
								fstop = KuerzeBruch(fNumber, 10);
								Logger.Info("Blende: " + fstop);
							}
						}

						{
							// An absent exposure time needs no check, because KuerzeBruch turns
							// null into "".
							exp = KuerzeBruch(exifAnalyzer.GetTagByNameIgnoreCase("ExposureTime"), 10);
							Logger.Info("Belichtungszeit: " + exp);
						}

						{
							string focalLength = exifAnalyzer.GetTagByNameIgnoreCase("FocalLength");
							if (!string.IsNullOrEmpty(focalLength))
							{
								fl = KuerzeBruch(focalLength, 10, "mm");
								Logger.Info("Brennweite: " + fl);
							}
						}

						{
							sp = exifAnalyzer.GetTagByNameIgnoreCase("ISO");
							if (!string.IsNullOrEmpty(sp))
							{
								Logger.Info("ISO: " + sp);
							}
						}

						{
							orient = exifAnalyzer.GetTagByNameIgnoreCase("Orientation");
							if (!string.IsNullOrEmpty(orient))
							{
								// Besides the TIFF names, "Rotate 270 CW" and "Rotate 90 CW" also
								// map to "L" and "R".
								if (orient.Equals("Left Bottom") || orient.Equals("Rotate 270 CW"))
								{
									orient = "L";
								}
								else
								{
									orient = orient.Equals("Right Top") || orient.Equals("Rotate 90 CW") ? "R" : "0";
								}

								Logger.Info("Orientierung: " + orient);
							}
						}

						{
							string dateTimeOriginal = exifAnalyzer.DateTimeOriginal;
							if (!string.IsNullOrEmpty(dateTimeOriginal))
							{
								try
								{
									DateTime? parsedDate = StringManipulation.UmwandelnZuDatum(dateTimeOriginal);
									if (parsedDate == null)
									{
										DateTime tr = File.GetLastWriteTime(fileIn);

										if (tr > DateTime.MinValue && tr < DateTime.MaxValue)
										{
											datum = ConvertDate(tr);
											uhr = ConvertTime(tr);
										}
										else
										{
											datum = "";
											uhr = "";
										}
									}
									else
									{
										datum = ConvertDate(parsedDate.Value);
										uhr = ConvertTime(parsedDate.Value);
									}
									Logger.Info("Bilddatum: " + datum + " - Uhrzeit: " + uhr);
								}
								catch (Exception texc)
								{
									Logger.Warn("Problem bei der Ermittlung des Bilddatums und Uhrzeit aus den EXIF Daten: " + texc.Message);
									datum = "";
									uhr = "";
								}
							}
						}

						// Reported as "1" or "0", so the reply's last field is never "?" on this
						// path.
						hasGpsData = exifAnalyzer.HasGpsData ? "1" : "0";
						if (hasGpsData == "1")
						{
							Logger.Info("GPSdaten:  vorhanden");
						}
						else
						{
							Logger.Info("GPSdaten:  nicht vorhanden");
						}
					}
					else
					{
						// Without EXIF, date and time come from the file's last write time and GPS
						// is reported as absent.
						Logger.Info("Keine Exifdaten vorhanden (weder im Bild noch in XMP).");
						try
						{
							hasGpsData = "0";
							DateTime tr = File.GetLastWriteTime(fileIn);
							if (tr <= DateTime.MinValue || tr >= DateTime.MaxValue)
							{
								DateTime tw = File.GetLastWriteTime(fileIn);
								if (tw > DateTime.MinValue && tw < DateTime.MaxValue)
								{
									datum = ConvertDate(tw);
									uhr = ConvertTime(tw);
								}
								else
								{
									datum = "";
									uhr = "";
								}
							}
							else
							{
								datum = ConvertDate(tr);
								uhr = ConvertTime(tr);
							}
							Logger.Info("Dateidatum: " + datum + " - Uhrzeit: " + uhr);
						}
						catch (Exception texc)
						{
							Logger.Warn("Problem bei der Ermittlung des Dateidatums und Uhrzeit aus den Datei Attributen: " + texc.Message);
							datum = "";
							uhr = "";
						}
					}

					// Same layout as the reply of FastGetExifDaza, with the last field set to "1"
					// or "0".
					reply = manufacturer + '#' +
						   model + '#' +
						   flash + '#' +
						   colorspace + '#' +
						   foc + '#' +
						   fstop + '#' +
						   exp + '#' +
						   fl + '#' +
						   sp + "##" +
						   orient + '#' +
						   datum + '#' +
						   uhr + "#" +
						   hasGpsData + '#';

				}
				catch (Exception exc)
				{
					DiagnoseError("[GetEXIFData] Datei: " + fileIn + " Meldung: " + exc.Message);
				}
				returnFunctionCode = FunctionCodeOk;
				return returnFunctionCode;
			}
		}

		#endregion

		#region Diagnose
		/// <summary>
		/// All six status-bar icons open this modal diagnose dialog.
		/// </summary>
		private static void ShowDiagnose()
		{
			using (LogManager.GetTracer(Logger))
			{
				DlgDiagnose diagnoseDialog = new DlgDiagnose();
				diagnoseDialog.ShowDialog();
			}
		}

		private void TsDiagnoseClick(object sender, EventArgs e)
		{
			ShowDiagnose();
		}

		private void TsDiagnoseWarningClick(object sender, EventArgs e)
		{
			ShowDiagnose();
		}

		private void TsDiagnoseErrorClick(object sender, EventArgs e)
		{
			ShowDiagnose();
		}

        private void TsStateOkClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateWarningClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }

        private void TsStateErrorClick(object sender, EventArgs e)
        {
            ShowDiagnose();
        }
		#endregion

		#region Metadata

		/// <summary>
		/// The two speed buttons toggle fast mode. SetFastExif swaps which one is visible and
		/// stores the choice.
		/// </summary>
		private void BtnSpeedClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				SetFastExif(true);
			}
		}

		/// <summary>
		/// Sets fast mode on the UI thread, reposting itself there when called from the worker. It
		/// shows the button for the other mode and writes the registry value, "nein" for fast and
		/// "ja" for full reading, which CheckFastExif reads back. A missing key or a write failure
		/// is only logged.
		/// </summary>
		private void SetFastExif(bool b)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (_statusBar.InvokeRequired)
				{
					_statusBar.BeginInvoke(
						new SetBoolDelegate(SetFastExif),
						new object[] {b});
					return;
				}

				_fastExif = b;
				btnSpeed.Visible = !b;
				btnNoSpeed.Visible = b;
				try
				{
					lock (RegistryLock)
					using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(MiveniaRegistryKey, true))
					{
						if (key != null)
						{
							key.SetValue(MiveniaFastExifSetting, ((b) ? "nein" : "ja"));
						}
						else
						{
							Logger.Error("Failed to write registry setting for GeoDatenPruefen");
						}
					}
				}
				catch (Exception e)
				{
					Logger.Error("Failed to write registry setting for user name: " + e.Message);
				}
			}
		}

		private void BtnNoSpeedClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				SetFastExif(false);
			}
		}

		public void EnableMeta()
		{
			using (LogManager.GetTracer(Logger))
			{
				// Lets other code offer the metadata button again.
				btnShowMetadata.Visible = true;
			}
		}

		/// <summary>
		/// Lists every ExifAnalyzer item of the current image as "group#name#value", leaving out
		/// the ExifTool group, in a non-modal window owned by this form. The button stays hidden
		/// while the window is open. The next request closes the window, and the button returns
		/// when that request ends.
		/// </summary>
		private void BtnShowMetadataClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				ExifAnalyzer analyzer = new ExifAnalyzer(_currentImagePath);
				List<string> l = new List<string>();
				foreach (ExifTagItem item in analyzer)
				{
					if (!item.Group.Equals("ExifTool", StringComparison.OrdinalIgnoreCase))
					{
						l.Add(item.Group + "#" + item.Name + "#" + item.Value);
					}
				}
				_dlgMetadata = new DlgMetaData(this, l.ToArray());
				_dlgMetadata.Show();
				btnShowMetadata.Visible = false;
			}
		}

		private void ComboCharsetSelectedIndexChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				// Hands the chosen set to ExifAnalyzer for later metadata reads, then swaps the
				// combo box back for the label.
				ExifAnalyzer.SetCharacterSet(comboCharset.Text);
				txtCharset.Text = comboCharset.Text;
				comboCharset.Visible = false;
				txtCharset.Visible = true;
			}
		}

		private void TxtCharsetClick(object sender, EventArgs e)
		{
			// Clicking the label swaps it for the combo box placed at almost the same spot.
			txtCharset.Visible = false;
			comboCharset.Visible = true;
		}

		#endregion
    }
}
