/*
 * Runs the main form only when CreateMutex returns a ClassMutex, and a null result ends the
 * process with no window. The one-instance setting comes from the ini file in the application
 * folder, so it is loaded before the mutex is used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PasswordDB
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			ClassMutex oMutex = CreateMutex();

			if(null != oMutex)
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new FrmPasswordDB(oMutex));
			}
		}

		private static ClassMutex CreateMutex()
		{
			ClassOptions oOptions = new ClassOptions();
			ClassMutex oMutex = new ClassMutex(true, oOptions.m_sCharsetInternal);
			List<string> lsFiles = new List<string>();

			oOptions.InitHomeFolders(false);
			oOptions.m_sIniFile = oOptions.m_sAppDir + ClassOptions.PASSDB_FILE;
			oOptions.LoadIniFile(oOptions.m_sIniFile);

			if(false == oOptions.m_bOneInstance)
			{
				oMutex.EnableMutex(false);
				return oMutex;
			}

			if(true == oMutex.CreateMutex(Application.ExecutablePath, oOptions.m_sAppDir)) return oMutex;

			oMutex.SetWindowMustBeShown(true, false);

			// Index 0 is skipped, and every later argument is queued as a file to load.
			for(int iCnt = 1; iCnt < oOptions.m_saArgs.Length; iCnt++)
				lsFiles.Add(oOptions.m_saArgs[iCnt]);

			oMutex.SetFilesToLoad(lsFiles, true);

			// With no reply, the mutex is freed and created again so this process runs on. With a
			// reply, null makes Main exit.
			if(false == oMutex.WaitForResponse())
			{
				oMutex.FreeMutex();
				oMutex.CreateMutex(Application.ExecutablePath, oOptions.m_sAppDir);
				return oMutex;
			}

			return null;
		}
	}
}
