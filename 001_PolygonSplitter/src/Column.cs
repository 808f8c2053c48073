/*
 * Holds one column's slanting segments and cut points, and turns the cut points to and from text
 * with one tab-separated X/Y pair per line. ReadData adds to whatever points are already held, so
 * reading twice without Clear leaves both sets in the list. WriteData appends to the caller's
 * builder rather than replacing its contents. The slants are only stored and exposed here; neither
 * ReadData nor WriteData touches them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Text;

using RenmeZo;

namespace PolygonSplitter
{
	public class Column
	{
		// Attributes

		private List<Segment> m_Slants;
		private List<CutPoint> m_CutPoints;

		// Methods

		public Column()
		{
			m_Slants = new List<Segment>();
			m_CutPoints = new List<CutPoint>();
		}

        #region Properties

        public List<Segment> TheSlants
        {
            get { return this.m_Slants; }
            set { this.m_Slants = value; }
        }

        public List<CutPoint> TheCutPoints
        {
            get { return this.m_CutPoints; }
            set { this.m_CutPoints = value; }
        }
        #endregion

        #region Public Methods

        public void Clear()
        {
            m_Slants.Clear();
            m_CutPoints.Clear();
        }
        #endregion

        #region Prie dati da file

        /// <summary>
        /// Removing every "\r" first lets CRLF and LF text split the same way on "\n", and the
        /// empty lines this leaves are skipped. Each line splits at its first tab only, and lines
        /// with no tab are ignored. For example, "1.5\t2.25\r\n" gives one CutPoint(1.5f, 2.25f).
        /// Non-numeric text makes double.Parse throw; otherwise the result is always true.
        /// </summary>
        public bool ReadData(ref string Desc)
        {
            StringBuilder sb = new StringBuilder(Desc);
            sb.Replace("\r", "");
            string RETURN = "\n";
            char[] delimiterChars = RETURN.ToCharArray();
            string[] words = null;
            // Dividi la stringa in coppie
            words = sb.ToString().Split(delimiterChars, 10000);

            foreach (string word in words) {
                if (word.Length == 0)
                    continue;
                string SEP = "\t";
                delimiterChars = SEP.ToCharArray();
                string[] couple = null;
                // Dividi la coppia
                couple = word.Split(delimiterChars, 2);
                if (couple.Length == 2) {
                    // Invariant culture makes '.' the decimal separator on every machine, matching
                    // what WriteData emits.
                    double X = double.Parse(couple[0], System.Globalization.CultureInfo.InvariantCulture);
                    double Y = double.Parse(couple[1], System.Globalization.CultureInfo.InvariantCulture);
                    CutPoint oo = new CutPoint((float)X, (float)Y);
                    m_CutPoints.Add(oo);
                }
            }
            return true;
        }

        /// <summary>
        /// Each point is written as a newline, then X, a tab and Y, with two decimals in invariant
        /// culture. The text therefore starts with a newline and has no trailing one, and ReadData
        /// skips that leading empty line. Rounding to two decimals loses detail on a round trip: X
        /// = 1.234 is written as "1.23".
        /// </summary>
        public bool WriteData(ref StringBuilder Desc)
        {
            System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.InvariantCulture;

            foreach (CutPoint oo in m_CutPoints) {
                string strX = oo.X.ToString("F2", provider);
                string strY = oo.Y.ToString("F2", provider);
                // Fai la coppia
                Desc.AppendFormat(System.Environment.NewLine + "{0}" + "\t" + "{1}", strX, strY);
            }
            return true;
        }
        #endregion
    }
}
