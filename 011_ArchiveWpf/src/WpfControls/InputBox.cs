/*
 * Two small modal WPF dialogs built in code: one asks for a line of text, the other for a login
 * and a password. Both pass their fields to DialogPanel.Create, which stacks them above OK and
 * Cancel. OK runs the dialog's copy step before it sets DialogResult to true, so the values are
 * set only when the user confirms.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
    /// <summary>
    /// Modal box asking for one line of text: ReturnValue holds the text after OK, null after Cancel.
    /// </summary>
    public class InputBox : Window
    {
        private readonly TextBox _TextBox = new TextBox { Margin = new Thickness(5), MinWidth = 250 };

        public string WindowTitle { get { return Title; } set { Title = value; } }
        public string ReturnValue { get; private set; }

        public InputBox() : this(string.Empty) { }

        public InputBox(string defaultText)
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            _TextBox.Text = defaultText;
            Content = DialogPanel.Create(this, _TextBox, () => ReturnValue = _TextBox.Text);
            // Focus and selection wait for Loaded, because the box can't take focus before it is
            // shown; typing then replaces the default text.
            Loaded += (sender, e) => { _TextBox.Focus(); _TextBox.SelectAll(); };
        }
    }

    /// <summary>
    /// Modal box asking for a login name and its password (LoginId, Password after OK).
    /// </summary>
    public class LoginBox : Window
    {
        private readonly TextBox _LoginId = new TextBox { Margin = new Thickness(5), MinWidth = 200 };
        private readonly PasswordBox _Password = new PasswordBox { Margin = new Thickness(5), MinWidth = 200 };

        public string LoginId { get; private set; }
        public string Password { get; private set; }

        public LoginBox(string title)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            StackPanel fields = new StackPanel();
            fields.Children.Add(new Label { Content = "Login" });
            fields.Children.Add(_LoginId);
            fields.Children.Add(new Label { Content = "Password" });
            fields.Children.Add(_Password);
            // The values are copied only on OK, so after Cancel LoginId and Password stay null.
            Content = DialogPanel.Create(this, fields, () => { LoginId = _LoginId.Text; Password = _Password.Password; });
        }
    }

    /// <summary>The fields of a small dialog above its OK and Cancel buttons.</summary>
    internal static class DialogPanel
    {
        internal static StackPanel Create(Window window, UIElement fields, System.Action onOk)
        {
            // IsDefault lets Enter press OK and IsCancel lets Escape press Cancel, and WPF closes
            // the dialog itself when Cancel is pressed.
            Button ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(5) };
            Button cancel = new Button { Content = "Cancel", IsCancel = true, MinWidth = 75, Margin = new Thickness(5) };
            // onOk runs first, so the values are in place before setting DialogResult closes the
            // dialog.
            ok.Click += (sender, e) => { onOk(); window.DialogResult = true; };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            StackPanel panel = new StackPanel { Margin = new Thickness(5) };
            panel.Children.Add(fields);
            panel.Children.Add(buttons);
            return panel;
        }
    }
}
