using System;
using System.Windows.Forms;
using System.Drawing;

namespace M3PailletteForms
{
    /// <summary>
    /// Classe implémentant le style des grilles de paillettes.
    /// </summary>
    public class PailletteGridStyle
    {
        #region Événements

        /// <summary>
        /// Événement déclenché lors de la modification de l'apparance de grille (style, etc.).
        /// </summary>
        public event EventHandler Changed_GridProperties;
        
        /// <summary>
        /// Événement déclenché lors de la modification des opérations disponibles sur la grille (Edit, Insert, etc.).
        /// </summary>
        public event EventHandler Changed_GridAvailableOperations;

        #endregion

        #region Définition des champs internes

        /// <summary>
        /// Appearance settings raise Changed_GridProperties. Operation flags raise
        /// Changed_GridAvailableOperations. Subscribers are expected to react to one kind of change
        /// or the other.
        /// </summary>
        private BorderStyle m_GridBorderStyle;
        private Color m_GridColor;
        private int m_VisibleRowsNumber;
        private bool m_IsAdaptedToRowsNumber;
        private bool m_IsSortEnabled;
        private bool m_IsHighlightEnabled;
        private bool m_IsColumnHeadersVisible;
        private bool m_IsEditEnabled;
        private bool m_IsAddEnabled;
        private bool m_IsInsertEnabled;
        private bool m_IsDuplicateEnabled;
        private bool m_IsReplaceEnabled;
        private bool m_IsCancelEnabled;
        private bool m_IsSwapEnabled;

        #endregion

        #region Définition des accesseurs

        /// <summary>
        /// Propriété : style de bordure de la grille
        /// </summary>
        public BorderStyle GridBorderStyle
        {
            get { return m_GridBorderStyle; }
            set 
            { 
                // The event is raised on every assignment, even when the new value equals the old
                // one.
                m_GridBorderStyle = value;

                // Lever l'évènement
                if (Changed_GridProperties != null)
                    Changed_GridProperties(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : couleur de fond de la grille
        /// </summary>
        public Color GridColor
        {
            get { return m_GridColor; }
            set 
            { 
                m_GridColor = value;

                // Lever l'évènement
                if (Changed_GridProperties != null)
                    Changed_GridProperties(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : nombre de lignes visibles en même temps
        /// </summary>
        public int VisibleRowsNumber
        {
            get { return m_VisibleRowsNumber; }
            set 
            { 
                // No range check is made, so zero or negative values reach subscribers unchanged.
                m_VisibleRowsNumber = value;

                // Lever l'évènement
                if (Changed_GridProperties != null)
                    Changed_GridProperties(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si on doit adapter la taille de la grille au nombre de lignes affichables
        /// </summary>
        public bool IsAdaptedToRowsNumber
        {
            get { return m_IsAdaptedToRowsNumber; }
            set 
            { 
                m_IsAdaptedToRowsNumber = value;

                // Lever l'évènement
                if (Changed_GridProperties != null)
                    Changed_GridProperties(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si le tri par colonne est actif
        /// </summary>
        public bool IsSortEnabled
        {
            get { return m_IsSortEnabled; }
            set 
            { 
                m_IsSortEnabled = value;

                // Lever l'évènement
                if (Changed_GridProperties != null)
                    Changed_GridProperties(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si la mise en surbrillance est active
        /// </summary>
        public bool IsHighlightEnabled
        {
            get { return m_IsHighlightEnabled; }
            set 
            { 
                m_IsHighlightEnabled = value;

                // Lever l'évènement
                if (Changed_GridProperties != null)
                    Changed_GridProperties(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si les en-tetes de colonnes sont visibles
        /// </summary>
        public bool IsColumnHeadersVisible
        {
            get { return m_IsColumnHeadersVisible; }
            set 
            { 
                m_IsColumnHeadersVisible = value;

                // Lever l'évènement
                if (Changed_GridProperties != null)
                    Changed_GridProperties(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si la modification est active
        /// </summary>
        public bool IsEditEnabled
        {
            get { return m_IsEditEnabled; }
            set 
            { 
                // Edit permission counts as an available operation, not an appearance setting, so
                // it raises Changed_GridAvailableOperations.
                m_IsEditEnabled = value;

                // Lever l'évènement
                if (Changed_GridAvailableOperations != null)
                    Changed_GridAvailableOperations(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si l'ajout est actif
        /// </summary>
        public bool IsAddEnabled
        {
            get { return m_IsAddEnabled; }
            set 
            { 
                m_IsAddEnabled = value;

                // Lever l'évènement
                if (Changed_GridAvailableOperations != null)
                    Changed_GridAvailableOperations(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si l'insertion est active
        /// </summary>
        public bool IsInsertEnabled
        {
            get { return m_IsInsertEnabled; }
            set
            {
                m_IsInsertEnabled = value;

                // Lever l'évènement
                if (Changed_GridAvailableOperations != null)
                    Changed_GridAvailableOperations(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si la duplication est active
        /// </summary>
        public bool IsDuplicateEnabled
        {
            get { return m_IsDuplicateEnabled; }
            set 
            { 
                m_IsDuplicateEnabled = value;

                // Lever l'évènement
                if (Changed_GridAvailableOperations != null)
                    Changed_GridAvailableOperations(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si le remplacement est actif
        /// </summary>
        public bool IsReplaceEnabled
        {
            get { return m_IsReplaceEnabled; }
            set 
            { 
                m_IsReplaceEnabled = value;

                // Lever l'évènement
                if (Changed_GridAvailableOperations != null)
                    Changed_GridAvailableOperations(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si la suppression est active
        /// </summary>
        public bool IsCancelEnabled
        {
            get { return m_IsCancelEnabled; }
            set 
            { 
                m_IsCancelEnabled = value;

                // Lever l'évènement
                if (Changed_GridAvailableOperations != null)
                    Changed_GridAvailableOperations(this, new EventArgs());
            }
        }

        /// <summary>
        /// Propriété : indique si l'echange de position est active
        /// </summary>
        public bool IsSwapEnabled
        {
            get { return m_IsSwapEnabled; }
            set 
            { 
                m_IsSwapEnabled = value;

                // Lever l'évènement
                if (Changed_GridAvailableOperations != null)
                    Changed_GridAvailableOperations(this, new EventArgs());
            }
        }

        #endregion

        #region Constructeurs

        /// <summary>
        /// Constructeur par defaut
        /// </summary>
        public PailletteGridStyle()
        {
            // Fields are assigned directly, so no event fires during construction.
            m_GridBorderStyle = BorderStyle.None;
            m_GridColor = Color.FromKnownColor(KnownColor.ControlDark);
            // The default shows one row.
            m_VisibleRowsNumber = 1;
            m_IsAdaptedToRowsNumber = false;
            m_IsSortEnabled = false;
            m_IsHighlightEnabled = false;
            m_IsColumnHeadersVisible = false;
            m_IsEditEnabled = false;
            m_IsDuplicateEnabled = false;
            m_IsReplaceEnabled = false;
            m_IsCancelEnabled = false;
            m_IsSwapEnabled = false;
        }

        /// <summary>
        /// Constructeur par copie depuis un objet PailletteGridStyle
        /// </summary>
        /// <param name="gridStyle">Style source</param>
        public PailletteGridStyle(PailletteGridStyle gridStyle)
        {
            // Fields are copied directly instead of through the setters, so building the copy
            // raises no events, and handlers subscribed on the source are not carried over.
            m_GridBorderStyle = gridStyle.GridBorderStyle;
            m_GridColor = gridStyle.GridColor;
            m_VisibleRowsNumber = gridStyle.VisibleRowsNumber;
            m_IsAdaptedToRowsNumber = gridStyle.IsAdaptedToRowsNumber;
            m_IsSortEnabled = gridStyle.IsSortEnabled;
            m_IsHighlightEnabled = gridStyle.IsHighlightEnabled;
            m_IsColumnHeadersVisible = gridStyle.IsColumnHeadersVisible;
            m_IsEditEnabled = gridStyle.IsEditEnabled;
            m_IsAddEnabled = gridStyle.IsAddEnabled;
            m_IsInsertEnabled = gridStyle.IsInsertEnabled;
            m_IsDuplicateEnabled = gridStyle.IsDuplicateEnabled;
            m_IsReplaceEnabled = gridStyle.IsReplaceEnabled;
            m_IsCancelEnabled = gridStyle.IsCancelEnabled;
            m_IsSwapEnabled = gridStyle.IsSwapEnabled;
        }

        #endregion
    }
}
