/*
 * Checks Form1 by driving it the way a user would, with one new form per test that is disposed
 * when the test ends. Private fields and handlers are reached by name through reflection. A
 * two-map gmf file is written to the working directory and loaded through openFileDialog1_FileOk,
 * and then grid rows are selected and tab-enter handlers are raised. The GPX tests read the sample
 * track relative to the working directory. The static Decode is also called directly, on files and
 * on in-memory streams.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Form1 is a WinForms form, and Decode shares a static flag: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WmsGmfReader.Tests
{
    /// <summary>
    /// Drives Form1 as Program starts it: menu items are clicked, the handlers that
    /// InitializeComponent wires are raised, and the result is read from the designer's fields.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so no state from one test's form
        /// reaches another.
        /// </summary>
        private readonly Form1 form = new Form1();

        public void Dispose()
        {
            form.Dispose();
        }

        private T Field<T>(string name)
        {
            // GetField returns null for an unknown name, so a renamed designer field shows up here
            // as a NullReferenceException.
            return (T) typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void Raise(string handler, EventArgs e)
        {
            // The form is passed as sender, which fits the (object, EventArgs) signature every
            // handler raised here has.
            typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] {form, e});
        }

        private static byte[] Png(int width, int height)
        {
            // The bitmap is blank, so the later tests can check only the decoded image size and
            // not its pixels.
            using (var bmp = new Bitmap(width, height))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Two maps as loadGlopusGmf's comment lays them out: 30x20 with calibration points
        /// (8.70, 48.90) and (8.75, 48.85), then 50x40 with none; then both images.
        /// </summary>
        private static string WriteGmf()
        {
            var images = new[] {Png(30, 20), Png(50, 40)};
            var names = new[] {"Nord", "Süd"};
            // The header has 8 bytes for the magic and the count, then 20 bytes of uints for each
            // map. The names take 2 bytes per UTF-16 char, so 4 + 3 chars give 14 bytes. There are
            // two calibration points of 24 bytes each (two uints and two doubles). The total is 8
            // + 40 + 14 + 48 = 110.
            int header = 8 + 2 * 20 + 2 * (4 + 3) + 2 * 24;
            // The random name in the working directory keeps runs apart, and nothing deletes the
            // file afterwards.
            var path = Path.GetFullPath(Path.GetRandomFileName() + ".gmf");
            using (var bw = new BinaryWriter(File.Create(path)))
            {
                // BinaryWriter writes little-endian, so this uint lands as its four bytes in
                // reverse order.
                bw.Write(0x474D4631u);
                bw.Write(2u);
                for (int i = 0; i < 2; i++)
                {
                    bw.Write((uint) names[i].Length);
                    // The raw bytes are written with no length prefix, since the length was
                    // already given in characters on the line before.
                    bw.Write(Encoding.Unicode.GetBytes(names[i]));
                    // The first image starts right after the header, and the second one starts
                    // after the bytes of the first.
                    bw.Write((uint) (i == 0 ? header : header + images[0].Length));
                    bw.Write(i == 0 ? 30u : 50u);
                    bw.Write(i == 0 ? 20u : 40u);
                    bw.Write(i == 0 ? 2u : 0u);
                    // This loop runs only for the first map. Point 0 maps pixel (0,0) to (8.70,
                    // 48.90), and point 1 maps (30,20) to (8.75, 48.85).
                    for (int p = 0; i == 0 && p < 2; p++)
                    {
                        bw.Write((uint) (p * 30));
                        bw.Write((uint) (p * 20));
                        bw.Write(8.70 + p * 0.05);
                        bw.Write(48.90 - p * 0.05);
                    }
                }
                // This proves the header arithmetic matches what was written, so both image
                // offsets point at PNG data.
                Assert.Equal(header, (int) bw.BaseStream.Position);
                bw.Write(images[0]);
                bw.Write(images[1]);
            }
            return path;
        }

        /// <summary>
        /// As openFileDialog1_FileOk runs when the user picks the file.
        /// </summary>
        private DataGridView OpenGmf()
        {
            // Setting FileName and raising FileOk stands in for the user's pick without opening a
            // modal dialog.
            Field<OpenFileDialog>("openFileDialog1").FileName = WriteGmf();
            Raise("openFileDialog1_FileOk", new CancelEventArgs());
            // Showing the form lets the grid build its rows from the bound table before a row is
            // selected.
            form.Show();
            return Field<DataGridView>("dataGridView1");
        }

        private Size ShowMap(int row)
        {
            var grid = OpenGmf();
            // Clearing the selection first leaves only the requested row selected when
            // tabPage2_Enter reads it.
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
            Raise("tabPage2_Enter", EventArgs.Empty);
            return Field<PictureBox>("pictureBox1").Image.Size;
        }

        [Fact]
        public void StartShowsTitleMenuAndTabs()
        {
            Assert.Equal("WmsGmfReader", form.Text);
            var open = Field<ToolStripMenuItem>("openToolStripMenuItem");
            Assert.Equal("Open", open.Text);
            Assert.Equal(new[] {"gmf", "gpx", "GpxMitSchema"}, new[] {open.DropDownItems[0].Text, open.DropDownItems[1].Text, open.DropDownItems[2].Text});
            var tabs = Field<TabControl>("tabControl1").TabPages;
            Assert.Equal(new[] {"Info", "Map", "tabTrack", "TrackFull", "tabTrackLength"},
                new[] {tabs[0].Text, tabs[1].Text, tabs[2].Text, tabs[3].Text, tabs[4].Text});
        }

        [Fact]
        public void OpenGmfListsEachMapWithDeltas()
        {
            var grid = OpenGmf();
            var dt = (DataTable) grid.DataSource;
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("Süd", dt.Rows[1]["Name"]);
            Assert.Equal(50u, dt.Rows[1]["with"]);
            Assert.Equal(40u, dt.Rows[1]["height"]);
            Assert.Equal(2u, dt.Rows[0]["KalCnt"]);
            // The lat2 value comes from 48.90 - 0.05 in doubles, so it is compared to 10 decimal
            // places and not exactly.
            Assert.Equal(48.85, (double) dt.Rows[0]["lat2"], 10);
            Assert.Equal(500, dt.Rows[0]["DeltaX"]);
            Assert.Equal(500, dt.Rows[0]["DeltaY"]);
            // A map written with no calibration points gets no deltas.
            Assert.Equal(DBNull.Value, dt.Rows[1]["DeltaX"]);
        }

        [Fact]
        public void MapTabShowsFirstMapUpToNextOffsetAndWritesHugoPng()
        {
            // Deleting the file first makes the check below prove that this run wrote hugo.png.
            File.Delete("hugo.png");
            Assert.Equal(new Size(30, 20), ShowMap(0));
            // Image.FromFile keeps the file open until disposed, and the using block releases it
            // so the next run can delete it.
            using (var saved = Image.FromFile(Path.GetFullPath("hugo.png")))
                Assert.Equal(new Size(30, 20), saved.Size);
        }

        [Fact]
        public void MapTabShowsLastMapUpToEndOfFileAndSkipsTheNewRow()
        {
            Assert.Equal(new Size(50, 40), ShowMap(1));

            var grid = Field<DataGridView>("dataGridView1");
            // This moves the current cell onto the grid's placeholder row. Raising the handler
            // again must leave the last map's image in place.
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[0];
            Raise("tabPage2_Enter", EventArgs.Empty);
            Assert.Equal(new Size(50, 40), Field<PictureBox>("pictureBox1").Image.Size);
        }

        [Fact]
        public void TabsDoNothingBeforeAFileIsOpen()
        {
            // On a new form no gmf or gpx has been loaded, so both handlers must leave their
            // controls empty.
            Raise("tabPage2_Enter", EventArgs.Empty);
            Raise("tabTrackLength_Enter", EventArgs.Empty);
            Assert.Null(Field<PictureBox>("pictureBox1").Image);
            Assert.Null(Field<DataGridView>("dgvTrackLength").DataSource);
        }

        [Fact]
        public void GpxListsTrackPoints()
        {
            // PerformClick raises Click, so the handler that InitializeComponent wired runs as it
            // would from the menu.
            Field<ToolStripMenuItem>("gpxToolStripMenuItem").PerformClick();
            var trkpt = (DataTable) Field<DataGridView>("dgvTrack").DataSource;
            Assert.Equal(8, trkpt.Rows.Count);
            // The columns are inferred, so values compare as strings exactly as they appear in the
            // file.
            Assert.Equal("48.9412", trkpt.Rows[0]["lat"]);
            Assert.Equal("2011-02-02T17:17:45Z", trkpt.Rows[7]["time"]);
        }

        [Fact]
        public void TrackLengthSumsThreeWaysFromZero()
        {
            // On a German desktop too, where "48.9412" would otherwise read as 489412.
            var culture = Thread.CurrentThread.CurrentCulture;
            // The culture is set on the thread that runs the handlers, and the finally block
            // restores it even if a handler throws.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Field<ToolStripMenuItem>("gpxToolStripMenuItem").PerformClick();
                Raise("tabTrackLength_Enter", EventArgs.Empty);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            var dt = (DataTable) Field<DataGridView>("dgvTrackLength").DataSource;
            Assert.Equal(8, dt.Rows.Count);
            foreach (var column in new[] {"dist", "dist2", "dist3"})
            {
                // The first point has no leg before it, so all three running sums start at exactly
                // zero.
                Assert.Equal(0.0, (double) dt.Rows[0][column]);
                // 3.378 km by the haversine formula on a 6371 km sphere.
                Assert.InRange((double) dt.Rows[7][column], 3.36, 3.40);
            }
        }

        [Fact]
        public void GpxMitSchemaShowsTypedDataSet()
        {
            Field<ToolStripMenuItem>("gpxMitSchemaToolStripMenuItem").PerformClick();
            var ds = (DataSet) Field<DataGrid>("dgTrack").DataSource;
            var trkpt = (DataTable) Field<DataGridView>("dgvTrack").DataSource;
            // Assert.Same needs the very table object held in the DataSet bound to dgTrack, not a
            // copy of it.
            Assert.Same(ds.Tables["trkpt"], trkpt);
            Assert.Equal(8, trkpt.Rows.Count);
            // The typed time is converted with ToUniversalTime, so the expected value is the UTC
            // moment.
            Assert.Equal(new DateTime(2011, 2, 2, 11, 7, 36), ((DateTime) trkpt.Rows[0]["time"]).ToUniversalTime());
            Assert.Equal(48.9412, trkpt.Rows[0]["lat"]);
        }

        [Fact]
        public void DistancesOnKnownLegs()
        {
            // This is one degree of latitude along a meridian, in kilometres; the two formulas
            // agree only to about 0.08 km. VincentyDist below returns metres and courses in
            // degrees.
            Assert.Equal(111.111, form.CalculateDistance(48, 8, 49, 8), 3);
            Assert.Equal(111.19, Form1.GetDistanceBetweenTwoPoints(48, 8, 49, 8), 2);

            // Flinders Peak to Buninyong, Vincenty's own example.
            double distance, initialCourse, finalCourse;
            form.VincentyDist(-37.95103342, 144.42486789, -37.65282114, 143.92649554, out distance, out initialCourse, out finalCourse);
            Assert.Equal(54972.27, distance, 1);
            Assert.Equal(306.8682, initialCourse, 3);
            Assert.Equal(307.1736, finalCourse, 3);

            // Identical points must give exactly zero and not a tiny rounding value.
            form.VincentyDist(48.9, 8.8, 48.9, 8.8, out distance, out initialCourse, out finalCourse);
            Assert.Equal(0.0, distance);
            // Standing still at 48.9101° the two cosine formulas round just above 1.
            Assert.Equal(0.0, form.CalculateDistance(48.9101, 8.8065, 48.9101, 8.8065));
            Assert.Equal(0.0, Form1.GetDistanceBetweenTwoPoints(48.9101, 8.8065, 48.9101, 8.8065));
        }

        [Fact]
        public void DecodeReadsTrackAndReportsMissingFile()
        {
            List<string> errors, warnings;
            var ts = Form1.Decode("data/Durrmenz_20110202_110736-20110202_171745.gpx", out errors, out warnings);
            Assert.Equal(Form1.TrackFormat.GPX, ts.Format);
            Assert.Empty(errors);

            // A missing file gives null instead of an exception, and exactly one error string.
            Assert.Null(Form1.Decode("missing.gpx", out errors, out warnings));
            Assert.StartsWith("ERROR: ", Assert.Single(errors));
        }

        private static Form1.TrackSet DecodeText(string trkpt, out List<string> warnings)
        {
            List<string> errors;
            // The fragment is wrapped in a minimal GPX 1.1 document with one segment and decoded
            // from a stream, so no file is needed.
            var gpx = "<gpx xmlns='http://www.topografix.com/GPX/1/1'><trk><trkseg>" + trkpt + "</trkseg></trk></gpx>";
            return Form1.Decode(new MemoryStream(Encoding.UTF8.GetBytes(gpx)), out errors, out warnings);
        }

        [Fact]
        public void DecodeWarnsOnCommaAndFailsWithoutLat()
        {
            List<string> warnings;
            // Comma decimals still decode, but each of the two attributes adds one warning.
            Assert.NotNull(DecodeText("<trkpt lat='48,94' lon='8,80'/>", out warnings));
            Assert.Equal(2, warnings.Count);

            // A point with no lat makes Decode return null.
            Assert.Null(DecodeText("<trkpt lon='8.80'/>", out warnings));
        }
    }
}
