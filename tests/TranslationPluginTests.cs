/*
 * Tests TranslationPlugin only through what a stub label shows. The constructor gives each test a
 * new, empty temporary folder as the current directory. Each test then writes the translation file
 * or the preference file there, creates the plug-in, and reads a label's text after Start or after
 * setting its text. Together the tests cover file parsing, texts that must stay unchanged, a
 * missing file, and the find-more mode that writes down texts it has not seen.
 */
using System;
using System.IO;
using System.Reflection;
using IllusionPlugin;
using Translation;
using UnityEngine.UI;
using Xunit;

public class TranslationPluginTests
{
    const string FILE = "Plugins\\Translation.txt";

    public TranslationPluginTests()
    {
        // Plug-ins of earlier tests stay subscribed to the static events: drop them.
        foreach (string name in new string[] { "OnTextStarted", "OnTextChanged" })
            typeof(UnityEngine.UI.Translation.Text).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // A new current folder for each test keeps the relative paths of the translation and
        // preference files apart from other tests' files.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
    }

    /// <summary>
    /// Returns what a new label shows once Start has run, which is the text after any translation
    /// made on start.
    /// </summary>
    static string Started(string text)
    {
        Text label = new Text(text);
        label.Start();
        return label.text;
    }

    [Fact]
    public void TranslatesLabelOnStartAndOnChange()
    {
        File.WriteAllText(FILE, "Hello=Bonjour\nGood bye=Au revoir\n");
        IPlugin plugin = new TranslationPlugin();
        Assert.Equal("Translation 0.4", plugin.Name + " " + plugin.Version);

        Text label = new Text("Hello");
        label.Start();
        Assert.Equal("Bonjour", label.text);
        label.text = "Good bye";
        Assert.Equal("Au revoir", label.text);
    }

    [Fact]
    public void ReadsFileByItsRules()
    {
        // The expected results: spaces around key and value are trimmed, a repeated key keeps its
        // first value, a line with two '=' gives no entry, 0D0A stands for CR LF on both sides,
        // and an empty value leaves the text as it is.
        File.WriteAllText(FILE, " Key = Value \nKey=Second\nLeft=Right=Wrong\nLines=One0D0ATwo\nA0D0AB=Multi\nNone=\n");
        new TranslationPlugin();

        Assert.Equal("Value", Started("Key"));
        Assert.Equal("Left", Started("Left"));
        Assert.Equal("One\r\nTwo", Started("Lines"));
        Assert.Equal("Multi", Started("A\r\nB"));
        Assert.Equal("None", Started("None"));
    }

    [Fact]
    public void LeavesTextsWithoutTranslationAlone()
    {
        // An empty key, texts of digits and dashes, and Bonjour, which is already the translation
        // of Hello, are all expected to stay unchanged.
        string content = "=Blank\n1=One\n2026-12-13=Date\nHello=Bonjour\nBonjour=Hi\n";
        File.WriteAllText(FILE, content);
        new TranslationPlugin();

        foreach (string text in new string[] { "", "1", "2026-12-13", "Bonjour", "Unknown" })
            Assert.Equal(text, Started(text));
        // Without find-more, the file must not be rewritten.
        Assert.Equal(content, File.ReadAllText(FILE));
    }

    [Fact]
    public void WithoutFileOrFindMoreDoesNothing()
    {
        new TranslationPlugin();

        Assert.Equal("Hello", Started("Hello"));
        // With find-more off and no file, no file may be created.
        Assert.False(File.Exists(FILE));
    }

    [Fact]
    public void FindMoreAppendsEachNewTextOnce()
    {
        // Turns on find-more in the preferences the plug-in reads.
        File.WriteAllText("UserData\\modprefs.ini", "[Translation]\nbFindMore=True\n");
        new TranslationPlugin();

        foreach (string text in new string[] { "Start", "Options\r\nMenu", "Start", "12" })
            Assert.Equal(text, Started(text));
        // Expected: the repeated Start is written once, CR LF is written as 0D0A, digits-only 12
        // is skipped, and each new line has an empty value.
        Assert.Equal(new string[] { "Start=", "Options0D0AMenu=" }, File.ReadAllLines(FILE));
    }
}
