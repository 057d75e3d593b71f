using System;
using System.IO;
using Xunit;

// Windows Forms under Mono is not safe to drive from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PasswordDB.Tests
{
    /// <summary>
    /// A folder for the files of a test, and the main window as Program makes it, with no files
    /// on its command line and no question when a changed safe closes.
    /// </summary>
    public abstract class WindowTests : IDisposable
    {
        protected readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "pdbtest_" + Guid.NewGuid().ToString("N"));
        protected readonly FrmPasswordDB m_tMain = NewMainWindow();

        protected WindowTests()
        {
            Directory.CreateDirectory(m_sFolder);
            m_tMain.GetOptions().m_bConfirmChanges = false;
        }

        public void Dispose()
        {
            m_tMain.Dispose();
            Directory.Delete(m_sFolder, true);
        }

        static FrmPasswordDB NewMainWindow()
        {
            FrmPasswordDB tMain = new FrmPasswordDB(new ClassMutex(true, "utf-8"));
            tMain.GetOptions().m_saArgs = new[] { "PasswordDB.exe" };
            tMain.Show();
            return tMain;
        }
    }
}
