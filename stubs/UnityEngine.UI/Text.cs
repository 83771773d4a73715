// Stand-in for the game's UI label: setting its text raises OnTextChanged, Start() raises
// OnTextStarted, as the game's UI does.
using System;

namespace UnityEngine.UI
{
    public class Text
    {
        string current;

        public Text(string text)
        {
            current = text;
        }

        public string text
        {
            get { return current; }
            set
            {
                current = value;
                Translation.Text.TextChanged(this);
            }
        }

        public void Start()
        {
            Translation.Text.TextStarted(this);
        }
    }
}

namespace UnityEngine.UI.Translation
{
    public static class Text
    {
        public static event EventHandler OnTextStarted;
        public static event EventHandler OnTextChanged;

        internal static void TextStarted(object label)
        {
            if (OnTextStarted != null)
                OnTextStarted(label, EventArgs.Empty);
        }

        internal static void TextChanged(object label)
        {
            if (OnTextChanged != null)
                OnTextChanged(label, EventArgs.Empty);
        }
    }
}
