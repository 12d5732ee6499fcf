/*
 * Lazily filters the dialog's file list: the property walks _lstFiles and yields each file whose
 * author, attributes and description all pass MatchesFilter against the dialog's three stored
 * filter values. Because it is an iterator, the filtering runs again on every enumeration and uses
 * the filter fields as they are at that moment.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml.XPath;
using com.mivenia.query.core;
using Keys = System.Windows.Forms.Keys;
using Pen = System.Drawing.Pen;
using Size = System.Drawing.Size;
using Bitmap = System.Drawing.Bitmap;
using com.mivenia.framework.common.logging;
using com.mivenia.query.lorneRaService;
using ICSharpCode.SharpZipLib.Zip;
using log4net.Repository.Hierarchy;
using log4net.Config;

// ReSharper disable InconsistentNaming

namespace com.mivenia.query.dialogs{
    public partial class DlgQuery : Form{

        private static readonly ILog Logger = LogManager.GetLogger(typeof (DlgQuery));

        IEnumerable<StructureQueryFileInfo> _gefilterteFiles {
            get {
                // The tracer is disposed only when enumeration finishes or the enumerator is
                // disposed, not when the property is read.
                using (var tracer = LogManager.GetTracer(Logger)){
                    foreach (var file in _lstFiles){
                        if (!MatchesFilter(this._filterAutor, file.Author) ||
                            !MatchesFilter(this._filterAttribut, file.Attributes) ||
                            !MatchesFilter(this._filterBeschreibung, file.Description)){
                            continue;
                        }


                        yield return file;
                    }
                }
            }
        }
    }
}
