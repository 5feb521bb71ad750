/*
 * xUnit tests that run the program's Main in-process and check three things: the window title, the
 * UI culture chosen from saved settings or /lang arguments, and the language table built from
 * culture folders beside the executable. RunMain hooks Application.Idle to read the title of the
 * first open form and close it. MakeFolders creates folders that each test deletes in finally. The
 * tests set the thread's UI culture to invariant before acting, so only Main can make it "de".
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Updater.Tests
{
    public class ProgramTests
    {
        // Runs Main as the program does and returns the title of the window it opens.
        static string RunMain(params string[] args)
        {
            string title = null;
            EventHandler close = null;
            // The handler is declared as null first, so the lambda can refer to itself when it
            // unsubscribes.
            close = (s, e) =>
            {
                // Unsubscribing first makes the handler run once, though Idle fires again and
                // again.
                Application.Idle -= close;
                Form form = Application.OpenForms[0];
                title = form.Text;
                form.Close();
            };
            Application.Idle += close;
            // The args array is wrapped in an object array so that Invoke passes it as Main's
            // single parameter and does not spread it over parameters.
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            return title;
        }

        // Makes folders beside the test executable, where Main looks for languages.
        static string[] MakeFolders(params string[] names)
        {
            foreach (string name in names)
                Directory.CreateDirectory(Path.Combine(Application.StartupPath, name));
            return names;
        }

        [Fact]
        public void MainWindowIsTitledFromResource()
        {
            Assert.Equal("Updater", RunMain());
        }

        [Fact]
        public void SavedLanguageBecomesUICulture()
        {
            string[] folders = MakeFolders("de");
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                // Only German is saved; French is set in memory afterwards, yet the assertion
                // expects German's culture.
                Program.Settings.Language = "German";
                Program.Settings.Save();
                Program.Settings.Language = "French";
                RunMain();
                Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);

                // The value read from Language is applied again.
                string saved = Program.Language;
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                Program.Language = saved;
                Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                Program.Settings.Reset();
                foreach (string name in folders)
                    Directory.Delete(Path.Combine(Application.StartupPath, name));
            }
        }

        [Fact]
        public void LangPicksFromCultureFolders()
        {
            // "not-a-culture" is no culture name; the row assertion checks that it is skipped.
            string[] folders = MakeFolders("de", "fr", "not-a-culture");
            try
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                // With two /lang pairs, the first wins: the culture becomes "de".
                RunMain("/lang", "German", "/lang", "French");
                Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
                // One row a culture folder, in no fixed order; the folder that is no culture is skipped.
                string[,] rows = Program.SupportedLanguages;
                Assert.Equal(new[] { "French fr français", "German de Deutsch" },
                    Enumerable.Range(0, rows.GetLength(0)).Select(i => rows[i, 0] + " " + rows[i, 1] + " " + rows[i, 2]).OrderBy(r => r));

                // An unknown name and a /lang with no value both leave the culture at "de".
                RunMain("/lang", "Klingon");
                RunMain("/lang");
                Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                foreach (string name in folders)
                    Directory.Delete(Path.Combine(Application.StartupPath, name));
            }
        }
    }
}
