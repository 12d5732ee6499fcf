/*
 * Static helpers for writing a one-entry zip archive, checking whether a string has an e-mail
 * shape, and enabling or disabling a Windows Forms control with all of its descendants. Both zip
 * methods use the highest compression level and always name the single entry SD.csv, whatever the
 * source is called.
 */
using System.IO;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Text;

namespace com.mivenia.query.common
{
    public static class Globals
    {
        /// <summary>
        /// The content is encoded as ASCII, so a character outside that range is written as a
        /// replacement byte. File.Create overwrites an existing destination.
        /// </summary>
        public static void ZipContentToFile(string content, string destinationFileName)
        {
            using (var s = new ZipOutputStream(File.Create(destinationFileName)))
            {
                s.SetLevel(9);
                var entry = new ZipEntry("SD.csv");
                entry.DateTime = DateTime.Now;
                s.PutNextEntry(entry);

                var encoding = new ASCIIEncoding();
                byte[] buffer = encoding.GetBytes(content);
                s.Write(buffer, 0, buffer.Length);
                
                s.Finish();
                s.Close();
            }
        }
        public static void ZipFile(string fileName)
        {
            // A separate temporary path is needed because calling File.Create on the source path
            // would empty it before ReadAllBytes runs.
            string zippedFile = Path.GetTempFileName();
            using (var s = new ZipOutputStream(File.Create(zippedFile)))
            {
                s.SetLevel(9);
                var entry = new ZipEntry("SD.csv");
                entry.DateTime = DateTime.Now;
                s.PutNextEntry(entry);
                
                // The whole source is loaded into memory in one read.
                byte[] buffer = File.ReadAllBytes(fileName);
                s.Write(buffer, 0, buffer.Length);
                
                s.Finish();
                s.Close();
            }
            // The delete has to come before the move, because File.Move fails when the target path
            // already exists. The zip therefore ends up under the original name and extension.
            File.Delete(fileName);
            File.Move(zippedFile, fileName);
        }

        public static bool IsEmail(string inputEmail)
        {
            if (!String.IsNullOrEmpty(inputEmail))
            {
                System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex(
                    @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                    @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                    @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");

                if (rx.IsMatch(inputEmail))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Recursively sets Enabled on c and on every nested child. PictureBox and DataGridView
        /// controls at any depth are also shown or hidden to match b, while other controls keep
        /// their visibility.
        /// </summary>
        public static void EnableControltree(System.Windows.Forms.Control c, bool b)
        {
            c.Enabled = b;
            if (c is System.Windows.Forms.PictureBox) c.Visible = b;
            if (c is System.Windows.Forms.DataGridView) c.Visible = b;
            foreach (System.Windows.Forms.Control ch in c.Controls)
            {
                EnableControltree(ch, b);

            }
        }
    }
}
