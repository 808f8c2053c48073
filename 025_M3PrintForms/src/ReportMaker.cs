/*
 * Turns an XML report description into report sections through a ReportBuilder. MakeDocument is
 * the entry point: it binds the ReportDocument, creates the builder and calls ProcessParameters.
 * ProcessParameters loads reportPath, reads every datasource into a DataTable of strings, then
 * walks the layout and hands headers, containers, tables, text boxes and images to the Process
 * methods. Tables find their data by name in the list built from the datasources, so the
 * datasources are read first. Images larger than the printable area from GetArea are cut by
 * SplitBitmap and BuildBitmaps into pieces, one per page. Required attributes are read without
 * null checks, so a missing one raises a NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReportEngine;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;
using System.Globalization;

namespace M3PrintForms
{
    public class ReportMaker : IReportMaker 
    {
        /// <summary>
        /// Pieces of the image currently being placed, in row-major order (left to right, then top
        /// to bottom); SplitBitmap clears and refills it for each image, and ProcessImage relies on
        /// that order to track offsets.
        /// </summary>
        List<BitmapInfo> bitmaps = new List<BitmapInfo>();
        /// <summary>
        /// Data sources in file order; ProcessColumns and InactiveSource match entries by name, and
        /// the first entry with a given name wins.
        /// </summary>
        List<DataTableInfo> dataTables = new List<DataTableInfo>();
        XmlDocument xmlDoc = new XmlDocument();
        /// <summary>
        /// Set by MakeDocument; every Process method writes to this builder, so they all need
        /// MakeDocument to have run first.
        /// </summary>
        ReportBuilder builder = null;
        ReportDocument document = null;
        /// <summary>
        /// While true, ProcessContainer skips imagebox elements, so the pass lays out everything
        /// except images.
        /// </summary>
        public bool firstPass = true;
        /// <summary>
        /// When true, an image is never split: one larger than availableWidth or availableHeight is
        /// dropped, and one that fits is placed whole, after a page break if imageNextPage is set.
        /// </summary>
        public bool fitToPage = false;
        public bool imageNextPage = false;
        /// <summary>
        /// Turns on translating the Emb* positions into the coordinates of each image piece in
        /// ProcessImage.
        /// </summary>
        public bool m_StartEnd = false;
        /// <summary>
        /// Printed size of the current image in millimetres, read from its width and height
        /// elements; the values from the previous image remain when those elements are absent.
        /// </summary>
        float bmpWidth_mm = 0;
        float bmpHeight_mm = 0;
        /// <summary>
        /// Positions in millimetres within the whole image, read from startx, starty, endx and
        /// endy; like the size fields they are not reset between images.
        /// </summary>
        private float EmbStartX = 0;
        private float EmbStartY = 0;
        private float EmbEndX = 0;
        private float EmbEndY = 0;
        /// <summary>
        /// Set once any table has been added during the current pass and cleared only by
        /// ProcessParameters; an oversized image then begins on a new page.
        /// </summary>
        private bool tablePrinted = false;
        /// <summary>
        /// Free space in millimetres supplied by the caller; ProcessImage compares the image size
        /// against it.
        /// </summary>
        public float availableHeight = 0;
        public float availableWidth = 0;
        /// <summary>
        /// Path of the XML file that ProcessParameters loads on every pass.
        /// </summary>
        public string reportPath = null;
        /// <summary>
        /// A child element whose name equals this string supplies the localized text of table and
        /// column titles.
        /// </summary>
        public string culture = null;
        /// <summary>
        /// Copy of the most recently loaded image; it outlives the file stream and is the bitmap
        /// handed to SplitBitmap.
        /// </summary>
        public Bitmap printedImage = null;
        public FileStream fileImage = null;
        /// <summary>
        /// Numbers in the XML are read with en-US rules, so a point is the decimal separator
        /// whatever the machine's culture.
        /// </summary>
        private CultureInfo usCulture = new CultureInfo("en-US", true);

        public ReportMaker()
        {

        }        
       //*****************************************************************************
        public void ProcessParameters()
        {
            // Both lists hold results of the previous pass; clearing them lets the same
            // ReportMaker build the report again.
            bitmaps.Clear();
            dataTables.Clear();
            // Parsing starts with no default pen, so only a border element of full sets one again;
            // builder must already exist, which MakeDocument ensures by creating it before calling
            // here.
            builder.DefaultTablePen = null;
            tablePrinted = false;
            // With no resolver, the loader does not fetch external resources such as DTDs or
            // entities that the file refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(reportPath);
            
            //parse the datasources

            XmlNode dataSources = xmlDoc.SelectSingleNode("/report/datasource");
            // Every child of /report/datasource becomes one DataTableInfo before the layout is
            // read, because tables in the layout look up their data by this name.
            XmlNodeList sources = dataSources.ChildNodes;
            foreach (XmlNode source in sources)
            {
                ProcessDataSource(source);
            }

            //parse the layout

            XmlNode layout = xmlDoc.SelectSingleNode("/report/layout");
            // Only header, footer and container children of /report/layout are handled; other
            // element names are ignored.
            XmlNodeList pages = layout.ChildNodes;
            foreach (XmlNode page in pages)
            {
                string xn = page.Name;

                if (xn.Equals("header"))
                {
                    ProcessHeader(page);
                }

                if (xn.Equals("footer"))
                {
                    ProcessFooter(page);
                }

                if (xn.Equals("container"))
                {
                    ProcessContainer(page);
                }
            }                                   
        }
       //*****************************************************************************
        public void ProcessDataSource(XmlNode Source)
        {
            //the first subnode of source is the columns node
            //we'll assume it has a name attribute and type attribute
            //this is not checked for number of edge conditions

            DataTableInfo info = new DataTableInfo();
            info.name = Source.Attributes.GetNamedItem("name").Value;
            // The active attribute counts as true only for the exact lowercase text true.
            info.active = Source.Attributes.GetNamedItem("active").Value.Equals("true");
            
            // All columns are typed string; the declared types only decide the float normalization
            // below.
            info.dt = new DataTable(info.name);
            XmlNodeList rows = Source.ChildNodes;
            int row_count = rows.Count;

            List<string> fieldTypes = new List<string>();

            //get table columns

            XmlNode columns = rows.Item(0);
            // fieldTypes keeps each column's declared type by position, so the cells of every row
            // are matched to columns by their order, not by name.
            XmlNodeList fields = columns.ChildNodes;
            foreach (XmlNode field in fields)
            {
                XmlAttribute nameaAttr = (XmlAttribute)field.Attributes.GetNamedItem("name");
                string fieldName = nameaAttr.Value;
                
                XmlAttribute typeAttr = (XmlAttribute)field.Attributes.GetNamedItem("type");
                string fieldType = typeAttr.Value;
                fieldTypes.Add(fieldType);

                info.dt.Columns.Add(fieldName, typeof(string));
            }

            //start at 1 since rows[0] was the columns node
            int r,i;
            Array a;

            // A row with more cells than declared columns throws ArgumentOutOfRangeException at
            // fieldTypes[i].
            for (r = 1; r < row_count; r++)
            {
                XmlNode rowNode = rows.Item(r);
                XmlNodeList columnNodes = rowNode.ChildNodes;
                int column_count = columnNodes.Count;
                a = Array.CreateInstance(typeof(string), column_count);
                for (i = 0; i < column_count; i++)
                {
                    XmlNode cell = columnNodes.Item(i);
                    string val = cell.InnerText;
 
                    //normalize a float

                    if (fieldTypes[i].Equals("float"))
                    {
                        float f = 0f;
                        // Parsed with en-US rules and written back with the current culture:
                        // 1,234.5 becomes 1234.5 and is stored as 1234,5 under a culture whose
                        // decimal separator is a comma. Text that does not parse is kept
                        // unchanged.
                        if (float.TryParse(val, NumberStyles.Any, usCulture, out f))
                        {
                            val = f.ToString();
                        }
                    }

                    a.SetValue(val, i);
                }
                // The string array becomes the row's values in column order.
                info.dt.Rows.Add((object[])a);
            }
            dataTables.Add(info);
        }
       //*****************************************************************************
        public void ProcessHeader(XmlNode header)
        {
            // A header that is not active adds nothing, not even the line under it.
            string active = header.Attributes.GetNamedItem("active").Value;
            if (!active.Equals("true"))
            {
                return;
            }
            XmlAttribute sizeAttr = (XmlAttribute)header.Attributes.GetNamedItem("height");
            int size = Convert.ToInt32(sizeAttr.Value);
            
            string left = string.Empty;
            string center = string.Empty;
            string right = string.Empty;

            XmlNodeList headerNodes = header.ChildNodes;
            foreach (XmlNode headerNode in headerNodes)
            {
                string nn = headerNode.Name;
                // Each child needs a type attribute: text takes the node's inner text, pagenum
                // puts the token string %p / %tp in the slot, and any other type leaves the slot
                // as it was. Children not named left, center or right are ignored, and a repeated
                // slot keeps the last value.
                string ptype = headerNode.Attributes.GetNamedItem("type").Value;

                if (nn.Equals("left"))
                {
                    if (ptype.Equals("text"))
                    {
                        left = headerNode.InnerText;
                    }
                    else
                    {
                        if (ptype.Equals("pagenum"))
                        {
                            left = "%p / %tp";
                        }
                    }
                }
                else 
                {
                    if (nn.Equals("center"))
                    {
                        if (ptype.Equals("text"))
                        {
                            center = headerNode.InnerText;
                        }
                        else
                        {
                            if (ptype.Equals("pagenum"))
                            {
                                center = "%p / %tp";
                            }
                        }
                    }
                    else
                    {
                        if (nn.Equals("right"))
                        {
                            if (ptype.Equals("text"))
                            {
                                right = headerNode.InnerText;
                            }
                            else
                            {
                                if (ptype.Equals("pagenum"))
                                {
                                    right = "%p / %tp";
                                }
                            }
                        }
                    }
                }
            }
            // Slots with no matching child stay empty strings; the header line is added after the
            // three texts.
            builder.AddPageHeader(left, center, right);
            builder.AddPageHeaderLine();
        }
       //*****************************************************************************
        public void ProcessFooter(XmlNode footer)
        {
        }
       //*****************************************************************************
        public void ProcessContainer(XmlNode container)
        {
            // A direction other than vertical or horizontal opens no new linear layout, so the
            // children are added without one.
            XmlAttribute directionAttr = (XmlAttribute)container.Attributes.GetNamedItem("direction");
            string direction = directionAttr.Value;
            if (direction.Equals("vertical"))
            {
                builder.StartLinearLayout(Direction.Down);
                builder.CurrentContainer.UseFullWidth = false;
                builder.CurrentContainer.UseFullHeight = false;
            }
            else
            {
                if (direction.Equals("horizontal"))
                {
                    builder.StartLinearLayout(Direction.Right);
                    builder.CurrentContainer.UseFullWidth = false;
                    builder.CurrentContainer.UseFullHeight = false;
                }
            }
            XmlNodeList containerChildren = container.ChildNodes;
            // Children are handled in document order, so their sections appear in the report in
            // that order; a nested container recurses and closes its own layout before this loop
            // continues.
            foreach (XmlNode containerChild in containerChildren)
            {
                string mm = containerChild.Name;
                
                if (mm.Equals("table"))
                {
                    ProcessTable(containerChild);
                }
                else
                {
                    if (mm.Equals("imagebox"))
                    {
                        if (!firstPass)
                        {
                            ProcessBox(containerChild);
                        }
                    }
                    else
                    {
                        if (mm.Equals("textbox"))
                        {
                            ProcessText(containerChild);
                        }
                        else
                        {
                            if (mm.Equals("container"))
                            {
                                ProcessContainer(containerChild);
                            }
                        }
                    }
                }
            }
            // Closes the layout opened at the top of this call.
            builder.FinishLinearLayout();
        }
       //*****************************************************************************
        public void ProcessTable(XmlNode table)
        {
            // A table whose columns element names an inactive or unknown source is skipped
            // together with all its settings.
            if (InactiveTable(table))
            {
                return;
            }

            bool outerLines = false;
            // Title settings are collected here and applied inside ProcessColumns, so a title
            // element must come before columns to take effect.
            TableTitleInfo info = new TableTitleInfo();
            XmlNodeList tableChildren = table.ChildNodes;
            foreach (XmlNode tableChild in tableChildren)
            {
                string nn = tableChild.Name;
                
                if (nn.Equals("title"))
                {
                    // info is filled in place; the returned reference is the same object and is
                    // not needed here.
                    GetTableTitle(tableChild, ref info);
                }
                else
                {
                    if (nn.Equals("columns"))
                    {
                        Section lastSection = builder.CurrentSection;
                        ProcessColumns(tableChild, info);
                        // An unchanged section means ProcessColumns added no table. Later table
                        // settings would then apply to an earlier table or text, or to none, so
                        // parsing stops.
                        if (builder.CurrentSection == lastSection)
                        {
                            break;
                        }
                        tablePrinted = true;
                    }
                    else
                    {
                        if (nn.Equals("headerfontsize"))
                        {
                            int headerfontsize = Convert.ToInt32(tableChild.InnerText);
                            // headerfontsize and rowfontsize change builder.Table, the most
                            // recently added table, so they act on this table only when they
                            // follow its columns element.
                            builder.Table.HeaderTextStyle.Size = headerfontsize;
                        }
                        else
                        {
                            if (nn.Equals("border"))
                            {
                                if (tableChild.InnerText.Equals("full"))
                                {
                                    // Sets the builder's default pen, which stays set for the rest
                                    // of this pass since only ProcessParameters clears it.
                                    builder.DefaultTablePen = document.ThinPen;
                                }
                                else if (tableChild.InnerText.Equals("extern"))
                                {
                                  // extern only marks the outer border here; it is applied after
                                  // all children have been read.
                                  outerLines = true;
                                }
                            }
                            else
                            {
                                if (nn.Equals("rowfontsize"))
                                {
                                    int rowfontsize = Convert.ToInt32(tableChild.InnerText);
                                    builder.Table.DetailRowTextStyle.Size = rowfontsize;
                                }
                                else
                                {
                                    if (nn.Equals("margins"))
                                    {
                                        // Margins go to builder.CurrentSection, the last section
                                        // added, which is this table when margins follows columns.
                                        ProcessMargins(tableChild);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // tablePrinted covers every table added in this pass, and the outer pens go to
            // whichever table builder.Table refers to.
            if (tablePrinted)
            {
                if (outerLines)
                {
                    //this is a container for all of the columns

                    builder.Table.OuterPens = document.ThinPen;
                }
            }
        }
       //*****************************************************************************
        public TableTitleInfo GetTableTitle(XmlNode box, ref TableTitleInfo info)
        {
            XmlNodeList boxKids = box.ChildNodes;
            // The title is reset first, so with no child named after culture it stays empty and
            // ProcessColumns adds no title line.
            info.title = "";

            foreach (XmlNode boxKid in boxKids)
            {
                string nm = boxKid.Name;
                // When several children match culture, the last one wins.
                if (nm.Equals(culture))
                {
                    info.title = boxKid.InnerText;
                }
                if (nm.Equals("fontsize"))
                {
                    info.fontsize = Convert.ToInt32(boxKid.InnerText);
                }
                else
                {
                    if (nm.Equals("margins"))
                    {
                        XmlAttribute topAttr = (XmlAttribute)boxKid.Attributes.GetNamedItem("top");
                        // All four margin attributes are required; Convert.ToInt32 throws
                        // FormatException on text that is not a whole number.
                        info.marginTop = Convert.ToInt32(topAttr.Value);

                        XmlAttribute leftAttr = (XmlAttribute)boxKid.Attributes.GetNamedItem("left");
                        info.marginLeft = Convert.ToInt32(leftAttr.Value);

                        XmlAttribute bottomAttr = (XmlAttribute)boxKid.Attributes.GetNamedItem("bottom");
                        info.marginBottom = Convert.ToInt32(bottomAttr.Value);

                        XmlAttribute rightAttr = (XmlAttribute)boxKid.Attributes.GetNamedItem("right");
                        info.marginRight = Convert.ToInt32(rightAttr.Value);
                    }
                }
            }
            // Returns the same object the caller passed in by reference.
            return info;
        }       
       //*****************************************************************************
        public void ProcessMargins(XmlNode node)
        {
            XmlAttribute topAttr = (XmlAttribute)node.Attributes.GetNamedItem("top");
            // Margins are whole numbers in the XML; they are read as integers and stored as floats
            // on the section.
            int top = Convert.ToInt32(topAttr.Value);

            XmlAttribute leftAttr = (XmlAttribute)node.Attributes.GetNamedItem("left");
            int left = Convert.ToInt32(leftAttr.Value);

            XmlAttribute bottomAttr = (XmlAttribute)node.Attributes.GetNamedItem("bottom");
            int bottom = Convert.ToInt32(bottomAttr.Value);

            XmlAttribute rightAttr = (XmlAttribute)node.Attributes.GetNamedItem("right");
            int right = Convert.ToInt32(rightAttr.Value);

            // The target is the builder's current section, so margins attach to whatever text or
            // table was added last in this pass.
            builder.CurrentSection.MarginTop = (float)top;
            builder.CurrentSection.MarginBottom = (float)bottom;
            builder.CurrentSection.MarginLeft = (float)left;
            builder.CurrentSection.MarginRight = (float)right;
        }
       //*****************************************************************************
        public void ProcessColumns(XmlNode columns, TableTitleInfo info)
        {
            // Printable width is the page width minus the left and right margins, in hundredths of
            // an inch, times 0.254 mm per hundredth: a width of 850 with margins of 100 each gives
            // 650, or 165.1 mm.
            Rectangle pageBounds = PageBounds(document.DefaultPageSettings);
            System.Drawing.Printing.Margins pageMargins = 
                document.DefaultPageSettings.Margins;
            int contentWidth = (
                pageBounds.Width - (pageMargins.Left + pageMargins.Right));

            //convert width to mm

            float contentWidth_mm = (float)(contentWidth * .254);

            XmlAttribute param1Attr =
                (XmlAttribute)columns.Attributes.GetNamedItem("datasource");

            //locate the data source

            bool active = false;
            // Starts from the first data source and treats it as inactive, so a datasource name
            // with no match adds nothing; the list must hold at least one source or this line
            // throws.
            DataView dataView = dataTables[0].dt.DefaultView;
            for (int t=0; t<dataTables.Count; t++)
            {
                if (dataTables[t].name.Equals(param1Attr.Value))
                {
                    dataView = dataTables[t].dt.DefaultView;
                    active = dataTables[t].active;
                    break;
                }
            }

            // No title and no table are added when the source is empty or inactive, which
            // ProcessTable detects by the unchanged current section.
            if (dataView.Count == 0 || !active)
            {
                return;
            }
            if (!string.IsNullOrEmpty(info.title))
            {
                // The title is its own text section, and the title margins apply to that section,
                // not to the table.
                builder.AddText(info.title);
                builder.CurrentSection.MarginTop = info.marginTop;
                builder.CurrentSection.MarginBottom = info.marginBottom;
                builder.CurrentSection.MarginLeft = info.marginLeft;
                builder.CurrentSection.MarginRight = info.marginRight;
            }
            builder.AddTable(dataView, true);

            //build the table columns

            XmlNodeList columnNodes = columns.ChildNodes;
            // The column count only matters for the single-column width limit below.
            int columnCount = columnNodes.Count;

            foreach (XmlNode columnNode in columnNodes)
            {
                string columnName = 
                    columnNode.Attributes.GetNamedItem("name").Value;
                string columnWidth = 
                    columnNode.Attributes.GetNamedItem("width").Value;
                string columnAlignment = 
                    columnNode.Attributes.GetNamedItem("align").Value;
                string columnType =
                    columnNode.Attributes.GetNamedItem("type").Value;

                // An unknown align value falls back to left alignment.
                HorizontalAlignment hAlignment = HorizontalAlignment.Left;
                if (columnAlignment.Equals("left"))
                {
                    hAlignment = HorizontalAlignment.Left;
                }
                else
                {
                    if (columnAlignment.Equals("center"))
                    {
                        hAlignment = HorizontalAlignment.Center;
                    }
                    else
                    {
                        if (columnAlignment.Equals("right"))
                        {
                            hAlignment = HorizontalAlignment.Right;
                        }
                    }
                }
                int columnWidthInt = Convert.ToInt32(columnWidth);
                // Only a lone column is capped: with 165.1 mm of content width, a width of 200
                // becomes (int)165.1 - 2 = 163. Columns of a multi-column table are passed on as
                // given, whatever their total.
                if (columnCount == 1)
                {
                    if (columnWidthInt > contentWidth_mm)
                    {
                        columnWidthInt = (int)contentWidth_mm - 2; //not sure why, but the report engine gags
                    }
                }
                // The title comes from the child named after culture, or is empty.
                string columnTitle = GetColumnTitle(columnNode);
                // A column type of rgb sets the last AddColumn flag; every other type gives false.
                bool color = columnType.Equals("rgb");
                builder.AddColumn(columnName, columnTitle, columnWidthInt, false, false, hAlignment, color);
            }
        }
       //*****************************************************************************
        public string GetColumnTitle(XmlNode node)
        {
            // Returns the inner text of the first child whose element name equals culture; with no
            // such child, or with culture null, the result is an empty string.
            XmlNodeList kids = node.ChildNodes;

            foreach (XmlNode kid in kids)
            {
                string nn = kid.Name;
                if (nn.Equals(culture))
                {
                    return kid.InnerText;
                }
            }
            return string.Empty;
        }

       //*****************************************************************************
        public void ProcessBox(XmlNode box)
        {
            // The active attribute is required and must read exactly true; children other than
            // image are ignored.
            string active = box.Attributes.GetNamedItem("active").Value;
            if (!active.Equals("true"))
            {
                return;
            }
            XmlNodeList boxChildren = box.ChildNodes;
            foreach (XmlNode boxChild in boxChildren)
            {
                string nn = boxChild.Name;
                if (nn.Equals("image"))
                {
                    ProcessImage(boxChild);
                }
            }
        }
       //*****************************************************************************
        public void ProcessImage(XmlNode image)
        {
            string pathname = "";
            XmlNodeList imageChildren = image.ChildNodes;
            // Each known child overwrites one value; unknown element names are ignored, and a
            // repeated element keeps its last value.
            foreach (XmlNode imageChild in imageChildren)
            {
                string nn = imageChild.Name;
                if (nn.Equals("pathname"))
                {
                    pathname = imageChild.InnerText;
                }
                else
                {
                    if (nn.Equals("width"))
                    {
                        // Sizes and positions are millimetres written with a point as decimal
                        // separator.
                        bmpWidth_mm = Convert.ToSingle(imageChild.InnerText, usCulture);
                    }
                    else
                    {
                        if (nn.Equals("height"))
                        {
                            bmpHeight_mm = Convert.ToSingle(imageChild.InnerText, usCulture);
                        }
                        else
                        {
                            if (nn.Equals("startx"))
                            {
                                EmbStartX = Convert.ToSingle(imageChild.InnerText, usCulture);
                            }
                            else
                            {
                                if (nn.Equals("starty"))
                                {
                                    EmbStartY = Convert.ToSingle(imageChild.InnerText, usCulture);
                                }
                                else
                                {
                                    if (nn.Equals("endx"))
                                    {
                                        EmbEndX = Convert.ToSingle(imageChild.InnerText, usCulture);
                                    }
                                    else
                                    {
                                        if (nn.Equals("endy"))
                                        {
                                            EmbEndY = Convert.ToSingle(imageChild.InnerText, usCulture);
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }

            // Without a path, or with a side under 1 mm, nothing is added and no page break is
            // made.
            if (pathname.Equals(""))
            {
                return;
            }
            if (bmpWidth_mm < 1 ||
                bmpHeight_mm < 1)
            {
                return;
            }

            // In fit-to-page mode an image larger than the free space is dropped rather than
            // split; one that fits gets a page break first only when imageNextPage is set.
            if (fitToPage)
            {
                if (bmpHeight_mm > availableHeight ||
                    bmpWidth_mm > availableWidth)
                {
                    return;
                }
                if (imageNextPage)
                {
                    builder.AddPageBreak();
                }
            }
            else
            {
                //if the image is too big and a table is already
                //on the page, start the image on a new page

                if (bmpHeight_mm > availableHeight ||
                    bmpWidth_mm > availableWidth)
                {
                    // The break is added only when a table is already in the report; the oversized
                    // image is placed either way and split later by SplitBitmap.
                    if (tablePrinted)
                    {
                        builder.AddPageBreak();
                    }
                }
            }

            try
            {
                // The stream kept from the previous image is released before the next file is
                // opened.
                if (fileImage != null)
                {
                    fileImage.Dispose();
                    fileImage.Close();
                    fileImage = null;
                }
                // printedImage is a copy that does not read from the stream, so closing the stream
                // for the next image leaves the images already placed in the report whole.
                // FileShare.Delete lets the file be deleted meanwhile.
                fileImage = new System.IO.FileStream(
                    pathname,
                    FileMode.Open,
                    FileAccess.Read,
                    FileShare.Delete);
                // The using block disposes the stream-backed bitmap as soon as the copy exists;
                // any failure in opening or decoding, such as a missing or non-image file, makes
                // the catch below skip the image.
                using (System.Drawing.Bitmap streamImage = new System.Drawing.Bitmap(fileImage))
                    printedImage = new System.Drawing.Bitmap(streamImage);
            }
            catch (Exception)
            {
                //bad image file path
                return;
            }

            // Fills bitmaps with either the whole image or a grid of pieces, depending on
            // fitToPage and the printable area.
            SplitBitmap(printedImage, document);

            // i counts pieces so that a page break follows all but the last; sourceX and sourceY
            // are the millimetre offsets of the current piece within the whole image.
            int i = 1;
            float sourceX = 0;
            float sourceY = 0;

            foreach (BitmapInfo info in bitmaps)
            {            
                // Each piece gets a box of its own millimetre size, centered horizontally and
                // aligned to the top.
                SectionBox box = new SectionBox();
                box.Width = info.width;
                box.Height = info.height;
                box.HorizontalAlignment = HorizontalAlignment.Center;
                box.VerticalAlignment = VerticalAlignment.Top;

                //add the image to the box with the correct crop boundaries

                SectionImage si = new SectionImage(info.bmp);
                // The piece is drawn at the box size in millimetres rather than at its pixel
                // proportions.
                si.PreserveAspectRatio = false;
                if (m_StartEnd)
                {
                    // A position belongs to the piece whose range [sourceX, sourceX + width) holds
                    // it and is stored relative to that piece: with a 300 mm image cut into two
                    // 150 mm pieces, EmbStartX 200 falls in the second piece as 50.
                    if (EmbStartX >= sourceX && EmbStartX < (box.Width + sourceX))
                    {
                        si.EmbStartX = EmbStartX - sourceX;
                    }
                    if (EmbEndX >= sourceX && EmbEndX < (box.Width + sourceX))
                    {
                        si.EmbEndX = EmbEndX - sourceX;
                    }
                    // At the last piece of a row the x offset returns to 0, and an end position
                    // still at -1 there is set to bmpWidth_mm.
                    if ((sourceX + box.Width) >= bmpWidth_mm)
                    {
                        sourceX = 0;
                        if (si.EmbEndX == -1)
                        {
                            si.EmbEndX = bmpWidth_mm;
                        }
                    }
                    else
                    {
                        sourceX += box.Width;
                    }

                    // Y positions use the same half-open range test against the current row's
                    // offset.
                    if (EmbStartY >= sourceY && EmbStartY < (box.Height + sourceY))
                    {
                        si.EmbStartY = EmbStartY - sourceY;
                    }
                    if (EmbEndY >= sourceY && EmbEndY < (box.Height + sourceY))
                    {
                        si.EmbEndY = EmbEndY - sourceY;
                    }

                    //keep track of x and y distance covered

                    if (sourceX == 0)
                    {
                        // sourceY moves on only once a row is finished, signalled by the x offset
                        // being back at 0, which matches the row-major order of bitmaps. After the
                        // last row it returns to 0 and an EmbEndY still at -1 becomes
                        // bmpHeight_mm.
                        if ((sourceY + box.Height) >= bmpHeight_mm)
                        {
                            sourceY = 0;
                            if (si.EmbEndY == -1)
                            {
                                si.EmbEndY = bmpHeight_mm;
                            }
                        }
                        else
                        {
                            sourceY += box.Height;
                        }
                    }
                }

                box.AddSection(si);
                
                //add to report

                builder.AddSection(box);
                // Every piece becomes its own section, and a page break follows each one except
                // the last, so an image cut into six pieces spans six pages.
                if (i < bitmaps.Count)
                {
                    builder.AddPageBreak();
                }
                i++;
            }
        }
       //*****************************************************************************
        public void ProcessText(XmlNode box)
        {
            XmlNodeList boxChildren = box.ChildNodes;
            foreach (XmlNode boxChild in boxChildren)
            {
                string index = boxChild.Name;
                if (index.Equals("text"))
                {
                    // Each text child becomes its own text section, in order; a margins child sets
                    // the margins of the section added last.
                    builder.AddText(boxChild.InnerText);
                }
                else if (index.Equals("margins"))
                {
                    ProcessMargins(boxChild);
                }
            }

        }

       //*****************************************************************************
        /// 
        /// Break a bitmap into several pieces so that we can use it in a report
        ///
        /// <param name="bitmap">The bitmap to split</param>
        /// <param name="w_mm">Width of section image; must be in mm</param>
        /// <param name="h_mm">Height of section image; must be in mm</param>
        ///
        public void BuildBitmaps(Bitmap bitmap, float w_mm, float h_mm)
        {
            //we have to use pixels here, not mm - the bitmaps x y w h are in pixels

            int x_skips = (int)((bmpWidth_mm / w_mm) + 1);
            // Pieces per axis are the whole number of area sizes that fit, plus one: a 400 mm
            // image on a 165 mm area gives (int)(2.42 + 1) = 3 columns, and an exact multiple such
            // as 330 mm also gives 3.
            int y_skips = (int)((bmpHeight_mm / h_mm) + 1);
            // Pixel size of every piece except the last in each direction; integer division leaves
            // any remainder to the last piece.
            int px_width = bitmap.Width / x_skips;
            int px_height = bitmap.Height / y_skips;

            int j = 1;
            // Both loops step by each chunk's size, so the pieces cover every pixel with no
            // overlap.
            for (int y = 0; y < bitmap.Height; )
            {
                int chunk_height = 0;
                if (j < y_skips)
                {
                    chunk_height = px_height;
                }
                else
                {
                    // The last row takes the rest of the height: 1000 px in 3 rows gives 333, 333
                    // and 334.
                    chunk_height = bitmap.Height - (px_height * (y_skips - 1));
                }

                int i = 1;
                for (int x = 0; x < bitmap.Width; )
                {
                    int chunk_width = 0;
                    if (i < x_skips)
                    {
                        chunk_width = px_width;
                    }
                    else
                    {
                        chunk_width = bitmap.Width - (px_width * (x_skips - 1));
                    }
                    Rectangle piece = new Rectangle(x, y, chunk_width, chunk_height);
                    // Each piece is a separate bitmap cut from the source rectangle.
                    Bitmap p = bitmap.Clone(piece, System.Drawing.Imaging.PixelFormat.Undefined);
                    BitmapInfo info = new BitmapInfo();
                    info.bmp = p;

                    //figure out how wide and high in mm the piece is

                    float width_pct = (float)chunk_width / (float)bitmap.Width;
                    // Millimetre size is the piece's share of the pixels times the image's
                    // millimetre size: 334 of 1000 px of a 400 mm image gives 133.6 mm.
                    float height_pct = (float)chunk_height / (float)bitmap.Height;
                    info.width = bmpWidth_mm * width_pct;
                    info.height = bmpHeight_mm * height_pct;

                    // Pieces are appended row by row, left to right within a row.
                    bitmaps.Add(info);
                    x += chunk_width;
                    i++;
                }
                y += chunk_height;
                j++;
            }
        }
       //*****************************************************************************
        /// 
        /// If the image doesn't fit on the page, break into several pieces for printing
        ///
        /// <param name="bitmap">The bitmap to evaluate</param>
        /// <param name="reportDocument">The report document for printing</param>
        ///
        public void SplitBitmap(Bitmap bitmap, ReportDocument reportDocument)
        {
            // Clears the pieces of any previous image before deciding.
            bitmaps.Clear();
            float x_mm = 0f, y_mm = 0f;
            GetArea(reportDocument, ref x_mm, ref y_mm);

            // The image stays whole only under fitToPage or when both sides are strictly smaller
            // than the area; a side equal to the area already leads to splitting.
            if (fitToPage || (bmpWidth_mm < x_mm && bmpHeight_mm < y_mm))
            {
                //no cropping is needed, or no crop will be performed
                    
                BitmapInfo info = new BitmapInfo();
                // The single piece is the passed bitmap itself, not a copy.
                info.bmp = bitmap;
                info.width = bmpWidth_mm;
                info.height = bmpHeight_mm;
                bitmaps.Add(info);
            }
            else
            {
                //do the required cropping

                BuildBitmaps(bitmap, x_mm, y_mm);
            }

        }
       //*****************************************************************************
        public float GetScaleFactor(Bitmap bitmap, ReportDocument reportDocument)
        {
            float x_mm = 0f, y_mm = 0f;
            GetArea(reportDocument, ref x_mm, ref y_mm);

            //figure out which ratio to use

            float x_ = x_mm / bmpWidth_mm;
            // The smaller ratio is the largest scale at which both sides fit: an area of 165 × 240
            // mm and an image of 330 × 240 mm give 0.5 and 1, so 0.5.
            float y_ = y_mm / bmpHeight_mm;
            return Math.Min(x_, y_);
        }
       //*****************************************************************************
        public void MakeDocument(ReportDocument reportDocument)
        {
            // The document and builder must be set before ProcessParameters, which reads and
            // writes them throughout.
            document = reportDocument;
            // Sizes this class computes, such as piece widths and heights, are in millimetres, the
            // unit set here.
            document.DocumentUnit = System.Drawing.GraphicsUnit.Millimeter;
            document.CountPages = true;

            TextStyle.ResetStyles();
            // A new builder is made on every call, so one ReportMaker can fill several documents
            // in turn.
            builder = new ReportBuilder(document);
            builder.DefaultTablePen = document.ThinPen;
            ProcessParameters();         
        }
       //*****************************************************************************
        /// <summary>
        /// The page's bounds, margins included. Mono's PageSettings.Bounds has the margins taken off already:
        /// there it is the paper's own size, turned for landscape.
        /// </summary>
        internal static Rectangle PageBounds(System.Drawing.Printing.PageSettings settings)
        {
            // Mono is detected by whether the type Mono.Runtime can be loaded; on other runtimes
            // Bounds is returned as is.
            if (Type.GetType("Mono.Runtime") == null) return settings.Bounds;
            System.Drawing.Printing.PaperSize paper = settings.PaperSize;
            // In landscape the paper's width and height trade places: 850 × 1100 becomes 1100 ×
            // 850.
            return settings.Landscape ? new Rectangle(0, 0, paper.Height, paper.Width) : new Rectangle(0, 0, paper.Width, paper.Height);
        }
       //*****************************************************************************
        public void GetArea(ReportDocument doc, ref float area_x_mm, ref float area_y_mm)
        {
            // Uses the same width computation as ProcessColumns, and both go through PageBounds so
            // the area agrees across runtimes.
            Rectangle pageBounds = PageBounds(doc.DefaultPageSettings);

            System.Drawing.Printing.Margins pageMargins =
                doc.DefaultPageSettings.Margins;

            //how much space we occupy minus margins

            float contentWidth = (
                pageBounds.Width - (pageMargins.Left + pageMargins.Right));

            //reserve some space for headers and footers

            float contentHeight = (
                pageBounds.Height - (pageMargins.Top + pageMargins.Bottom)) - 39;

            //convert to mm

            area_x_mm = (float)(contentWidth * .254);
            // The 39 is subtracted in hundredths of an inch, like the bounds: a height of 1100
            // with margins of 100 each gives (900 - 39) × 0.254, about 218.7 mm.
            area_y_mm = (float)(contentHeight * .254);
        }
       //*****************************************************************************
        /// <summary>
        /// if we do not have a table, do not print an image on this page
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        /// 
        public bool InactiveTable(XmlNode table)
        {
            // Only the first columns child decides: the table is inactive when its datasource
            // names an inactive or unknown source. A table with no columns child counts as active,
            // and ProcessTable still reads its other settings.
            XmlNodeList tableChildren = table.ChildNodes;

            //there is a columns node in there somewhere

            foreach (XmlNode tableChild in tableChildren)
            {
                string nn = tableChild.Name;
                if (nn.Equals("columns"))
                {
                    XmlAttribute param1Attr =
                        (XmlAttribute)tableChild.Attributes.GetNamedItem("datasource");
                    string sv = param1Attr.Value;
                    return InactiveSource(sv);
                }
            }

            return false;
        }
       //*****************************************************************************
        public bool InactiveSource(string name)
        {
            // An unknown name counts as inactive, so a table that points at a missing source is
            // skipped by ProcessTable.
            for (int t=0; t<dataTables.Count; t++)
            {
                if (dataTables[t].name.Equals(name))
                {
                    return !dataTables[t].active;
                }
            }
            return true;
        }
       //*****************************************************************************
    }
}
