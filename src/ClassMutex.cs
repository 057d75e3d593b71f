using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace PasswordDB
{

    /// <summary>
    /// Class for realizing a file based mutex in C#.
    /// 
    /// You need to initialize this class (ClassInit) before you can create a mutex object!
    /// </summary>
    public class ClassMutex : ClassInit
    {
        /// <summary>
        /// The mutex file is named after the executable without its extension plus this suffix,
        /// e.g. "PasswordDB.exe" gives "PasswordDB_Mutex.ini".
        /// </summary>
        public static string MUTEX_TRAIL = "_Mutex.ini";
        public static string MUTEX_PATHSEPARATOR = Path.DirectorySeparatorChar.ToString();
        /// <summary>
        /// The same format is used for the creation stamp and for comparing file write times.
        /// Because it has second resolution, two writes within one second look unchanged to
        /// RefreshMutex.
        /// </summary>
        public static string MUTEX_INFO_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        private static int MUTEX_RESPONSEWAIT_CYCLES = 5;
        /// <summary>
        /// WaitForResponse waits at most about 500 ms + 5 × (500 + 500) ms, roughly 5.5 seconds.
        /// </summary>
        private static int MUTEX_RESPONSEWAIT_DELAY = 500; // in ms

        // mutex data members
        private string m_sExeFileName;
        private string m_sStoragePath;
        private string m_sMutexFileName;
        private string m_sMutexTimeStamp;
        /// <summary>
        /// This holds the last seen write time of the file. It is empty if the file could not be
        /// read.
        /// </summary>
        private string m_sMutexFileTimeStamp;
        private List<string> m_slFilesToLoad;
        private bool m_bMutexEnabled;
        private bool m_bWindowMustBeShown;
        private bool m_bMutexResponseRequired;

        /// <summary>
        /// The flags start cleared and the file list starts empty. The mutex file name stays unset
        /// until CreateMutex is called.
        /// </summary>
        public ClassMutex(bool bXMLStyle, string sCharset) : base(bXMLStyle, sCharset)
        {
            m_slFilesToLoad = new List<string>();
            m_bMutexEnabled = true;
            m_bWindowMustBeShown = false;
            m_bMutexResponseRequired = false;
            m_sExeFileName = "";
            m_sMutexFileTimeStamp = "";
        }

        /// <summary>
        /// create a mutex - load existing, if available, otherwise create a new one.
        /// </summary>
        /// <param name="sExeFileName">file name of executed program (dispose path)</param>
        /// <param name="sStoragePath">path to store the mutex file</param>
        /// <returns>true, if new mutex was created by this app, false if already existing and mutex was loaded</returns>
        public bool CreateMutex(string sExeFileName, string sStoragePath)
        {
            // InitMutex returns false if the executable does not exist. That result is ignored
            // here, so the file name may stay unset.
            InitMutex(sExeFileName, sStoragePath);
            // The file is checked for and created in one step, so of two instances starting at
            // the same moment only one creates the mutex.
            if (!CreateMutexFile())
            {
                // The second instance takes over the running instance's data, including its stamp
                // and file list.
                LoadMutex();
                return false;
            }
            else
            {
                // mutex does not exist yet...save mutex data
                SaveMutex();
                return true; // new mutex created
            }
        }

        /// <summary>
        /// load mutex (INI format) from file.
        /// </summary>
        /// <returns>true, if successful</returns>
        public bool LoadMutex()
        {
            // Fields keep their previous values if the file cannot be read.
            if (!LoadFromFile(m_sMutexFileName, false))
                return false;

            // read from file
            m_sExeFileName = EntryGetString("ExeFileName", "");
            m_sStoragePath = EntryGetString("StoragePath", "");
            m_sMutexTimeStamp = EntryGetString("MutexTimeStamp", "");
            m_bMutexResponseRequired = EntryGetBool("MutexResponseRequired", false);
            m_bWindowMustBeShown = EntryGetBool("WindowMustBeShown", false);

            // read file list
            m_slFilesToLoad = new List<string>();
            string sFileName = EntryGetString("FilesToLoad", "");
            // An empty string ends the list, so an empty file name cannot be passed between
            // instances.
            while (sFileName != "")
            {
                m_slFilesToLoad.Add(sFileName);
                sFileName = EntryGetNextString("FilesToLoad");
            }

            // get timestamp
            ReadFileTimeStamp();

            return true;
        }

        /// <summary>
        /// save mutex (INI format) to file.
        /// </summary>
        /// <returns>true, if successful</returns>
        public bool SaveMutex()
        {
            // Clear is called first so that stale entries, especially repeated FilesToLoad
            // entries, are not written twice.
            Clear();

            // write to file
            EntryAddString("ExeFileName", m_sExeFileName);
            EntryAddString("StoragePath", m_sStoragePath);
            EntryAddString("MutexTimeStamp", m_sMutexTimeStamp);
            EntryAddBool("MutexResponseRequired", m_bMutexResponseRequired);
            EntryAddBool("WindowMustBeShown", m_bWindowMustBeShown);

            // write file list
            for (int i = 0; i < m_slFilesToLoad.Count; i++)
                EntryAddString("FilesToLoad", m_slFilesToLoad[i]);

            return SaveToFile(m_sMutexFileName, false);
        }

        /// <summary>
        /// load mutex from file, when timestamp has changed (or when forced to do so)
        /// </summary>
        /// <param name="bForcedRefresh">ignore timestamp check and always refresh data</param>
        /// <returns>true if loaded</returns>
        public bool RefreshMutex(bool bForcedRefresh)
        {
            // The old stamp is kept so that a change made by the other process can be detected
            // without reading the file contents.
            string sOldFileTimeStamp = m_sMutexFileTimeStamp;
            ReadFileTimeStamp();

            if (sOldFileTimeStamp != m_sMutexFileTimeStamp || bForcedRefresh)
                return LoadMutex();
            else
                return false;
        }

        /// <summary>
        /// destroy mutex file.
        /// </summary>
        /// <returns>true, if the mutex file was deleted by this algorithm</returns>
        public bool FreeMutex()
        {
            // An empty exe name means CreateMutex was never called, so there is no file of our own
            // to delete.
            if (m_sExeFileName != "" && File.Exists(m_sMutexFileName))
            {
                try
                {
                    File.Delete(m_sMutexFileName);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// initialize mutex class and fills class members.
        /// </summary>
        /// <param name="sExeFileName">the executed app</param>
        /// <param name="sStoragePath">the path, where the mutex shall be stored</param>
        /// <returns>true if successful</returns>
        private bool InitMutex(string sExeFileName, string sStoragePath)
        {
            m_sExeFileName = sExeFileName;
            m_sStoragePath = sStoragePath;
            try
            {
                if (!File.Exists(sExeFileName))
                    return false;
                string sNameOnly = Path.GetFileName(sExeFileName);
                string sExtensionOnly = Path.GetExtension(sExeFileName);
                // Only the last extension is removed: "a.b.exe" gives "a.b".
                sNameOnly = sNameOnly.Substring(0, sNameOnly.Length - sExtensionOnly.Length);
                m_sMutexFileName = sStoragePath + MUTEX_PATHSEPARATOR + sNameOnly + MUTEX_TRAIL;
                m_sMutexTimeStamp = DateTime.Now.ToString(MUTEX_INFO_DATETIME_FORMAT);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// create the mutex file, unless it exists already.
        /// </summary>
        /// <returns>false only if the file existed already</returns>
        private bool CreateMutexFile()
        {
            try
            {
                new FileStream(m_sMutexFileName, FileMode.CreateNew).Dispose();
            }
            catch (Exception)
            {
                return !File.Exists(m_sMutexFileName);
            }
            return true;
        }

        /// <summary>
        /// en- or disable mutex.
        /// </summary>
        /// <param name="bDoEnable">true = mutex will be used</param>
        public void EnableMutex(bool bDoEnable)
        {
            m_bMutexEnabled = bDoEnable;
        }


        /// <summary>
        /// check if mutex is enabled.
        /// </summary>
        /// <returns>true when mutex is in use</returns>
        public bool IsMutexEnabled()
        {
            return m_bMutexEnabled;
        }

        /// <summary>
        /// check, if mutex was requested by another program.
        /// </summary>
        /// <param name="bDelayed">true = do delay</param>
        /// <param name="bForcedRefresh">true = force refresh without timestamp check</param>
        /// <returns>true, if response was requested by other program (then the mutex would be unlocked anyway)</returns>
        public bool IsResponseRequired(bool bDelayed, bool bForcedRefresh)
        {
            if (bDelayed)
                Thread.Sleep(MUTEX_RESPONSEWAIT_DELAY);
            // The file must be reloaded first, because the other process clears the flag in the
            // file, not in this object.
            RefreshMutex(bForcedRefresh);
            return m_bMutexResponseRequired;
        }

        /// <summary>
        /// Check loop to wait for a response to a mutex request.
        /// </summary>
        /// <returns>true if the other process has responded</returns>
        public bool WaitForResponse()
        {
            // The first check uses the timestamp and takes a 500 ms delay. Later checks force a
            // reload so that a change within the same second is not missed.
            if (IsResponseRequired(true, false))
            {
                for (int i = 0; i < MUTEX_RESPONSEWAIT_CYCLES; i++)
                {
                    Thread.Sleep(MUTEX_RESPONSEWAIT_DELAY);
                    if (!IsResponseRequired(true, true))
                        return true; // response came in...process can resume!
                }
                return false; // no response!
            }
            return true; // no reply required
        }

        /// <summary>
        /// change list of files that need to be loaded
        /// </summary>
        /// <param name="slFilesToLoad">the file names</param>
        /// <param name="bAutoSave">true = directly save to file</param>
        /// <returns>true = success</returns>
        public bool SetFilesToLoad(List<string> slFilesToLoad, bool bAutoSave)
        {
            // The list is stored by reference, not copied. Setting it also raises the request flag
            // that the running instance polls.
            m_slFilesToLoad = slFilesToLoad;
            m_bMutexResponseRequired = true;
            if (bAutoSave)
                return SaveMutex();
            return true;
        }

        /// <summary>
        /// get list of files that shall be loaded at startup.
        /// </summary>
        /// <param name="bAutoSave">true = directly save to file</param>
        /// <returns>list of file names that are to be loaded at the next startup, else empty</returns>
        public List<string> GetFilesToLoad(bool bAutoSave)
        {
            // The returned list is the old instance. Replacing the field, rather than clearing it,
            // keeps the returned list intact for the caller.
            List<string> slReturnValue = m_slFilesToLoad;

            // If the list is empty, nothing is reset. A pending response flag stays set until
            // GetWindowMustBeShown clears it.
            if (slReturnValue.Count > 0)
            {
                // reset variables...
                m_bMutexResponseRequired = false;
                m_slFilesToLoad = new List<string>();

                // save
                if (bAutoSave)
                    SaveMutex();
            }

            return slReturnValue;
        }

        /// <summary>
        /// set flag to indicate that the window must be shown to the user (bring to foreground).
        /// </summary>
        /// <param name="bMustBeShown">true if main window must be brought to foreground</param>
        /// <param name="bAutoSave">true = directly save to file</param>
        /// <returns>true = success</returns>
        public bool SetWindowMustBeShown(bool bMustBeShown, bool bAutoSave)
        {
            m_bWindowMustBeShown = bMustBeShown;
            // Any request sets the response flag. The starting instance waits until the running
            // one clears it.
            m_bMutexResponseRequired = true;
            if (bAutoSave)
                return SaveMutex();
            return true;
        }

        /// <summary>
        /// check, if another process has requested the window to be brought to the foreground.
        /// </summary>
        /// <param name="bAutoSave">true = directly save to file</param>
        /// <returns>true = window has been requested to be brought to front</returns>
        public bool GetWindowMustBeShown(bool bAutoSave)
        {
            if (m_bWindowMustBeShown)
            {
                // reset variables...
                m_bWindowMustBeShown = false;
                // Clearing this flag and saving is the reply that WaitForResponse polls for.
                // Without the autosave, the waiting process times out.
                m_bMutexResponseRequired = false;

                // save
                if (bAutoSave)
                    SaveMutex();

                return true;
            }
            return false;
        }

        /// <summary>
        /// read date & time info from file (only time stamp, no actual content).
        /// </summary>
        /// <returns>true, if ok</returns>
        private bool ReadFileTimeStamp()
        {
            try
            {
                // Only the write time is read. If the file is missing, the stamp is usually an
                // early default date rather than an exception.
                m_sMutexFileTimeStamp = new FileInfo(m_sMutexFileName).LastWriteTime.ToString(MUTEX_INFO_DATETIME_FORMAT);
            }
            catch (Exception)
            {
                m_sMutexFileTimeStamp = "";
                return false;
            }
            return true;
        }

    } // ClassMutex
}
