// Stand-in for the web page that holds the Silverlight plug-in: runs the application at the address given.
System.Windows.Application.Run(new SilverlightApplication1.App(), args[0], System.Console.In, System.Console.Out);
