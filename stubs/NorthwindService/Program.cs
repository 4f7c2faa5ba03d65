// Stand-in for the NorthwindDomainService of the SilverlightApplication1.Web project: serves order_details.csv over HttpListener.
using System.Globalization;
using System.Net;
using System.Text.Json;

NorthwindService.NorthwindDomainService.Start(args[0]);
Thread.Sleep(Timeout.Infinite);

namespace NorthwindService
{
    public record Order_Detail(int OrderID, int ProductID, decimal UnitPrice, short Quantity, float Discount);

    public static class NorthwindDomainService
    {
        public static HttpListener Start(string prefix)
        {
            var rows = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "order_details.csv")).Skip(1).Select(line => line.Split(','))
                .Select(f => new Order_Detail(int.Parse(f[0]), int.Parse(f[1]), decimal.Parse(f[2], CultureInfo.InvariantCulture), short.Parse(f[3]), float.Parse(f[4], CultureInfo.InvariantCulture)))
                .ToList();
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    Answer(await listener.GetContextAsync(), rows);
                }
            });
            return listener;
        }

        static void Answer(HttpListenerContext context, List<Order_Detail> rows)
        {
            var query = context.Request.QueryString;
            IEnumerable<Order_Detail> result = rows;
            if (!context.Request.Url.AbsolutePath.EndsWith("/SilverlightApplication1-Web-NorthwindDomainService.svc/GetOrder_Details"))
            {
                context.Response.StatusCode = 404;
                result = [];
            }
            if (query["orderby"] is string member)
            {
                result = result.OrderBy(row => typeof(Order_Detail).GetProperty(member).GetValue(row));
            }
            result = result.Skip(int.Parse(query["skip"] ?? "0"));
            if (query["take"] is string take)
            {
                result = result.Take(int.Parse(take));
            }
            var answer = new Dictionary<string, object> { ["RootResults"] = result };
            if (bool.TryParse(query["includeTotalCount"], out var includeTotalCount) && includeTotalCount)
            {
                answer["TotalCount"] = rows.Count;
            }
            context.Response.Close(JsonSerializer.SerializeToUtf8Bytes(answer), false);
        }
    }
}
