using System;
using System.Collections.Generic;

namespace M3PailletteForms
{
    /// <summary>
    /// Comparer permettant de trier les listes de paillettes.
    /// </summary>
    public class PailletteComparer : IComparer<Paillette>
    {
        /// <summary>
        /// Définition du type de comparaison (ascendant ou descendant).
        /// </summary>
        public enum CompareType
        {
            ASC = 0,
            DESC = 1
        }

        /// <summary>
        /// The sort field is matched against the exact strings in Compare. Any other name,
        /// including the empty default, matches no case.
        /// </summary>
        private string m_SortField;
        private CompareType m_SortType;

        /// <summary>
        /// Propriété : nom du champ de tri.
        /// </summary>
        public string SortField
        { get { return m_SortField; } set { m_SortField = value; } }

        /// <summary>
        /// Propriété : type de tri.
        /// </summary>
        public CompareType SortType
        { get { return m_SortType; } set { m_SortType = value; } }   

        /// <summary>
        /// Constructeur paramétré par le champ et le type de comparaison.
        /// </summary>
        /// <param name="sortField">Champ de comparaison.</param>
        /// <param name="sortType">Type de comparaison.</param>
        public PailletteComparer(string sortField, CompareType sortType)
        {
            m_SortField = sortField;
            m_SortType = sortType;
        }

        /// <summary>
        /// Constructeur par défaut.
        /// </summary>
        public PailletteComparer() : this("", CompareType.ASC) { }

        /// <summary>
        /// Implémentation de la méthode 'Compare' de l'interface 'IComparer'.
        /// </summary>
        /// <param name="p1">Première paillette à comparer.</param>
        /// <param name="p2">Seconde paillette à comparer.</param>
        /// <returns>
        /// 0 si les paillettes sont identiques pour la comparaison demandée, une valeur positive si p1>p2 et négative si p1<p2.
        /// </returns>
        public int Compare(Paillette p1, Paillette p2)
        {
            // When the field matches no case, Compare returns 0, so every pair compares equal and
            // the sort applies no ordering.
            int iResult = 0;

            // The name "Type" maps to TypeValue. The other names match the property names.
            switch (m_SortField)
            {
                case "FixingPath":
                    // DESC swaps the operands instead of negating the result, which avoids
                    // overflow when a result is int.MinValue. Strings use culture-sensitive
                    // CompareTo here, not the case-insensitive rule used by ==.
                    iResult = (m_SortType == CompareType.ASC ? p1.FixingPath.CompareTo(p2.FixingPath) : p2.FixingPath.CompareTo(p1.FixingPath));
                    break;

                case "Type":
                    iResult = (m_SortType == CompareType.ASC ? p1.TypeValue.CompareTo(p2.TypeValue) : p2.TypeValue.CompareTo(p1.TypeValue));
                    break;

                case "Dimension":
                    // With double.CompareTo, NaN sorts before every other value.
                    iResult = (m_SortType == CompareType.ASC ? p1.Dimension.CompareTo(p2.Dimension) : p2.Dimension.CompareTo(p1.Dimension));
                    break;

                case "Color":
                    iResult = (m_SortType == CompareType.ASC ? p1.Color.CompareTo(p2.Color) : p2.Color.CompareTo(p1.Color));
                    break;

                case "Outdent":
                    iResult = (m_SortType == CompareType.ASC ? p1.Outdent.CompareTo(p2.Outdent) : p2.Outdent.CompareTo(p1.Outdent));
                    break;
            }

            return iResult;
        }
    }
}
