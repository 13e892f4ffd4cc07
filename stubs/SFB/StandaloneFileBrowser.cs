// Stand-in for SFB (Standalone File Browser): the open-file panel over Windows Forms' OpenFileDialog.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class StandaloneFileBrowser
    {
        /// <summary>When set (by a test), answers the panel instead of a window: given the title, returns the chosen paths.</summary>
        internal static Func<string, string[]> Answer;

        /// <summary>Returns the chosen paths, or an empty array when cancelled.</summary>
        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            // Answer is this stub's own hook, which SFB does not have. While it is set no dialog
            // opens, and a null answer becomes an empty array.
            if (Answer != null)
            {
                return Answer(title) ?? new string[0];
            }

            string[] result = new string[0];
            ThreadStart show = () =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    dialog.Title = title;
                    dialog.Filter = BuildFilter(extensions);
                    if (!string.IsNullOrEmpty(directory))
                    {
                        dialog.InitialDirectory = directory;
                    }
                    dialog.Multiselect = multiselect;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        result = dialog.FileNames;
                    }
                }
            };

            // File dialogs need a single-threaded apartment.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                show();
            }
            else
            {
                Thread thread = new Thread(show);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
            }
            return result;
        }

        // "Images|*.jpg;*.jpeg;*.png|..."; the extension "*" means all files.
        internal static string BuildFilter(ExtensionFilter[] extensions)
        {
            if (extensions == null)
            {
                return "";
            }
            List<string> parts = new List<string>();
            foreach (ExtensionFilter filter in extensions)
            {
                List<string> patterns = new List<string>();
                if (filter.Extensions != null)
                {
                    foreach (string ext in filter.Extensions)
                    {
                        patterns.Add(ext == "*" ? "*.*" : "*." + ext.TrimStart('.'));
                    }
                }
                parts.Add(filter.Name + "|" + string.Join(";", patterns.ToArray()));
            }
            return string.Join("|", parts.ToArray());
        }
    }
}
