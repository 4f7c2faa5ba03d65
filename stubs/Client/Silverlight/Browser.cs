// Stand-in for Silverlight's System.Windows.Browser: the page's script runs nowhere and is written to standard error.
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// This stub returns nothing, unlike Silverlight's Eval, which returns the script's result.
        /// </summary>
        public void Eval(string code) => Console.Error.WriteLine(code);
    }
}
