namespace M3PailletteForms
{
    /// <summary>
    /// Classe permettant de représenter un objet de type 'Paillette'.
    /// </summary>
    public class Paillette
    {
        /// <summary>
        /// Plain value snapshot of one sequin. Unlike PailletteData, it carries no field names and
        /// no null state, only the current values.
        /// </summary>
        private string m_FixingPath;
        private string m_TypeValue;
        private double m_Dimension;
        private int m_Color;
        private double m_Outdent;
        private bool m_IsEccentric;

        #region Definition des accesseurs
        /// <summary>
        /// Permet de récupérer ou de modifier la valeur du chemin de fichier utilisé.
        /// </summary>
        public string FixingPath
        { get { return m_FixingPath; } set { m_FixingPath = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier la valeur du type de la paillette.
        /// </summary>
        public string TypeValue
        { get { return m_TypeValue; } set { m_TypeValue = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier la valeur de la dimension de la paillette.
        /// </summary>
        public double Dimension
        { get { return m_Dimension; } set { m_Dimension = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier la valeur de la couleur de la paillette.
        /// </summary>
        public int Color
        { get { return m_Color; } set { m_Color = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier la valeur de l'outdent de la paillette.
        /// </summary>
        public double Outdent
        { get { return m_Outdent; } set { m_Outdent = value; } }

        /// <summary>
        /// Permet de récupérer ou de modifier la valeur de l'excentricité de la paillette.
        /// </summary>
        public bool Eccentric
        { get { return m_IsEccentric; } set { m_IsEccentric = value; } }
        #endregion

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public Paillette()
        {
            // The strings start empty rather than null, so the case-insensitive compare in == and
            // the Compare calls in PailletteComparer work on a freshly built instance.
            m_FixingPath = "";
            m_TypeValue = "";
            m_Dimension = 0;
            m_Color = 0;
            m_Outdent = 0;
            m_IsEccentric = false;
        }

        /// <summary>
        /// Constructeur par copie depuis une instance de type 'Paillette'.
        /// </summary>
        /// <param name="pailletteToCopy">Objet 'Paillette' source.</param>
        public Paillette(Paillette pailletteToCopy)
        {
            // This returns no status. If the source cannot be read, Copy catches the error and the
            // new instance keeps its default field values.
            this.Copy(pailletteToCopy);
        }

        /// <summary>
        /// Constructeur par copie depuis une instance de type 'PailletteData'.
        /// </summary>
        /// <param name="pailletteDataToCopy">Objet 'PailletteData' source.</param>
        public Paillette(PailletteData pailletteDataToCopy)
        {
            // Only the CurrentValue of each data object is taken. Field names and IsNull flags on
            // the source are not carried over.
            this.Copy(pailletteDataToCopy);
        }

        /// <summary>
        /// Mise à jour de l'instance courante depuis un objet 'Paillette' passé en paramètre.
        /// </summary>
        /// <param name="sourceData">Objet 'Paillette' source.</param>
        /// <returns>
        /// true si la mise à jour a réussi, false en cas d'échec.
        /// </returns>
        public bool Copy(Paillette sourceData)
        {
            bool bResult = true;

            // Any exception while reading the source, such as a null argument, is caught and
            // reported as false. Fields assigned before the failure keep their new values, so a
            // partial copy is possible.
            try
            {
                m_FixingPath = sourceData.FixingPath;
                m_TypeValue = sourceData.TypeValue;
                m_Dimension = sourceData.Dimension;
                m_Color = sourceData.Color;
                m_Outdent = sourceData.Outdent;
                m_IsEccentric = sourceData.Eccentric;
            }
            catch (System.Exception) { bResult = false; }

            return bResult;
        }

        /// <summary>
        /// Mise à jour de l'instance courante depuis un objet 'PailletteData' passé en paramètre.
        /// </summary>
        /// <param name="sourceData">Objet 'PailletteData' source.</param>
        /// <returns>
        /// true si la mise à jour a réussi, false en cas d'échec.
        /// </returns>
        public bool Copy(PailletteData sourceData)
        {
            bool bResult = true;

            try
            {
                // Each value is read through the matching data object. If any of those objects is
                // null, the copy stops at that point and returns false.
                m_FixingPath = sourceData.FixingPathData.CurrentValue;
                m_TypeValue = sourceData.TypeData.CurrentValue;
                m_Dimension = sourceData.DimensionData.CurrentValue;
                m_Color = sourceData.ColorData.CurrentValue;
                m_Outdent = sourceData.OutdentData.CurrentValue;
                m_IsEccentric = sourceData.IsEccentricPaillettesData.CurrentValue;
            }
            catch (System.Exception) { bResult = false; }

            return bResult;
        }

        /// <summary>
        /// Opérateur de comparaison d'égalité.
        /// </summary>
        /// <param name="p1">Première instance à comparer.</param>
        /// <param name="p2">Seconde instance à comparer.</param>
        /// <returns>
        /// True si les deux instances sont égales, false sinon.
        /// </returns>
        public static bool operator ==(Paillette p1, Paillette p2)
        {
            bool bEquals = true;

            if (object.ReferenceEquals(p1, p2)) return true;
            if ((object)p1 == null || (object)p2 == null) return false;

            // Path and type are compared ignoring case, so "A.dat" and "a.dat" count as equal
            // here.
            bEquals = string.Compare(p1.FixingPath, p2.FixingPath, true) == 0;
            bEquals &= string.Compare(p1.TypeValue, p2.TypeValue, true) == 0;
            // Dimension and outdent use exact double equality. For example, 0.1 + 0.2 is not equal
            // to 0.3.
            bEquals &= p1.Dimension == p2.Dimension;
            bEquals &= p1.Color == p2.Color;
            bEquals &= p1.Outdent == p2.Outdent;
            bEquals &= p1.Eccentric == p2.Eccentric;

            return bEquals;
        }

        /// <summary>
        /// Opérateur de comparaison d'inégalité.
        /// </summary>
        /// <param name="p1">Première instance à comparer.</param>
        /// <param name="p2">Seconde instance à comparer.</param>
        /// <returns>
        /// True si les deux instances sont différentes, false sinon.
        /// </returns>
        public static bool operator !=(Paillette p1, Paillette p2)
        {
            // This is defined as the exact negation of ==, so the two operators always agree.
            return !(p1 == p2);
        }

        /// <summary>
        /// Implémentation de la fonction 'Equals'.
        /// </summary>
        /// <param name="o">Instance à comparer.</param>
        /// <returns>
        /// True si l'objet passé en paramètre est égal à l'instance courante, false sinon.
        /// </returns>
        public override bool Equals(object o)
        {
            try
            {
                // The cast throws when o is not a Paillette, and the catch turns that into false
                // instead of an exception.
                return (this == (Paillette)o);
            }
            catch { return false; }
        }

        /// <summary>
        /// Implémentation de la fonction 'GetHashCode'
        /// </summary>
        /// <returns>
        /// Un code de hachage calculé à partir de la couleur et de l'excentricité.
        /// </returns>
        public override int GetHashCode()
        {
            return m_Color.GetHashCode() ^ m_IsEccentric.GetHashCode();
        }
    }
}
