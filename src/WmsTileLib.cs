using System.Data;

namespace Velsatix.Utilities
{
    /// <summary>
    /// Reads the GPS track into a DataSet, whose "trkpt" table holds lat, lon, ele and time.
    /// </summary>
    public static class WmsTileLib
    {
        /// <summary>
        /// Relative to the current working directory, as in Form1.
        /// </summary>
        private const string GpxFile = @"data/Durrmenz_20110202_110736-20110202_171745.gpx";

        /// <summary>
        /// The columns are inferred from the file, so every value is a string.
        /// </summary>
        public static DataSet WmsGpxReader()
        {
            var retSet = new DataSet();
            retSet.ReadXml(GpxFile);
            return retSet;
        }

        /// <summary>
        /// The columns are typed by data\gpx.xsd: lat, lon and ele double, time DateTime.
        /// </summary>
        public static DataSet WmsGpxReaderWithSchema()
        {
            var retSet = new DataSet();
            retSet.ReadXmlSchema(@"data\gpx.xsd");
            retSet.ReadXml(GpxFile);
            return retSet;
        }
    }
}
