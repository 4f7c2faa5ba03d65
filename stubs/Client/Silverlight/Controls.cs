// Stand-in for Silverlight's System.Windows.Controls and the SDK's DataGrid, each drawn as lines of text.
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

namespace System.Windows.Controls
{
    public class UserControl : UIElement
    {
        protected void InitializeComponent() => LoadComponent(this);
    }

    public class Grid : UIElement
    {
    }

    public class Button : UIElement
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());

        internal override void Draw(TextWriter output) => output.WriteLine("[" + Content + "]");
    }

    public class DataGrid : UIElement
    {
        public IEnumerable ItemsSource { get; set; }

        internal override void Draw(TextWriter output)
        {
            base.Draw(output);
            // A null ItemsSource throws here, whereas DataGrid then shows no rows.
            foreach (var row in ItemsSource)
            {
                output.WriteLine(row == null ? "" : string.Join(" ", row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Select(p => p.Name + "=" + p.GetValue(row))));
            }
        }
    }
}
