/*
 * Maps image metadata tag numbers to readable labels. Building a new instance fills a hashtable
 * with entries in three groups: main-directory tags, a private range and GPS tags. A caller
 * indexes the table with a tag number and gets back the label, or null when the number has no
 * entry. All groups share one key space, so each number maps to exactly one label, whichever
 * directory the tag came from.
 */
using System;

namespace com.mivenia.gfx.xmp.exif
{
    /// <summary>
    /// Because the class derives from Hashtable, callers can use the indexer, ContainsKey and
    /// enumeration directly. The keys are boxed Int32 values and are compared with Int32.Equals. So
    /// this[271] returns "Equip Make", but a key passed as a ushort or short with the same value is
    /// a different boxed type and finds nothing.
    /// </summary>
    public sealed class Translation : System.Collections.Hashtable
    {
        /// <summary>
        /// Each new instance rebuilds the full table. Hashtable.Add throws ArgumentException for a
        /// key that is already present, so adding a second label under an existing number makes the
        /// constructor fail, not overwrite the old label.
        /// </summary>
        public Translation()

        {
            // Only these first two labels name directories rather than image properties. To the
            // table they are ordinary entries, so telling them apart from value tags is left to
            // the caller.
            this.Add(34665, "Exif IFD");
            this.Add(34853, "Gps IFD");
            // Add IFD0 and IFD1 info.
            this.Add(254, "New Subfile Type");
            this.Add(255, "Subfile Type");
            this.Add(256, "Image Width");
            this.Add(257, "Image Height");
            this.Add(258, "Bits Per Sample");
            this.Add(259, "Compression");
            this.Add(262, "Photometric Interp");
            this.Add(263, "Thresh Holding");
            this.Add(264, "Cell Width");
            this.Add(265, "Cell Height");
            this.Add(266, "Fill Order");
            this.Add(269, "Document Name");
            this.Add(270, "Image Description");
            this.Add(271, "Equip Make");
            this.Add(272, "Equip Model");
            this.Add(273, "Strip Offsets");
            this.Add(274, "Orientation");
            this.Add(277, "Samples PerPixel");
            this.Add(278, "Rows Per Strip");
            this.Add(279, "Strip Bytes Count");
            this.Add(280, "Min Sample Value");
            this.Add(281, "Max Sample Value");
            this.Add(282, "X Resolution");
            this.Add(283, "Y Resolution");
            this.Add(284, "Planar Config");
            this.Add(285, "Page Name");
            this.Add(286, "X Position");
            this.Add(287, "Y Position");
            this.Add(288, "Free Offset");
            this.Add(289, "Free Byte Counts");
            this.Add(290, "Gray Response Unit");
            this.Add(291, "Gray Response Curve");
            this.Add(292, "T4 Option");
            this.Add(293, "T6 Option");
            this.Add(296, "Resolution Unit");
            this.Add(297, "Page Number");
            this.Add(301, "Transfer Funcition");
            this.Add(305, "Software Used");
            this.Add(306, "Date Time");
            this.Add(315, "Artist");
            this.Add(316, "Host Computer");
            this.Add(317, "Predictor");
            this.Add(318, "White Point");
            this.Add(319, "Primary Chromaticities");
            this.Add(320, "ColorMap");
            this.Add(321, "Halftone Hints");
            this.Add(322, "Tile Width");
            this.Add(323, "Tile Length");
            this.Add(324, "Tile Offset");
            this.Add(325, "Tile ByteCounts");
            this.Add(332, "InkSet");
            this.Add(333, "Ink Names");
            this.Add(334, "Number Of Inks");
            this.Add(336, "Dot Range");
            this.Add(337, "Target Printer");
            this.Add(338, "Extra Samples");
            this.Add(339, "Sample Format");
            this.Add(340, "S Min Sample Value");
            this.Add(341, "S Max Sample Value");
            this.Add(342, "Transfer Range");
            this.Add(512, "JPEG Proc");
            this.Add(513, "JPEG InterFormat");
            this.Add(514, "JPEG InterLength");
            this.Add(515, "JPEG RestartInterval");
            this.Add(517, "JPEG LosslessPredictors");
            this.Add(518, "JPEG PointTransforms");
            this.Add(519, "JPEG QTables");
            this.Add(520, "JPEG DCTables");
            this.Add(521, "JPEG ACTables");
            this.Add(529, "YCbCr Coefficients");
            this.Add(530, "YCbCr Subsampling");
            this.Add(531, "YCbCr Positioning");
            this.Add(532, "REF Black White");
            // This key sits among the main-directory entries even though its number is far outside
            // their range. Hashtable lookup does not depend on the order of insertion, so where an
            // entry is added affects only readability.
            this.Add(34675, "ICC Profile");
            this.Add(769, "Gamma");
            this.Add(770, "ICC Profile Descriptor");
            this.Add(771, "SRGB RenderingIntent");
            this.Add(800, "Image Title");
            this.Add(33432, "Copyright");
            // Add Private info.
            this.Add(20481, "Resolution X Unit");
            // The private entries mostly run consecutively, but not every number in the range is
            // present. For example, 20508 through 20511 have no entry, and looking them up returns
            // null, just like any other unknown number.
            this.Add(20482, "Resolution Y Unit");
            this.Add(20483, "Resolution X LengthUnit");
            this.Add(20484, "Resolution Y LengthUnit");
            this.Add(20485, "Print Flags");
            this.Add(20486, "Print Flags Version");
            this.Add(20487, "Print Flags Crop");
            this.Add(20488, "Print Flags Bleed Width");
            this.Add(20489, "Print Flags Bleed Width Scale");
            this.Add(20490, "Halftone LPI");
            this.Add(20491, "Halftone LPIUnit");
            this.Add(20492, "Halftone Degree");
            this.Add(20493, "Halftone Shape");
            this.Add(20494, "Halftone Misc");
            this.Add(20495, "Halftone Screen");
            this.Add(20496, "JPEG Quality");
            this.Add(20497, "Grid Size");
            this.Add(20498, "Thumbnail Format");
            this.Add(20499, "Thumbnail Width");
            this.Add(20500, "Thumbnail Height");
            this.Add(20501, "Thumbnail ColorDepth");
            this.Add(20502, "Thumbnail Planes");
            this.Add(20503, "Thumbnail RawBytes");
            this.Add(20504, "Thumbnail Size");
            this.Add(20505, "Thumbnail CompressedSize");
            this.Add(20506, "Color Transfer Function");
            this.Add(20507, "Thumbnail Data");
            this.Add(20512, "Thumbnail ImageWidth");
            this.Add(20513, "Thumbnail ImageHeight");
            this.Add(20514, "Thumbnail BitsPerSample");
            this.Add(20515, "Thumbnail Compression");
            this.Add(20516, "Thumbnail PhotometricInterp");
            this.Add(20517, "Thumbnail ImageDescription");
            this.Add(20518, "Thumbnail EquipMake");
            this.Add(20519, "Thumbnail EquipModel");
            this.Add(20520, "Thumbnail StripOffsets");
            this.Add(20521, "Thumbnail Orientation");
            this.Add(20522, "Thumbnail SamplesPerPixel");
            this.Add(20523, "Thumbnail RowsPerStrip");
            this.Add(20524, "Thumbnail StripBytesCount");
            this.Add(20525, "Thumbnail ResolutionX");
            this.Add(20526, "Thumbnail ResolutionY");
            this.Add(20527, "Thumbnail PlanarConfig");
            this.Add(20528, "Thumbnail ResolutionUnit");
            this.Add(20529, "Thumbnail TransferFunction");
            this.Add(20530, "Thumbnail SoftwareUsed");
            this.Add(20531, "Thumbnail DateTime");
            this.Add(20532, "Thumbnail Artist");
            this.Add(20533, "Thumbnail WhitePoint");
            this.Add(20534, "Thumbnail PrimaryChromaticities");
            this.Add(20535, "Thumbnail YCbCrCoefficients");
            this.Add(20536, "Thumbnail YCbCrSubsampling");
            this.Add(20537, "Thumbnail YCbCrPositioning");
            this.Add(20538, "Thumbnail RefBlackWhite");
            this.Add(20539, "Thumbnail CopyRight");
            this.Add(20624, "Luminance Table");
            this.Add(20625, "Chrominance Table");
            this.Add(20736, "Frame Delay");
            this.Add(20737, "Loop Count");
            this.Add(20752, "Pixel Unit");
            this.Add(20753, "Pixel PerUnit X");
            this.Add(20754, "Pixel PerUnit Y");
            this.Add(20755, "Palette Histogram");
            // From here on the labels are often abbreviations, such as "DTOrig" or "PixXDim".
            // Callers receive these strings exactly as written, so any display shows the short
            // forms unless the caller rewrites them.
            this.Add(33434, "Exposure Time");
            this.Add(33437, "F-Number");
            this.Add(34850, "Exposure Prog");
            this.Add(34852, "Spectral Sense");
            this.Add(34855, "ISO Speed");
            this.Add(34856, "OECF");
            this.Add(36864, "Ver");
            this.Add(36867, "DTOrig");
            this.Add(36868, "DTDigitized");
            this.Add(37121, "CompConfig");
            this.Add(37122, "CompBPP");
            this.Add(37377, "Shutter Speed");
            this.Add(37378, "Aperture");
            this.Add(37379, "Brightness");
            this.Add(37380, "Exposure Bias");
            this.Add(37381, "MaxAperture");
            this.Add(37382, "SubjectDist");
            this.Add(37383, "Metering Mode");
            this.Add(37384, "LightSource");
            this.Add(37385, "Flash");
            this.Add(37386, "FocalLength");
            this.Add(37500, "Maker Note");
            this.Add(37510, "User Comment");
            this.Add(37520, "DTSubsec");
            this.Add(37521, "DTOrigSS");
            this.Add(37522, "DTDigSS");
            this.Add(40960, "FPXVer");
            this.Add(40961, "ColorSpace");
            this.Add(40962, "PixXDim");
            this.Add(40963, "PixYDim");
            this.Add(40964, "RelatedWav");
            this.Add(40965, "Interop");
            this.Add(41483, "FlashEnergy");
            this.Add(41484, "SpatialFR");
            this.Add(41486, "FocalXRes");
            this.Add(41487, "FocalYRes");
            this.Add(41488, "FocalResUnit");
            this.Add(41492, "Subject Loc");
            this.Add(41493, "Exposure Index");
            this.Add(41495, "Sensing Method");
            this.Add(41728, "FileSource");
            this.Add(41729, "SceneType");
            this.Add(41730, "CfaPattern");

            // Add GPS info.
            this.Add(0, "Gps Ver");
            // The GPS numbers 0 through 26 are stored in the same table as all other tags. A GPS
            // tag number that equals a main-directory number would collide. None do here, but
            // adding, say, 254 under GPS would throw, because that key already holds "New Subfile
            // Type".
            this.Add(1, "Gps LatitudeRef");
            this.Add(2, "Gps Latitude");
            this.Add(3, "Gps LongitudeRef");
            this.Add(4, "Gps Longitude");
            this.Add(5, "Gps AltitudeRef");
            this.Add(6, "Gps Altitude");
            this.Add(7, "Gps GpsTime");
            this.Add(8, "Gps GpsSatellites");
            this.Add(9, "Gps GpsStatus");
            this.Add(10, "Gps GpsMeasureMode");
            this.Add(11, "Gps GpsDop");
            this.Add(12, "Gps SpeedRef");
            this.Add(13, "Gps Speed");
            this.Add(14, "Gps TrackRef");
            this.Add(15, "Gps Track");
            this.Add(16, "Gps ImgDirRef");
            this.Add(17, "Gps ImgDir");
            this.Add(18, "Gps MapDatum");
            this.Add(19, "Gps DestLatRef");
            this.Add(20, "Gps DestLat");
            this.Add(21, "Gps DestLongRef");
            this.Add(22, "Gps DestLong");
            this.Add(23, "Gps DestBearRef");
            this.Add(24, "Gps DestBear");
            this.Add(25, "Gps DestDistRef");
            // This is the last entry. After the constructor returns, the table can still be
            // changed through the inherited Hashtable members, because the class itself does not
            // make it read-only.
            this.Add(26, "Gps DestDist");
        }
    }

}
