/*
 * Holds the data for one catalogue icon: its file path and name, two float dimensions, and
 * optional stitch and colour counts. The properties read and write their fields directly with no
 * validation, and every constructor chains into the six-argument one, which assigns all six
 * fields.
 */
namespace ArchiveWpf
{
    public class CatalogueIconInfo
    {
        #region Members...
        private string _FilePath = string.Empty;
        private string _FileName = string.Empty;
        private float _DimX = 0.0f;
        private float _DimY = 0.0f;
        /// <summary>
        /// Every constructor overwrites this 0. The shorter constructors pass null, so a null count
        /// means no count was supplied.
        /// </summary>
        private int? _StitchCount = 0;
        private int? _ColorCount = 0;
        #endregion
        #region Public Properties...
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        public float DimX
        {
            get { return _DimX; }
            set { _DimX = value; }
        }
        public float DimY
        {
            get { return _DimY; }
            set { _DimY = value; }
        }
        public int? StitchCount
        {
            get { return _StitchCount; }
            set { _StitchCount = value; }
        }
        public int? ColorCount
        {
            get { return _ColorCount; }
            set { _ColorCount = value; }
        }
        #endregion
        #region Constructors...
        public CatalogueIconInfo(string filePath, string fileName, float dimX, float dimY, int? stitchCount, int? colorCount)
        {
            _FilePath = filePath;
            _FileName = fileName;
            _DimX = dimX;
            _DimY = dimY;
            _StitchCount = stitchCount;
            _ColorCount = colorCount;
        }
        /// <summary>
        /// Leaves both counts null. For example, new CatalogueIconInfo(path, name, 2.5f, 4f) gives
        /// a StitchCount of null, not 0.
        /// </summary>
        public CatalogueIconInfo(string filePath, string fileName, float dimX, float dimY)
            : this(filePath, fileName, dimX, dimY, null, null)
        { }
        /// <summary>
        /// Gives empty strings, zero dimensions and null counts.
        /// </summary>
        public CatalogueIconInfo()
            : this(string.Empty, string.Empty, 0.0f, 0.0f, null, null)
        { }
        #endregion
    }
}
