// Stand-in for Infragistics' WPF DockManager (Infragistics.Windows.DockManager), not the real library:
// only the members 002 uses. Panes are plain WPF items controls; a layout is a list of panes and where they sit.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using Infragistics.Windows.DockManager.Events;

[assembly: XmlnsDefinition("http://infragistics.com/DockManager", "Infragistics.Windows.DockManager")]

namespace Infragistics.Windows.DockManager
{
    public enum InitialPaneLocation { DockedLeft, DockedRight, DockedBottom }

    public enum PaneCloseAction { HidePane, RemovePane }

    public enum PaneNavigationOrder { VisibleOrder }

    public static class ContentPaneCommands
    {
        public static readonly RoutedCommand Close = new RoutedCommand("Close", typeof(ContentPane));
    }

    public class XamDockManager : ContentControl
    {
        public static readonly DependencyProperty InitialLocationProperty = DependencyProperty.RegisterAttached(
            "InitialLocation", typeof(InitialPaneLocation), typeof(XamDockManager));

        private ContentPane _activePane;

        public XamDockManager()
        {
            Panes.CollectionChanged += (s, e) =>
            {
                foreach (SplitPane pane in e.NewItems ?? new SplitPane[0])
                {
                    if (pane.Parent == null)
                        AddLogicalChild(pane);
                }
            };
        }

        public static InitialPaneLocation GetInitialLocation(DependencyObject element)
        {
            return (InitialPaneLocation)element.GetValue(InitialLocationProperty);
        }

        public static void SetInitialLocation(DependencyObject element, InitialPaneLocation value)
        {
            element.SetValue(InitialLocationProperty, value);
        }

        /// <summary>The docked split panes; the documents sit in the DocumentContentHost that is Content.</summary>
        public ObservableCollection<SplitPane> Panes { get; } = new ObservableCollection<SplitPane>();

        public event EventHandler<InitializePaneContentEventArgs> InitializePaneContent;

        public event RoutedPropertyChangedEventHandler<ContentPane> ActivePaneChanged;

        public IEnumerable<ContentPane> GetPanes(PaneNavigationOrder order)
        {
            var host = Content as DocumentContentHost;
            return Panes.Concat(host != null ? host.Panes : new SplitPane[0])
                .SelectMany(x => x.Panes.OfType<TabGroupPane>())
                .SelectMany(x => x.Items.OfType<ContentPane>())
                .Where(x => x.Visibility == Visibility.Visible)
                .ToList();
        }

        /// <summary>Writes each visible pane's name and location (a docked side, or Document).</summary>
        public void SaveLayout(Stream stream)
        {
            // Only each visible pane's name and its docked side, or Document, are written here.
            // The Infragistics XamDockManager layout also records pane sizes, floating windows and
            // how the panes are arranged.
            new XElement("xamDockManager", GetPanes(PaneNavigationOrder.VisibleOrder).Select(pane =>
            {
                var split = ((FrameworkElement)pane.Parent).Parent as SplitPane;
                var location = split != null && split.Parent == this ? GetInitialLocation(split).ToString() : "Document";
                return new XElement("contentPane", new XAttribute("name", pane.Name), new XAttribute("location", location));
            })).Save(stream);
        }

        /// <summary>
        /// Creates a pane for each entry and lets InitializePaneContent fill it. A docked pane gets a split pane
        /// of its own; a document goes to the first tab group of the DocumentContentHost.
        /// </summary>
        public void LoadLayout(Stream stream)
        {
            foreach (var entry in XElement.Load(stream).Elements("contentPane"))
            {
                // Every entry gets a new pane and raises InitializePaneContent, with no matching
                // against panes already present. Infragistics' LoadLayout reuses the existing
                // panes it finds by name and raises InitializePaneContent only for panes it cannot
                // find.
                var pane = new ContentPane { Name = (string)entry.Attribute("name") };
                InitializePaneContent?.Invoke(this, new InitializePaneContentEventArgs(pane));
                InitialPaneLocation location;
                if (Enum.TryParse((string)entry.Attribute("location"), out location))
                {
                    var group = new TabGroupPane();
                    group.Items.Add(pane);
                    var split = new SplitPane();
                    split.Items.Add(group);
                    SetInitialLocation(split, location);
                    Panes.Add(split);
                }
                else
                {
                    ((DocumentContentHost)Content).Panes.First().Panes.OfType<TabGroupPane>().First().Items.Add(pane);
                }
            }
        }

        internal void OnPaneActivated(ContentPane pane)
        {
            var oldPane = _activePane;
            _activePane = pane;
            ActivePaneChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<ContentPane>(oldPane, pane));
        }
    }

    public class DocumentContentHost : ItemsControl
    {
        public IEnumerable<SplitPane> Panes
        {
            get { return Items.OfType<SplitPane>(); }
        }
    }

    public class SplitPane : ItemsControl
    {
        public ItemCollection Panes
        {
            get { return Items; }
        }
    }

    public class TabGroupPane : TabControl
    {
    }

    public class ContentPane : HeaderedContentControl
    {
        public PaneCloseAction CloseAction { get; set; }

        public event EventHandler<PaneClosedEventArgs> Closed;

        public void Activate()
        {
            Focus();
            DependencyObject element = this;
            while (element != null && !(element is XamDockManager))
                element = LogicalTreeHelper.GetParent(element);
            (element as XamDockManager)?.OnPaneActivated(this);
        }

        public void ExecuteCommand(RoutedCommand command)
        {
            // Any command other than Close is ignored in this stub, while Infragistics'
            // ContentPane also carries out the other ContentPaneCommands.
            if (command != ContentPaneCommands.Close)
                return;
            if (CloseAction == PaneCloseAction.RemovePane)
                (Parent as ItemsControl)?.Items.Remove(this);
            else
                Visibility = Visibility.Collapsed;
            Closed?.Invoke(this, new PaneClosedEventArgs());
        }
    }
}

namespace Infragistics.Windows.DockManager.Events
{
    public class PaneClosedEventArgs : EventArgs
    {
    }

    public class InitializePaneContentEventArgs : EventArgs
    {
        public InitializePaneContentEventArgs(ContentPane newPane)
        {
            NewPane = newPane;
        }

        public ContentPane NewPane { get; }
    }
}
