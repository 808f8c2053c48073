/*
 * Grid row that collapses to zero height while Visible is false: changing Visible re-runs the
 * Height coercion, which passes the set height through only when visible.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
    /// <summary>
    /// Grid row whose Height is forced to zero while Visible is false (the row counterpart of
    /// ColumnDefinitionExtended).
    /// </summary>
    public class RowDefinitionExtended : RowDefinition
    {
        /// <summary>
        /// Defaults to true, so a new row shows normally.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("Visible", typeof(bool), typeof(RowDefinitionExtended),
                new PropertyMetadata(true, (obj, e) => obj.CoerceValue(RowDefinition.HeightProperty)));

        static RowDefinitionExtended()
        {
            // Default height is one star; a hidden 2* row shows as 0 and returns to 2* once
            // Visible is true.
            HeightProperty.OverrideMetadata(typeof(RowDefinitionExtended),
                new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), null,
                    (obj, value) => ((RowDefinitionExtended)obj).Visible ? value : new GridLength(0)));
        }

        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }
    }
}
