/*
 * Plain data holders used by ReportMaker: one piece of a split image with its printed size, one
 * named data table with its active flag, and a table title with font size and four whole-number
 * margins.
 */
using System.Drawing;
using System.Data;
using ReportEngine;

namespace M3PrintForms
{
    public class BitmapInfo
    {
        public Bitmap bmp = null;
        public float width = 0;
        public float height = 0;
    }

    public class DataTableInfo
    {
        public string name = null;
        public bool active = false;
        public DataTable dt = null;
    }

    public class TableTitleInfo
    {
        public string title = null;
        public int fontsize = 0;
        public int marginTop = 0;
        public int marginLeft = 0;
        public int marginBottom = 0;
        public int marginRight = 0;
    }
}
