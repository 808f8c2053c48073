using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
    /// <summary>
    /// Grid column whose Width and MinWidth are forced to zero while Visible is false, and restored
    /// from the stored values when Visible turns true again.
    /// </summary>
    public class ColumnDefinitionExtended : ColumnDefinition
    {
        /// <summary>
        /// Backs the Visible property.
        /// </summary>
        public static DependencyProperty VisibleProperty;
        /// <summary>
        /// Backs the ExpandedMinWidth property.
        /// </summary>
        private double _ExpandedMinWidth;
        /// <summary>
        /// Backs the CollapsedMinWidth property.
        /// </summary>
        private double _CollapsedMinWidth;
        /// <summary>
        /// Gets/sets whether this column is visible.
        /// </summary>
        public bool Visible
        {
            // Reads the dependency property, so a value set through SetVisible or a binding is
            // seen here too.
            get { return (bool)GetValue(VisibleProperty); }
            set
            {
                if (value)
                {
                    // Expand runs before the value is stored, so MinWidth is set while Visible is
                    // still false and is coerced to zero; it only takes effect when the Visible
                    // change re-coerces MinWidth.
                    Expand();
                }
                else
                {
                    // Setting MinWidth to zero here also replaces any MinWidth the caller set
                    // earlier, so Expand later restores ExpandedMinWidth, not that value.
                    MinWidth = 0d;
                }

                // Storing the value fires OnVisibleChanged, which re-coerces Width and MinWidth
                // against the new state.
                SetValue(VisibleProperty, value);
            }
        }
        /// <summary>
        /// Gets/sets the minimum width of this column when it's visible.
        /// </summary>
        public double ExpandedMinWidth
        {
            get { return _ExpandedMinWidth; }
            set
            {
                // A plain field with no change callback, so a new value reaches MinWidth only on
                // the next Expand or Visible = true.
                _ExpandedMinWidth = value;
            }
        }
        /// <summary>
        /// Gets/sets the minimum width of this column when it's collapsed.
        /// </summary>
        public double CollapsedMinWidth
        {
            get { return _CollapsedMinWidth; }
            set
            {
                // Used only by Collapse; the Visible setter never reads it, so hiding the column
                // does not apply this value.
                _CollapsedMinWidth = value;
            }
        }
        /// <summary>
        /// Performs static initialization for the ColumnDefinitionExtended.
        /// </summary>
        static ColumnDefinitionExtended()
        {
            //
            // Initialize dependency properties.
            //
            VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(ColumnDefinitionExtended), new PropertyMetadata(true, OnVisibleChanged));

            //
            // Override callbacks for value coercion on width and min width changed.
            //
            WidthProperty.OverrideMetadata(typeof(ColumnDefinitionExtended), new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), null, CoerceWidth));
            // Width defaults to one star and MinWidth to zero for this type; both overrides add a
            // coercion callback so hidden columns stay at zero.
            MinWidthProperty.OverrideMetadata(typeof(ColumnDefinitionExtended), new FrameworkPropertyMetadata((double)0, null, CoerceMinWidth));
        }

        #region Static Callbacks

        /// <summary>
        /// Called when Visible has changed.
        /// </summary>
        /// <param name="obj">The ColumnDefinitionExtended on which the Visible property was changed.</param>
        /// <param name="e">Event information.</param>
        private static void OnVisibleChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            //
            // Coerce the values now.
            //
            obj.CoerceValue(ColumnDefinition.WidthProperty);
            // Re-coercion recomputes the effective values from the locally set ones, so hiding and
            // showing never loses the Width set in markup.
            obj.CoerceValue(ColumnDefinition.MinWidthProperty);
        }
        /// <summary>
        /// Called when the Width property value needs to be coerced.
        /// </summary>
        /// <param name="obj">The ColumnDefinitionExtended on which to coerce the value.</param>
        /// <param name="nValue">The proposed new value.</param>
        /// <returns>The coerced value.</returns>
        private static object CoerceWidth(DependencyObject obj, object nValue)
        {
            //
            // If the column isn't visible, its width is 0
            //
            if (!((ColumnDefinitionExtended)obj).Visible)
            {
                // Zero pixels, not zero stars, so the hidden column takes no share of the star
                // space.
                return new GridLength(0);
            }

            //
            // Otherwise the value is the same.
            //
            return nValue;
        }
        /// <summary>
        /// Called when the MinWidth property value needs to be coerced.
        /// </summary>
        /// <param name="obj">The ColumnDefinitionExtended on which to coerce the value.</param>
        /// <param name="nValue">The proposed new value.</param>
        /// <returns>The coerced value.</returns>
        private static object CoerceMinWidth(DependencyObject obj, object nValue)
        {
            //
            // If the column isn't visible, its min width is 0
            //
            if (!((ColumnDefinitionExtended)obj).Visible)
            {
                // Boxed as double because MinWidth is a double property; returning an int would
                // not be a valid value for it.
                return (double)0d;
            }

            //
            // Otherwise the value is the same.
            //
            return nValue;
        }

        #endregion

        #region Static Accessors

        /// <summary>
        /// Gets the current state of Visible on the given element.
        /// </summary>
        /// <param name="obj">The element to consider.</param>
        /// <returns>The current value</returns>
        public static bool GetVisible(DependencyObject obj)
        {
            // Goes through GetValue directly and skips the instance setter, so Expand is never
            // called on this path.
            return (bool)obj.GetValue(VisibleProperty);
        }

        /// <summary>
        /// Sets the state of Visible on the given element.
        /// </summary>
        /// <param name="obj">The element to consider.</param>
        /// <param name="nVisible">The new value to set.</param>
        public static void SetVisible(DependencyObject obj, bool nVisible)
        {
            // Skips the instance setter's Expand and MinWidth changes; the coercion callbacks
            // still hide or restore the width.
            obj.SetValue(VisibleProperty, nVisible);
        }

        #endregion

        #region ColumnDefinitionExtended Implementation

        /// <summary>
        /// Sets the column's minimum width to the expanded minimum width.
        /// </summary>
        public void Expand()
        {
            // While Visible is false this is coerced to zero and is applied only after the column
            // becomes visible.
            MinWidth = _ExpandedMinWidth;
        }

        /// <summary>
        /// Sets the column's minimum width to the collapsed minimum width.
        /// </summary>
        public void Collapse()
        {
            MinWidth = _CollapsedMinWidth;
        }

        #endregion
    }
}
