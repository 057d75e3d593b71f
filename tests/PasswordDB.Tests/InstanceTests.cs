/*
 * Checks single-instance handling with ClassMutex. The first ClassMutex whose CreateMutex succeeds
 * for the exe path and folder owns the mutex, and a later one gets false and hands over its files
 * and show request. The running main window picks these up when CheckMutex is called.
 * NewMainWindow prepares a main window and a saved safe with its key file beside it, so loading
 * the safe asks nothing. Each test instance creates its own temporary folder and deletes it with
 * everything in it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PasswordDB.Tests
{
    /// <summary>
    /// One instance: a second start hands its files to the running window through the mutex.
    /// </summary>
    public class InstanceTests : IDisposable
    {
        /// <summary>
        /// A dashless GUID gives each test instance its own folder, so mutex files of other runs
        /// never share it.
        /// </summary>
        readonly string m_sFolder = Path.Combine(Path.GetTempPath(), "pdbtest_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The assembly path serves as the name passed to CreateMutex and as the first command-line
        /// argument.
        /// </summary>
        readonly string m_sExe = typeof(FrmPasswordDB).Assembly.Location;
        readonly string m_sSafe;

        public InstanceTests()
        {
            Directory.CreateDirectory(m_sFolder);
            m_sSafe = Path.Combine(m_sFolder, "safe.apw");
        }

        public void Dispose()
        {
            Directory.Delete(m_sFolder, true);
        }

        /// <summary>
        /// The running window, with a saved safe whose key file lies beside it, so that opening
        /// it asks nothing.
        /// </summary>
        FrmPasswordDB NewMainWindow(ClassMutex tMutex, params string[] saFiles)
        {
            FrmPasswordDB tMain = new FrmPasswordDB(tMutex);
            ClassOptions tOptions = tMain.GetOptions();
            tOptions.m_bSearchNearbyPasswordFile = true;
            // As on a real command line, the first argument is the program and the files to open
            // follow it.
            tOptions.m_saArgs = new[] { m_sExe }.Concat(saFiles).ToArray();

            FrmChild tChild = new FrmChild(tMain.Font, new ClassInit(false, "utf-8"), tOptions);
            tChild.NewTree();
            tChild.AddKey();
            Assert.True(tChild.SaveTree(m_sSafe, "key pw"));
            // The key file has the safe's name with the .apwk extension and holds the same
            // password that saved the safe.
            new ClassPasswordGenerator(tOptions.GetCharsetEncodingName(tOptions.m_sCharset)).SavePasswordFile(Path.ChangeExtension(m_sSafe, ".apwk"), "key pw");
            return tMain;
        }

        [Fact]
        public void SecondStartHandsItsFilesToTheRunningWindow()
        {
            ClassMutex tRunning = new ClassMutex(true, "utf-8");
            Assert.True(tRunning.CreateMutex(m_sExe, m_sFolder));
            FrmPasswordDB tMain = NewMainWindow(tRunning);
            tMain.Show();
            // Nothing has been handed over yet, so this call opens no safe.
            tMain.CheckMutex();
            Assert.Empty(tMain.MdiChildren);

            // what Program does on a second start
            ClassMutex tSecond = new ClassMutex(true, "utf-8");
            // A second CreateMutex on the same exe and folder must report that an owner already
            // exists.
            Assert.False(tSecond.CreateMutex(m_sExe, m_sFolder));
            tSecond.SetWindowMustBeShown(true, false);
            tSecond.SetFilesToLoad(new List<string> { m_sSafe }, true);

            // Only now is there something to pick up, and the safe opens as a child window.
            tMain.CheckMutex();
            Assert.Equal(m_sSafe, ((FrmChild)tMain.MdiChildren.Single()).GetFileName());
            Assert.True(tSecond.WaitForResponse());

            // The mutex file must disappear when the owning window closes.
            string sMutexFile = Directory.GetFiles(m_sFolder, "*" + ClassMutex.MUTEX_TRAIL).Single();
            tMain.Close();
            Assert.False(File.Exists(sMutexFile));
        }

        [Fact]
        public void StartsAtTheSameMomentLeaveOneOwner()
        {
            // In each of 20 rounds a Barrier releases four threads at once, which makes a race
            // between CreateMutex calls likely. Exactly one may win, and it frees the mutex so the
            // next round starts with no owner.
            for (int iRound = 0; iRound < 20; iRound++)
            {
                ClassMutex[] taMutexes = Enumerable.Range(0, 4).Select(i => new ClassMutex(true, "utf-8")).ToArray();
                bool[] baCreated = new bool[taMutexes.Length];
                using (Barrier tBarrier = new Barrier(taMutexes.Length))
                {
                    Thread[] taThreads = Enumerable.Range(0, taMutexes.Length).Select(i => new Thread(() =>
                    {
                        tBarrier.SignalAndWait();
                        baCreated[i] = taMutexes[i].CreateMutex(m_sExe, m_sFolder);
                    })).ToArray();
                    foreach (Thread tThread in taThreads)
                        tThread.Start();
                    foreach (Thread tThread in taThreads)
                        tThread.Join();
                }
                Assert.Equal(1, baCreated.Count(b => b));
                Assert.True(taMutexes[Array.IndexOf(baCreated, true)].FreeMutex());
            }
        }

        [Fact]
        public void FilesOfTheCommandLineOpenAtStart()
        {
            FrmPasswordDB tMain = NewMainWindow(new ClassMutex(true, "utf-8"), m_sSafe);
            tMain.Show();
            // DoEvents runs pending messages, so work queued when the window was shown is done
            // before the check.
            Application.DoEvents();
            Assert.Equal(m_sSafe, ((FrmChild)tMain.MdiChildren.Single()).GetFileName());
            tMain.Dispose();
        }
    }
}
