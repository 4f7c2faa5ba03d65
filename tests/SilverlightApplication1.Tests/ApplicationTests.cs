/*
 * Runs the Silverlight application and its domain context against the stub Northwind service on a
 * local port, and checks the text the page draws. Each input line names a button caption to click.
 * The first two tests read the drawn output, and the second also reads the error report written to
 * standard error. The third test checks that loading the same query again gives back the entities
 * already held.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel.DomainServices.Client;
using System.Windows;
using NorthwindService;
using SilverlightApplication1.Web;
using Xunit;

namespace SilverlightApplication1.Tests
{
    public class ApplicationTests
    {
        const string Site = "http://127.0.0.1:5181/";

        [Fact]
        public void PageShowsOrderDetailsAndChangeCountCutsThemToTen()
        {
            // The using declaration disposes the HttpListener, which stops the service when the
            // test ends.
            using var service = NorthwindDomainService.Start(Site);
            var output = new StringWriter();
            Application.Run(new App(), Site, new StringReader("Nothing\nChange count\n"), output);
            var lines = output.ToString().Split(Environment.NewLine);
            // The output is three draws plus the empty string after the final newline. The first
            // draw has 101 lines. "Nothing" matches no button, so the second draw repeats those
            // 101 lines. "Change count" gives an 11-line draw, so 101 + 101 + 11 + 1 = 214.
            Assert.Equal(214, lines.Length);
            Assert.Equal("Discount=0 OrderID=10248 ProductID=11 Quantity=12 UnitPrice=14.00", lines[1]);
            Assert.StartsWith("Discount=0 OrderID=10255 ProductID=59 ", lines[24]);
            // Slots that are not yet loaded are null, and DataGrid draws a null row as an empty
            // line.
            Assert.All(lines[25..101], line => Assert.Equal("", line));
            Assert.Equal(lines[..101], lines[101..202]);
            Assert.Equal(lines[..11], lines[202..213]);
        }

        [Fact]
        public void UnreachableServiceIsReportedToThePage()
        {
            var output = new StringWriter();
            var error = new StringWriter();
            // HtmlWindow.Eval writes to standard error, so this redirect captures the page's error
            // report.
            Console.SetError(error);
            Application.Run(new App(), "http://127.0.0.1:1/", new StringReader(""), output);
            Assert.Equal("[Change count]" + Environment.NewLine, output.ToString());
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application ", error.ToString());
        }

        [Fact]
        public void LoadingAQueryAgainReturnsTheEntitiesAlreadyHeld()
        {
            using var service = NorthwindDomainService.Start(Site);
            var context = new NorthwindDomainContext(new Uri(Site + "SilverlightApplication1-Web-NorthwindDomainService.svc"));
            var query = context.GetOrder_DetailsQuery().Take(10);
            var first = context.Load(query).Entities.ToList();
            // EntitySet.Attach returns the instance it already holds for each identity, so the
            // second load gives the same objects and the set stays at 10.
            Assert.Equal(first, context.Load(query).Entities);
            Assert.Equal(10, context.Order_Details.Count());
        }
    }
}
