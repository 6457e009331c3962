// Stand-in for the Softing.Opc.Client view models, views and their interfaces, not the real library:
// only the members 002 uses. The views are empty windows.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Opc.Ua;
using Softing.Opc.Client.Interfaces.Services;
using Softing.Opc.Client.Interfaces.Services.DialogService;
using Softing.Opc.Client.Interfaces.ViewModel;
using Softing.Opc.Client.Model;
using Softing.Opc.Client.Properties;
using Softing.Opc.Client.UIModel.MVVM;

namespace Softing.Opc.Client.Interfaces.ViewModel
{
    public enum ViewsPaneLocation { Top, Left, Right, Bottom, Document = Top }

    public interface IViewModel : INotifyPropertyChanged
    {
        string Name { get; }
        string Title { get; }
        string HelpTopicId { get; }
        event EventHandler CloseViewRequested;
        void Initialize();
        void CloseView();
        void WindowOpened();
        void WindowActivated();
    }

    public interface IShell
    {
        void Open(IViewModel viewModel, ViewsPaneLocation paneLocation, bool isActive);
        void Close(IViewModel viewModel);
    }

    public interface IShellViewModel
    {
        ProjectStructure ProjectStructure { get; }
        ObservableCollection<INotifyPropertyChanged> Tools { get; }
        ObservableCollection<INotifyPropertyChanged> Documents { get; }
        void Initialize();
        void OpenProject(string filePath);
        bool CloseProject();
        void RestoreDocumentsAndTools();
        void ViewsAreOpenPropertiesChanges();
        void NotifyCloseViewFor(IViewModel viewModel);
    }

    public interface INodeIdPickerViewModel
    {
    }
}

namespace Softing.Opc.Client.UIModel.MVVM
{
    public interface IView<T>
    {
        T ViewModel { get; }
    }

    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void Initialize()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>A view model shown in a pane of the shell; its Name is the pane's name.</summary>
    public class PaneViewModel : BaseViewModel, IViewModel
    {
        public string Name
        {
            get { return GetType().Name; }
        }

        public string Title
        {
            get { return Name; }
        }

        public string HelpTopicId { get; set; }
        public ProjectStructure ProjectStructure { get; set; }
        public IShellViewModel ShellViewModel { get; set; }

        public event EventHandler CloseViewRequested;

        public void CloseView()
        {
            CloseViewRequested?.Invoke(this, EventArgs.Empty);
        }

        public virtual void WindowOpened()
        {
        }

        public virtual void WindowActivated()
        {
        }
    }
}

namespace Softing.Opc.Client.ConfigurationBrowse
{
    public interface IConfigurationBrowseViewModel : IViewModel
    {
    }

    public class ConfigurationBrowseViewModel : PaneViewModel, IConfigurationBrowseViewModel
    {
        public IBusySpinnerControlService BusySpinnerControlService { get; set; }
    }

    public class NodeIdPickerViewModel : PaneViewModel, INodeIdPickerViewModel
    {
        public NodeId StartNodeId { get; set; }
        public object BrowseOptions { get; set; }

        public void Initialize(IShellViewModel shellViewModel)
        {
            ShellViewModel = shellViewModel;
            Initialize();
        }
    }

    public class NodeIdPickerView : Window
    {
        public object ViewModel
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}

namespace Softing.Opc.Client.Project
{
    public interface IProjectViewModel : IViewModel
    {
    }

    public class ProjectViewModel : PaneViewModel, IProjectViewModel
    {
    }
}

namespace Softing.Opc.Client.Properties
{
    public interface IPropertiesViewModel : IViewModel
    {
        object Source { get; set; }
        void UpdateStatusBar(TraceMasks mask, string text);
    }

    public class PropertiesViewModel : PaneViewModel, IPropertiesViewModel
    {
        private string _statusBarText;

        public IDialogService DialogService { get; set; }
        public object Source { get; set; }

        public string StatusBarText
        {
            get { return _statusBarText; }
        }

        public void UpdateStatusBar(TraceMasks mask, string text)
        {
            _statusBarText = mask + ": " + text;
            OnPropertyChanged("StatusBarText");
        }
    }
}

namespace Softing.Opc.Client.DataAccessDocument
{
    public interface IDataAccessDocumentViewModel : IViewModel
    {
    }

    public class DataAccessDocumentViewModel : PaneViewModel, IDataAccessDocumentViewModel
    {
        public IPropertiesViewModel PropertiesViewModel { get; set; }
    }
}

namespace Softing.Opc.Client.MessageLog
{
    public interface IMessageLogViewModel : IViewModel
    {
        bool IsCloseMessageLogView { get; set; }
    }

    public class MessageLogViewModel : PaneViewModel, IMessageLogViewModel
    {
        public bool IsCloseMessageLogView { get; set; }
    }
}

namespace Softing.Opc.Client.ValuesLog
{
    public interface IValuesLogViewModel : IViewModel
    {
    }

    public class ValuesLogViewModel : PaneViewModel, IValuesLogViewModel
    {
    }
}

namespace Softing.Opc.Client.EventsLog
{
    public interface IEventsLogViewModel : IViewModel
    {
    }

    public class EventsLogViewModel : PaneViewModel, IEventsLogViewModel
    {
    }
}

namespace Softing.Opc.Client.AboutBox
{
    public class AboutBoxView : Window
    {
    }
}

namespace Softing.Opc.Client.ApplicationSettingsManagement
{
    public class ApplicationSettingsManagementView : Window
    {
    }
}
