/*
 * Acts as the main window's view model for an OPC UA client. It creates one shared
 * ProjectStructure and the child view models that display it, and tracks which panes are open
 * through the Tools and Documents collections. Its commands toggle those panes, open modal dialogs
 * and manage project files. Opening a project runs ProjectLoader on a BackgroundWorker while the
 * busy spinner is shown, then hands the result to ProjectStructure on completion; saving and
 * closing go through SaveProject and CloseProject, which ask before discarding changes. A recently
 * used project list is written to an XML file after each open or save, and certificate validation
 * events are routed to a modal approval dialog on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;
using System.Xml.Linq;
using dataFEEDOpcUaClient.Certificates;
using dataFEEDOpcUaClient.Resources;
using Microsoft.Practices.Prism.Commands;
using Opc.Ua;
using Softing.Opc.Client.AboutBox;
using Softing.Opc.Client.ApplicationSettingsManagement;
using Softing.Opc.Client.ConfigurationBrowse;
using Softing.Opc.Client.DataAccessDocument;
using Softing.Opc.Client.EventsLog;
using Softing.Opc.Client.Interfaces.Services;
using Softing.Opc.Client.Interfaces.Services.DialogService;
using Softing.Opc.Client.Interfaces.ViewModel;
using Softing.Opc.Client.Model;
using Softing.Opc.Client.Model.Implementations;
using Softing.Opc.Client.Model.Project;
using Softing.Opc.Client.MessageLog;
using Softing.Opc.Client.Project;
using Softing.Opc.Client.Properties;
using Softing.Opc.Client.Services;
using Softing.Opc.Client.UIModel.MVVM;
using Softing.Opc.Client.ValuesLog;

namespace dataFEEDOpcUaClient
{
    /// <summary>
    /// Shell must be assigned before Initialize is called, because InitializeViews opens every
    /// default pane through it, and the pane toggle commands also go through Shell.
    /// </summary>
    public class ShellViewModel : BaseViewModel, IShellViewModel
    {
        #region private fields
        /// <summary>
        /// Path of the current project file. It is set by the background load and by a successful
        /// save, and SaveProject reuses it when no file dialog is needed.
        /// </summary>
        private string _projectFilePath;
        private IDialogService _dialogService;
        private ProjectStructure _projectStructure;
        #endregion

        /// <summary>
        /// Runs before Initialize, so RecentlyProjects is already filled before any view exists.
        /// The dispatcher handler attached here stays subscribed for the application's lifetime.
        /// </summary>
        public ShellViewModel( )
        {
            LoadRecentlyUsedProjects( );
            App.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
        }

        /// <summary>
        /// Marks every dispatcher exception as handled so the UI thread keeps running.
        /// ArgumentNullException is dropped without being logged, and any other exception type is
        /// written to the error log.
        /// </summary>
        private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (e != null && e.Exception != null)
            {
                e.Handled = true;
                if (e.Exception is ArgumentNullException)
                    return;

                ApplicationManagement.Log(TraceMasks.Error, "ShellViewModel.UnhandledException", e.Exception.Message, e.Exception);
            }
        }

        #region public properties

        public IShell Shell
        {
            get { return _shell; }
            set { _shell = value; }
        }
        private IShell _shell;

        /// <summary>
        /// InitializeViews creates one instance and hands it to every child view model, so
        /// assigning a new value later does not reach those children. The setter only raises the
        /// change notification.
        /// </summary>
        public ProjectStructure ProjectStructure
        {
            get { return _projectStructure; }
            set
            {
                _projectStructure = value;
                OnPropertyChanged("ProjectStructure");
            }
        }
        private IProjectViewModel _projectViewModel;

        private IConfigurationBrowseViewModel _configurationBrowseViewModel;

        private IDataAccessDocumentViewModel _dataAccessViewModel;

        private IPropertiesViewModel _propertiesViewModel;

        private IMessageLogViewModel _messageLogViewModel;

        private IValuesLogViewModel _valuesLogViewModel;

        private IEventsLogViewModel _eventsLogViewModel;

        private IBusySpinnerControlService _busySpinnerControlService;

        /// <summary>
        /// Created lazily on first read. Initialize and InitializeViews read this property, which
        /// is what makes the backing field non-null for OpenProject, the cancel command and the
        /// load-completed handler, all of which use the field directly.
        /// </summary>
        public IBusySpinnerControlService BusySpinnerControlService
        {
            get
            {
                if (_busySpinnerControlService == null)
                {
                    _busySpinnerControlService = new BusySpinnerControlService();
                }
                return _busySpinnerControlService;
            }
            set { _busySpinnerControlService = value; }
        }

        /// <summary>
        /// Created on first use unless another implementation is assigned first. InitializeViews
        /// passes this same instance to the properties view model.
        /// </summary>
        public IDialogService DialogService
        {
            get
            {
                if (_dialogService == null)
                {
                    _dialogService = new DialogService();
                }
                return _dialogService;
            }
            set { _dialogService = value; }
        }

        public IPropertiesViewModel PropertiesViewModel
        {
            get { return _propertiesViewModel; }
        }
        #endregion

        #region Commands

        public string ProgramName
        {
            get { return ResTexts.ShellTitle; }
        }

        #region NewEmptyProjectCommand

        private ObservableCollection<INotifyPropertyChanged> _documents;

        private DelegateCommand<object> _newEmptyProjectCommand;
        public DelegateCommand<object> NewEmptyProjectCommand
        {
            get
            {
                if (_newEmptyProjectCommand == null)
                {
                    _newEmptyProjectCommand = new DelegateCommand<object>(ExecuteNewEmptyProjectCommand, CanExecuteNewEmptyProjectCommand);
                }
                return _newEmptyProjectCommand;
            }
        }

        /// <summary>
        /// CloseProject returns false when the user cancels, or when saving a modified project
        /// fails. In that case the current project is kept and no empty project is created.
        /// </summary>
        private void ExecuteNewEmptyProjectCommand(object argument)
        {
            if (!CloseProject())
                return;

            ProjectStructure.NewEmptyProject();
        }

        private bool CanExecuteNewEmptyProjectCommand(object argument)
        {
            return true;
        }
        #endregion

        #region OpenExistingProject Command

        private DelegateCommand<object> _openExistingProjectCommand;
        public DelegateCommand<object> OpenExistingProjectCommand
        {
            get
            {
                if (_openExistingProjectCommand == null)
                {
                    _openExistingProjectCommand = new DelegateCommand<object>(ExecuteOpenExistingProjectCommand, CanExecuteOpenExistingProjectCommand);
                }
                return _openExistingProjectCommand;
            }
        }

        /// <summary>
        /// The file dialog is shown before CloseProject, so cancelling the dialog leaves the
        /// current project untouched. Only a confirmed file choice leads to the close prompt and
        /// then to the asynchronous OpenProject. Exceptions raised here, including those from the
        /// dialogs, are logged rather than rethrown.
        /// </summary>
        private void ExecuteOpenExistingProjectCommand(object argument)
        {
            try
            {
                var descriptor = new FileDialogDescriptor();
                descriptor.Filter = ResTexts.OpenProjectDialgFilter;
                descriptor.Title = ResTexts.OpenProjectDialgTlt;

                if (DialogService.ShowOpenFileDialog(descriptor) == true)
                {
                    if (!CloseProject())
                        return;

                    OpenProject(descriptor.FileName);
                }
            }
            catch (Exception error)
            {
                ApplicationManagement.Log(TraceMasks.Error, "ShellViewModel.ExecuteOpenExistingProjectCommand", "Open project error: " + error.Message, error);
            }
        }

        private bool CanExecuteOpenExistingProjectCommand(object argument)
        {
            return true;
        }
        #endregion

        #region SaveProject Command

        private DelegateCommand<object> _saveProjectCommand;
        public DelegateCommand<object> SaveProjectCommand
        {
            get
            {
                if (_saveProjectCommand == null)
                {
                    _saveProjectCommand = new DelegateCommand<object>(ExecuteSaveProjectCommand, CanExecuteSaveProjectCommand);
                }
                return _saveProjectCommand;
            }
        }

        /// <summary>
        /// Passing false still opens a file dialog while the project keeps the placeholder title
        /// set in InitializeViews; see SaveProject.
        /// </summary>
        private void ExecuteSaveProjectCommand(object argument)
        {
            SaveProject(false);
        }

        private bool CanExecuteSaveProjectCommand(object argument)
        {
            return true;
        }
        #endregion

        #region SaveProjectAs Command

        private DelegateCommand<object> _saveProjectAsCommand;
        public DelegateCommand<object> SaveProjectAsCommand
        {
            get
            {
                if (_saveProjectAsCommand == null)
                {
                    _saveProjectAsCommand = new DelegateCommand<object>(ExecuteSaveProjectAsCommand, CanExecuteSaveProjectAsCommand);
                }
                return _saveProjectAsCommand;
            }
        }

        /// <summary>
        /// Always asks for a file name, then records the chosen path as the current project file
        /// and moves it to the top of the recent list.
        /// </summary>
        private void ExecuteSaveProjectAsCommand(object argument)
        {
            SaveProject(true);
        }

        private bool CanExecuteSaveProjectAsCommand(object argument)
        {
            return true;
        }
        #endregion

        #region OpenRecentlyUsedProjectCommand command

        private DelegateCommand<object> _openRecentlyUsedProjectCommand;
        public DelegateCommand<object> OpenRecentlyUsedProjectCommand
        {
            get
            {
                if (_openRecentlyUsedProjectCommand == null)
                {
                    _openRecentlyUsedProjectCommand = new DelegateCommand<object>(ExecuteOpenRecentlyUsedProjectCommand, CanExecuteOpenRecentlyUsedProjectCommand);
                }
                return _openRecentlyUsedProjectCommand;
            }
        }

        /// <summary>
        /// The argument is cast to string, so a non-string parameter throws. A path that no longer
        /// exists is logged, removed from the in-memory list and reported in the status bar. The
        /// XML file keeps that path until SaveRecentlyUsedProjects next runs after an open or save.
        /// </summary>
        void ExecuteOpenRecentlyUsedProjectCommand(object argument)
        {
            var filePath = (string)argument;

            if (File.Exists(filePath))
            {
                if (!CloseProject())
                    return;

                OpenProject(filePath);
                return;
            }
            ApplicationManagement.Log(TraceMasks.Error, "ExecuteOpenRecentlyUsedProjectCommand", String.Format("Project file \"{0}\" does not exist", filePath));
            RecentlyProjects.Remove(filePath);

            if (_propertiesViewModel != null)
            {
                _propertiesViewModel.UpdateStatusBar(TraceMasks.Error, String.Format("Project file \"{0}\" does not exist", filePath));
            }
        }

        bool CanExecuteOpenRecentlyUsedProjectCommand(object argument)
        {
            return true;
        }
        #endregion

        #region Exit Command
        private DelegateCommand<object> _exitCommand;
        public DelegateCommand<object> ExitCommand
        {
            get
            {
                if (_exitCommand == null)
                {
                    _exitCommand = new DelegateCommand<object>(ExecuteExitCommand, CanExecuteExitCommand);
                }
                return _exitCommand;
            }
        }

        /// <summary>
        /// Only a null argument closes the main window; any non-null command parameter leaves it
        /// open.
        /// </summary>
        private void ExecuteExitCommand(object argument)
        {
            if (argument == null && App.Current != null && App.Current.MainWindow != null)
            {
                App.Current.MainWindow.Close();
            }
        }

        private bool CanExecuteExitCommand(object argument)
        {
            return true;
        }
        #endregion

        #region OpenProjectView Command

        /// <summary>
        /// The open state comes from whether the view model is in Tools, not from the shell. It
        /// therefore stays accurate only while Tools is kept in step with the docked panes, which
        /// NotifyCloseViewFor does for panes closed elsewhere.
        /// </summary>
        public bool IsProjectViewOpen
        {
            get { return Tools.Contains(_projectViewModel); }
        }

        private DelegateCommand<object> _openProjectViewCommand;
        public DelegateCommand<object> OpenProjectViewCommand
        {
            get
            {
                if (_openProjectViewCommand == null)
                {
                    _openProjectViewCommand = new DelegateCommand<object>(ExecuteOpenProjectViewCommand);
                }
                return _openProjectViewCommand;
            }
        }

        /// <summary>
        /// Works as a toggle: if the project view model is not in Tools, it is added and docked on
        /// the left; otherwise it is removed and closed. The flag and collection notifications are
        /// raised afterwards so bound menu checks refresh. RestoreDocumentsAndTools depends on this
        /// toggle opening the view only when it is missing.
        /// </summary>
        private void ExecuteOpenProjectViewCommand(object argument)
        {
            if (!Tools.Contains(_projectViewModel))
            {
                Tools.Add(_projectViewModel);
                Shell.Open(_projectViewModel, ViewsPaneLocation.Left, true);
            }
            else
            {
                Tools.Remove(_projectViewModel);
                Shell.Close(_projectViewModel);
            }
            OnPropertyChanged("IsProjectViewOpen");
            OnPropertyChanged("Tools");
            OpenProjectViewCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region OpenConfigurationBrowseView Command

        public bool IsConfigBrowseViewOpen
        {
            get { return Documents.Contains(_configurationBrowseViewModel); }
        }

        private DelegateCommand<object> _openConfigurationBrowseViewCommand;
        public DelegateCommand<object> OpenConfigurationBrowseViewCommand
        {
            get
            {
                if (_openConfigurationBrowseViewCommand == null)
                {
                    _openConfigurationBrowseViewCommand = new DelegateCommand<object>(ExecuteOpenConfigurationBrowseViewCommand);
                }
                return _openConfigurationBrowseViewCommand;
            }
        }

        /// <summary>
        /// Same toggle pattern as the project view, except that the configuration browse view is
        /// kept in Documents and opens in the document area.
        /// </summary>
        private void ExecuteOpenConfigurationBrowseViewCommand(object argument)
        {
            if (!Documents.Contains(_configurationBrowseViewModel))
            {
                Documents.Add(_configurationBrowseViewModel);
                Shell.Open(_configurationBrowseViewModel, ViewsPaneLocation.Document, true);
            }
            else
            {
                Documents.Remove(_configurationBrowseViewModel);
                Shell.Close(_configurationBrowseViewModel);
            }
            OnPropertyChanged("IsConfigBrowseViewOpen");
            OnPropertyChanged("Documents");
            OpenConfigurationBrowseViewCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region OpenDataAccessDocumentView Command

        public bool IsDataAccessViewOpen
        {
            get { return Documents.Contains(_dataAccessViewModel); }
        }

        private DelegateCommand<object> _openDataAccessDocumentViewCommand;
        public DelegateCommand<object> OpenDataAccessDocumentViewCommand
        {
            get
            {
                if (_openDataAccessDocumentViewCommand == null)
                {
                    _openDataAccessDocumentViewCommand = new DelegateCommand<object>(ExecuteOpenDataAccessDocumentViewCommand);
                }
                return _openDataAccessDocumentViewCommand;
            }
        }

        /// <summary>
        /// Toggles the data access document in Documents. Its view model also holds a reference to
        /// the properties view model, which is given to it in InitializeViews.
        /// </summary>
        private void ExecuteOpenDataAccessDocumentViewCommand(object argument)
        {
            if (!Documents.Contains(_dataAccessViewModel))
            {
                Documents.Add(_dataAccessViewModel);
                Shell.Open(_dataAccessViewModel, ViewsPaneLocation.Document, true);
            }
            else
            {
                Documents.Remove(_dataAccessViewModel);
                Shell.Close(_dataAccessViewModel);
            }
            OnPropertyChanged("IsDataAccessViewOpen");
            OnPropertyChanged("Documents");
            OpenDataAccessDocumentViewCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region OpenPropertiesView Command

        public bool IsPropertiesViewOpen
        {
            get { return Tools.Contains(_propertiesViewModel); }
        }

        private DelegateCommand<object> _openPropertiesViewCommand;
        public DelegateCommand<object> OpenPropertiesViewCommand
        {
            get
            {
                if (_openPropertiesViewCommand == null)
                {
                    _openPropertiesViewCommand = new DelegateCommand<object>(ExecuteOpenPropertiesViewCommand);
                }
                return _openPropertiesViewCommand;
            }
        }

        /// <summary>
        /// Toggles the properties pane in Tools and docks it on the right side.
        /// </summary>
        private void ExecuteOpenPropertiesViewCommand(object argument)
        {
            if (!Tools.Contains(_propertiesViewModel))
            {
                Tools.Add(_propertiesViewModel);
                Shell.Open(_propertiesViewModel, ViewsPaneLocation.Right, true);
            }
            else
            {
                Tools.Remove(_propertiesViewModel);
                Shell.Close(_propertiesViewModel);
            }
            OnPropertyChanged("IsPropertiesViewOpen");
            OnPropertyChanged("Tools");
        }
        #endregion

        #region OpenMessageLogView Command

        public bool IsMessageViewOpen
        {
            get { return Tools.Contains(_messageLogViewModel); }
        }

        private DelegateCommand<object> _openMessageLogViewCommand;
        public DelegateCommand<object> OpenMessageLogViewCommand
        {
            get
            {
                if (_openMessageLogViewCommand == null)
                {
                    _openMessageLogViewCommand = new DelegateCommand<object>(ExecuteOpenMessageLogViewCommand);
                }
                return _openMessageLogViewCommand;
            }
        }

        /// <summary>
        /// IsCloseMessageLogView is updated before the view model is added or removed and before
        /// Shell opens or closes it. The message log view model therefore already reflects the new
        /// state when the shell acts on it.
        /// </summary>
        private void ExecuteOpenMessageLogViewCommand(object argument)
        {
            if (!Tools.Contains(_messageLogViewModel))
            {
                _messageLogViewModel.IsCloseMessageLogView = false;
                Tools.Add(_messageLogViewModel);
                Shell.Open(_messageLogViewModel, ViewsPaneLocation.Bottom, true);
            }
            else
            {
                _messageLogViewModel.IsCloseMessageLogView = true;
                Tools.Remove(_messageLogViewModel);
                Shell.Close(_messageLogViewModel);
            }
            OnPropertyChanged("IsMessageViewOpen");
            OnPropertyChanged("Tools");
        }
        #endregion

        #region OpenValuesLogView Command

        public bool IsDataChangesViewOpen
        {
            get { return Documents.Contains(_valuesLogViewModel); }
        }

        private DelegateCommand<object> _openValuesLogViewCommand;
        public DelegateCommand<object> OpenValuesLogViewCommand
        {
            get
            {
                if (_openValuesLogViewCommand == null)
                {
                    _openValuesLogViewCommand = new DelegateCommand<object>(ExecuteOpenValuesLogViewCommand);
                }
                return _openValuesLogViewCommand;
            }
        }

        /// <summary>
        /// InitializeViews creates the values log view model but does not put it in Documents, so
        /// the first run of this toggle opens it rather than closing it.
        /// </summary>
        private void ExecuteOpenValuesLogViewCommand(object argument)
        {
            if (!Documents.Contains(_valuesLogViewModel))
            {
                Documents.Add(_valuesLogViewModel);
                Shell.Open(_valuesLogViewModel, ViewsPaneLocation.Document, true);
            }
            else
            {
                Documents.Remove(_valuesLogViewModel);
                Shell.Close(_valuesLogViewModel);
            }
            OnPropertyChanged("IsDataChangesViewOpen");
            OnPropertyChanged("Documents");
            OpenValuesLogViewCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region OpenEventsView Command

        public bool IsEventsViewOpen
        {
            get { return Documents.Contains(_eventsLogViewModel); }
        }

        private DelegateCommand<object> _openEventsLogViewCommand;
        public DelegateCommand<object> OpenEventsLogViewCommand
        {
            get
            {
                if (_openEventsLogViewCommand == null)
                {
                    _openEventsLogViewCommand = new DelegateCommand<object>(ExecuteOpenEventsLogViewCommand);
                }
                return _openEventsLogViewCommand;
            }
        }

        /// <summary>
        /// The load-completed handler also calls this directly when a loaded project contains event
        /// items and the events view is not yet open.
        /// </summary>
        private void ExecuteOpenEventsLogViewCommand(object argument)
        {
            if (!Documents.Contains(_eventsLogViewModel))
            {
                Documents.Add(_eventsLogViewModel);
                Shell.Open(_eventsLogViewModel, ViewsPaneLocation.Document, true);
            }
            else
            {
                Documents.Remove(_eventsLogViewModel);
                Shell.Close(_eventsLogViewModel);
            }
            OnPropertyChanged("IsEventsViewOpen");
            OnPropertyChanged("Documents");
            OpenEventsLogViewCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region CertificatesManagementView Command
        private DelegateCommand<object> _certificatesManagementViewCommand;
        public DelegateCommand<object> CertificatesManagementViewCommand
        {
            get
            {
                if (_certificatesManagementViewCommand == null)
                {
                    _certificatesManagementViewCommand = new DelegateCommand<object>(ExecuteCertificatesManagementViewCommand, CanExecuteCertificatesManagementViewCommand);
                }
                return _certificatesManagementViewCommand;
            }
        }

        /// <summary>
        /// Shows the certificate management window modally over the main window and gives its view
        /// model a back-reference to this shell view model. The cast requires that ViewModel to
        /// implement ICertificatesManagementViewModel. HelpProvider.HelpKeyword is switched before
        /// the window is created and keeps that value after the window closes.
        /// </summary>
        private void ExecuteCertificatesManagementViewCommand(object argument)
        {
            HelpProvider.HelpKeyword = "Certificates Management";
            var certificatesManagementView = new CertificatesManagementView()
            {
                Owner = App.Current.MainWindow
            };
            ((ICertificatesManagementViewModel)certificatesManagementView.ViewModel).ShellViewModel = this;
            certificatesManagementView.ShowDialog();
        }

        bool CanExecuteCertificatesManagementViewCommand(object argument)
        {
            return true;
        }
        #endregion

        #region ApplicationSettingsManagementView Command
        private DelegateCommand<object> _applicationSettingsManagementViewCommand;
        public DelegateCommand<object> ApplicationSettingsManagementViewCommand
        {
            get
            {
                if (_applicationSettingsManagementViewCommand == null)
                {
                    _applicationSettingsManagementViewCommand = new DelegateCommand<object>(ExecuteApplicationSettingsManagementViewCommand, CanExecuteApplicationSettingsManagementViewCommand);
                }
                return _applicationSettingsManagementViewCommand;
            }
        }
        /// <summary>
        /// Shows the application settings window modally with the main window as owner, after
        /// pointing HelpProvider.HelpKeyword at the settings topic.
        /// </summary>
        private void ExecuteApplicationSettingsManagementViewCommand(object argument)
        {
            HelpProvider.HelpKeyword = "Application Settings";
            var view = new ApplicationSettingsManagementView();
            view.Owner = App.Current.MainWindow;
            view.ShowDialog();
        }

        bool CanExecuteApplicationSettingsManagementViewCommand(object argument)
        {
            return true;
        }
        #endregion

        #region CancelBusyIndicatorCommand
        private DelegateCommand<object> _cancelBusyIndicatorCommand;
        public DelegateCommand<object> CancelBusyIndicatorCommand
        {
            get
            {
                if (_cancelBusyIndicatorCommand == null)
                {
                    _cancelBusyIndicatorCommand = new DelegateCommand<object>(ExecuteCancelBusyIndicatorCommand, CanExecuteCancelBusyIndicatorCommand);
                }
                return _cancelBusyIndicatorCommand;
            }
        }

        /// <summary>
        /// Passes this view model as the source of the cancel request. CanExecute allows this only
        /// while the service exists and ShowCancelOnBusy is set, and
        /// BusySpinnerControlService_PropertyChanged refreshes that check.
        /// </summary>
        private void ExecuteCancelBusyIndicatorCommand(object argument)
        {
            _busySpinnerControlService.OnCancelProcesses(this);
        }

        private bool CanExecuteCancelBusyIndicatorCommand(object argument)
        {
            return (_busySpinnerControlService != null && _busySpinnerControlService.ShowCancelOnBusy);
        }
        #endregion

        /// <summary>
        /// Brings back the five panes that InitializeViews opens by default. Each toggle runs only
        /// when its view model is missing from Tools or Documents, because running it while the
        /// view model is present would close the pane. The values and events logs are not part of
        /// this set.
        /// </summary>
        public void RestoreDocumentsAndTools()
        {
            if (!Tools.Contains(_projectViewModel))
                OpenProjectViewCommand.Execute(null);
            if (!Tools.Contains(_messageLogViewModel))
                OpenMessageLogViewCommand.Execute(null);
            if (!Tools.Contains(_propertiesViewModel))
                OpenPropertiesViewCommand.Execute(null);
            if (!Documents.Contains(_configurationBrowseViewModel))
                OpenConfigurationBrowseViewCommand.Execute(null);
            if (!Documents.Contains(_dataAccessViewModel))
                OpenDataAccessDocumentViewCommand.Execute(null);
        }

        #region ShowAboutBox Command

        private DelegateCommand<object> _showAboutBoxCommand;
        public DelegateCommand<object> ShowAboutBoxCommand
        {
            get
            {
                if (_showAboutBoxCommand == null)
                {
                    _showAboutBoxCommand = new DelegateCommand<object>(ExecuteShowAboutBoxCommand, CanExecuteShowAboutBoxCommand);
                }
                return _showAboutBoxCommand;
            }
        }

        /// <summary>
        /// Saves the current help keyword and restores it around the modal about box, so the topic
        /// that was active before the dialog applies again afterwards.
        /// </summary>
        void ExecuteShowAboutBoxCommand(object argument)
        {
            var oldHelpKeyWord = HelpProvider.HelpKeyword;
            HelpProvider.HelpKeyword = "Introduction";
            var view = new AboutBoxView();
            view.Owner = App.Current.MainWindow;
            view.ShowDialog();
            HelpProvider.HelpKeyword = oldHelpKeyWord;
        }

        bool CanExecuteShowAboutBoxCommand(object argument)
        {
            return true;
        }
        #endregion

        #region ShowHelpTopic Command

        private DelegateCommand<object> _showHelpCommand;
        public DelegateCommand<object> ShowHelpCommand
        {
            get
            {
                if (_showHelpCommand == null)
                {
                    _showHelpCommand = new DelegateCommand<object>(ExecuteShowHelpCommand, CanExecuteShowHelpCommand);
                }
                return _showHelpCommand;
            }
        }

        /// <summary>
        /// Sets the help keyword to the introduction topic before showing the help file, which
        /// replaces any keyword left by an earlier dialog.
        /// </summary>
        void ExecuteShowHelpCommand(object argument)
        {
            HelpProvider.HelpKeyword = "Introduction";
            HelpProvider.ShowHelpFile();
        }

        bool CanExecuteShowHelpCommand(object argument)
        {
            return true;
        }
        #endregion

        #endregion

        /// <summary>
        /// Most recently used path comes first. Opening and saving remove any existing copy of the
        /// path and insert it at index 0, and SaveRecentlyUsedProjects trims the tail when writing.
        /// </summary>
        public ObservableCollection<String> RecentlyProjects { get; set; }

        /// <summary>
        /// Tools holds the project, message log and properties panes; Documents holds the
        /// document-area panes. Every Is...ViewOpen property reports membership in one of these
        /// collections. Both are created on first access, so they are never null.
        /// </summary>
        public ObservableCollection<INotifyPropertyChanged> Tools
        {
            get
            {
                if (_tools == null)
                {
                    _tools = new ObservableCollection<INotifyPropertyChanged>();
                }
                return _tools;
            }
            set
            {
                _tools = value;
                OnPropertyChanged("Tools");
            }
        }

        private ObservableCollection<INotifyPropertyChanged> _tools;

        public ObservableCollection<INotifyPropertyChanged> Documents
        {
            get
            {
                if (_documents == null)
                {
                    _documents = new ObservableCollection<INotifyPropertyChanged>();
                }
                return _documents;
            }
            set
            {
                _documents = value;
                OnPropertyChanged("Documents");
            }
        }

        public string LastExportCertificateDirectory
        {
            get;
            set;
        }


        #region initializing the application
        /// <summary>
        /// Order matters. InitializeViews creates ProjectStructure, which
        /// ProjectCommands.InitializeGlobalComands then receives. Reading BusySpinnerControlService
        /// ensures its backing field exists before OpenProject uses it.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitializeViews();
            BusySpinnerControlService.PropertyChanged += BusySpinnerControlService_PropertyChanged;
            ProjectCommands.InitializeGlobalComands(ProjectStructure);
        }

        /// <summary>
        /// Every child view model shares the single ProjectStructure created first. Its placeholder
        /// title is the value SaveProject compares against to decide whether to ask for a file
        /// name.
        /// </summary>
        void InitializeViews()
        {
            ProjectStructure = new ProjectStructure();
            ProjectStructure.ProjectTitle = "<Project name>";

            // Gets the same spinner service instance that OpenProject and the cancel command use.
            _configurationBrowseViewModel = new ConfigurationBrowseViewModel
            {
                ProjectStructure = ProjectStructure,
                BusySpinnerControlService = BusySpinnerControlService,
                ShellViewModel = this
            };
            _configurationBrowseViewModel.Initialize();
            _configurationBrowseViewModel.CloseViewRequested += ConfigurationBrowseViewModel_CloseViewRequested;
            _projectViewModel = new ProjectViewModel
            {
                ProjectStructure = ProjectStructure, ShellViewModel = this
            };
            _projectViewModel.Initialize();
            _projectViewModel.CloseViewRequested += ProjectViewModel_CloseViewRequested;

            _messageLogViewModel = new MessageLogViewModel
            {
                ProjectStructure = ProjectStructure
            };
            _messageLogViewModel.CloseViewRequested += MessageLogViewModel_CloseViewRequested;


            // Created before the data access view model, because that one receives a reference to
            // it.
            _propertiesViewModel = new PropertiesViewModel
            {
                ProjectStructure = ProjectStructure,DialogService = DialogService, ShellViewModel = this
            };
            _propertiesViewModel.Initialize();
            _propertiesViewModel.CloseViewRequested += PropertiesViewModel_CloseViewRequested;

            _dataAccessViewModel = new DataAccessDocumentViewModel
            {
                ProjectStructure = ProjectStructure, 
                PropertiesViewModel = _propertiesViewModel,
                ShellViewModel = this
            };
            _dataAccessViewModel.Initialize();
            _dataAccessViewModel.CloseViewRequested += DataAccessViewModel_CloseViewRequested;

            // The values and events log view models are created here but not added to Documents or
            // opened; their toggle commands open them on demand.
            _valuesLogViewModel = new ValuesLogViewModel
            {
                ProjectStructure = ProjectStructure,
                ShellViewModel = this
            };
            _valuesLogViewModel.CloseViewRequested += ValuesLogViewModel_CloseViewRequested;

            _eventsLogViewModel = new EventsLogViewModel
            {
                ProjectStructure = ProjectStructure,
                ShellViewModel = this
            };
            _eventsLogViewModel.CloseViewRequested += EventsLogViewModel_CloseViewRequested;

            // From this point on, every certificate validation raised by the OPC UA application's
            // validator goes through Application_CertificateValidation.
            ApplicationManagement.Application.Configuration.CertificateValidator.CertificateValidation += new CertificateValidationEventHandler(Application_CertificateValidation);

            // The collections are filled before the Shell.Open calls, so the Is...ViewOpen flags
            // already report these panes as open. ViewsAreOpenPropertiesChanges then refreshes the
            // bindings.
            Tools.Add(_projectViewModel);
            Tools.Add(_messageLogViewModel);
            Tools.Add(_propertiesViewModel);
            Documents.Add(_configurationBrowseViewModel);
            Documents.Add(_dataAccessViewModel);


            Shell.Open(_messageLogViewModel, ViewsPaneLocation.Bottom, true);
            Shell.Open(_projectViewModel, ViewsPaneLocation.Left, true);
            Shell.Open(_propertiesViewModel, ViewsPaneLocation.Right, true);
            Shell.Open(_configurationBrowseViewModel, ViewsPaneLocation.Document, true);
            Shell.Open(_dataAccessViewModel, ViewsPaneLocation.Document, true);

            ViewsAreOpenPropertiesChanges();
        }

        /// <summary>
        /// Any property change on the spinner service is forwarded as a change of the whole service
        /// property. It also re-evaluates the cancel command, whose CanExecute depends on
        /// ShowCancelOnBusy.
        /// </summary>
        void BusySpinnerControlService_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("BusySpinnerControlService");
            CancelBusyIndicatorCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Raises change notifications for all seven open-state flags at once. It is used after
        /// changes that did not go through the individual toggle commands.
        /// </summary>
        public void ViewsAreOpenPropertiesChanges()
        {
            OnPropertyChanged("IsDataAccessViewOpen");
            OnPropertyChanged("IsDataChangesViewOpen");
            OnPropertyChanged("IsMessageViewOpen");
            OnPropertyChanged("IsEventsViewOpen");
            OnPropertyChanged("IsPropertiesViewOpen");
            OnPropertyChanged("IsProjectViewOpen");
            OnPropertyChanged("IsConfigBrowseViewOpen");
        }

        /// <summary>
        /// Keeps Tools and Documents in step when a pane is closed outside the toggle commands. A
        /// view model that is in neither collection only triggers the flag refresh.
        /// </summary>
        public void NotifyCloseViewFor(IViewModel viewModel)
        {
            if (Tools.Contains(viewModel))
            {
                Tools.Remove(viewModel);
                OnPropertyChanged("Tools");
            }
            if (Documents.Contains(viewModel))
            {
                Documents.Remove(viewModel);
                OnPropertyChanged("Documents");
            }
            ViewsAreOpenPropertiesChanges();
        }

        #endregion
        /// <summary>
        /// Saves the application's user settings through the standard .NET settings Save call.
        /// </summary>
        public void SaveClientSettings()
        {
            dataFEEDOpcUaClient.Properties.Settings.Default.Save();
        }
        #region project structure

        /// <summary>
        /// RecentlyProjects is created before the file is read, so it is non-null even when the
        /// file is missing or cannot be parsed. A parse error is logged and leaves the list empty.
        /// Each Name element under the root is inserted at index 0, so the last element in the file
        /// ends up first in the list.
        /// </summary>
        void LoadRecentlyUsedProjects()
        {
            try
            {
                RecentlyProjects = new ObservableCollection<String>();

                if (File.Exists(ApplicationManagement.FilePathRecentlyUsedProjectsPath))
                {
                    var doc = XDocument.Load(ApplicationManagement.FilePathRecentlyUsedProjectsPath);
                    var list = doc.Root.Elements("Name").Select(element => element.Value).ToList();

                    RecentlyProjects.Clear();
                    foreach (var item in list)
                    {
                        RecentlyProjects.Insert(0, item);
                    }
                }
            }
            catch (Exception error)
            {
                ApplicationManagement.Log(TraceMasks.Error, "ShellViewModel.InitializeRecentlyProjects", error.Message, error);
            }
        }

        /// <summary>
        /// If the file does not exist yet, creates its folder and an empty file, then overwrites it
        /// with a RecentUsedProjects root holding one Name element per entry, in list order. Only
        /// one entry is trimmed per call; each caller inserts a single path first, so a list of 6
        /// drops its last item and 5 are written. Exceptions are not caught here and reach the
        /// caller's handler.
        /// </summary>
        void SaveRecentlyUsedProjects()
        {
            if (!File.Exists(ApplicationManagement.FilePathRecentlyUsedProjectsPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ApplicationManagement.FilePathRecentlyUsedProjectsPath));
                var stream = new FileStream(ApplicationManagement.FilePathRecentlyUsedProjectsPath, FileMode.OpenOrCreate, FileAccess.Write);
                stream.Close();
                stream.Dispose();
            }

            if (RecentlyProjects.Count > 5)
            {
                RecentlyProjects.Remove(RecentlyProjects[RecentlyProjects.Count - 1]);
            }

            var xDocument = new XDocument(
                new XElement(
                    "RecentUsedProjects",
                    from dir in RecentlyProjects.ToArray()
                    select new XElement("Name", dir)
                )
                );

            xDocument.Save(ApplicationManagement.FilePathRecentlyUsedProjectsPath);
        }
        #endregion

        #region certificates

        /// <summary>
        /// Dispatcher.Invoke runs the approval dialog synchronously on the UI thread, whatever
        /// thread raised the event, and waits until it closes, so e.Accept is set before the
        /// handler returns. If the dialog is cancelled or closed without a result, e.Accept keeps
        /// the value the validator gave it. AlwaysAccept both accepts the certificate and adds it
        /// to the trusted peer store; AcceptOnce only accepts it this time.
        /// </summary>
        private void Application_CertificateValidation(CertificateValidator sender, CertificateValidationEventArgs e)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    IView<ICertificateApprovalViewModel> view = new CertificateApprovalView();
                    view.ViewModel.Message = e.Certificate.ToString();
                    var win = view as Window;
                    if (view != null)
                    {
                        // BeginEdit is called before ShowDialog, and the chosen option is read
                        // from the view model only when the dialog result is true.
                        view.ViewModel.BeginEdit();
                        win.ShowDialog();

                        if (win.DialogResult.HasValue)
                        {
                            if (win.DialogResult.Value)
                            {
                                var certificateValidationOption = view.ViewModel.SelectedCertificateApproval;
                                e.Accept = certificateValidationOption == CertificateValidationOption.AlwaysAccept
                                           || certificateValidationOption == CertificateValidationOption.AcceptOnce;
                                if (certificateValidationOption == CertificateValidationOption.AlwaysAccept)
                                {
                                    AddCertificateToTrustStore(e.Certificate);
                                }
                            }
                        }
                    }
                }));
            }
            catch (Exception e2)
            {
                ApplicationManagement.Log(TraceMasks.Error, "SessionConnectViewModel", e2.Message, e2);
            }
        }

        /// <summary>
        /// Add selected certificate in Opc Configuration TrustedStore
        /// </summary>
        /// <param name="certificate">certificate that should be register to Trusted Store</param>
        private void AddCertificateToTrustStore(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            try
            {
                // Opens the trusted peer store named in the application's security configuration.
                // Wait blocks until the asynchronous add finishes, so the log entry follows the
                // actual addition. Failures, including those surfaced by Wait, are logged and do
                // not propagate to the validation handler.
                var trustStore = ApplicationManagement.Application.Configuration.SecurityConfiguration.TrustedPeerCertificates.OpenStore();
                if (trustStore != null)
                {
                    trustStore.Add(certificate).Wait();
                    string textMessage = String.Format("Certificate with SubjectName \"{0}\" added to Trusted Store", certificate.Subject);
                    ApplicationManagement.Log(TraceMasks.Information, "AddCertificateToStore", textMessage);
                }
            }
            catch (Exception e)
            {
                ApplicationManagement.Log(TraceMasks.Error, "AddCertificateToTrustStore", e.Message, e);
            }
        }


        #endregion

        #region project operations

        /// <summary>
        /// Returns true when the project was closed or there was none. It returns false when the
        /// user chose Cancel, when the save after Yes failed or its dialog was cancelled, or when
        /// any exception occurred. Choosing No discards unsaved changes. After closing, the
        /// selection is replaced with an empty list, the properties pane source is cleared and the
        /// project commands re-evaluate CanExecute.
        /// </summary>
        public bool CloseProject()
        {
            try
            {
                if (ProjectStructure != null)
                {
                    if (ProjectStructure.ProjectIsModified)
                    {
                        var result = DialogService.ShowMessageBoxConfirmYesNoCancel(ResTexts.CloseProjectConfirmationQuestion, ResTexts.CloseProjectConfirmationHeader);
                        if (result == DialogResult.Cancel)
                        {
                            return false;
                        }
                        if (result == DialogResult.Yes)
                        {
                            var res = SaveProject(false);
                            if (!res)
                                return false;
                        }
                    }
                    ProjectStructure.RemoveOldProject();
                    ProjectStructure.Select(this, new List<BaseDisplayItem>());
                    PropertiesViewModel.Source = null;
                    ProjectCommands.RaiseCanExecuteChanged();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Runs a backgroundworker which loads the project file
        /// </summary>
        /// <param name="filePath">the path to the file</param>
        public void OpenProject(string filePath)
        {
            // Requires Initialize to have run, so that the spinner service field exists. The
            // spinner is shown without a cancel button for the whole load and is hidden again only
            // in the finally block of the completed handler. Because the worker is started from
            // the UI thread, RunWorkerCompleted is raised back on that thread.
            try
            {
                var bw = new BackgroundWorker();
                bw.DoWork += BackgroundWorker_LoadProjectData;
                bw.RunWorkerCompleted += BackgroundWorker_LoadProjectDataCompleted;
                _busySpinnerControlService.SetBusyMessage(BusyIndicatorMessageType.DefaultProcessing);
                _busySpinnerControlService.ShowCancelOnBusy = false;
                _busySpinnerControlService.IsBusy = true;
                var arg = filePath;
                bw.RunWorkerAsync(arg);
            }
            catch (Exception error)
            {
                ApplicationManagement.Log(TraceMasks.Error, "ShellViewModel.OpenProject", "Open project error: " + error.Message, error);
            }
        }

        /// <summary>
        /// Processes the file on a thread different as the speration
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event arguments (the path of the file)</param>
        void BackgroundWorker_LoadProjectData(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. On success, the path is stored in _projectFilePath and the
            // loader's return value becomes e.Result. On an exception, the result is null,
            // _projectFilePath keeps its earlier value, and the error is reported to the log and
            // the status bar.
            try
            {
                var filePath = e.Argument as string;
                var data = ProjectLoader.Load(filePath);

                if (data != null)
                {
                    string text = String.Format("Project loaded from {0}", filePath);
                    ApplicationManagement.Log(TraceMasks.Information, "ShellViewModel.BackgroundWorker_LoadProjectDataCompleted", text);
                }

                _projectFilePath = filePath;
                e.Result = data;
            }
            catch (Exception error)
            {
                e.Result = null;
                ApplicationManagement.Log(TraceMasks.Error, "ShellViewModel.OpenProject", "Open project error: " + error.Message, error);

                PropertiesViewModel.UpdateStatusBar(TraceMasks.Error, String.Format("Open project error: {0}", error.Message));
            }
        }

        /// <summary>
        /// Loads the of the file in the model, and refreshes the sessions
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event data</param>
        void BackgroundWorker_LoadProjectDataCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Takes the session list produced by the worker and loads it into ProjectStructure
            // together with the stored path. It then updates and saves the recent list and selects
            // the first session, if there is one. The busy spinner is cleared in finally,
            // whichever path is taken.
            try
            {
                var data = e.Result as List<SessionDisplayItem>;

                ProjectStructure.LoadProject(_projectFilePath, data);

                if (data != null)
                {
                    // Finds the first session that has any subscription with at least one
                    // EventItemDisplayItem child. For example, one event item inside a session's
                    // second subscription is enough to open the events log.
                    var eventItem = data.FirstOrDefault(t => t.Subscriptions.FirstOrDefault(s => s.ChildrenItems.FirstOrDefault(m => m is EventItemDisplayItem) != null) != null);
                    // if there is a at last one event item
                    if (eventItem != null && !IsEventsViewOpen)
                    {
                        ExecuteOpenEventsLogViewCommand(null);
                    }
                }

                //add in the list of recently used projecs
                if (RecentlyProjects.Contains(_projectFilePath))
                {
                    RecentlyProjects.Remove(_projectFilePath);
                }
                // Together with the removal above, this keeps each path once. For example,
                // reopening A with [B, A, C] gives [A, B, C], while opening a new D gives [D, B,
                // A, C].
                RecentlyProjects.Insert(0, _projectFilePath);

                SaveRecentlyUsedProjects();

                //select the first item
                if (ProjectStructure.Sessions.Count > 0)
                {
                    ProjectStructure.Sessions[0].IsSelected = true;
                    ProjectStructure.Select(this, ProjectStructure.Sessions[0]);
                }
            }
            catch (Exception error)
            {
                ApplicationManagement.Log(TraceMasks.Error, "OpenProject error: ", error.Message, error);
            }
            finally
            {
                _busySpinnerControlService.IsBusy = false;
            }
        }

        /// <summary>
        /// Save the project structure in a file
        /// </summary>
        /// <param name="rename">if true a dialog is opened to choose the name for the project</param>
        /// <returns>true if successful</returns>
        bool SaveProject(bool rename)
        {
            // A file dialog is shown when rename is true or the title is still the placeholder
            // from InitializeViews. The suggested name comes from
            // ApplicationManagement.ProjectName, with the default project extension. Otherwise the
            // stored _projectFilePath is reused. A successful save updates _projectFilePath and
            // moves the path to the top of the recent list before saving that list.
            try
            {
                string filePath;
                if (rename || ProjectStructure.ProjectTitle == "<Project name>")
                {
                    var descriptor = new FileDialogDescriptor();
                    descriptor.DefaultExt = ApplicationManagement.DefaultProjectFileExtension;
                    descriptor.FileName = ApplicationManagement.ProjectName;
                    descriptor.Filter = ResTexts.OpenProjectDialgFilter;
                    descriptor.Title = ResTexts.MainSaveAsIodDialgTlt;
                    if (DialogService.ShowSaveFileDialog(descriptor) == false)
                        return false;

                    filePath = descriptor.FileName;
                }
                else
                {
                    filePath = _projectFilePath;
                }

                ProjectStructure.Save(filePath);
                var text = String.Format("Project successfully saved to file '{0}'", filePath);
                ApplicationManagement.Log(TraceMasks.Information, "ShellViewModel.SaveProject", text);
                _projectFilePath = filePath;

                //add in the list of recently used projecs
                if (RecentlyProjects.Contains(filePath))
                {
                    RecentlyProjects.Remove(filePath);
                }
                RecentlyProjects.Insert(0, filePath);

                SaveRecentlyUsedProjects();

            }
            catch (Exception error)
            {
                ApplicationManagement.Log(TraceMasks.Error, "ShellViewModel.SaveProject", "Save error: " + error.Message, error);
                return false;
            }
            // Returns false when the user cancels the save dialog or when saving fails.
            // CloseProject relies on this to abort closing.
            return true;
        }

        #endregion

        #region event handlers
        /// <summary>
        /// Each CloseViewRequested handler only re-raises one open-state flag. That flag is
        /// recomputed from Tools or Documents, so it changes only once the view model has been
        /// removed from there, for example by NotifyCloseViewFor.
        /// </summary>
        void EventsLogViewModel_CloseViewRequested(object sender, EventArgs e)
        {
            OnPropertyChanged("IsEventsViewOpen");
        }

        void PropertiesViewModel_CloseViewRequested(object sender, EventArgs e)
        {
            OnPropertyChanged("IsPropertiesViewOpen");
        }

        void DataAccessViewModel_CloseViewRequested(object sender, EventArgs e)
        {
            OnPropertyChanged("IsDataAccessViewOpen");
        }

        void ValuesLogViewModel_CloseViewRequested(object sender, EventArgs e)
        {
            OnPropertyChanged("IsDataChangesViewOpen");
        }

        void ConfigurationBrowseViewModel_CloseViewRequested(object sender, EventArgs e)
        {
            OnPropertyChanged("IsConfigBrowseViewOpen");
        }

        void ProjectViewModel_CloseViewRequested(object sender, EventArgs e)
        {
            OnPropertyChanged("IsProjectViewOpen");
        }

        void MessageLogViewModel_CloseViewRequested(object sender, EventArgs e)
        {
            OnPropertyChanged("IsMessageViewOpen");
        }
        #endregion
    }
}
