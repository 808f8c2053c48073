// Stand-in for part of the Elegant.Ui WinForms ribbon library (third-party, served by no registry):
// commands shared by ribbon controls. Written from the calls that 017_EvvaRio and 016_CAESApp make.
using System;
using System.Collections;

namespace Elegant.Ui
{
    public delegate void CommandExecutedEventHandler(object sender, CommandExecutedEventArgs e);
    public delegate void CommandDataEventHandler(object sender, CommandDataEventArgs e);

    /// <summary>Raised when a control bound to the command is clicked; Source is that control.</summary>
    public class CommandExecutedEventArgs : EventArgs
    {
        public CommandExecutedEventArgs(object source) { Source = source; }
        public object Source { get; }
    }

    /// <summary>Raised when a control bound to the command changes its data (a toggle's pressed state).</summary>
    public class CommandDataEventArgs : EventArgs
    {
        public CommandDataEventArgs(object source, object data) { Source = source; Data = data; }
        public object Source { get; }
        public object Data { get; }
    }

    /// <summary>A named action; creating one registers it in CommandManager.Commands. Bound controls
    /// follow its Enabled state.</summary>
    public class Command
    {
        private bool enabled = true;
        internal readonly ArrayList Controls = new ArrayList();

        public Command(string name)
        {
            Name = name;
            CommandManager.Commands.Add(this);
        }

        public string Name { get; }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                foreach (System.Windows.Forms.Control c in Controls)
                    c.Enabled = value;
            }
        }

        public event CommandExecutedEventHandler Executed;
        public event CommandDataEventHandler DataChanged;

        internal void Execute(object source)
        {
            if (enabled && Executed != null)
                Executed(this, new CommandExecutedEventArgs(source));
        }

        internal void OnDataChanged(object source, object data)
        {
            if (DataChanged != null)
                DataChanged(this, new CommandDataEventArgs(source, data));
        }
    }

    public class CommandCollection : CollectionBase
    {
        public Command this[int index] { get { return (Command)List[index]; } }
        public int Add(Command command) { return List.Add(command); }
    }

    /// <summary>Holds every command created in the process.</summary>
    public static class CommandManager
    {
        public static CommandCollection Commands { get; } = new CommandCollection();
    }
}
