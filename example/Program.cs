// The web page's part: starts the real App in the plug-in host at 400 x 300 (or the width and
// height given), then clicks the button that each line of standard input names.
using System;
using System.Windows;
using PageNavigation_SlideTransition;

var host = args.Length == 2
    ? new PluginHost(new App(), double.Parse(args[0]), double.Parse(args[1]))
    : new PluginHost(new App(), 400, 300);
host.Print(Console.Out);
string caption;
while ((caption = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + caption);
    if (host.Click(caption))
    {
        host.Print(Console.Out);
    }
    else
    {
        Console.WriteLine("No button reads \"" + caption + "\".");
    }
}

host.Close();
