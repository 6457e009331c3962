// Stand-in for the Softing.Opc.Client model (application management, project structure, display items),
// not the real library: only the members 002 uses. It holds no licence, no OPC UA session and no project file format.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Opc.Ua;
using Softing.Opc.Client.Model.Implementations;

namespace Softing.Opc.Client.Model
{
    public enum TraceMasks { Error, Information }

    public class ClientApplication
    {
        public ApplicationConfiguration Configuration { get; } = new ApplicationConfiguration();
    }

    public class ClientSession
    {
        public object BrowseDescription { get; set; }
    }

    public static class ApplicationManagement
    {
        private static readonly string Folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Softing", "OpcClient");

        public static ClientApplication Application { get; private set; }

        public static string FilePathLayout
        {
            get { return Path.Combine(Folder, "Layout.xml"); }
        }

        public static string FilePathRecentlyUsedProjectsPath
        {
            get { return Path.Combine(Folder, "RecentlyUsedProjects.xml"); }
        }

        public static string DefaultProjectFileExtension
        {
            get { return ".xml"; }
        }

        public static string ProjectName { get; set; }

        public static void InitializeSimpleApi()
        {
            Directory.CreateDirectory(Folder);
            Application = new ClientApplication();
        }

        /// <summary>No licence stands behind this stand-in: it grants nothing and refuses.</summary>
        public static void ActivateLicense()
        {
            throw new UnauthorizedAccessException("No licence: the stand-in for Softing.Opc.Client grants none.");
        }

        public static void Log(TraceMasks mask, string source, string message, Exception error = null)
        {
            Trace.WriteLine(string.Format("{0} {1}: {2} {3}", mask, source, message, error));
        }
    }

    public static class HelpProvider
    {
        public static string HelpKeyword { get; set; }

        public static void ShowHelpFile()
        {
            throw new NotSupportedException("No help file comes with the stand-in for Softing.Opc.Client.");
        }
    }

    public class ProjectStructure
    {
        public string ProjectTitle { get; set; }
        public string ActiveWindowTitle { get; set; }
        public bool ProjectIsModified { get; set; }
        public ObservableCollection<SessionDisplayItem> Sessions { get; } = new ObservableCollection<SessionDisplayItem>();
        public SessionDisplayItem SelectedSession { get; private set; }

        public void NewEmptyProject()
        {
            RemoveOldProject();
        }

        public void RemoveOldProject()
        {
            Sessions.Clear();
            SelectedSession = null;
            ProjectIsModified = false;
        }

        public void LoadProject(string filePath, List<SessionDisplayItem> sessions)
        {
            RemoveOldProject();
            foreach (var session in sessions ?? new List<SessionDisplayItem>())
                Sessions.Add(session);
        }

        public void Select(object sender, BaseDisplayItem item)
        {
            Select(sender, new List<BaseDisplayItem> { item });
        }

        public void Select(object sender, List<BaseDisplayItem> items)
        {
            SelectedSession = items.OfType<SessionDisplayItem>().FirstOrDefault();
        }

        public void Save(string filePath)
        {
            throw new NotSupportedException("The project file format is not part of the stand-in for Softing.Opc.Client.");
        }
    }
}

namespace Softing.Opc.Client.Model.Implementations
{
    public class BaseDisplayItem
    {
        public bool IsSelected { get; set; }
        public ObservableCollection<BaseDisplayItem> ChildrenItems { get; } = new ObservableCollection<BaseDisplayItem>();
    }

    public class SessionDisplayItem : BaseDisplayItem
    {
        public ClientSession Session { get; set; }
        public ObservableCollection<BaseDisplayItem> Subscriptions { get; } = new ObservableCollection<BaseDisplayItem>();
    }

    public class EventItemDisplayItem : BaseDisplayItem
    {
    }
}

namespace Softing.Opc.Client.Model.Project
{
    public static class ProjectLoader
    {
        public static List<SessionDisplayItem> Load(string filePath)
        {
            throw new NotSupportedException("The project file format is not part of the stand-in for Softing.Opc.Client.");
        }
    }

    public static class ProjectCommands
    {
        public static ProjectStructure ProjectStructure { get; private set; }

        public static void InitializeGlobalComands(ProjectStructure projectStructure)
        {
            ProjectStructure = projectStructure;
        }

        public static void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
