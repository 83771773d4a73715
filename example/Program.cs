// Does the host's part: loads the plug-in and shows standard input on one label.
using System;
using IllusionPlugin;
using Translation;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Only the start and quit callbacks are called here; the level and update callbacks never
        // run.
        IPlugin plugin = new TranslationPlugin();
        Console.WriteLine(plugin.Name + " " + plugin.Version);
        plugin.OnApplicationStart();

        Text label = null;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The first input line creates the label and calls Start once; each later line only
            // replaces its text.
            if (label == null)
            {
                label = new Text(line);
                label.Start();
            }
            else
            {
                label.text = line;
            }
            Console.WriteLine(label.text);
        }
        // Reached when ReadLine returns null at end of input; empty input creates no label.
        plugin.OnApplicationQuit();
    }
}
