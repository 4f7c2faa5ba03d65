/*
 * Binds the page to a virtualized view of order details sorted by OrderID, fetching rows page by
 * page as the bound controls request them; a button later shrinks the virtual item count.
 */
using System.ServiceModel.DomainServices.Client;
using System.Windows;
using System.Windows.Controls;
using SilverlightApplication1.Web;
using Telerik.Windows.Data;

namespace SilverlightApplication1
{
    public partial class MainPage : UserControl
    {
        VirtualQueryableCollectionView view;
        public MainPage()
        {
            InitializeComponent();

            var context = new NorthwindDomainContext();
            // Sorting gives Skip/Take a stable row order, so adjacent pages neither overlap nor
            // miss rows.
            var query = context.GetOrder_DetailsQuery().OrderBy(o=>o.OrderID);
            query.IncludeTotalCount = true;

            view = new VirtualQueryableCollectionView() { LoadSize = 10, VirtualItemCount = 100 };

            view.ItemsLoading += (s, e) =>
            {
                // The inner lambda captures the outer e, e.g. StartIndex 20 and ItemCount 10 load
                // rows 20 to 29 and place them at index 20 once the asynchronous load completes.
                context.Load(query.Skip(e.StartIndex).Take(e.ItemCount)).Completed += (sender, args) =>
                {
                    LoadOperation l = (LoadOperation)sender;

                    view.Load(e.StartIndex, l.Entities);
                };
            };

            DataContext = view;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Only the first 10 virtual items remain addressable after this.
            view.VirtualItemCount = 10;
        }
    }
}
