/*
 * Translates UI Text labels by looking up their trimmed, line-break-encoded text in a key=value
 * file and swapping in a non-empty translation. The constructor reads the bFindMore preference,
 * hooks the start and change events of Text, and loads the file into the dictionary. Both handlers
 * go through SetText, detaching the change handler around it so the assignment to label.text does
 * not call it again. With bFindMore on, strings not yet in the dictionary are stored with an empty
 * value and appended to the file for later translation.
 */
using IllusionPlugin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Translation
{
    // TranslationPlugin v0.4.

    public class TranslationPlugin : IPlugin
    {
        const char SEPARATOR = '=';
        const string FILE = "Plugins\\Translation.txt";

        bool bFindMore = false;

        Dictionary<string, string> translations = new Dictionary<string, string>();




        public TranslationPlugin()
        {
            bFindMore = ModPrefs.GetBool("Translation", "bFindMore", bFindMore, true);

            // The handlers are hooked only when the file exists or collection is on; otherwise the
            // plugin does nothing.
            if (File.Exists(FILE) || bFindMore)
            {
                UnityEngine.UI.Translation.Text.OnTextStarted += new EventHandler(Text_OnStarted);
                UnityEngine.UI.Translation.Text.OnTextChanged += new EventHandler(Text_OnTextChanged);

                LoadTranslations();
            }
        }

        #region Event Handlers

        private void Text_OnStarted(object sender, EventArgs e)
        {
            UnityEngine.UI.Translation.Text.OnTextChanged -= new EventHandler(Text_OnTextChanged);

            SetText((Text)sender);

            UnityEngine.UI.Translation.Text.OnTextChanged += new EventHandler(Text_OnTextChanged);
        }

        private void Text_OnTextChanged(object sender, EventArgs e)
        {
            UnityEngine.UI.Translation.Text.OnTextChanged -= new EventHandler(Text_OnTextChanged);

            SetText((Text)sender);

            UnityEngine.UI.Translation.Text.OnTextChanged += new EventHandler(Text_OnTextChanged);
        }
        #endregion

        void LoadTranslations()
        {
            if (!File.Exists(FILE))
                return;

            string[] lines = File.ReadAllLines(FILE, Encoding.UTF8);

            foreach (string line in lines)
            {
                // Only lines with exactly one '=' are used: "a=b=c" is skipped, while "a=" is kept
                // with an empty value.
                string[] kV = line.Split(new char[] { SEPARATOR });

                if (kV.Length == 2)
                {
                    string key = kV[0].Trim();
                    string value = Decode(kV[1].Trim());

                    // When a key repeats, the first line with that key wins.
                    if (!translations.ContainsKey(key))
                        translations.Add(key, value);
                }
            }
        }

        void SetText(Text label)
        {
            // Skips empty text, numbers, dates, and text already equal to a loaded translation, so
            // an already translated label is not looked up again.
            if (IsNotValidString(label.text))
                return;

            string text = Encode(label.text.Trim());

            if (translations.ContainsKey(text))
            {
                // An empty value marks a collected string with no translation yet, so the label is
                // left unchanged.
                if (!string.IsNullOrEmpty(translations[text]))
                    label.text = translations[text];
            }
            else if (bFindMore)
            {
                // The key is added before appending, so each new string is written to the file
                // once per session.
                translations.Add(text, "");
                File.AppendAllText(FILE, text + SEPARATOR + Environment.NewLine, Encoding.UTF8);
            }
        }

        bool IsNotValidString(string str)
        {
            int iOut;
            float fOut;
            DateTime dtOut;
            return (string.IsNullOrEmpty(str) || translations.ContainsValue(str) ||
                int.TryParse(str, out iOut) || float.TryParse(str, out fOut) || DateTime.TryParse(str, out dtOut));
        }

        /// <summary>
        /// Replaces CR with "0D" and LF with "0A", so multi-line labels fit on one line of the
        /// file; Decode reverses this for loaded values.
        /// </summary>
        string Encode(string text)
        {
            text = text.Replace("\r", "0D");
            text = text.Replace("\n", "0A");

            return text;
        }

        string Decode(string text)
        {
            text = text.Replace("0D", "\r");
            text = text.Replace("0A", "\n");

            return text;
        }

        #region IPlugin members

        public string Name
        {
            get { return "Translation"; }
        }

        public string Version
        {
            get { return "0.4"; }
        }

        public void OnApplicationStart()
        {
        }

        public void OnLevelWasLoaded(int level)
        {
        }

        public void OnLevelWasInitialized(int level)
        {
        }

        public void OnUpdate()
        {
        }

        public void OnFixedUpdate()
        {
        }

        public void OnApplicationQuit()
        {
        }
        #endregion
    }
}
