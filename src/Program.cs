using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.IO;

namespace Updater
{
    static class Program
    {
        static Properties.Settings settings = new Properties.Settings();
        static ResourceManager resources;
        private static string[,] supportedLanguages = new string[1, 3] { { "English (United States)", "en-US", "English" } };

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Must run before Language is set, because the setter looks values up in this table.
            Program.DetectSupportedLanguages();

            Program.settings.Reload();
            // Applied before the arguments are read, so a /lang argument overrides the saved
            // language.
            Program.Language = Program.settings.Language;

            for (int i = 0; i < args.Length; i++)
            {
                // A trailing /lang without a value is ignored; the break keeps only the first
                // valid /lang.
                if (args[i] == "/lang" && i + 1 < args.Length) // Set Language
                {
                    i++;
                    Program.Language = args[i];
                    break;
                } // Set Language
            }

            // Initialize the Ressource Manager
            Program.resources = new ResourceManager("Updater.LanguageResources.Resource", Assembly.GetExecutingAssembly());

            Application.Run(new Frm_Main(args));
        }

        /// <summary>
        /// This is an array of all supported Languages in the application.
        /// It is defined as array of string with the following layout:<br/>
        /// [x,0] -> English Name of the Language<br/>
        /// [x,1] -> Neutral Cultures of the Language<br/>
        /// [x,2] -> The Native Name of the Language.
        /// </summary>
        public static string[,] SupportedLanguages
        {
            get { return supportedLanguages; }
        }

        public static string Language
        {
            get { return Thread.CurrentThread.CurrentUICulture.EnglishName; }
            set
            {
                // Length counts every cell of the two-dimensional array, so dividing by the three
                // columns gives the row count, e.g. 2 languages give Length 6 and 2 rows. Only the
                // English name column is matched, the name that the getter returns; an unmatched
                // value leaves the UI culture unchanged.
                for (int i = 0; i < SupportedLanguages.Length / 3; i++)
                    if (SupportedLanguages[i, 0] == value)
                    {
                        // Only the current thread's UI culture changes, not CurrentCulture used
                        // for formatting.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(SupportedLanguages[i, 1]);
                        break;
                    }
            }
        }

        /// <summary>
        /// Language specific Culture Information.
        /// </summary>
        public static CultureInfo CultureInfo { get { return Thread.CurrentThread.CurrentUICulture; } }

        /// <summary>
        /// The Ressource Manager for handeling the loaded Language.
        /// </summary>
        public static ResourceManager ResourceManager { get { return Program.resources; } set { Program.resources = value; } }

        public static Properties.Settings Settings { get { return Program.settings; } }

        /// <summary>
        /// Detecet all supported Languages by scaning the app dir for 
        /// known cutures.
        /// </summary>
        private static void DetectSupportedLanguages()
        {
            string[] folders = Directory.GetDirectories(Application.StartupPath);
            List<string> neutralCultures = new List<string>();
            List<string> cultureInfoEN = new List<string>();
            List<string> cultureInfoNative = new List<string>();

            foreach (string folder in folders)
            {
                try
                {
                    // The constructor throws for folder names that are not culture names, so those
                    // folders are skipped.
                    CultureInfo ci = new CultureInfo(Path.GetFileName(folder));
                    neutralCultures.Add(Path.GetFileName(folder));
                    cultureInfoEN.Add(ci.EnglishName);
                    cultureInfoNative.Add(ci.NativeName);
                }
                catch { } // Not a Language Folder
            }

            // With no culture folders found, the default English row is kept.
            if (neutralCultures.Count > 0)
            {
                Program.supportedLanguages = new string[neutralCultures.Count, 3];
                for (int i = 0; i < neutralCultures.Count; i++)
                {
                    Program.supportedLanguages[i, 0] = cultureInfoEN[i];
                    Program.supportedLanguages[i, 1] = neutralCultures[i];
                    Program.supportedLanguages[i, 2] = cultureInfoNative[i];
                }
            }
        }
    }
}
