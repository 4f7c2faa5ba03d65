// Stand-in for Silverlight's System.Windows: the plug-in that runs the application, loads its XAML and draws the page as text.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        protected void InitializeComponent() => UIElement.LoadComponent(this);

        public static void Run(Application application, string source, TextReader input, TextWriter output)
        {
            application.Host.Source = new Uri(source);
            application.Guard(() => application.Startup?.Invoke(application, new StartupEventArgs()));
            application.Guard(() => application.RootVisual.Draw(output));
            for (string line; (line = input.ReadLine()) != null;)
            {
                application.Guard(() => application.RootVisual.Descendants().OfType<Button>().FirstOrDefault(b => Equals(b.Content, line))?.OnClick());
                application.Guard(() => application.RootVisual.Draw(output));
            }
            application.Exit?.Invoke(application, EventArgs.Empty);
        }

        void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                UnhandledException?.Invoke(this, e);
                if (!e.Handled)
                {
                    throw;
                }
            }
        }
    }

    public class SilverlightHost
    {
        public Uri Source { get; internal set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Dispatcher
    {
        /// <summary>
        /// Runs the action at once on the calling thread, unlike Silverlight, which queues it to
        /// run later on the UI thread.
        /// </summary>
        public void BeginInvoke(Action action) => action();
    }

    public class UIElement
    {
        static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        object dataContext;
        UIElement parent;
        readonly List<UIElement> children = new List<UIElement>();
        readonly List<PropertyInfo> bindings = new List<PropertyInfo>();

        public object DataContext
        {
            get => dataContext ?? parent?.DataContext;
            set => dataContext = value;
        }

        internal IEnumerable<UIElement> Descendants() => children.SelectMany(c => c.Descendants().Prepend(c));

        internal virtual void Draw(TextWriter output)
        {
            foreach (var property in bindings)
            {
                // A "{Binding}" property receives the whole DataContext only when the element is
                // drawn, whereas Silverlight binding updates it when the DataContext changes.
                property.SetValue(this, DataContext);
            }
            foreach (var child in children)
            {
                child.Draw(output);
            }
        }

        internal static void LoadComponent(object component)
        {
            var assembly = component.GetType().Assembly;
            Fill(component, component, assembly.GetManifestResourceNames().Select(n => XElement.Load(assembly.GetManifestResourceStream(n)))
                .Single(e => (string)e.Attribute(Xaml + "Class") == component.GetType().FullName));
        }

        static void Fill(object component, object target, XElement element)
        {
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != Xaml))
            {
                var member = target.GetType().GetEvent(attribute.Name.LocalName);
                var property = target.GetType().GetProperty(attribute.Name.LocalName);
                if (member != null)
                {
                    member.AddEventHandler(target, Delegate.CreateDelegate(member.EventHandlerType, component, attribute.Value));
                }
                else if (attribute.Value == "{Binding}")
                {
                    ((UIElement)target).bindings.Add(property);
                }
                else
                {
                    // The raw attribute string is assigned with no type conversion, unlike the
                    // XAML parser.
                    property.SetValue(target, attribute.Value);
                }
            }
            foreach (var childElement in element.Elements().Where(e => !e.Name.LocalName.Contains('.')))
            {
                var child = (UIElement)Activator.CreateInstance(typeof(UIElement).Assembly.GetType("System.Windows.Controls." + childElement.Name.LocalName));
                child.parent = (UIElement)target;
                child.parent.children.Add(child);
                Fill(component, child, childElement);
            }
        }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }
}
