/*
 * Reads a binary map container whose header lists maps with their pixel size, image offset and
 * calibration points, and shows that list in a grid. When the Map tab is entered, the selected
 * map's bytes are cut out of the file by offset and shown as an image. A second path loads GPX
 * track points into a grid through the library reader. Entering the track-length tab walks those
 * points in order and adds running totals from three distance formulas: a 40000 km sphere, a
 * statute-mile great circle converted to km, and the iterative Vincenty ellipsoid. The fields dt,
 * sFileGmf and dtTrack carry state from the menu handlers to the tab handlers, so the tabs show
 * nothing until the matching file has been loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Velsatix.Utilities;

namespace WmsGmfReader
{
    /// <summary>
    /// Form1 class
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// DataSet holding the map table from the most recently opened map file.
        /// </summary>
        private DataSet dsGMF;
        /// <summary>
        /// Map table of the last loaded file; row position equals KartenNr, and tabPage2_Enter
        /// relies on that both to find the selected row and to find the next map's offset.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// trkpt table taken from the gpx menu item; tabTrackLength_Enter reads its time, lat, lon
        /// and ele columns by name and returns at once while this is null.
        /// </summary>
        private DataTable dtTrack;

        /// <summary>
        /// Path of the last map file; tabPage2_Enter reopens it on every entry to read image bytes,
        /// so the file must still be there.
        /// </summary>
        private string sFileGmf;

        /// <summary>
        /// WGS84 ellipsoid in meters, used by VincentyDist; Epsilon is the convergence threshold on
        /// lambda in radians.
        /// </summary>
        private const double EquatorialRadius = 6378137.0;
        private const double PolarRadius = 6356752.3142;
        private const double Flattening = 1 / 298.257223563;
        private const double Epsilon = 1e-11;
        /// <summary>
        /// One full turn in radians; it folds longitude gaps in CalculateDistance and seeds
        /// oldLambda in VincentyDist.
        /// </summary>
        private const double Tau = 2 * Math.PI;


        /// <summary>
        /// Runs only when the user confirms a file; it stores the path for later image extraction,
        /// then parses the header, which also rebinds the Info grid.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            sFileGmf = openFileDialog1.FileName;
            dsGMF = loadGlopusGmf(sFileGmf);
        }

        /// <summary>
        /// Loading is driven by the dialog's FileOk event, not by ShowDialog's return value; the
        /// initial directory is relative to the working directory.
        /// </summary>
        private void gmfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.Title = " MapFiles";
            openFileDialog1.Filter = "Glopus |*.gmf";
            openFileDialog1.InitialDirectory = @".\data";
            openFileDialog1.FileName = @"Niefern_Sued.gmf";
            openFileDialog1.ShowDialog();
        }

        /// <summary>
        /// Header layout as read here, little-endian through BinaryReader: a leading 32-bit value,
        /// a 32-bit map count, then for each map a name length in 16-bit units, the name, the
        /// absolute offset of its image data, width, height, a calibration count and that many
        /// calibration records. The readers are closed after the header, and image bytes are read
        /// later from the offsets.
        /// </summary>
        public DataSet loadGlopusGmf(string xFile)
        {
            var retSet = new DataSet();
            var fsGmf = new FileStream(xFile, FileMode.Open);
            var brGmf = new BinaryReader(fsGmf);

            uint uiMagicNr = brGmf.ReadUInt32();
            uint uiMapCount = brGmf.ReadUInt32();
            uint uiFilePosition = 0;
            // Replaces the dt field that tabPage2_Enter reads. Columns are filled by position, so
            // the read order here must match the column order in createGlopusGmfMapTable.
            dt = createGlopusGmfMapTable();

            // One row per map; KartenNr is the loop index, so row order and KartenNr stay equal.
            for (int i = 0; i < uiMapCount; i++)
            {
                int j = 0;
                DataRow dr = dt.NewRow();

                dr[j++] = i;

                // The length counts 16-bit units, not bytes, and each unit becomes one char; a
                // name of length 5 consumes 10 bytes.
                uint uiNameLen = brGmf.ReadUInt32();
                dr[j++] = uiNameLen;

                ushort[] sName = new ushort[uiNameLen];

                var sbMapName = new StringBuilder();
                for (uint nameIndex = 0; nameIndex < uiNameLen; nameIndex++)
                {
                    sName[nameIndex] = brGmf.ReadUInt16();
                    sbMapName = sbMapName.Append(Convert.ToChar(sName[nameIndex]));
                }
                dr[j++] = sbMapName.ToString();

                // Absolute byte position of this map's image in the file; tabPage2_Enter seeks
                // there.
                uiFilePosition = brGmf.ReadUInt32();

                dr[j++] = uiFilePosition;

                uint uiWidth = brGmf.ReadUInt32();
                dr[j++] = uiWidth;
                uint uiHeight = brGmf.ReadUInt32();
                dr[j++] = uiHeight;

                uint uiCalCount = brGmf.ReadUInt32();
                dr[j++] = uiCalCount;

                // Each record is two uint32 pixel coordinates and two doubles, 24 bytes, filling
                // x, y, lon and lat of one numbered group; the table has groups 1 to 4, and with
                // fewer records the remaining groups stay DBNull.
                for (int calIndex = 0; calIndex < uiCalCount; calIndex++)
                {
                    dr[j++] = brGmf.ReadUInt32();
                    dr[j++] = brGmf.ReadUInt32();
                    dr[j++] = brGmf.ReadDouble();
                    dr[j++] = brGmf.ReadDouble();
                }

                dt.Rows.Add(dr);
            }
            brGmf.Close();
            fsGmf.Close();
            retSet.Tables.Add(dt);

            // The Info grid now shows this table; its first column is KartenNr, which
            // tabPage2_Enter reads from the selected row.
            dataGridView1.DataSource = dt;
            dataGridView1.Refresh();
            return retSet;
        }


        /// <summary>
        /// erzeugt eine Tabeele Kartendaten
        /// </summary>
        /// <returns></returns>
        public DataTable createGlopusGmfMapTable()
        {
            // Column order must match the read order in loadGlopusGmf, which fills cells by index,
            // so the computed columns are added last where four calibration records never reach
            // them.
            var lMapTable = new DataTable("GlopusGmfMap");

            lMapTable.Columns.Add("KartenNr", System.Type.GetType("System.Int32"));
            lMapTable.Columns.Add("NameLen", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("Name", System.Type.GetType("System.String"));
            lMapTable.Columns.Add("FileOffset", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("with", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("height", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("KalCnt", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("x1", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("y1", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("lon1", System.Type.GetType("System.Double"));
            lMapTable.Columns.Add("lat1", System.Type.GetType("System.Double"));
            lMapTable.Columns.Add("x2", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("y2", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("lon2", System.Type.GetType("System.Double"));
            lMapTable.Columns.Add("lat2", System.Type.GetType("System.Double"));
            lMapTable.Columns.Add("x3", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("y3", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("lon3", System.Type.GetType("System.Double"));
            lMapTable.Columns.Add("lat3", System.Type.GetType("System.Double"));
            lMapTable.Columns.Add("x4", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("y4", System.Type.GetType("System.UInt32"));
            lMapTable.Columns.Add("lon4", System.Type.GetType("System.Double"));
            lMapTable.Columns.Add("lat4", System.Type.GetType("System.Double"));

            // DeltaX and DeltaY are computed by the DataTable from the first two calibration
            // points, times 10000, as Int32; lon1 8.70 and lon2 8.75 give about 500. If either
            // input is DBNull the result is DBNull.
            var dcCalX = new DataColumn("DeltaX", System.Type.GetType("System.Int32"));
            dcCalX.Expression = "(lon2-lon1)*10000";
            lMapTable.Columns.Add(dcCalX);

            var dcCalY = new DataColumn("DeltaY", System.Type.GetType("System.Int32"));
            dcCalY.Expression = "(lat1-lat2)*10000";
            lMapTable.Columns.Add(dcCalY);


            return lMapTable;
        }



        /// <summary>
        /// Extracts the selected map's image on each entry to the Map tab. Its byte range runs from
        /// its own FileOffset to the next row's FileOffset, or to the end of the file for the last
        /// map; offsets 1000 and 5000 give 4000 bytes for map 0. This relies on the images being
        /// stored in row order with nothing between them.
        /// </summary>
        private void tabPage2_Enter(object sender, EventArgs e)
        {
            int iLange = 0;
            int idx = 0;

            // The grid's empty row for new entries has no KartenNr yet.
            if (dt == null || dataGridView1.SelectedRows.Count == 0 || !(dataGridView1.SelectedRows[0].Cells[0].Value is int))
                return;

            idx = (int) dataGridView1.SelectedRows[0].Cells[0].Value;


            // Row index and KartenNr coincide because loadGlopusGmf numbers rows in the order it
            // adds them.
            uint uiPos = (uint) dt.Rows[idx]["FileOffset"];

            var fs = new FileStream(sFileGmf, FileMode.Open);
            var br = new BinaryReader(fs);
            long lengthOfFile = fs.Length;

            // True when a later map exists whose offset bounds this one.
            if (dt.Rows.Count - 1 > idx)
                iLange = Convert.ToInt32((uint) dt.Rows[idx + 1]["FileOffset"] - uiPos);
            else
                iLange = Convert.ToInt32(lengthOfFile - uiPos);

            fs.Seek(uiPos, SeekOrigin.Begin);

            Byte[] b = br.ReadBytes(iLange);
            var strmIMG = new MemoryStream(b);


            // The format is detected from the bytes, so any format GDI+ can read works; bytes that
            // are not an image make FromStream throw ArgumentException.
            Image img = Image.FromStream(strmIMG);
            // Written to the working directory on every entry, replacing the previous file.
            img.Save("hugo.png", ImageFormat.Png);

            // A copy, since img needs strmIMG, which is closed below.
            pictureBox1.Image = new Bitmap(img);
            strmIMG.Close();
            br.Close();
            fs.Close();
        }

        /// <summary>
        /// No path is passed here; the trkpt table is both shown and kept in dtTrack for the
        /// track-length tab.
        /// </summary>
        private void gpxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var gpxSet = WmsTileLib.WmsGpxReader();

            dgvTrack.DataSource = gpxSet.Tables["trkpt"];
            dtTrack = gpxSet.Tables["trkpt"];
        }

        #region Little GpsTracker XML codec
        /// <summary>
        /// Opens the file read-only and hands it to the stream overload; a failure to open, such as
        /// a missing file, is reported like a parse failure, as one ERROR entry and a null result.
        /// The using block closes the file even if parsing throws.
        /// </summary>
        public static TrackSet Decode(string filename, out List<string> errors, out List<string> warnings)
        {
            TrackSet ts = null;
            try
            {
                using (Stream s = File.Open(filename, FileMode.Open, FileAccess.Read))
                {
                    ts = Decode(s, out errors, out warnings);
                }
            }
            catch (Exception e)
            {
                errors = new List<string>();
                warnings = new List<string>();
                errors.Add(string.Format("ERROR: {0}", e.Message));
                ts = null;
            }
            return ts;
        }

        /// <summary>
        /// Static and so shared across calls: XmlConvertToDouble sets it, and the stream Decode
        /// clears it before parsing and checks it afterwards.
        /// </summary>
        public static bool foundCommaInDouble = false;

        public static double XmlConvertToDouble(string text)
        {
            if (text.Contains(","))
            {
                foundCommaInDouble = true;
                text = text.Replace(',', '.');
            }
            return XmlConvert.ToDouble(text);
        }

        /// <summary>
        /// One calibration point: a pixel position and its longitude and latitude, the same four
        /// values as one record in the map header.
        /// </summary>
        public class CAL
        {
            public UInt32 xPos;
            public UInt32 yPos;
            public Double dLong;
            public Double dLat;
        }

        /// <summary>
        /// Unset is explicitly 0, so default(TrackFormat) means that no format has been set.
        /// </summary>
        public enum TrackFormat
        {
            Unset = 0,
            TK1,
            TK2,
            TK3,
            TK4,
            TK5,
            GPX,
            NMEA,
            GNAVTRL,
            ITRAVEL_ITM,
            IKT,
            MTK,
            CSV,
            SBN,
            SBP,
            SKYTRAQ,
            GARMIN_ADM
        }

        /// <summary>
        /// The constructor starts with Unset, DateTime.MinValue and an empty filename.
        /// </summary>
        public class TrackSet
        {
            private TrackFormat format;

            private DateTime exportTime;

            private string filename;

            public TrackSet()
            {
                format = TrackFormat.Unset;

                exportTime = DateTime.MinValue;

                filename = "";
            }

            public TrackFormat Format
            {
                get { return format; }

                set { format = value; }
            }

            public string Filename
            {
                get { return filename; }

                set { filename = value; }
            }

            public string DefaultFileBaseName()
            {
                return null;
            }

            public int Count
            {
                get { return 0; }
            }

            public void RemoveAt(int trIdx)
            {
            }

            public void Sort()
            {
            }

            public void AutoSplit(TimeSpan tSpan)
            {
            }

            public DateTime ExportTime
            {
                get { return exportTime; }

                set { exportTime = value; }
            }

            public float LatMin
            {
                get
                {
                    return Single.MaxValue;
                }
            }

            public float LatMax
            {
                get
                {
                    return Single.MinValue;
                }
            }

            public float LngMin
            {
                get
                {
                    return Single.MaxValue;
                }
            }

            public float LngMax
            {
                get
                {
                    return Single.MinValue;
                }
            }
        }

        /// <summary>
        /// Any parse failure returns null with one error entry and empty warnings. The comma warning
        /// is only added when parsing succeeds.
        /// </summary>
        public static TrackSet Decode(Stream stream, out List<string> errors, out List<string> warnings)
        {
            // Format is fixed to GPX before parsing; on any failure this object is dropped and
            // null is returned.
            var ts = new TrackSet {Format = TrackFormat.GPX};

            #region Notwendig um Variabeln wieder zurueck zu setzen
            // Clears the shared flag so that a comma seen by an earlier decode does not add
            // warnings for this file.
            foundCommaInDouble = false;
            #endregion

            errors = new List<string>();
            warnings = new List<string>();

            try
            {
                var xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(stream);
                var nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                var rootElem = xmlDoc.DocumentElement;
                // The gpx prefix is bound to whatever namespace URI the root element has, so files
                // of different GPX versions match the same gpx: paths.
                nsmgr.AddNamespace("gpx", rootElem.NamespaceURI);

                // Only trk children of a root element named gpx are visited; any other root yields
                // no tracks and no error.
                foreach (XmlNode trkNode in xmlDoc.SelectNodes("/gpx:gpx/gpx:trk", nsmgr))
                {
                    XmlNode descNode = null;
                    if ((descNode = trkNode.SelectSingleNode("gpx:cmt", nsmgr)) != null)
                    {
                    }

                    foreach (XmlNode trksegNode in trkNode.SelectNodes("gpx:trkseg", nsmgr))
                    {
                        foreach (XmlNode trkptNode in trksegNode.SelectNodes("gpx:trkpt", nsmgr))
                        {
                            // lat and lon must be present: a missing attribute makes
                            // Attributes[...] null, and the resulting exception fails the whole
                            // file in the catch, not just this point.
                            double lat = XmlConvertToDouble(trkptNode.Attributes["lat"].Value);
                            double lon = XmlConvertToDouble(trkptNode.Attributes["lon"].Value);

                            // ele - Elevation (in meters) of the point.
                            XmlNode eleNode = null;
                            if ((eleNode = trkptNode.SelectSingleNode("gpx:ele", nsmgr)) != null)
                            {
                            }
                            // time - Creation/modification timestamp for element. Date and time in are in Univeral Coordinated Time (UTC), not local time! Conforms to ISO 8601 specification for date/time representation. Fractional seconds are allowed for millisecond timing in tracklogs.
                            XmlNode timeNode = null;
                            if ((timeNode = trkptNode.SelectSingleNode("gpx:time", nsmgr)) != null)
                            {
                            }
                            // name - GPS name of track.
                            XmlNode nameNode = null;
                            if ((nameNode = trkptNode.SelectSingleNode("gpx:name", nsmgr)) != null)
                            {
                            }
                            // fix - Type of GPS fix.
                            XmlNode fixNode = null;
                            if ((fixNode = trkptNode.SelectSingleNode("gpx:fix", nsmgr)) != null)
                            {
                            }

                            // Garmin extensions
                            XmlNode extNode = null;
                            // name() compares the literal qualified name, so this matches only
                            // when the file uses the prefix gpxx; the same element under another
                            // prefix is not found.
                            if ((extNode = trkptNode.SelectSingleNode("gpx:extensions/*[name() = 'gpxx:TrackPointExtension']", nsmgr)) != null)
                            {
                                XmlNode satNode;
                                if ((satNode = extNode.SelectSingleNode("*[name() = 'gpxx:SatsUsed']", nsmgr)) != null)
                                {
                                    // SatsUsed is a comma-separated list; entries that do not
                                    // parse as integers are skipped, so "3,7,x,12" gives 3, 7 and
                                    // 12.
                                    var sats = satNode.InnerText.Split(',');
                                    var satNamed =new List<int>();

                                    foreach (var sat in sats)
                                    {
                                        int value; if (int.TryParse(sat, out value)) satNamed.Add(value);
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (XmlNode wptNode in xmlDoc.SelectNodes("/gpx:gpx/gpx:wpt", nsmgr))
                {
                    // time - Creation/modification timestamp for element. Date and time in are in Univeral Coordinated Time (UTC), not local time! Conforms to ISO 8601 specification for date/time representation. Fractional seconds are allowed for millisecond timing in tracklogs.
                    XmlNode timeNode = null;
                    if ((timeNode = wptNode.SelectSingleNode("gpx:time", nsmgr)) != null)
                    {
                        // The text must be a valid xs:dateTime, or the exception fails the whole
                        // decode; Utc mode converts times carrying an offset to UTC.
                        var time = XmlConvert.ToDateTime(timeNode.InnerText, XmlDateTimeSerializationMode.Utc);
                    }
                }
            }
            catch (Exception e)
            {
                errors.Add(string.Format("ERROR: {0}", e.Message));
                return null;
            }

            if (foundCommaInDouble)
            {
                warnings.Add(string.Format("GPX file contains non-XML compliant double values using comma (',') instead of point ('.')!"));
                warnings.Add(string.Format("Please save this file as a GPX file again in order to get a correct file!"));
            }

            return ts;
        }
        #endregion

        /// <summary>
        /// Reads fixed paths relative to the working directory: a schema and a track file under
        /// data, and the schema again as gpx.xsd in the directory itself, so a missing file throws
        /// from this handler. The whole library set goes to the TrackFull grid and its trkpt table
        /// to the tabTrack grid; dtTrack is left as it was, so the length tab still uses the set
        /// from the gpx item.
        /// </summary>
        private void gpxMitSchemaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var xDs = new DataSet("Hugo");
            xDs.ReadXmlSchema(@"data\gpx.xsd");

            xDs.ReadXml(@"data/Durrmenz_20110202_110736-20110202_171745.gpx");

            var gpxSet = WmsTileLib.WmsGpxReaderWithSchema();
            dgTrack.DataSource = gpxSet;

            dgvTrack.DataSource = gpxSet.Tables["trkpt"];

            var dataDoc = new XmlDataDocument();
            dataDoc.XmlResolver = null;
            dataDoc.DataSet.ReadXmlSchema("gpx.xsd");
            dataDoc.Load(@"data/Durrmenz_20110202_110736-20110202_171745.gpx");
        }

        /// <summary>
        /// Builds a new table on every entry, one row per track point with three running totals in
        /// km. Each total is stored before the leg to the next point is added, so row 0 holds 0 and
        /// row i holds the sum of legs 0 to i-1; legs of 1.2 and 0.8 km give 0, 1.2 and 2.0.
        /// </summary>
        private void tabTrackLength_Enter(object sender, EventArgs e)
        {
            if (dtTrack == null)
                return;

            var dtLength = new DataTable("Track");
            // The gpx item's values are XML strings, written with a point whatever the culture.
            dtLength.Locale = CultureInfo.InvariantCulture;

            dtLength.Columns.Add("idx", typeof(int));
            dtLength.Columns.Add("time", typeof(string));
            dtLength.Columns.Add("lat", typeof(double));
            dtLength.Columns.Add("lon", typeof(double));
            dtLength.Columns.Add("ele", typeof(double));

            dtLength.Columns.Add("dist", typeof(double));     
            dtLength.Columns.Add("dist2", typeof(double));
            dtLength.Columns.Add("dist3", typeof(double));


            dgvTrackLength.DataSource = dtLength;

            double dDist = 0;
            double dDist2 = 0;
            double dDist3 = 0;
            double dVincentyDist;
            double initialCourse, finalCourse;



            for (int i = 0; i < dtTrack.Rows.Count; i++)
            {
                DataRow dr = dtLength.NewRow();

                dr["idx"] = i;

                dr["time"] = dtTrack.Rows[i]["time"];
                dr["lat"] = dtTrack.Rows[i]["lat"];
                dr["lon"] = dtTrack.Rows[i]["lon"];
                dr["ele"] = dtTrack.Rows[i]["ele"];


                // Convert with InvariantCulture accepts both doubles and point-separated strings;
                // a missing value (DBNull) throws InvalidCastException.
                double dLat = Convert.ToDouble(dtTrack.Rows[i]["lat"], CultureInfo.InvariantCulture);
                double dLon = Convert.ToDouble(dtTrack.Rows[i]["lon"], CultureInfo.InvariantCulture);

                dr["dist"] = dDist;
                dr["dist2"] = dDist2;
                dr["dist3"] = dDist3;


                // The last point has no following leg, so the totals stop growing there.
                if (i < dtTrack.Rows.Count - 1)
                {
                    double dLat2 = Convert.ToDouble(dtTrack.Rows[i+1]["lat"], CultureInfo.InvariantCulture);
                    double dLon2 = Convert.ToDouble(dtTrack.Rows[i + 1]["lon"], CultureInfo.InvariantCulture);

                    var dLegDist = CalculateDistance(dLat , dLon, dLat2 , dLon2);
                    var dLegDist2 = GetDistanceBetweenTwoPoints(dLat , dLon, dLat2 , dLon2);


                    dDist += dLegDist;
                    dDist2 += dLegDist2;
                    // Only the distance is summed; the courses are not used.
                    VincentyDist(dLat, dLon, dLat2, dLon2, out dVincentyDist, out initialCourse, out finalCourse);
                    // VincentyDist returns meters, hence the division; if it does not converge,
                    // NaN is added and every later dist3 is NaN.
                    dDist3 += dVincentyDist  /1000;  // Terra Vincenty Distance
                }
                dtLength.Rows.Add(dr);
            }
        }

        double DegreesToRadians(double degrees)
        {
            return degrees*(Math.PI/180);
        }

        /// <summary>
        /// Spherical law of cosines: the central angle in radians times 40000/(2π) km per radian, a
        /// sphere of about 6366 km radius. One degree of latitude at equal longitude gives
        /// 40000/360, about 111.1 km.
        /// </summary>
        public double CalculateDistance(double latitude1, double longitude1,
                                               double latitude2, double longitude2)
        {
            const double CONST_EARTH_CIRCUMFERENCE_KM = 40000.0;

            double dReturnValue = 0.0d;

            // Convert to radians.
            double dLatitude1 = DegreesToRadians(latitude1);
            double dLongitude1 = DegreesToRadians(longitude1);
            double dLatitude2 = DegreesToRadians(latitude2);
            double dLongitude2 = DegreesToRadians(longitude2);

            // Folds the gap into 0 to π: 179° and -179° differ by 358°, which becomes 2°.
            double dLonDiff = Math.Abs(dLongitude1 - dLongitude2);
            if (dLonDiff > Math.PI)
            {
                dLonDiff = Tau - dLonDiff;
            }

            // For identical or nearly identical points, rounding can push the argument just above
            // 1, where Math.Acos returns NaN, so it is capped at 1.
            double arcCosValue = Math.Acos(Math.Min(1.0,
                Math.Sin(dLatitude2)*Math.Sin(dLatitude1) +
                Math.Cos(dLatitude2)*Math.Cos(dLatitude1)*Math.Cos(dLonDiff)));
            dReturnValue = CONST_EARTH_CIRCUMFERENCE_KM*arcCosValue/Tau;
            return dReturnValue;

        }

        /// <summary>
        /// Same law of cosines, but the angle is taken in degrees and scaled through nautical and
        /// statute miles to km. That comes to about 111.19 km per degree, a radius of about 6370.7
        /// km, so results run slightly above CalculateDistance.
        /// </summary>
        public static double GetDistanceBetweenTwoPoints( double latitude1, double longitude1, double latitude2, double longitude2)
        {
            var longitude = longitude1 - longitude2;
            var distance = Math.Sin(ConvertDecimalDegreesToRadians(latitude1)) * Math.Sin(ConvertDecimalDegreesToRadians(latitude2)) + Math.Cos(ConvertDecimalDegreesToRadians(latitude1)) * Math.Cos(ConvertDecimalDegreesToRadians(latitude2)) * Math.Cos(ConvertDecimalDegreesToRadians(longitude));
            // Capped at 1: identical points can round just above it, where Math.Acos gives NaN.
            distance = Math.Acos(Math.Min(1.0, distance));
            distance = ConvertRadiansToDecimalDegrees(distance);
            // One nautical mile per arc minute gives degrees times 60; 1.1515 turns nautical miles
            // into statute miles, and the return line turns statute miles into km.
            distance = distance * 60 * 1.1515;

            return distance*1.609344;

        }

        private static double ConvertDecimalDegreesToRadians(double degree)
        {
            return (degree*Math.PI/180.0);
        }


        private static double ConvertRadiansToDecimalDegrees(double radian)
        {
            return (radian/Math.PI*180.0);
        }

        /// <summary>
        /// Converts degrees to radians.
        /// </summary>
        /// <param name="degrees">A degree value.</param>
        /// <returns>The number of radians in the specified value.</returns>
        public double DegToRad(double degrees)
        {
            return (Math.PI/180.0)*degrees;
        }

        /// <summary>
        /// Converts radians to degrees.
        /// </summary>
        /// <param name="radians">A radian value.</param>
        /// <returns>The number of degrees in the specified value.</returns>
        public double RadToDeg(double radians)
        {
            return (180.0/Math.PI)*radians;
        }



#pragma warning disable 1591
        /// <summary>
        /// Vincenty distance and courses between two points on the WGS84 ellipsoid.
        /// </summary>
        /// <param name="lat1">Latitude of point 1 in degrees.</param>
        /// <param name="lon1">Longitude of point 1 in degrees.</param>
        /// <param name="lat2">Latitude of point 2 in degrees.</param>
        /// <param name="lon2">Longitude of point 2 in degrees.</param>
        /// <param name="distance">Distance in meters.</param>
        /// <param name="initialCourse">Course at point 1 in degrees, 0 to 360.</param>
        /// <param name="finalCourse">Course at point 2 in degrees, 0 to 360.</param>
        public void VincentyDist(double lat1, double lon1, double lat2,
            double lon2, out double distance, out double initialCourse,
            out double finalCourse)
        {
            // They stay NaN if the iteration does not converge.
            distance = Double.NaN;
            initialCourse = Double.NaN;
            finalCourse = Double.NaN;

            double L = DegToRad(lon2 - lon1);

            // Step 1.
            double U1 = Math.Atan((1 - Flattening) * Math.Tan(DegToRad(lat1)));
            // U1 and U2 are reduced latitudes, tan U = (1 - f) tan φ, which move both points onto
            // the auxiliary sphere the iteration works on.
            double U2 = Math.Atan((1 - Flattening) * Math.Tan(DegToRad(lat2)));
            double sinU1 = Math.Sin(U1);
            double cosU1 = Math.Cos(U1);
            double sinU2 = Math.Sin(U2);
            double cosU2 = Math.Cos(U2);

            // Step 2.
            double lambda = L;
            double oldLambda = Tau;   // Force one pass

            // Pass limit; near-antipodal points can keep lambda from settling, and then all three
            // outputs stay NaN.
            int iterations = 100;
            double sinLambda = 0.0, cosLambda = 0.0,
                sinSigma = 0.0, cosSigma = 0.0, cosSqAlpha = 0.0, cos2SigmaM = 0.0;
            double sigma = 0.0;

            double C;
            // The lambda test comes first, so a run that converges ends with iterations at 0 or
            // more; the post-decrement allows at most 100 passes.
            while (Math.Abs(lambda - oldLambda) > Epsilon && iterations-- > 0)
            {
                sinLambda = Math.Sin(lambda);
                cosLambda = Math.Cos(lambda);
                sinSigma = Math.Sqrt(Math.Pow(cosU2*sinLambda, 2) +
                                     Math.Pow(cosU1*sinU2 - sinU1*cosU2*cosLambda,
                                              2));
                if (sinSigma == 0)
                {
                    distance = 0.0;
                    initialCourse = 0.0;
                    finalCourse = 0.0;
                    return; // Coincident points
                }
                cosSigma = sinU1*sinU2 + cosU1*cosU2*cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                // sinAlpha is the sine of the geodesic's azimuth where it crosses the equator;
                // cosSqAlpha of 0 means the line runs along the equator.
                double sinAlpha = cosU1*cosU2*sinLambda/sinSigma;
                cosSqAlpha = 1 - sinAlpha*sinAlpha;
                if (cosSqAlpha != 0)
                    cos2SigmaM = cosSigma - 2*sinU1*sinU2/cosSqAlpha;
                else
                    cos2SigmaM = 0; // Equatorial line: cosSqAlpha = 0 (§6)
                // Each pass recomputes lambda from L with Vincenty's correction until two passes
                // differ by at most Epsilon, 1e-11 rad, which is about 0.06 mm on the earth's
                // surface.
                C = Flattening/16*cosSqAlpha*(4 + Flattening*(4 - 3*cosSqAlpha));
                oldLambda = lambda;
                lambda = L + (1 - C)*Flattening*sinAlpha*
                         (sigma +
                          C*sinSigma*(cos2SigmaM + C*cosSigma*(-1 + 2*cos2SigmaM*cos2SigmaM)));
            }

            // Not converged within 100 passes: the loop's last check leaves iterations at -1.
            if (iterations < 0) return;

            // Step 3
            var uSq = cosSqAlpha * (EquatorialRadius * EquatorialRadius - PolarRadius * PolarRadius) / (PolarRadius * PolarRadius);
            // Series in uSq = cos²α(a²-b²)/b²: on a meridian cosSqAlpha is 1 and uSq is about
            // 0.00674, while along the equator it is 0, giving A = 1 and B = 0.
            var A = 1 + uSq / 16384.0 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            var B = uSq / 1024.0 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));

            var deltaSigma = B * sinSigma * (cos2SigmaM + B / 4.0 *
                                        (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) - B / 6.0 * cos2SigmaM *
                                            (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));

            // Scaled by the polar radius because sigma is an arc on the auxiliary sphere; the
            // result is in meters.
            distance = PolarRadius * A * (sigma - deltaSigma);

            // Step 4.

            var sinLambda2 = Math.Sin(lambda);
            var cosLambda2 = Math.Cos(lambda);

            var tmp = Math.Atan2(cosU2 * sinLambda2, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda2);
            // Atan2 gives -180° to 180°; adding 360 and taking % 360 maps this to 0° to 360°, so
            // -90° becomes 270°.
            initialCourse = (RadToDeg(tmp) + 360)%360;

            // Uses the same converged lambda as the initial course and gives the direction of
            // travel on arrival at point 2.
            var tmp2 = Math.Atan2(cosU1 * sinLambda2, -sinU1 * cosU2 + cosU1 * sinU2 * cosLambda2);
            finalCourse = (RadToDeg(tmp2) + 360)%360;
        }
#pragma warning restore 1591
    }
}
