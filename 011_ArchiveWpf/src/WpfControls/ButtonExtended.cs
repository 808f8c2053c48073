namespace WpfControls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Button with an IsWaiting flag that styles or bindings can use to show an action still in
    /// progress; it defaults to false.
    /// </summary>
    public class ButtonExtended : Button
    {
        // Using a DependencyProperty as the backing store for IsWaiting.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsWaitingProperty =
            DependencyProperty.Register("IsWaiting", typeof(bool), typeof(ButtonExtended), new UIPropertyMetadata(false));
        public bool IsWaiting
        {
            // The wrapper only forwards to the dependency property, so binding and styling set the
            // value without going through this setter.
            get { return (bool)GetValue(IsWaitingProperty); }
            set { SetValue(IsWaitingProperty, value); }
        }
    }
}
