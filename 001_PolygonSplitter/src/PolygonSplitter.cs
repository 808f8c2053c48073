/*
 * Loads an outline of points from tab-separated text, lets the user draw and edit straight
 * segments between those points with the mouse, and reads and writes values in an XML file.
 * Program.Main reads a numeric mode switch and a file name from the command line, passes them to a
 * Document and runs MainView on it. SegmentsTool hooks the view's mouse and key events: a press
 * picks a start point or a segment, each move draws a dashed preview, and a release builds a
 * Segment, snapped to the nearest known point when snap mode is on, and stores it in a list it
 * shares by reference with its creator. Segment holds the geometry for hit tests, point distance,
 * extension and intersection, while Outline parses, draws and writes its points with the invariant
 * culture. XMLData gets and sets single values addressed by XPath and creates missing elements on
 * write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using Microsoft.Win32;
using System.Xml;
using System.Drawing.Imaging;


namespace PolygonSplitter
{

    /// <summary>
    /// Holds the points of one outline in input order together with their bounding rectangle; the
    /// points are OutlinePt objects kept in an untyped ArrayList, so every reader casts each
    /// element back to OutlinePt.
    /// </summary>
    public class Outline
    {

        /// <summary>
        /// liste des points
        /// </summary>
        private ArrayList m_Pts;
        /// <summary>
        /// rectangle englobant les points du contour
        /// </summary>
        private RectangleF m_Area;

        /// <summary>
        /// Liste des points du contour
        /// </summary>
        public ArrayList ThePoints
        {
            // Returns the live list itself, so points added or removed through it change the
            // outline, while TheArea is only recomputed by ReadData.
            get { return m_Pts; }
        }


        /// <summary>
        /// rectangle englobant les points du contour
        /// </summary>
        public RectangleF TheArea
        {
            get { return m_Area; }
        }

        /// <summary>
        /// constructeur
        /// </summary>
        public Outline()
        {
            m_Pts = new ArrayList();
            m_Area = new RectangleF();
        }

        /// <summary>
        /// met à jour le rectangle englobant des points
        /// </summary>
        private void UpdateArea()
        {
            // With no points the rectangle keeps its previous value, which after construction is
            // the empty rectangle at the origin.
            if (m_Pts.Count == 0)
                return;
            float MinX;
            float MaxY;
            float MaxX;
            float MinY;
            // All four bounds start from the first point, so the loop needs no extreme starting
            // values; comparing the first point with itself changes nothing.
            MinX = ((OutlinePt)m_Pts[0]).m_Pt.X;
            MaxY = ((OutlinePt)m_Pts[0]).m_Pt.Y;
            MaxX = ((OutlinePt)m_Pts[0]).m_Pt.X;
            MinY = ((OutlinePt)m_Pts[0]).m_Pt.Y;
            foreach (OutlinePt P in m_Pts)
            {
                if (MinX > P.m_Pt.X)
                    MinX = P.m_Pt.X;
                if (MaxY < P.m_Pt.Y)
                    MaxY = P.m_Pt.Y;
                if (MaxX < P.m_Pt.X)
                    MaxX = P.m_Pt.X;
                if (MinY > P.m_Pt.Y)
                    MinY = P.m_Pt.Y;
            }
            // Example: points (1,5), (4,2) and (3,7) give MinX 1, MaxX 4, MinY 2 and MaxY 7, so
            // the rectangle starts at (1,2) with width 3 and height 5. A single point gives a
            // zero-size rectangle at that point.
            m_Area = new RectangleF(MinX, MinY, MaxX - MinX, MaxY - MinY);
        }

        /// <summary>
        /// dessine le contour sur le contexte de dessin gráphique passú en paramŔtre
        /// </summary>
        /// <param name="g">contexte gráphique</param>
        public void Draw(Graphics g)
        {
            Draw(g, Color.Black);
        }

        /// <summary>
        /// dessine le contour sur le contexte de dessin gráphique passú en paramŔtre
        /// avec la couleur choisi dans les paramŔtres
        /// </summary>
        /// <param name="g">contexte gráphique</param>
        /// <param name="penColor">couleur de dessin</param>
        public void Draw(Graphics g, Color penColor)
        {
            Pen p = new Pen(penColor);
            // A pen width of zero makes GDI+ draw a one-pixel line whatever transform is set on g.
            p.Width = 0;
            int I;
            // Each point is joined only to the next one, so n points give n - 1 lines and the last
            // point is linked to the first only if the data repeats it; one point or none draws
            // nothing.
            for (I = 0; I < m_Pts.Count - 1; I++)
            {
                g.DrawLine(p, ((OutlinePt)m_Pts[I]).m_Pt, ((OutlinePt)m_Pts[I + 1]).m_Pt);
            }
            p.Dispose();
        }

        /// <summary>
        /// retourne la liste des points du contour
        /// </summary>
        public void GetOutlinePoints(ref List<PointF> PtList)
        {
            // Appends to the caller's list rather than replacing it, so entries already there stay
            // in front of the outline points.
            foreach (OutlinePt P in m_Pts)
            {
                PtList.Add(P.m_Pt);
            }
        }



        /// <summary>
        /// lit les points du contour à partir de leur description texte
        /// </summary>
        public bool ReadData(ref string Desc)
        {
            // Carriage returns are removed first, so text with "\r\n" line endings splits the same
            // way as text with "\n" alone.
            StringBuilder SData = new StringBuilder(Desc);
            SData = SData.Replace("\r", "");
            string separator = "\n";
            char[] sep = separator.ToCharArray();
            string[] Lines = null;
            // Split stops at 10000 pieces and leaves all remaining text in the last piece.
            Lines = SData.ToString().Split(sep, 10000);
            foreach (string line in Lines)
            {
                // ligne est elle vide
                if (line.Length == 0)
                    continue;
                // dÚcode les lignes
                String separator1 = "\t";
                char[] sep1 = separator1.ToCharArray();
                string[] Items1 = null;
                // Limiting the split to three pieces keeps any further tabs inside the third
                // field; lines with fewer than three fields are skipped without error.
                Items1 = line.Split(sep1, 3);
                if (Items1.Length != 3)
                    continue;
                // Fields are parsed with the invariant culture, so a dot is the decimal separator;
                // a field that is not a valid number makes Parse throw, leaving the points read so
                // far in the list and skipping UpdateArea.
                int TypeElement = int.Parse(Items1[0], CultureInfo.InvariantCulture);
                double T = double.Parse(Items1[1], CultureInfo.InvariantCulture);
                double V = double.Parse(Items1[2], CultureInfo.InvariantCulture);
                // Example: the line "2\t10.5\t-3" gives type 2 and the point (10.5, -3); the
                // doubles are narrowed to float.
                PointF Pt = new PointF((float)T, (float)V);
                OutlinePt PtOutline = new OutlinePt(ref Pt, TypeElement);
                m_Pts.Add(PtOutline);
            }

            // Points are appended to any already held, so a second ReadData call merges both
            // descriptions and the rectangle covers all of them.
            UpdateArea();
            // The result is true whenever parsing finishes; failures surface as exceptions, never
            // as false.
            return true;
        }


        /// <summary>
        /// ajoute la description texte des points du contour
        /// </summary>
        public bool WriteData(ref StringBuilder Desc)
        {
            // Each point is written as a new line that begins with Environment.NewLine, so the
            // output starts with a line break and ends without one; ReadData skips the empty first
            // line this produces and strips the carriage return.
            CultureInfo Culture = CultureInfo.InvariantCulture;
            string TypeElement;
            string X;
            string Y;
            foreach (OutlinePt P in m_Pts)
            {
                TypeElement = P.m_Tp.ToString("", Culture);
                // F2 rounds each coordinate to two decimals, e.g. 10.456 becomes "10.46", so
                // writing and reading back can move a point by up to 0.005 on each axis.
                X = P.m_Pt.X.ToString("F2", Culture);
                Y = P.m_Pt.Y.ToString("F2", Culture);
                Desc.AppendFormat("{0}{1}\t{2}\t{3}", Environment.NewLine, TypeElement, X, Y);
            }
            return true;
        }

    }

    /// <summary>
    /// ce point correspond aux points du contour
    /// </summary>
    class OutlinePt
    {
        /// <summary>
        /// Coordonnées
        /// </summary>
        public PointF m_Pt;
        /// <summary>
        /// Type d'élément
        /// </summary>
        public int m_Tp;
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="Pt">coordonnées du point</param>
        /// <param name="tp">type du point</param>
        public OutlinePt(ref PointF Pt, int tp)
        {
            // PointF is a struct, so the field receives a copy; the ref parameter does not tie the
            // field to the caller's variable.
            m_Pt = Pt;
            m_Tp = tp;
        }
    }


    class Program
    {
        /// <summary>
        /// Static so other code in the assembly can reach the document through Program.m_Doc; it is
        /// created before the arguments are read and handed to the view whether or not a file was
        /// loaded.
        /// </summary>
        public static Document m_Doc;

        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Both calls have to run before any window is created, which is why they come before
            // the Document and MainView are built.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // crée le document
            m_Doc = new Document();
            // s'il y a des attributs passés en paramŔtres
            if (args.Length != 0)
            {
                // chaine de caractÚres contenant le fichier Ó charger
                StringBuilder fileName = new StringBuilder();
                // type de fichier par dÚfaut  = FILL
                Document.TypeMode tmode = Document.TypeMode.FILL;
                // pour chaque attribut
                foreach (string str in args)
                {
                    // si l'attribut commence par le caractÚre -
                    if (str.StartsWith("-"))
                    {
                        // alors on interpréte le code (attend une valeur de type Document.TypeMode
                        try
                        {
                            int pm;
                            // Example: "-3" yields 3 once the dash is stripped, and the mode
                            // changes only if 3 is a defined TypeMode value, otherwise it stays as
                            // it was. A later switch overrides an earlier one, and "-x" makes
                            // Convert throw so the mode falls back to FILL.
                            pm = Convert.ToInt32(str.Substring(1));
                            // si la valeur est une valeur ÓenummÚrÚe
                            if (Enum.IsDefined(typeof(Document.TypeMode), pm))
                            {
                                // alors on assigne cette valeur au mode en cours
                                tmode = (Document.TypeMode)pm;
                            }
                        }
                        catch (System.Exception)
                        {
                            tmode = Document.TypeMode.FILL;
                        }
                    }
                    // logiquement la seule paramÚtre restant est le fichier
                    else
                    {
                        // Every argument without a leading dash is appended with no separator, so
                        // two such arguments form one combined path that File.Exists then checks.
                        fileName.Append(str);
                    }
                }
                // si le fichier passÚ en paramÚtre existe bien 
                if (File.Exists(fileName.ToString()))
                {
                    // alors on assigne le type du fichier
                    m_Doc.TheTypeMode = tmode;
                    // puis on le charge. Si le fichier existe mais n'est pas correct, l'application se fermera.
                    m_Doc.LoadXML(fileName.ToString());
                }
            }
            // The mode is applied to the document only when the file exists, so a switch given
            // without a valid file has no effect; Run returns when the main form closes.
            Application.Run(new MainView(m_Doc));
        }
    }

    namespace Properties
    {

        /// <summary>
        /// Gives typed access to the assembly's embedded resources; every property looks its value
        /// up by name through one shared ResourceManager, using the Culture override when one is
        /// set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal class Resources
        {

            private static global::System.Resources.ResourceManager resourceMan;

            /// <summary>
            /// While this stays null, lookups use the current thread's UI culture.
            /// </summary>
            private static global::System.Globalization.CultureInfo resourceCulture;

            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            internal Resources()
            {
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager
            {
                get
                {
                    // The manager is created on first access and reused for every later lookup.
                    if (object.ReferenceEquals(resourceMan, null))
                    {
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PolygonSplitter.Properties.Resources", typeof(Resources).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Globalization.CultureInfo Culture
            {
                get
                {
                    return resourceCulture;
                }
                set
                {
                    resourceCulture = value;
                }
            }

            internal static string _100
            {
                get
                {
                    // GetString returns null when no resource of that name exists for the culture
                    // or its fallbacks.
                    return ResourceManager.GetString("_100", resourceCulture);
                }
            }

            internal static string _101
            {
                get
                {
                    return ResourceManager.GetString("_101", resourceCulture);
                }
            }

            internal static string _200
            {
                get
                {
                    return ResourceManager.GetString("_200", resourceCulture);
                }
            }

            internal static string _201
            {
                get
                {
                    return ResourceManager.GetString("_201", resourceCulture);
                }
            }

            internal static string _300
            {
                get
                {
                    return ResourceManager.GetString("_300", resourceCulture);
                }
            }

            internal static string _301
            {
                get
                {
                    return ResourceManager.GetString("_301", resourceCulture);
                }
            }

            internal static string _400
            {
                get
                {
                    return ResourceManager.GetString("_400", resourceCulture);
                }
            }

            internal static string _401
            {
                get
                {
                    return ResourceManager.GetString("_401", resourceCulture);
                }
            }

            internal static string _500
            {
                get
                {
                    return ResourceManager.GetString("_500", resourceCulture);
                }
            }

            internal static string _501
            {
                get
                {
                    return ResourceManager.GetString("_501", resourceCulture);
                }
            }

            internal static System.Drawing.Bitmap Cutter
            {
                get
                {
                    // The object is cast to Bitmap, so a missing resource yields null and a
                    // resource of another type makes the cast throw InvalidCastException.
                    object obj = ResourceManager.GetObject("Cutter", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap DeleteAll
            {
                get
                {
                    object obj = ResourceManager.GetObject("DeleteAll", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap EntryPt
            {
                get
                {
                    object obj = ResourceManager.GetObject("EntryPt", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap ExitPt
            {
                get
                {
                    object obj = ResourceManager.GetObject("ExitPt", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap Insert
            {
                get
                {
                    object obj = ResourceManager.GetObject("Insert", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap Slanter
            {
                get
                {
                    object obj = ResourceManager.GetObject("Slanter", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }

            internal static System.Drawing.Bitmap zoom
            {
                get
                {
                    object obj = ResourceManager.GetObject("zoom", resourceCulture);
                    return ((System.Drawing.Bitmap)(obj));
                }
            }
        }
    }

    namespace Properties
    {

        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0" +
            ".0.0")]
        internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
        {

            /// <summary>
            /// The single instance is built once when the type is initialized and wrapped by
            /// ApplicationSettingsBase.Synchronized; Default returns that same instance every time.
            /// </summary>
            private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

            public static Settings Default
            {
                get
                {
                    return defaultInstance;
                }
            }
        }
    }

    /// <summary>
    /// A straight segment between two distinct points, with a rectangle m_Area kept for quick hit
    /// tests; SegmentsTool uses its distance, vertex and extension methods while the user edits.
    /// </summary>
    public class Segment
    {
        /// <summary>
        /// Premier point de définition du segment
        /// </summary>
        public PointF m_P1;
        /// <summary>
        /// Second point de définition du segment
        /// </summary>
        public PointF m_P2;
        /// <summary>
        /// Surface recouverte par le segment
        /// </summary>
        public RectangleF m_Area;

        /// <summary>
        /// Constructeur de segment
        /// </summary>
        /// <param name="P1">point de départ du segment</param>
        /// <param name="P2">point de fin du segment</param>
        public Segment(PointF P1, PointF P2)
        {
            // Equal endpoints are rejected with an exception, so a newly built Segment has nonzero
            // length and Distance does not divide by zero unless the public fields are later set
            // equal.
            if (P1 == P2)
            {
                Exception E = new Exception("Invalid Segment Description");
                throw E;
            }
            else
            {
                m_P1 = P1;
                m_P2 = P2;
                // paramétrage rectangle actif
                m_Area = RenmeZo.BasicGraphics.RectangleFBuilder(P1, P2);
            }
        }

        /// <summary>
        /// Tests only the rectangle, not the line itself; Inflate grows each side by InflateValue,
        /// so width and height each grow by twice the value. Example: an area at (0,0) of size 10
        /// by 4 inflated by 1 becomes (-1,-1) of size 12 by 6.
        /// </summary>
        public bool IsPointIn(PointF RefPt, double InflateValue)
        {
            // RectangleF.Contains includes the left and top edges but excludes the right and
            // bottom ones, so a point exactly on the far edge counts as outside.
            if (InflateValue == 0)
                return (m_Area.Contains(RefPt));
            else
            {
                // RectangleF is a struct, so the copy is inflated and m_Area itself is left
                // unchanged by the test.
                RectangleF R = new RectangleF(m_Area.Location, m_Area.Size);
                R.Inflate((float)InflateValue, (float)InflateValue);
                return R.Contains(RefPt);
            }
        }

        /// <summary>
        /// Returns true when RefPt lies within InflateValue of either endpoint, the boundary
        /// distance included.
        /// </summary>
        public bool IsOnVertex(PointF RefPt, float InflateValue)
        {
            double D = RenmeZo.BasicGraphics.PointFDistance(RefPt, m_P1);
            if (D <= (double)InflateValue)
            {
                return true;
            }
            D = RenmeZo.BasicGraphics.PointFDistance(RefPt, m_P2);
            if (D <= (double)InflateValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// On equal distances this returns m_P2 while GetOutmostVertex returns m_P1, so for any
        /// RefPt the two methods give opposite endpoints; SegmentsTool.MouseDown uses this pair to
        /// choose the fixed end and the dragged end.
        /// </summary>
        public PointF GetNearestVertex(PointF RefPt)
        {
            double D1 = RenmeZo.BasicGraphics.PointFDistance(RefPt, m_P1);
            double D2 = RenmeZo.BasicGraphics.PointFDistance(RefPt, m_P2);
            if (D1 < D2)
                return m_P1;
            else
                return m_P2;
        }

        public PointF GetOutmostVertex(PointF RefPt)
        {
            double D1 = RenmeZo.BasicGraphics.PointFDistance(RefPt, m_P1);
            double D2 = RenmeZo.BasicGraphics.PointFDistance(RefPt, m_P2);
            if (D1 < D2)
                return m_P2;
            else
                return m_P1;
        }


        /// <summary>
        /// Measures the distance from C to the segment itself, not to the infinite line through it.
        /// </summary>
        public double Distance(PointF C)
        {
            double distance = 0;

            PointF A = m_P1;
            PointF B = m_P2;

            double dx = B.X - A.X;
            double dy = B.Y - A.Y;
            double dx_ = C.X - A.X;
            double dy_ = C.Y - A.Y;
            double norm = Math.Sqrt(dx * dx + dy * dy);
            // xp is where the projection of C falls along AB, 0 at A and 1 at B: the dot product
            // of AC with AB divided by the squared length.
            double xp = (dx_ * dx + dy_ * dy) / (norm * norm);
            if (xp < 0 || xp > 1)
            {
                // Outside that range the closest point of the segment is an endpoint. Example:
                // A(0,0), B(10,0) and C(-4,3) give xp -0.4, so the result is the distance to A, 5.
                distance = Math.Min(RenmeZo.BasicGraphics.PointFDistance(C, m_P1), RenmeZo.BasicGraphics.PointFDistance(C, m_P2));
            }
            else
            {
                // Inside it, yp is the signed cross product over the squared length, and its
                // absolute value times the length is the perpendicular distance. Example: C(5,3)
                // with the same A and B gives xp 0.5, yp -0.3 and distance 0.3 * 10 = 3.
                double yp = (-dy_ * dx + dx_ * dy) / (norm * norm);
                distance = Math.Abs(yp) * norm;
            }
            return distance;
        }


        /// <summary>
        /// Dessine le segment
        /// </summary>
        /// <param name="g">Graphics on which is drawn the line</param>
        /// <param name="p">a pen is used for this segment</param>
        public void Draw(Graphics g, ref Pen p)
        {
            // A null pen makes the method create and dispose its own one-pixel blue pen; a pen
            // passed in is used as is and left for the caller to dispose, and ref does not let the
            // method replace it.
            Pen p1;
            if (p == null)
            {
                p1 = new Pen(Color.Blue);
                p1.Width = 0;
            }
            else
                p1 = p;
            g.DrawLine(p1, m_P1, m_P2);
            if (p == null)
                p1.Dispose();
        }

        /// <summary>
        /// Etend le segment d'une valeur donnée
        /// </summary>
        /// <param name="ExtendValue">the value of the segment extension</param>
        public void ExtendSegment(float ExtendValue)
        {
            // Moves each endpoint outward by ExtendValue along the segment direction, so the
            // length grows by twice the value; a negative value pulls both ends inward and zero
            // does nothing.
            if (ExtendValue != 0)
            {
                PointF P;
                // Endpoints are swapped so that m_P1 has the smaller X, which can change which end
                // is m_P1 afterwards; after the swap dx is never negative.
                if (m_P1.X > m_P2.X)
                {
                    P = m_P1;
                    m_P1 = m_P2;
                    m_P2 = P;
                }
                float dx = m_P2.X - m_P1.X;
                float dy = m_P2.Y - m_P1.Y;
                float a;
                if (dx >= 0)
                {
                    if (dx != 0)
                        a = dy / dx;
                    else
                    {
                        // For a vertical segment the slope is set to the largest or smallest long,
                        // cast to float, so Atan gives almost plus or minus a right angle and the
                        // ends move almost purely along Y, away from each other.
                        if (dy >= 0)
                            a = long.MaxValue;
                        else
                            a = long.MinValue;
                    }
                }
                else
                {
                    if (dx != 0)
                        a = dy / dx;
                    else
                    {
                        if (dy >= 0)
                            a = long.MaxValue;
                        else
                            a = long.MinValue;
                    }
                }
                // Example: (0,0) to (3,4) has slope 4/3, cosine 0.6 and sine 0.8; extending by 0.5
                // moves the ends to (-0.3,-0.4) and (3.3,4.4), so length 5 becomes 6. m_Area keeps
                // the rectangle computed by the constructor.
                m_P1.X -= (float)Math.Cos(Math.Atan(a)) * ExtendValue;
                m_P1.Y -= (float)Math.Sin(Math.Atan(a)) * ExtendValue;
                m_P2.X += (float)Math.Cos(Math.Atan(a)) * ExtendValue;
                m_P2.Y += (float)Math.Sin(Math.Atan(a)) * ExtendValue;
            }
        }


        /// <summary>
        /// Solves m_P1 + u times this direction = Source.m_P1 + v times Source's direction with
        /// cross products; u is the position along this segment and v along Source, each counted
        /// from its first point.
        /// </summary>
        public bool Intersect(Segment Source)
        {
            double x1, x2, y1, y2;

            x1 = this.m_P2.X - this.m_P1.X;
            y1 = this.m_P2.Y - this.m_P1.Y;
            x2 = Source.m_P2.X - Source.m_P1.X;
            y2 = Source.m_P2.Y - Source.m_P1.Y;
            double Re = this.m_P1.Y - Source.m_P1.Y;
            double Rf = this.m_P1.X - Source.m_P1.X;
            // Numerateur is the cross product of (Source.m_P1 - m_P1) with Source's direction,
            // Numerateur2 the same with this segment's direction, and Denominateur the cross
            // product of the two directions.
            double Numerateur = Re * x2 - Rf * y2;
            double Denominateur = x1 * y2 - y1 * x2;
            double Numerateur2 = Re * x1 - Rf * y1;

            //Si Denominateur = 0 les droites sont parallÞles
            if (Denominateur == 0)
            {
                //Si de plus le NumÚrateur est différent de 0 elles ne se superpose pas
                if (Numerateur != 0)
                    return false;
                //Si le NumÚrateur est égale `ý 0 elles se superposent
                else
                    return true;
            }
            else
            {
                double u, v;
                //Calcul des valeurs d'incertitude
                u = Numerateur / Denominateur;
                // Example: this (0,0)-(2,2) and Source (0,2)-(2,0) give Denominateur -8 and both
                // numerators -4, so u = v = 0.5 and they meet at (1,1). The bounds 0 and 1 are
                // included, so segments touching only at an endpoint count as intersecting.
                v = Numerateur2 / Denominateur;
                //Si les incertitudes sont comprises entre 0 et 1
                if ((u >= 0 && u <= 1) && (v >= 0 && v <= 1))
                {
                    //Alors les segments se coupent.
                    return true;
                }
                //Les segments ne s'intersectent pas
                return false;
            }
        }


    }

    /// <summary>
    /// Turns mouse gestures on MainView into segments: in INSERT mode a drag from one known point
    /// to another adds a segment; in MODIFY mode a first click selects the nearest segment and a
    /// later drag starting near it replaces it with one whose near end has moved. m_WD carries the
    /// gesture between MouseDown, MouseMove and MouseUp, and m_Working marks a gesture in progress.
    /// </summary>
    class SegmentsTool
    {
        public enum ToolMode
        {
            INSERT,
            MODIFY,
        };

        enum DataToManage
        {
            CUTS,
            SLANTS,
        };

        /// <summary>
        /// S is the selected segment and Dist its distance from the click; Pt1 is the fixed end and
        /// Pt2 the moving end of the line being drawn.
        /// </summary>
        public struct WorkingData
        {
            public Segment S;
            public double Dist;
            public PointF? Pt1;
            public PointF? Pt2;

            public void Reset()
            {
                Pt1 = null;
                Pt2 = null;
                S = null;
                // Dist restarts at the largest long, so the first segment found within range
                // always replaces it.
                Dist = long.MaxValue;
            }
        }

        private ToolMode m_WorkMode = ToolMode.MODIFY;
        private bool m_SnapMode = true;
        /// <summary>
        /// A distance in screen pixels, converted with MainView.PixToMillimeter before each use.
        /// </summary>
        private const int m_SearchDist = 25;
        /// <summary>
        /// Both lists are the caller's own objects, so adds and removals here are seen by every
        /// other holder; after DataReset they are null and the mouse handlers return early.
        /// </summary>
        private List<Segment> m_Segments;
        private List<PointF> m_Points;
        private bool m_ExtendSegment;
        private MainView m_View;
        private bool m_Working;
        private bool m_IsChanged;
        private WorkingData m_WD = new WorkingData();
        private Pen m_BluePen;
        private Pen m_BlackPen;
        private Pen m_RedPen;


        /// <summary>
        /// Class property Segment List
        /// </summary>
        public List<Segment> TheSegments
        {
            get
            {
                return (m_Segments);
            }
            set
            {
                m_Segments = value;
            }
        }

        /// <summary>
        /// Class property Points List
        /// </summary>
        public List<PointF> ThePoints
        {
            get
            {
                return (m_Points);
            }
            set
            {
                m_Points = value;
            }
        }


        public ToolMode TheWorkMode
        {
            get
            {
                return (m_WorkMode);
            }
            set
            {
                // Only the two defined modes are accepted; any other integer cast to ToolMode is
                // ignored and the mode stays as it was.
                if (value == ToolMode.INSERT || value == ToolMode.MODIFY)
                    m_WorkMode = value;
            }
        }

        public bool TheExtensionMode
        {
            get
            {
                return (m_ExtendSegment);
            }
            set
            {
                m_ExtendSegment = value;
            }
        }

        public bool TheSnapMode
        {
            get
            {
                return (m_SnapMode);
            }
            set
            {
                m_SnapMode = value;
            }
        }

        public bool IsChanged
        {
            get
            {
                return m_IsChanged;
            }
            set
            {
                m_IsChanged = value;
            }
        }

        /// <summary>
        /// The constructor already subscribes all four handlers, and += adds duplicates, so calling
        /// SetEventHandlers(true) without a prior false would make each event run its handler
        /// twice.
        /// </summary>
        public SegmentsTool(MainView View, List<Segment> SegList, List<PointF> PointList)
        {
            m_View = View;
            m_Points = PointList;
            m_Segments = SegList;


            m_View.MouseUp += new MouseEventHandler(this.MouseUp);
            m_View.MouseDown += new MouseEventHandler(this.MouseDown);
            m_View.MouseMove += new MouseEventHandler(this.MouseMove);
            m_View.KeyDown += new KeyEventHandler(this.MainView_KeyDown);

            m_WD.Reset();
            m_Working = false;
            m_IsChanged = false;
            // Width 0 draws one pixel wide; m_BlackPen's width is recalculated in MouseDown.
            m_BluePen = new Pen(Color.Blue, 0);
            m_BlackPen = new Pen(Color.Black, 0);
            m_RedPen = new Pen(Color.Red, 0);
        }

        public bool IsWorking()
        {
            return m_Working;
        }

        public void SetEventHandlers(bool Register)
        {
            if (Register)
            {
                m_View.MouseUp += new MouseEventHandler(this.MouseUp);
                m_View.MouseDown += new MouseEventHandler(this.MouseDown);
                m_View.MouseMove += new MouseEventHandler(this.MouseMove);
                m_View.KeyDown += new KeyEventHandler(this.MainView_KeyDown);
            }
            else
            {
                // Removal works with new delegate objects because delegates compare equal by
                // target and method; removing a handler that is not subscribed does nothing.
                m_View.MouseUp -= new MouseEventHandler(this.MouseUp);
                m_View.MouseDown -= new MouseEventHandler(this.MouseDown);
                m_View.MouseMove -= new MouseEventHandler(this.MouseMove);
                m_View.KeyDown -= new KeyEventHandler(this.MainView_KeyDown);
            }
        }


        /// <summary>
        /// Only the list references change; m_WD and m_Working keep their values.
        /// </summary>
        public void DataUpdate(List<Segment> SegList, List<PointF> PointList)
        {
            m_Points = PointList;
            m_Segments = SegList;
        }


        public void DataReset()
        {
            Reset();
            m_Points = null;
            m_Segments = null;
        }

        /// <summary>
        /// Clears the gesture and any selection but leaves IsChanged untouched.
        /// </summary>
        public void Reset()
        {
            m_WD.Reset();
            m_Working = false;

        }

        public void DeleteAll()
        {
            // IsChanged becomes true only when there were segments to remove, and stays true if it
            // already was.
            m_IsChanged = (m_IsChanged || (m_Segments.Count > 0));
            m_Segments.Clear();
            Reset();
        }


        internal void MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_Segments == null)
                return;
            // The pen used to highlight the selected segment is set at each press to the world
            // width that MainView.PixToMillimeter gives for 2.
            float W = (float)MainView.PixToMillimeter(2);
            if (m_BlackPen.Width != W)
                m_BlackPen.Width = W;
            if (m_WorkMode == ToolMode.INSERT)
            {
                PointF[] P = { e.Location };
                // The mouse position arrives in device pixels and is converted in place to world
                // coordinates before any comparison with points or segments.
                m_View.TransformPointsDevToWorld(P);
                double Wd = MainView.PixToMillimeter(m_SearchDist);
                PointF? Pn = SearchNearestPt(P[0], Wd);
                // A drag can only start near a known point, even with snapping off, where the
                // exact cursor position is used instead of that point; a press far from every
                // point clears the state and repaints.
                if (Pn != null)
                {
                    if (m_SnapMode == false)
                        m_WD.Pt1 = new PointF?(P[0]);
                    else
                        m_WD.Pt1 = Pn;
                }
                else
                {
                    m_WD.Reset();
                    m_View.Invalidate();
                }
            }
            else if (m_WorkMode == ToolMode.MODIFY)
            {
                double Z = MainView.PixToMillimeter(m_SearchDist);
                PointF[] P = { e.Location };
                m_View.TransformPointsDevToWorld(P);
                // With nothing selected the press only selects, and Pt1 stays null, so MouseMove
                // and MouseUp do nothing more for this gesture.
                if (m_WD.S == null)
                {
                    double D;
                    // selection process
                    foreach (Segment S in m_Segments)
                    {
                        D = S.Distance(P[0]);
                        if (D <= Z)
                        {
                            // The strict comparison keeps the first of several segments at the
                            // same distance, in list order.
                            if (D < m_WD.Dist)
                            {
                                m_WD.S = S;
                                m_WD.Dist = D;
                            }
                        }
                    }
                    // s'il y a "capture du segment" alors dessiner le segment
                    if (m_WD.S != null)
                    {
                        m_WD.S.Draw(m_View.TheDrawGrfx, ref m_BlackPen);
                    }
                }
                else
                {
                    // With a segment selected, a press within the capture distance of it starts a
                    // drag: the far endpoint becomes the fixed Pt1 and the near endpoint the
                    // moving Pt2. A press elsewhere drops the selection and returns without
                    // setting m_Working.
                    if (m_WD.S.Distance(P[0]) < Z)
                    {
                        m_WD.Pt1 = new PointF?(m_WD.S.GetOutmostVertex(P[0]));
                        m_WD.Pt2 = new PointF?(m_WD.S.GetNearestVertex(P[0]));
                    }
                    else
                    {
                        Reset();
                        m_View.Invalidate();
                        return;
                    }
                }
            }
            // Set even when the INSERT branch has just cleared the state; MouseUp then clears it
            // again because Pt1 is null.
            m_Working = true;
        }

        internal void MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The selected segment is redrawn in black on every move, whether or not a drag is
            // under way.
            if (m_WD.S != null)
            {
                m_WD.S.Draw(m_View.TheDrawGrfx, ref m_BlackPen);
            }
            if (m_WD.Pt1 == null || m_Segments == null)
            {
                return;
            }
            PointF[] P = { e.Location };
            m_View.TransformPointsDevToWorld(P);
            // In snap mode the preview end falls back to the cursor when no point is near, whereas
            // a release there in snap mode builds nothing.
            if (m_SnapMode)
            {
                double Wd = MainView.PixToMillimeter(m_SearchDist);
                PointF? Pn = SearchNearestPt(P[0], Wd);
                if (Pn != null)
                {
                    m_WD.Pt2 = Pn;
                }
                else
                {
                    m_WD.Pt2 = P[0];
                }
            }
            else
            {
                m_WD.Pt2 = P[0];
            }
            Pen p = new Pen(Color.Black, 0);
            p.DashStyle = DashStyle.Custom;
            float iW = (float)MainView.PixToMillimeter(3);
            // Dashes and gaps are each three pixels long, converted to world units.
            p.DashPattern = new float[] { iW, iW, iW, iW };
            m_View.TheDrawGrfx.DrawLine(p, m_WD.Pt1.Value, m_WD.Pt2.Value);
            p.Dispose();
        }

        internal void MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A release without a started drag only ends the gesture; in MODIFY mode the selection
            // made by MouseDown survives it.
            if (m_WD.Pt1 == null || m_Segments == null)
            {
                m_Working = false;
                return;
            }
            PointF[] P = { e.Location };
            m_View.TransformPointsDevToWorld(P);

            if (m_WorkMode == ToolMode.INSERT)
            {
                // With snapping on, a release away from every known point leaves Pt2 null, so no
                // segment is added, though the state is still reset below.
                if (m_SnapMode)
                {
                    double Wd = MainView.PixToMillimeter(m_SearchDist);
                    PointF? Pn = SearchNearestPt(P[0], Wd);
                    if (Pn != null)
                    {
                        m_WD.Pt2 = Pn;
                    }
                    else
                    {
                        m_WD.Pt2 = null;
                    }
                }
                else
                {
                    m_WD.Pt2 = P[0];
                }
                if (m_WD.Pt2 != null)
                {
                    // Both values are present here, so this compares the coordinates; releasing on
                    // the start point adds nothing.
                    if (m_WD.Pt1 != m_WD.Pt2)
                    {
                        if (m_SnapMode)
                        {
                            // A radius of 1000 binds each end to the closest known point; an end
                            // already taken from m_Points keeps the same coordinates.
                            m_WD.Pt2 = SearchNearestPt(m_WD.Pt2.Value, 1000);
                            m_WD.Pt1 = SearchNearestPt(m_WD.Pt1.Value, 1000);
                        }
                        Pen p = new Pen(Color.Black, 0);
                        m_View.TheDrawGrfx.DrawLine(p, m_WD.Pt1.Value, m_WD.Pt2.Value);
                        // Compared again because rebinding may have put both ends on one point,
                        // which the Segment constructor would reject with an exception.
                        if (m_WD.Pt1 != m_WD.Pt2)
                        {
                            Segment S = new Segment(m_WD.Pt1.Value, m_WD.Pt2.Value);
                            // Extension adds 0.5 world units at each end, so a segment of length
                            // 10 becomes 11.
                            if (m_ExtendSegment == true)
                                S.ExtendSegment(0.5F);
                            m_Segments.Add(S);
                            m_IsChanged = true;
                        }
                        m_View.Invalidate();
                        p.Dispose();
                    }
                }
                // The gesture state is cleared whether or not a segment was added.
                m_WD.Reset();
                m_Working = false;
            }
            else if (m_WorkMode == ToolMode.MODIFY)
            {
                if (m_WD.S != null)
                {
                    if (m_WD.Pt1 != null)
                    {
                        if (m_SnapMode)
                        {
                            double Wd = MainView.PixToMillimeter(m_SearchDist);
                            PointF? Pn = SearchNearestPt(P[0], Wd);
                            if (Pn != null)
                            {
                                m_WD.Pt2 = Pn;
                            }
                            else
                            {
                                m_WD.Pt2 = null;
                            }
                        }
                        else
                        {
                            m_WD.Pt2 = P[0];
                        }
                        if (m_WD.Pt2 != null)
                        {
                            if (m_WD.Pt1 != m_WD.Pt2)
                            {
                                if (m_SnapMode)
                                {
                                    m_WD.Pt2 = SearchNearestPt(m_WD.Pt2.Value, 1000);
                                    // As in insert mode, both ends are rebound to the nearest
                                    // point, and Pt1 and Pt2 are compared again below before
                                    // the Segment is built.
                                    m_WD.Pt1 = SearchNearestPt(m_WD.Pt1.Value, 1000);
                                }
                                Pen p = new Pen(Color.Black, 0);
                                m_View.TheDrawGrfx.DrawLine(p, m_WD.Pt1.Value, m_WD.Pt2.Value);
                                if (m_WD.Pt1 != m_WD.Pt2)
                                {
                                    Segment S = new Segment(m_WD.Pt1.Value, m_WD.Pt2.Value);
                                    if (m_ExtendSegment == true)
                                        S.ExtendSegment(0.5F);
                                    m_Segments.Add(S);
                                    // The new segment is added before the old one is removed by
                                    // reference; when both ends coincide neither step runs and the
                                    // original segment stays.
                                    m_Segments.Remove(m_WD.S);
                                    m_IsChanged = true;
                                }
                                m_View.Invalidate();
                                p.Dispose();
                            }
                        }
                        // Reset clears the selection too, so a further MODIFY edit needs a new
                        // selecting click.
                        m_WD.Reset();
                        m_Working = false;
                    }
                }
            }
        }



        /// <summary>
        /// Escape cancels any gesture and selection; Delete removes the selected segment; other
        /// keys are left alone.
        /// </summary>
        internal void MainView_KeyDown(Object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    {
                        Reset();
                        m_Working = false;
                        m_View.Invalidate();
                        break;
                    }
                case Keys.Delete:
                    {
                        if (m_WD.S != null)
                        {
                            // Removal is by reference, since Segment does not override Equals.
                            m_Segments.Remove(m_WD.S);
                            Reset();
                            m_IsChanged = true;
                            m_Working = false;
                            m_View.Invalidate();
                            // Handled: the key goes on to no focused control, such as the zoom box.
                            e.Handled = true;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the known point closest to ptIn if it lies strictly within SearchDistance,
        /// otherwise null, and null for an empty point list. Example: SearchDistance 25 gives a
        /// squared limit of 625, so a point at distance 24 (576) is captured and one at exactly 25
        /// is not.
        /// </summary>
        private PointF? SearchNearestPt(PointF ptIn, double SearchDistance)
        {
            // Starts at the largest long so that any real squared distance is smaller.
            double lDMin = long.MaxValue;
            PointF iTMatch = new PointF();
            double lD;
            PointF? Result = null;
            // searching the closest Point in a range
            foreach (PointF iWPt in m_Points)
            {
                // Squared distances are compared here, so SearchDistance is squared below to match.
                lD = RenmeZo.BasicGraphics.PointFDistanceSquare(ptIn, iWPt);
                // The strict comparison keeps the first of several equally distant points, in list
                // order.
                if (lD < lDMin)
                {
                    lDMin = lD;
                    iTMatch = iWPt;
                }
            }
            // Capture distance passed ?
            if (lDMin < SearchDistance * SearchDistance)
                Result = new PointF?(iTMatch);
            return Result;
        }
    }

    /// <summary>
    /// Wraps one XmlDocument tied to a file path: LoadXml reads it, Read and Write get or set the
    /// text of the first element matching an XPath, creating missing elements on write, and Save
    /// writes back to the same path.
    /// </summary>
    public class XMLData
    {
        private XmlDocument m_xmlDocument;
        private string m_DocPath;

        public XMLData()
        {
            // crÚe le XmlDoc
            m_xmlDocument = new XmlDocument();
            // With no resolver, external resources such as DTDs referenced by the file are not
            // fetched during Load.
            m_xmlDocument.XmlResolver = null;
        }

        public void LoadXml(string Path)
        {
            // sauve le chemin d'accÞs ý l'enregistrement
            m_DocPath = Path;
            try
            {
                // charge le fichier
                m_xmlDocument.Load(m_DocPath);
            }
            catch (System.Exception E)
            {
                // A load failure is shown in a message box and replaced by an empty Document
                // element; m_DocPath still holds the path that failed, and Save writes there.
                MessageBox.Show(E.Message);
                // pour charger Ó partir d'une chaine de caractÚres
                m_xmlDocument.LoadXml("<Document></Document>");
            }
        }

        public void Save()
        {
            // Writes to the path given to the most recent LoadXml call.
            m_xmlDocument.Save(m_DocPath);
        }

        /// <summary>
        /// supprimer le noeud spécifié par le xPath
        /// </summary>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public bool RemoveNode(string xPath)
        {
            // rÚcupÞre le noeud s'il existe
            XmlNode W = m_xmlDocument.SelectSingleNode(xPath);
            // si le noeud existe
            if (W != null)
            {
                // le supprimer
                W.ParentNode.RemoveChild(W);
                // Only the first node matching xPath is removed.
                return true;
            }
            return false;
        }

        public int Read(string xPath, int defaultValue)
        {
            // The default is turned into text and back; stored text that is not a valid integer
            // makes Convert.ToInt32 throw FormatException.
            return Convert.ToInt32(Read(xPath, Convert.ToString(defaultValue)));
        }

        public string Read(string xPath, string defaultValue)
        {
            XmlNode X = m_xmlDocument.SelectSingleNode(xPath);
            if (X != null)
            {
                // InnerText joins the text of all descendants, so an element with child elements
                // returns their concatenated text.
                return X.InnerText;
            }
            return defaultValue;
        }

        public void Write(string xPath, int value)
        {
            Write(xPath, Convert.ToString(value));
        }

        public void Write(string xPath, string value)
        {
            // Only the first match is written; when there is none, the path is built element by
            // element.
            XmlNode W = m_xmlDocument.SelectSingleNode(xPath);
            if (W == null)
            {
                W = CreateMissingNode(xPath);
            }
            // ici soit l'element ÚtÚ dÚcouvert, soit il vient d'tre crÚÚ
            W.InnerText = value;

        }

        /// <summary>
        /// Walks a slash-separated path such as "settings/view/zoom": "settings" is found,
        /// "settings/view" is missing so an empty view element is appended to settings, then a zoom
        /// element is appended inside view and returned. LastNode starts at a root element named
        /// settings, so the path must begin with it and every part must be a plain element name.
        /// </summary>
        private XmlNode CreateMissingNode(string xPath)
        {
            //tableau contenant les diffÚrentes parties du xPath
            string[] Nodes = xPath.Split('/');
            // la partie progressive du xPath
            string gNode = "";
            // le noeud sÚlectionnÚ
            XmlNode P = null;
            // le dernier noeud trouvÚ
            XmlNode LastNode = m_xmlDocument.SelectSingleNode("settings");
            // pour chaque partie du xpath
            foreach (string s in Nodes)
            {
                // ajouter cette partie au xpath
                gNode += s;
                // tester l'existance du noeud
                P = m_xmlDocument.SelectSingleNode(gNode);
                // si le noeud existe pas alors crÚer le noeud en le rajoutant
                // dans la structure XML
                if (P == null)
                {
                    // Setting InnerXml replaces all children of LastNode with a new parse, so the
                    // node is selected again afterwards and references taken before no longer
                    // belong to the document.
                    LastNode.InnerXml = LastNode.InnerXml + "<" + s + "></" + s + ">";
                }
                // rÚcupÞrer le noeud sÚlectionnÚ
                LastNode = m_xmlDocument.SelectSingleNode(gNode);
                // incrÚmenter le xPath
                gNode = gNode + "/";
            }
            // retourner le dernier noeud trouývÚ
            return LastNode;
        }


    }
}
