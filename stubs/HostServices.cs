// Stand-in for the host's services that the extension looks up or is handed: help manager,
// component services, device properties committer and the file dialog wrapper. They print what
// they are asked to do.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using torneTec.DiagnosticsInterfaces;

namespace torneTec.Common.HelpAccess
{
    public enum HelpCommands { OPENSECTION, Contents }

    public interface IHelpManager
    {
        void DisplayHelp(string file, int id, HelpCommands command, int window);
    }

    public class HelpManager : IHelpManager
    {
        public void DisplayHelp(string file, int id, HelpCommands command, int window)
            => Console.WriteLine($"Help: {command} file '{file}' id {id} window {window}");
    }
}

namespace torneTec.InterfaceDefinitions.PlatformManagement.Internal
{
    public interface IComponentServices
    {
        int ApplicationWindow { get; }
    }

    public class ComponentServices : IComponentServices
    {
        public int ApplicationWindow { get; set; }
    }
}

namespace torneTec.Common
{
    public class DSCFileDialogWrapper
    {
        private FileDialog fileDialog;

        public void CreateFileDialog(bool open, string filter, bool multiSelect, string title)
        {
            fileDialog = open ? new OpenFileDialog { Multiselect = multiSelect } : (FileDialog)new SaveFileDialog();
            // The host's filters may end with a separator, which the WinForms dialog rejects.
            fileDialog.Filter = filter.TrimEnd('|');
            fileDialog.Title = title;
        }

        public DialogResult ShowDialog() => fileDialog.ShowDialog();

        public List<string> SelectedFiles => new List<string>(fileDialog.FileNames);
    }

    /// <summary>
    /// The host's diagnostic device commits option changes to its view; this one prints them.
    /// </summary>
    public class DevicePropertiesCommitter : IDiagnosticsManagementDevicePropertiesCommiter
    {
        public void CommitDisplayName() => Console.WriteLine("Commit: display name");
        public void CommitDisplayPathInfo() => Console.WriteLine("Commit: display path info");
        public void CommitRadixMode() => Console.WriteLine("Commit: radix mode");
        public void UpdateDeviceDisplayView() => Console.WriteLine("Update: device display view");
    }
}
