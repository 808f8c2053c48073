using System.Windows;
using System.Windows.Controls;

namespace ArchiveWpf
{
    /// <summary>
    /// Asks which of the enabled laser machines (LaserMachines flags) a design is sent to: Machine_Selected is the
    /// machine type name (DeviceFile_Managed.Plotter_TP(), Galva_TP(), Bridge_TP()), null when the box is closed.
    /// </summary>
    public class LaserTypeChoice : Window
    {
        public string Machine_Selected { get; private set; }

        public LaserTypeChoice(int enabledMachines)
        {
            Title = "Laser";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            StackPanel panel = new StackPanel { Margin = new Thickness(5) };
            AddChoice(panel, enabledMachines, LaserMachines.plotter, DeviceFile_Managed.Plotter_TP());
            AddChoice(panel, enabledMachines, LaserMachines.galva, DeviceFile_Managed.Galva_TP());
            AddChoice(panel, enabledMachines, LaserMachines.bridge, DeviceFile_Managed.Bridge_TP());
            Content = panel;
        }

        private void AddChoice(StackPanel panel, int enabledMachines, int machine, string machineType)
        {
            if ((enabledMachines & machine) != 0)
            {
                Button button = new Button { Content = machineType, MinWidth = 120, Margin = new Thickness(5) };
                button.Click += (sender, e) => { Machine_Selected = machineType; Close(); };
                panel.Children.Add(button);
            }
        }
    }

    /// <summary>Shows a list of files (such as the files of the database that were not found) under a title.</summary>
    public class FilesListWindow : Window
    {
        public FilesListWindow(string title, System.Collections.Generic.List<string> files)
        {
            Title = title;
            Width = 500;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            DockPanel panel = new DockPanel { Margin = new Thickness(5) };
            Button ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 75, Margin = new Thickness(5), HorizontalAlignment = HorizontalAlignment.Right };
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(new ListBox { ItemsSource = files });
            Content = panel;
        }
    }
}
