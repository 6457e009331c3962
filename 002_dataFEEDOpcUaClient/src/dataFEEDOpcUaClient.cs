using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using Infragistics.Windows.DockManager;
using Infragistics.Windows.DockManager.Events;
using Opc.Ua;
using Softing.Opc.Client.ConfigurationBrowse;
using Softing.Opc.Client.Interfaces.ViewModel;
using Softing.Opc.Client.Model;
using Softing.Opc.Client.Model.Implementations;
using Softing.Opc.Client.UIModel.MVVM;

namespace dataFEEDOpcUaClient
{
    public partial class SoftingSplash : Window
    {
        public string Caption
        {
            get
            {
                return dataFEEDOpcUaClient.Resources.ResTexts.ShellTitle;
            }
        }

        public SoftingSplash()
        {
            this.InitializeComponent();
            base.DataContext = this;
        }
    }

    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                SoftingSplash softingSplash = new SoftingSplash();
                softingSplash.Show();
                base.OnStartup(e);
                ApplicationManagement.InitializeSimpleApi();
                Shell shell = new Shell();
                ApplicationManagement.ActivateLicense();
                Application.Current.MainWindow = shell;
                softingSplash.Close();
                Application.Current.MainWindow.Show();
                if (e.Args.Length != 0)
                {
                    shell.ShellViewModel.OpenProject(e.Args[0]);
                }
                this.ShutdownMode = ShutdownMode.OnMainWindowClose;
            }
            catch (UnauthorizedAccessException)
            {
                this.Shutdown();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
                this.Shutdown();
            }
        }
    }

    public partial class Shell : Window, IShell
    {
        public Shell()
        {
            this.InitializeComponent();
            this.ShellViewModel = new ShellViewModel();
            ((ShellViewModel)this.ShellViewModel).Shell = this;
            this.ShellViewModel.Initialize();
            base.DataContext = this.ShellViewModel;
            base.Loaded += this.OnLoaded;
            this.Closing += this.CancelEventHandler;
        }

        public void ActivateFirstDocument()
        {
            DocumentContentHost documentContentHost = this.dockManager.Content as DocumentContentHost;
            if (documentContentHost != null)
            {
                List<ContentPane> list = documentContentHost.Panes.ToList<SplitPane>().SelectMany((SplitPane x) => from y in x.Panes.OfType<TabGroupPane>()
                    select y).SelectMany((TabGroupPane x) => from y in x.Items.OfType<ContentPane>()
                    select y).ToList<ContentPane>();
                if (list.Count > 0)
                {
                    list[0].Activate();
                }
            }
        }

        public void Open(IViewModel viewModel, ViewsPaneLocation paneLocation, bool isActive)
        {
            ContentPane item = this.PrepareContainerForItem(viewModel);
            switch (paneLocation)
            {
                case ViewsPaneLocation.Top:
                    {
                        ContentPane contentPane = this.tabGroup1.Items.OfType<ContentPane>().FirstOrDefault((ContentPane x) => x.Name == item.Name);
                        if (contentPane != null)
                        {
                            this.tabGroup1.Items.Remove(contentPane);
                        }
                        this.tabGroup1.Items.Add(item);
                        break;
                    }
                case ViewsPaneLocation.Left:
                    if (!this.dockManager.Panes.Contains(this.leftSplitPane))
                    {
                        this.dockManager.Panes.Add(this.leftSplitPane);
                    }
                    {
                        ContentPane contentPane2 = this.LefTabGroupPane.Items.OfType<ContentPane>().FirstOrDefault((ContentPane x) => x.Name == item.Name);
                        if (contentPane2 != null)
                        {
                            this.LefTabGroupPane.Items.Remove(contentPane2);
                        }
                        this.LefTabGroupPane.Items.Add(item);
                        break;
                    }
                case ViewsPaneLocation.Right:
                    if (!this.dockManager.Panes.Contains(this.rightSplitPane))
                    {
                        this.dockManager.Panes.Add(this.rightSplitPane);
                    }
                    {
                        ContentPane contentPane3 = this.RightTabGroupPane.Items.OfType<ContentPane>().FirstOrDefault((ContentPane x) => x.Name == item.Name);
                        if (contentPane3 != null)
                        {
                            this.RightTabGroupPane.Items.Remove(contentPane3);
                        }
                        this.RightTabGroupPane.Items.Add(item);
                        break;
                    }
                case ViewsPaneLocation.Bottom:
                    if (!this.dockManager.Panes.Contains(this.bottomSplitPane))
                    {
                        this.dockManager.Panes.Add(this.bottomSplitPane);
                    }
                    {
                        ContentPane contentPane4 = this.BottomTabGroupPane.Items.OfType<ContentPane>().FirstOrDefault((ContentPane x) => x.Name == item.Name);
                        if (contentPane4 != null)
                        {
                            this.BottomTabGroupPane.Items.Remove(contentPane4);
                        }
                        this.BottomTabGroupPane.Items.Add(item);
                        break;
                    }
            }
            if (isActive)
            {
                item.Activate();
            }
        }

        public void Close(IViewModel viewModel)
        {
            IEnumerable<ContentPane> panes = this.dockManager.GetPanes(PaneNavigationOrder.VisibleOrder);
            if (panes == null)
            {
                return;
            }
            ContentPane contentPane = panes.FirstOrDefault((ContentPane x) => x.Content == viewModel || x.DataContext == viewModel);
            if (contentPane != null)
            {
                contentPane.CloseAction = PaneCloseAction.RemovePane;
                contentPane.ExecuteCommand(ContentPaneCommands.Close);
            }
        }

        public INodeIdPickerViewModel ShowNodeIdPickerForDataType()
        {
            return this.ShowNodeIdPicker("Select Data Type", new NodeId(24u, 0));
        }

        private INodeIdPickerViewModel ShowNodeIdPicker(string title, NodeId startNodeId)
        {
            NodeIdPickerView nodeIdPickerView = new NodeIdPickerView();
            nodeIdPickerView.Title = title;
            NodeIdPickerViewModel nodeIdPickerViewModel = new NodeIdPickerViewModel();
            nodeIdPickerViewModel.StartNodeId = startNodeId;
            nodeIdPickerViewModel.CloseViewRequested += delegate (object s, EventArgs e)
            {
                bool flag = this.ShellViewModel != null && this.ShellViewModel.ProjectStructure != null && this.ShellViewModel.ProjectStructure.SelectedSession != null && this.ShellViewModel.ProjectStructure.SelectedSession.Session != null;
                if (flag)
                {
                    this.ShellViewModel.ProjectStructure.SelectedSession.Session.BrowseDescription =
                        nodeIdPickerViewModel.BrowseOptions;
                }
                nodeIdPickerView.Close();
            };
            nodeIdPickerView.ViewModel = nodeIdPickerViewModel;
            nodeIdPickerViewModel.Initialize(this.ShellViewModel);
            nodeIdPickerView.ShowDialog();
            return (INodeIdPickerViewModel)nodeIdPickerView.ViewModel;
        }

        public IShellViewModel ShellViewModel
        {
            get
            {
                return this._shellViewModel;
            }
            internal set
            {
                this._shellViewModel = (ShellViewModel)value;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.LoadLayout();
        }

        private void CancelEventHandler(object sender, EventArgs e)
        {
            ((CancelEventArgs)e).Cancel = !this.ShellViewModel.CloseProject();
            this.SaveLayout();
        }

        private void RestoreToDefault_Click(object sender, RoutedEventArgs e)
        {
            this.ShellViewModel.RestoreDocumentsAndTools();
            this.RestoreLayoutToDefault();
        }

        private void LoadLayout()
        {
            try
            {
                string filePathLayout = ApplicationManagement.FilePathLayout;
                if (File.Exists(filePathLayout))
                {
                    this.dockManager.Panes.Clear();
                    this.tabGroup1.Items.Clear();
                    using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(filePathLayout)))
                    {
                        stream.Position = 0L;
                        try
                        {
                            this.dockManager.LoadLayout(stream);
                        }
                        catch
                        {
                            this.RestoreLayoutToDefault();
                        }
                    }
                }
                else
                {
                    this.RestoreLayoutToDefault();
                }
                this.ShellViewModel.ViewsAreOpenPropertiesChanges();
            }
            catch (Exception ex)
            {
                ApplicationManagement.Log(TraceMasks.Error, "ShellViewModel.LoadLayout", "Load layout error: " + ex.Message, ex);
            }
        }

        private void RestoreLayoutToDefault()
        {
            try
            {
                bool flag = File.Exists(ApplicationManagement.FilePathLayout);
                if (flag)
                {
                    File.Delete(ApplicationManagement.FilePathLayout);
                }
                this.dockManager.Panes.Clear();
                this.tabGroup1.Items.Clear();
                foreach (ContentPane contentPane in this.dockManager.GetPanes(PaneNavigationOrder.VisibleOrder))
                {
                    contentPane.CloseAction = PaneCloseAction.RemovePane;
                    contentPane.ExecuteCommand(ContentPaneCommands.Close);
                }
                string name = "dataFEEDOpcUaClient.IG.DefaultLayout.xml";
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name))
                {
                    this.dockManager.LoadLayout(stream);
                }
            }
            catch (Exception ex)
            {
                ApplicationManagement.Log(TraceMasks.Error, "Shell.SaveLayout", "Restore layout error: " + ex.Message, ex);
            }
        }

        private void SaveLayout()
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    this.dockManager.SaveLayout(stream);
                    File.WriteAllBytes(ApplicationManagement.FilePathLayout, stream.ToArray());
                }
            }
            catch (Exception ex)
            {
                ApplicationManagement.Log(TraceMasks.Error, "Shell.SaveLayout", "Save layout error: " + ex.Message, ex);
            }
        }

        private ContentPane PrepareContainerForItem(object item)
        {
            ContentPane contentPane = new ContentPane();
            IViewModel viewModel = item as IViewModel;
            if (viewModel != null)
            {
                contentPane.Name = viewModel.Name;
                contentPane.Header = viewModel.Title;
                contentPane.Content = viewModel;
                contentPane.DataContext = viewModel;
            }
            contentPane.CloseAction = PaneCloseAction.RemovePane;
            contentPane.Closed += this.Container_Closed;
            return contentPane;
        }

        private void Container_Closed(object sender, PaneClosedEventArgs e)
        {
            ContentPane contentPane = sender as ContentPane;
            bool flag = contentPane != null;
            if (flag)
            {
                contentPane.Closed -= this.Container_Closed;
                IViewModel viewModel = contentPane.Content as IViewModel;
                bool flag2 = viewModel != null;
                if (flag2)
                {
                    viewModel.CloseView();
                    this.ShellViewModel.NotifyCloseViewFor(viewModel);
                }
            }
        }

        private void InitializePaneContentHandler(object sender, InitializePaneContentEventArgs e)
        {
            IViewModel viewModel = (from x in this.ShellViewModel.Tools.OfType<IViewModel>()
                where x.Name == e.NewPane.Name
                select x).FirstOrDefault<IViewModel>();
            bool flag = viewModel != null;
            if (flag)
            {
                e.NewPane.Content = viewModel;
                e.NewPane.DataContext = viewModel;
                e.NewPane.Header = viewModel.Title;
                e.NewPane.Closed += this.Container_Closed;
                e.NewPane.Loaded += this.NewPane_Loaded;
            }
            IViewModel viewModel2 = (from x in this.ShellViewModel.Documents.OfType<IViewModel>()
                where x.Name == e.NewPane.Name
                select x).FirstOrDefault<IViewModel>();
            bool flag2 = viewModel2 != null && this.dockManager.Content is DocumentContentHost;
            if (flag2)
            {
                e.NewPane.Content = viewModel2;
                e.NewPane.DataContext = viewModel2;
                e.NewPane.Header = viewModel2.Title;
                e.NewPane.Closed += this.Container_Closed;
                e.NewPane.Loaded += this.NewPane_Loaded;
            }
        }

        private void NewPane_Loaded(object sender, RoutedEventArgs e)
        {
            ContentPane contentPane = (ContentPane)sender;
            this.ResolveVisibilityAfterLoadingLayout(contentPane);
            IViewModel viewModel = contentPane.Content as IViewModel;
            bool flag = viewModel != null;
            if (flag)
            {
                viewModel.WindowOpened();
            }
        }

        private void ResolveVisibilityAfterLoadingLayout(ContentPane contentPane)
        {
            bool flag = contentPane.Visibility == Visibility.Collapsed;
            if (flag)
            {
                IViewModel viewModel = contentPane.Content as IViewModel;
                bool flag2 = viewModel != null;
                if (flag2)
                {
                    this.ShellViewModel.NotifyCloseViewFor(viewModel);
                    return;
                }
            }
            IEnumerable<IViewModel> enumerable = from x in this.dockManager.GetPanes(PaneNavigationOrder.VisibleOrder)
                select x.Content as IViewModel into x
                where x != null
                select x;
            List<IViewModel> list = (from x in this.ShellViewModel.Tools.Union(this.ShellViewModel.Documents)
                select x as IViewModel into x
                where x != null
                select x).ToList<IViewModel>();
            foreach (IViewModel openViewModel in list)
            {
                bool flag3 = !enumerable.Contains(openViewModel);
                if (flag3)
                {
                    this.ShellViewModel.NotifyCloseViewFor(openViewModel);
                }
            }
        }

        private void DockActivePaneChangedHandler(object sender, RoutedPropertyChangedEventArgs<ContentPane> e)
        {
            bool flag = e.NewValue != null;
            if (flag)
            {
                IViewModel viewModel = e.NewValue.Content as IViewModel;
                bool flag2 = viewModel != null;
                if (flag2)
                {
                    HelpProvider.HelpKeyword = viewModel.HelpTopicId;
                    viewModel.WindowActivated();
                    this.ShellViewModel.ProjectStructure.ActiveWindowTitle = viewModel.Title;
                }
            }
        }

        private ShellViewModel _shellViewModel;
    }
}

namespace dataFEEDOpcUaClient.Properties
{
    [CompilerGenerated]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default
        {
            get
            {
                return Settings.defaultInstance;
            }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LastExportCertificateDirectory
        {
            get
            {
                return (string)this["LastExportCertificateDirectory"];
            }
            set
            {
                this["LastExportCertificateDirectory"] = value;
            }
        }

        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
    }
}
