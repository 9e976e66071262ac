using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tools.CustomMessage;

namespace Tools
{
    /// <summary>
    /// Static helpers for the board inventory application. Most methods report failures to the user
    /// through message boxes and return a flag, rather than throwing.
    /// </summary>
    public static class Utils
    {
        #region "Manage path"

        /// <summary>
        /// Add another backslash to a string
        /// </summary>
        /// <param name="x_strInputString"></param>
        /// <returns></returns>
        public static string DoubleSlash(string x_strInputString)
        {
            string l_strResult = "";
            // Strings with no backslash are returned as they are. Each backslash is doubled, so
            // "a\b" becomes "a\\b".
            if (x_strInputString.Contains('\\'))
            {
                for (int i = 0; i < x_strInputString.Length; i++)
                {
                    if (x_strInputString[i] == '\\')
                    {
                        l_strResult += "\\\\";
                    }
                    else
                    {
                        l_strResult += x_strInputString[i].ToString();
                    }
                }
            }
            else
            {
                l_strResult = x_strInputString;
            }
            return l_strResult;
        }

        /// <summary>
        /// Extract only the url of an url
        /// </summary>
        /// <param name="x_strLink"></param>
        /// <returns></returns>
        public static string ReWriteLink(string x_strLink)
        {
            //Enlève le dernier # s'il y en a un
            return (x_strLink.Trim('#')).Split('#')[0];
        }

        #endregion "Manage path"

        #region "Open file"

        /// <summary>
        /// Open file from a list of path
        /// </summary>
        /// <param name="x_strPath"></param>
        public static void OpenFile(string[] x_strPath)
        {
            for (int i = 0; i < x_strPath.Length; i++)
            {
                // Empty entries are skipped silently. A null entry still reaches OpenFileWithApp,
                // which shows the "Unknow path" message.
                if (x_strPath[i] != "")
                    OpenFileWithApp(x_strPath[i], null);
            }
        }

        /// <summary>
        /// Open file from a path	
        /// </summary>
        /// <param name="x_strPath"></param>
        /// <returns></returns>
        public static bool OpenFile(string x_strPath)
        {
            return OpenFileWithApp(x_strPath, null);
        }

        /// <summary>
        /// Open a file with a specific application
        /// </summary>
        /// <param name="x_strPath"></param>
        /// <param name="x_appPath"></param>
        /// <returns></returns>
        public static bool OpenFileWithApp(string x_strPath, string x_appPath)
        {
            bool l_bisOpen = false;
            // Only existing files or folders, or links starting with "http:", are opened. "https:"
            // links fail the File and Directory checks and are reported as not found.
            if (x_strPath != "" && x_strPath != null)
            {
                //Si dossier ou fichier existe ou si c'est une url
                if (Directory.Exists(x_strPath) ||
                    File.Exists(x_strPath) || x_strPath.StartsWith("http:", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // With no application path, the shell opens the target with its associated
                        // program. Otherwise the target path becomes the whole argument string of
                        // the given application.
                        // Mono splits the arguments as a shell does, so on Linux the path is quoted with its
                        // backslashes doubled.
                        string l_strArgument = x_strPath;
                        if (Environment.OSVersion.Platform == PlatformID.Unix)
                        {
                            l_strArgument = "\"" + x_strPath.Replace("\\", "\\\\") + "\"";
                        }
                        if (x_appPath == "" || x_appPath == null)
                        {
                            // Mono's shell execute does not reach xdg-open on Linux, so it is called by name there.
                            if (Environment.OSVersion.Platform == PlatformID.Unix)
                            {
                                Process.Start("xdg-open", l_strArgument);
                            }
                            else
                            {
                                Process.Start(x_strPath);
                            }
                        }
                        else
                        {
                            Process l_app = new Process();
                            l_app.StartInfo.FileName = x_appPath;
                            l_app.StartInfo.Arguments = l_strArgument;
                            l_app.Start();
                        }
                        // This only means the process was started. It does not mean the file
                        // actually opened.
                        l_bisOpen = true;
                    }
                    catch (System.IO.FileNotFoundException l_ex)
                    {
                        MessageBox.Show(string.Format("File {0} not found", l_ex.FileName),
                            "File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (System.ComponentModel.Win32Exception l_ex2)
                    {
                        MessageBox.Show("File or application not found",
                            l_ex2.ErrorCode.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch
                    {
                        MessageBox.Show("Can't open file\nSomething wrong happened",
                            "Unknow error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("File '{0}' not found", x_strPath),
                        "404 file not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Unknow path", "404 file not found",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return l_bisOpen;
        }

        /// <summary>
        /// Execute a command line in batch
        /// </summary>
        /// <param name="x_strExecutionLine"></param>
        /// <param name="x_createNoWindow"></param>
        /// <param name="x_waitForExit"></param>
        /// <returns></returns>
        private static int Shell(string x_strExecutionLine, bool x_createNoWindow = true, bool x_waitForExit = false)
        {
            int l_iResult = 0;
            // "/c" makes cmd run the line and then exit. UseShellExecute must be false for
            // CreateNoWindow to take effect.
            var l_startInfo = new ProcessStartInfo("cmd.exe", "/c " + x_strExecutionLine)
            {
                CreateNoWindow = x_createNoWindow,
                UseShellExecute = false
            };

            var l_Process = Process.Start(l_startInfo);

            // When the caller does not wait, the result is always 0, so callers cannot tell
            // success from failure. ProtectPath waits so that it gets the real exit code.
            if (x_waitForExit)
            {
                l_Process.WaitForExit();
                l_iResult = l_Process.ExitCode;
                l_Process.Close();
            }
            return l_iResult;
        }

        /// <summary>
        /// Open a capture project
        /// </summary>
        /// <param name="x_project"></param>
        /// <returns></returns>
        public static bool OpenCaptureProject(string x_project, string x_captureAppPath, string x_tempPath)
        {
            if (x_project == null) return false;
            // x_tempPath is concatenated directly, so it must end with a separator. Every call
            // overwrites the same script file.
            string l_batFileName = x_tempPath + "dramedor_capture_tcl.tcl";

            //Supprime le fichier crée précedemment
            if (File.Exists(l_batFileName))
                File.Delete(l_batFileName);

            //Créé le nouveau fichier
            string l_strProjectName = x_project.Replace('\\', '/');
            // The script holds one "Open" command for the project, with forward slashes. The
            // capture application is started with the script path as its argument.
            StreamWriter l_scriptTcl = new StreamWriter(l_batFileName);
            l_scriptTcl.WriteLine("Open " + l_strProjectName);
            l_scriptTcl.Close();

            return OpenFileWithApp(l_batFileName, x_captureAppPath);
        }

        /// <summary>
        /// Open a specific schema in a capture project
        /// </summary>
        /// <param name="x_project"></param>
        /// <param name="x_symbol"></param>
        /// <returns></returns>
        public static bool OpenCaptureSymbol(string x_project, string x_symbol, string x_captureAppPath, string x_tempPath)
        {
            // This uses the same script file name as OpenCaptureProject, so the two calls
            // overwrite each other's script.
            if (x_project == null) return false;
            string l_batFileName = x_tempPath + "dramedor_capture_tcl.tcl";

            //Supprime le fichier crée précedemment
            if (File.Exists(l_batFileName))
                File.Delete(l_batFileName);

            //Créé le nouveau fichier
            string l_strProjectName = x_project.Replace('\\', '/');
            // The script opens the project, selects x_symbol in the project manager and opens it
            // for part editing. x_symbol is written between double quotes without escaping.
            StreamWriter l_scriptTcl = new StreamWriter(l_batFileName);
            l_scriptTcl.WriteLine("Open " + l_strProjectName);
            l_scriptTcl.WriteLine("SelectPMItem \"" + x_symbol + "\"");
            l_scriptTcl.WriteLine("Menu \"Edit::Part\"");
            l_scriptTcl.Close();

            return OpenFileWithApp(l_batFileName, x_captureAppPath);
        }

        #endregion "Open file"

        #region "Management of file and file structure"

        /// <summary>
        /// Protect a directory and it content using SSH
        /// </summary>
        /// <param name="x_strPath"></param>
        /// <param name="x_tempPath"></param>
        /// <param name="x_usrName"></param>
        /// <param name="x_bLock"></param>
        /// <returns></returns>
        public static bool ProtectPath(string x_strPath, string x_tempPath, string x_usrName, bool x_bLock,
            string x_SSHappPath, string x_linuxProjectPath)
        {
            bool l_bRemoveReadOnlyOk = false;

            // All remote settings are required. A missing one returns false before any file is
            // written.
            if (string.IsNullOrEmpty(x_tempPath) || string.IsNullOrEmpty(x_usrName)
                || string.IsNullOrEmpty(x_SSHappPath) || string.IsNullOrEmpty(x_linuxProjectPath))
                return false;

            // A double quote or a line break in the user name would end the quoted -l argument or
            // split the batch line, so such names are refused.
            if (x_usrName.IndexOfAny(new char[] { '"', '\r', '\n' }) >= 0)
                return false;

            // A path that does not exist returns false and runs no command.
            if (Directory.Exists(x_strPath) || File.Exists(x_strPath))
            {
                string l_batFileName = x_tempPath + "dramedor_protect_folder.bat";
                //Supprime le fichier crée précedemment
                if (File.Exists(l_batFileName))
                    File.Delete(l_batFileName);

                //Crée un nouveau fichier bat pour envoyer une commande SSH
                string l_strProtect = x_strPath.Replace('\\', '/');
                // This drops the first three characters, which assumes a drive prefix such as
                // "X:/". For example, "P:/proj/b1" becomes "proj/b1" and is appended to
                // x_linuxProjectPath, which must therefore end with '/'.
                l_strProtect = l_strProtect.Substring(3);
                // The remote path is single-quoted for the remote shell first. Then '%' is doubled
                // so that the batch file does not expand it as a variable. The order matters:
                // quoting after doubling would still leave '%%' inside the quotes.
                string l_strRemotePath = QuoteRemoteArgument(x_linuxProjectPath + l_strProtect).Replace("%", "%%");
                string l_strUser = x_usrName.Replace("%", "%%");
                StreamWriter l_scriptBat = new StreamWriter(l_batFileName);
                // The batch file switches to drive C before the cd, because cd alone does not
                // change the current drive. This assumes the SSH client lives on C.
                l_scriptBat.WriteLine("c:");
                l_scriptBat.WriteLine(@"cd ""{0}""", x_SSHappPath);
                // Locking removes write permission for everyone, recursively. Unlocking gives
                // write permission back to the user and group only, so "others" stay read-only
                // after an unlock.
                if (x_bLock)
                    l_scriptBat.WriteLine(@"ssh2.exe -l """ + l_strUser + @""" jalvevik -t ""sudo chmod -R a-w " + l_strRemotePath + @"""");
                else
                    l_scriptBat.WriteLine(@"ssh2.exe -l """ + l_strUser + @""" jalvevik -t ""sudo chmod -R ug+w " + l_strRemotePath + @"""");
                l_scriptBat.Close();

                // The window is shown so that the user can type the SSH or sudo password. The call
                // blocks until the batch exits, and only exit code 0 counts as success.
                l_bRemoveReadOnlyOk = Shell(l_batFileName, false, true) == 0;
            }

            return l_bRemoveReadOnlyOk;
        }

        /// <summary>
        /// Wrap a value in single quotes for the remote shell
        /// </summary>
        /// <param name="x_strValue"></param>
        /// <returns></returns>
        private static string QuoteRemoteArgument(string x_strValue)
        {
            // This is the usual POSIX single-quote escape: each ' becomes '\'' (close the quote,
            // add an escaped quote, reopen). For example, a'b becomes 'a'\''b'.
            return "'" + x_strValue.Replace("'", @"'\''") + "'";
        }

        /// <summary>
        /// Deletes a bunch of file
        /// </summary>
        /// <param name="x_strPath"></param>
        /// <returns></returns>
        public static bool CleanUpDirectory(string x_strPath)
        {
            // Failures are ORed together, so one failing step marks the whole cleanup as failed.
            // The later steps still run.
            bool l_bCleanupFailed = false;
            string l_strFilePath = x_strPath;

            if (Directory.Exists(l_strFilePath))
            {
                #region "Remove allegro file"

                l_strFilePath = x_strPath + @"\allegro";
                // RemoveFile returns true on failure. A missing "allegro" or "a60" subfolder
                // therefore also counts as a failure.
                l_bCleanupFailed = l_bCleanupFailed | RemoveFile(l_strFilePath, CleanConditionAllegro());

                #endregion "Remove allegro file"

                #region "Remove Accel Eda file"

                l_strFilePath = x_strPath + @"\A60";
                l_bCleanupFailed = l_bCleanupFailed | RemoveFile(l_strFilePath, CleanConditionA60());

                // Every top-level subfolder whose name starts with "C60" is cleaned with the same
                // patterns as "a60". Deeper levels are not searched.
                var l_dirA60 = Directory.GetDirectories(x_strPath, "C60*");
                for (int i = 0; i < l_dirA60.Length; i++)
                {
                    l_bCleanupFailed = l_bCleanupFailed | RemoveFile(l_dirA60[i], CleanConditionA60());
                }

                #endregion "Remove Accel Eda file"

                ManageLog.SetLog("Clean up directory", new string[] { "Path:" + x_strPath });
            }
            else
            {
                l_bCleanupFailed = true;
            }

            // This returns true for success, which is the opposite of RemoveFile's convention.
            return !l_bCleanupFailed;
        }

        /// <summary>
        /// Remove a list of file from conditions
        /// </summary>
        /// <param name="x_strFolderPath"></param>
        /// <param name="x_strCondition"></param>
        /// <returns></returns>
        public static bool RemoveFile(string x_strFolderPath, string[] x_strCondition)
        {
            // Note the inverted result: this returns true when a deletion failed or the folder is
            // missing.
            bool l_bHasFailed = false;
            if (Directory.Exists(x_strFolderPath))
            {
                string[] l_strFileToRemove;
                for (int i = 0; i < x_strCondition.Length; i++)
                {
                    // The patterns are applied to this folder only, with no subfolders. A file
                    // that matches two patterns is found twice, and the second delete of a missing
                    // file does not throw.
                    l_strFileToRemove = Directory.GetFiles(x_strFolderPath, x_strCondition[i]);
                    for (int j = 0; j < l_strFileToRemove.Length; j++)
                    {
                        try
                        {
                            // A file that fails to delete, for example because it is read-only or
                            // locked, is flagged but does not stop the remaining deletions.
                            File.Delete(l_strFileToRemove[j]);
                        }
                        catch
                        {
                            l_bHasFailed = true;
                        }
                    }
                }
            }
            else
            {
                l_bHasFailed = true;
            }
            return l_bHasFailed;
        }

        /// <summary>
        /// Remove a specific file
        /// </summary>
        /// <param name="x_strFilePath"></param>
        /// <returns></returns>
        public static bool RemoveFile(string x_strFilePath)
        {
            // This returns false both when the file does not exist and when the delete throws.
            bool l_manageSuccess = false;
            if (File.Exists(x_strFilePath))
            {
                try
                {
                    File.Delete(x_strFilePath);
                    l_manageSuccess = true;
                }
                catch { }
            }

            return l_manageSuccess;
        }

        /// <summary>
        /// Get conditions allegro file deletion
        /// </summary>
        /// <returns></returns>
        public static string[] CleanConditionAllegro()
        {
            // These patterns are passed as-is to Directory.GetFiles.
            return new string[] { "*.???,*", "*.art", "*.drl", "*.rou" };
        }

        /// <summary>
        /// Get conditions a60 file deletion
        /// </summary>
        /// <returns></returns>
        public static string[] CleanConditionA60()
        {
            return new string[] { "*.dbk", "*.xlk" };
        }

        /// <summary>
        /// Deplate a directory to another one
        /// </summary>
        /// <param name="x_strPath"></param>
        /// <param name="x_strPathDest"></param>
        /// <returns></returns>
        public static bool MoveDirectory(string x_strPath, string x_strPathDest)
        {
            bool l_bMoveFailed = false;
            bool l_bCanMove = true;
            bool l_bDeleteOrigin = true;
            bool l_bDirectoryDestinationRemoved = false;

            //Si le dossier de destination existe et est vide, il est supprimé
            if (Directory.Exists(x_strPathDest))
            {
                // An existing but empty destination is removed so that Directory.Move, which fails
                // on an existing target, can run. A non-empty destination is kept, and the move is
                // then refused below.
                if (Directory.GetFiles(x_strPathDest).Length == 0 &&
                    Directory.GetDirectories(x_strPathDest).Length == 0)
                {
                    Directory.Delete(x_strPathDest);
                    l_bDirectoryDestinationRemoved = true;
                }
            }

            if (Directory.Exists(x_strPath) && !Directory.Exists(x_strPathDest))
            {
                //Le chemin des dossiers n'est pas le même
                if (Directory.GetDirectoryRoot(x_strPath) != Directory.GetDirectoryRoot(x_strPathDest))
                {
                    var l_CantMoveDialog = MessageBox.Show("Roots are different, moving file might throw an error, do you want to copy and delete files instead of moving ?", "Deplace directory", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    l_bCanMove = false;
                    l_bDeleteOrigin = l_CantMoveDialog == DialogResult.Yes;
                }

                try
                {
                    if (l_bCanMove)
                    {
                        Directory.Move(x_strPath, x_strPathDest);
                        ManageLog.SetLog("Moving files", new string[] { string.Format("Initial path : {0}", x_strPath), string.Format("Destination path : {0}", x_strPathDest) });
                    }
                    else if (l_bDeleteOrigin)
                    {
                        //create all of the directories
                        if (!Directory.Exists(x_strPathDest))
                        {
                            Directory.CreateDirectory(x_strPathDest);
                        }
                        foreach (string dirPath in Directory.GetDirectories(x_strPath, "*", SearchOption.AllDirectories))
                        {
                            // Replace rewrites every occurrence of the source path inside the
                            // string, not only the prefix.
                            Directory.CreateDirectory(dirPath.Replace(x_strPath, x_strPathDest));
                        }

                        //copy all the files
                        foreach (string newPath in Directory.GetFiles(x_strPath, "*.*", SearchOption.AllDirectories))
                        {
                            // Each file is deleted right after its copy. An exception partway
                            // through leaves the files split between the two folders, and the
                            // method reports a failure.
                            File.Copy(newPath, newPath.Replace(x_strPath, x_strPathDest), true);
                            File.Delete(newPath);
                        }

                        ManageLog.SetLog("Copying files", new string[] { string.Format("Initial path : {0}", x_strPath), string.Format("Destination path : {0}", x_strPathDest) });

                        //Remove initial directory
                        Directory.Delete(x_strPath, true);
                        ManageLog.SetLog("Deleting files", new string[] { string.Format("Path : {0}", x_strPath) });
                    }
                    else
                    {
                        l_bMoveFailed = true;
                    }
                }
                catch
                {
                    l_bMoveFailed = true;
                }
            }
            else
            {
                l_bMoveFailed = true;
            }

            //Remet le dossier de destination tel qu'il était s'il avait été supprimé mais que le transfert a échoué
            if (l_bMoveFailed && l_bDirectoryDestinationRemoved && !Directory.Exists(x_strPathDest))
            {
                Directory.CreateDirectory(x_strPathDest);
            }

            return !l_bMoveFailed;
        }

        #endregion "Management of file and file structure"

        /// <summary>
        /// Try to guess the next value
        /// </summary>
        /// <param name="x_strCurrentValue">Value to manage</param>
        /// <returns></returns>
        public static string GuessNextValue(string x_strCurrentValue)
        {
            // This increments the trailing run of digits while keeping its width, and grows the
            // width when the digits roll over. For example, "AB12" becomes "AB13" and "A9" becomes
            // "A10". A string that ends in a non-digit is returned unchanged.
            string l_strResult = x_strCurrentValue;
            int l_iNumberIndex = 0;

            //Cherche l'index du premier chiffre en partant de la fin
            for (int i = l_strResult.Length - 1; i >= 0; i--)
            {
                if ((l_strResult[i] > '9' || l_strResult[i] < '0') && l_iNumberIndex == 0)
                {
                    l_iNumberIndex = i + 1;
                }
            }

            //Si aucune lettre ou chiffre n'a été trouvé, ajoute 1 à la fin
            if (l_iNumberIndex == 0)
            {
                // This branch handles all-digit strings. A leading "1" keeps the leading zeros
                // through the integer conversion, and is cut off afterwards. For example, "0042"
                // gives 10042, then 10043, then "0043"; on a roll over "99" gives 199, then 200,
                // then "100", and "" gives "1".
                l_strResult = "1" + l_strResult;
                int l_iCalculNumberTmp = Convert.ToInt32(l_strResult.Substring(l_iNumberIndex, l_strResult.Length - l_iNumberIndex));
                l_iCalculNumberTmp++;
                string l_strNumber = l_iCalculNumberTmp.ToString();
                l_strResult = l_strNumber[0] == '1' ? l_strNumber.Substring(1) : "1" + l_strNumber.Substring(1);
            }
            //Si on a un chiffre ou plus à la fin
            else if (l_iNumberIndex != l_strResult.Length)
            {
                //Additionne les deux valeur
                int l_iCalculNumber = Convert.ToInt32("1" + l_strResult.Substring(l_iNumberIndex, l_strResult.Length - l_iNumberIndex));
                int l_iCalculNumberLength = ("1" + l_strResult.Substring(l_iNumberIndex, l_strResult.Length - l_iNumberIndex)).Length;
                // A value of 1 followed by all nines, such as 199 for "99", is the rollover case.
                // It is replaced by 10^(n-1)+10^n, for example 100+1000=1100, and after dropping
                // the first digit this gives "100", one digit wider.
                if (l_iCalculNumber >= ((2 * Math.Pow(10, l_iCalculNumberLength - 1)) - 1))
                {
                    // Convert.ToInt32 throws an OverflowException when the digit run is longer
                    // than nine digits.
                    l_iCalculNumber = Convert.ToInt32(Math.Pow(10, l_iCalculNumberLength - 1)) + Convert.ToInt32(Math.Pow(10, l_iCalculNumberLength));
                }
                else
                {
                    l_iCalculNumber++;
                }

                //Each valeur string
                l_strResult = l_strResult.Substring(0, l_iNumberIndex) + l_iCalculNumber.ToString().Substring(1);
            }
            return l_strResult;
        }

        /// <summary>
        /// Get the number part and the digit part from a string
        /// </summary>
        /// <param name="x_strString"></param>
        /// <returns></returns>
        public static string[,] GetLetterNumberPart(string x_strString)
        {
            string l_letterPart = "";
            string l_numberPart = "";
            // Characters are split by type wherever they appear, not by position. "A1B2" gives the
            // letter part "AB" and the number part "12". Anything that is not '0'..'9' counts as a
            // letter.
            for (int i = 0; i < x_strString.Length; i++)
            {
                if (x_strString[i] > '9' || x_strString[i] < '0')
                {
                    l_letterPart += x_strString[i].ToString();
                }
                else
                {
                    l_numberPart += x_strString[i].ToString();
                }
            }
            // The letter part is at [0,0] and the number part at [1,0].
            return new string[,] { { l_letterPart }, { l_numberPart } };
        }

        /// <summary>
        /// return the next valid PCB
        /// </summary>
        /// <param name="x_ConnectedDataBase"></param>
        /// <returns></returns>
        public static string GuessNextPCB(ManageDataBase x_ConnectedDataBase)
        {
            // The highest PCB starting with "JALVEVIK", in descending string order, is taken as
            // the latest. With no such PCB, the guess starts from "JALVEVIK000", giving "JALVEVIK001_01_01A".
            var l_sqlRequest = new MySQLRequestCreator();

            //Envoye une demande pour trouver le dernier JALVEVIK saisie dans la bdd
            var l_SQLResult = x_ConnectedDataBase.SendRequest(l_sqlRequest.SelectInTable("PCBAssembly",
                new string[] { "PCB" }, l_sqlRequest.CreateCondition("PCBAssembly", "PCB", "JALVEVIK*")).TrimEnd(';') + " ORDER BY `PCBAssembly`.`PCB` DESC;", ManageDataBase.Access.Read);
            string l_strPreviousJALVEVIK = l_SQLResult.Rows.Count > 0 ? l_SQLResult.Rows[0][0].ToString() : "JALVEVIK000";

            string[] l_strPreviousJALVEVIKSplit = l_strPreviousJALVEVIK.Split('_');
            // Only the text before the first '_' is incremented, and a fresh "_01_01A" suffix is
            // added. For example, "JALVEVIK041_03_02B" becomes "JALVEVIK042_01_01A".
            string l_strNextJALVEVIK = GuessNextValue(l_strPreviousJALVEVIKSplit[0]) + "_01_01A";

            return l_strNextJALVEVIK;
        }

        /// <summary>
        /// Sort values from a string[]
        /// </summary>
        /// <param name="x_strData"></param>
        /// <returns></returns>
        public static string[] SortData(string[] x_strData)
        {
            //Récupère toutes les lettres existantes dans le tableau
            string[] l_letterExisting = new string[x_strData.Length];
            List<int> l_sortIndex = new List<int>();
            List<string> l_sortDataValueTmp = new List<string>();
            List<string> l_sortDataValue = new List<string>();

            for (int i = 0; i < x_strData.Length; i++)
            {
                l_letterExisting[i] = GetLetterNumberPart(x_strData[i])[0, 0];
            }

            //Supprime les doublons de lettres
            l_letterExisting = new HashSet<string>(l_letterExisting).ToArray();

            //Trie dans l'ordre croissant les lettres
            Array.Sort(l_letterExisting);

            //Isole les valeurs des lettres
            for (int i = 0; i < l_letterExisting.Length; i++)
            {
                l_sortIndex.Clear();

                //Range les valeurs dans une liste // types identiques donc pas de soucis.
                l_sortDataValueTmp.Clear();
                for (int j = 0; j < x_strData.Length; j++)
                {
                    if (GetLetterNumberPart(x_strData[j])[0, 0] == l_letterExisting[i])
                    {
                        string l_strIndex = GetLetterNumberPart(x_strData[j])[1, 0];
                        //Une chiffre existant
                        if (l_strIndex != "")
                        {
                            // Values with no digits sort as 0 and so come first in their group.
                            // More than nine digits overflows Convert.ToInt32.
                            l_sortIndex.Add(Convert.ToInt32(l_strIndex));
                        }
                        //Pas de chiffre
                        else
                        {
                            l_sortIndex.Add(0);
                        }
                        l_sortDataValueTmp.Add(x_strData[j]);
                    }
                }

                string[] l_str = l_sortDataValueTmp.ToArray(); //Success!
                int[] l_arIdx = l_sortIndex.ToArray(); //Success!

                // Array.Sort is not stable, so equal numbers, such as "A01" and "A1", can come out
                // in either order.
                Array.Sort(l_arIdx, l_str); //Done!
                l_sortDataValue.AddRange(l_str);
            }

            return l_sortDataValue.ToArray();
        }

        #region "Test only"

        /// <summary>
        /// Start timer
        /// </summary>
        public static void TimerStart()
        {
            // This shares one static stopwatch, so overlapping measurements overwrite each other.
            m_SW.Restart();
        }

        /// <summary>
        /// Stop timer
        /// </summary>
        /// <param name="l_bMessageBox"></param>
        public static long TimerEnd(bool l_bMessageBox)
        {
            m_SW.Stop();
            long l_lRes = m_SW.ElapsedMilliseconds;
            if (l_bMessageBox)
            {
                MessageBox.Show(l_lRes.ToString());
            }
            return l_lRes;
        }

        /// <summary>
        /// Timer
        /// </summary>
        private static Stopwatch m_SW = new Stopwatch();

        #endregion "Test only"

        /// <summary>
        /// Check if there are only number in a string
        /// </summary>
        /// <param name="x_strString"></param>
        /// <returns></returns>
        public static bool CheckForNumber(string x_strString)
        {
            // An empty string returns true. The same applies to the other Check*Letter methods.
            bool l_bResult = true;
            for (int i = 0; i < x_strString.Length; i++)
            {
                if (x_strString[i] > '9' || x_strString[i] < '0')
                {
                    l_bResult = false;
                }
            }
            return l_bResult;
        }

        /// <summary>
        /// Check if there are only letters in a string
        /// </summary>
        /// <param name="x_strString"></param>
        /// <returns></returns>
        public static bool CheckForLetter(string x_strString)
        {
            bool l_bResult = true;
            for (int i = 0; i < x_strString.Length; i++)
            {
                // Only ASCII letters pass. Accented letters, digits and spaces fail.
                if ((x_strString[i] > 'z' || x_strString[i] < 'a') &&
                    (x_strString[i] > 'Z' || x_strString[i] < 'A'))
                {
                    l_bResult = false;
                }
            }
            return l_bResult;
        }

        /// <summary>
        /// Set data into clipboard
        /// </summary>
        /// <param name="x_strString"></param>
        public static void SafeClipboard(string x_strString)
        {
            if (x_strString == "" || x_strString == null)
            {
                // Clipboard.SetText throws on an empty string, so empty and null input clear the
                // clipboard instead.
                Clipboard.Clear();
            }
            else
            {
                Clipboard.SetText(x_strString);
            }
        }

        /// <summary>
        /// Check if there are only capital letters in a string
        /// </summary>
        /// <param name="x_strString"></param>
        /// <returns></returns>
        public static bool CheckForCapitalLetter(string x_strString)
        {
            bool l_bResult = true;
            for (int i = 0; i < x_strString.Length; i++)
            {
                if (x_strString[i] > 'Z' || x_strString[i] < 'A')
                {
                    l_bResult = false;
                }
            }
            return l_bResult;
        }

        /// <summary>
        /// Check if there are only small letters in a string
        /// </summary>
        /// <param name="x_strString"></param>
        /// <returns></returns>
        public static bool CheckForSmallLetter(string x_strString)
        {
            bool l_bResult = true;
            for (int i = 0; i < x_strString.Length; i++)
            {
                if (x_strString[i] > 'z' || x_strString[i] < 'a')
                {
                    l_bResult = false;
                }
            }
            return l_bResult;
        }

        /// <summary>
        /// Simply a way to refresh missing missing tables field
        /// </summary>
        /// <param name="x_ConnectedDataBase"></param>
        public static void UpdateDateType(ManageDataBase x_ConnectedDataBase)
        {
            var l_sqlRequest = new MySQLRequestCreator();
            // Zero dates in these columns are set to NULL. ForceWrite is used so that the update
            // runs whatever the current user's rights are.
            x_ConnectedDataBase.SendRequest(l_sqlRequest.UpdateTable("PCBAssembly", "Date Import", "0000-00-00 00:00:00=NULL"), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(l_sqlRequest.UpdateTable("PCBAssembly", "Date Creation", "0000-00-00 00:00:00=NULL"), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(l_sqlRequest.UpdateTable("BL", "Emission Date", "0000-00-00 00:00:00=NULL"), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(l_sqlRequest.UpdateTable("LogStock", "DateLog", "0000-00-00 00:00:00=NULL"), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(l_sqlRequest.UpdateTable("Log", "DateLog", "0000-00-00 00:00:00=NULL"), ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(l_sqlRequest.UpdateTable("MFGorder", "Date", "0000-00-00 00:00:00=NULL"), ManageDataBase.Access.ForceWrite);
        }

        /// <summary>
        /// Check if the table exists in a dictionnary
        /// </summary>
        /// <param name="x_strTable"></param>
        /// <returns></returns>
        public static bool CheckTable(string x_strTable)
        {
            // The lookup is against the cached field dictionary, not the live database. Keys are
            // case-sensitive, which is why the message mentions capital letters.
            var l_bResult = Global.DataTableField.ContainsKey(x_strTable);
            if (!l_bResult)
            {
                MessageBox.Show(string.Format("Table '{0}' doesn't exist in the database\nCheck for capital letter", x_strTable),
                    "Table missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return l_bResult;
        }

        /// <summary>
        /// Check if the field in a table exists in a dictionnary
        /// </summary>
        /// <param name="x_strTable"></param>
        /// <param name="x_strField"></param>
        /// <returns></returns>
        public static bool CheckField(string x_strTable, string x_strField)
        {
            var l_bResult = Global.DataTableField.ContainsKey(x_strTable);
            if (!l_bResult)
            {
                MessageBox.Show(string.Format("Table '{0}' doesn't exist in the database\nCheck for capital letter", x_strTable),
                    "Table missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                l_bResult = Global.DataTableField[x_strTable].Contains(x_strField);
                if (!l_bResult)
                {
                    MessageBox.Show(string.Format("Field '{0}' not found in the table '{1}'\nCheck for capital letter", x_strField, x_strTable)
                        , "Field missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return l_bResult;
        }

        /// <summary>
        /// Change cursor to a wait cursor
        /// </summary>
        public static void WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
            Application.UseWaitCursor = true;
        }

        /// <summary>
        /// Change cursor to a default cursor
        /// </summary>
        public static void DefaultCursor()
        {
            Cursor.Current = Cursors.Default;
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Get all field from table
        /// </summary>
        /// <param name="x_strTable"></param>
        /// <param name="x_ConnectedDataBase"></param>
        /// <returns></returns>
        public static string GetField(string x_strTable, ManageDataBase x_ConnectedDataBase)
        {
            var l_SQLRequest = new MySQLRequestCreator();

            var l_DtTmp = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetColumn(x_strTable), ManageDataBase.Access.Read);
            string[] l_FieldResult = new string[l_DtTmp.Rows.Count];

            //Remet chaque champ dans un tableau
            for (int i = 0; i < l_FieldResult.Length; i++)
            {
                l_FieldResult[i] = l_DtTmp.Rows[i]["Field"].ToString();
            }
            // ListMessage returns a negative index when nothing is chosen, and the method then
            // returns null.
            int l_iResult = ListMessage.Show("Fields", string.Format("All field found in the table {0}", x_strTable), l_FieldResult, MessageBoxIcon.Question);

            //Si un champ est sélectionné
            return l_iResult >= 0 ? l_FieldResult[l_iResult] : null;
        }

        /// <summary>
        /// Convert a value to Int
        /// </summary>
        /// <param name="x_Value"></param>
        /// <returns></returns>
        public static int GetInt(object x_Value)
        {
            int l_iResult;
            try
            {
                // Any value that cannot be converted, including overflow, gives 0. A null value
                // also gives 0, through Convert.
                l_iResult = Convert.ToInt32(x_Value);
            }
            catch
            {
                l_iResult = 0;
            }
            return l_iResult;
        }

        /// <summary>
        /// Convert a string to Int
        /// </summary>
        /// <param name="x_strString"></param>
        /// <returns></returns>
        public static int StringToInt(string x_strString)
        {
            int l_iResult = 0;
            try
            {
                l_iResult = Convert.ToInt32(x_strString);
            }
            catch { }
            return l_iResult;
        }

        /// <summary>
        /// Change the exportExcel param to export a deliveryNote with the proper value
        /// </summary>
        /// <param name="x_Params"></param>
        /// <param name="x_strDN"></param>
        /// <param name="x_ConnectedDataBase"></param>
        public static ExportExcel ChangeCharParamExportDeliveryNote(ExportExcel x_Params, string x_strDN, ManageDataBase x_ConnectedDataBase)
        {
            // All the values are read once here, and the same values are then substituted in every
            // cell and in the header and footer.
            RequestSimplifier l_Req = new RequestSimplifier(x_ConnectedDataBase);
            string l_strMFGOrder = l_Req.GetMFGOrderDN(x_strDN);
            string l_strCurrentPCB = l_Req.GetPCBDN(x_strDN);
            string l_strBoardQty = l_Req.GetMFGDataDN(x_strDN, "Boards Qty");
            string l_strMFGName = l_Req.MfgName(l_strMFGOrder);
            string l_strMFGType = l_Req.MfgType(l_strMFGOrder);
            string l_strPCBDesc = l_Req.DataPCBA(l_strCurrentPCB, "Description");
            //Remplacer les noms de variables
            ExportExcel l_ExportParams = x_Params;
            for (int i = 0; i < l_ExportParams.TitleText.GetLength(0); i++)
            {
                for (int j = 0; j < l_ExportParams.TitleText.GetLength(1); j++)
                {
                    l_ExportParams.TitleText[i, j] = ChangeCharParamExportDeliveryNote(l_ExportParams.TitleText[i, j],
                        x_strDN, l_strBoardQty, l_strMFGName,
                        l_strMFGType, l_strMFGOrder, l_strCurrentPCB, l_strPCBDesc);
                }
            }

            l_ExportParams.LeftFooterPDF = ChangeCharParamExportDeliveryNote(l_ExportParams.LeftFooterPDF, x_strDN, l_strBoardQty, l_strMFGName, l_strMFGType, l_strMFGOrder, l_strCurrentPCB, l_strPCBDesc);
            l_ExportParams.RightFooterPDF = ChangeCharParamExportDeliveryNote(l_ExportParams.RightFooterPDF, x_strDN, l_strBoardQty, l_strMFGName, l_strMFGType, l_strMFGOrder, l_strCurrentPCB, l_strPCBDesc);
            l_ExportParams.LeftHeaderPDF = ChangeCharParamExportDeliveryNote(l_ExportParams.LeftHeaderPDF, x_strDN, l_strBoardQty, l_strMFGName, l_strMFGType, l_strMFGOrder, l_strCurrentPCB, l_strPCBDesc);
            l_ExportParams.RightHeaderPDF = ChangeCharParamExportDeliveryNote(l_ExportParams.RightHeaderPDF, x_strDN, l_strBoardQty, l_strMFGName, l_strMFGType, l_strMFGOrder, l_strCurrentPCB, l_strPCBDesc);
            return l_ExportParams;
        }

        /// <summary>
        /// Change a data using the previsouly set of parameter saved
        /// </summary>
        /// <param name="x_strData"></param>
        /// <param name="x_strDN"></param>
        /// <param name="x_strBoardsQty"></param>
        /// <param name="x_strMFGName"></param>
        /// <param name="x_strMFGType"></param>
        /// <param name="x_strMFGOrder"></param>
        /// <param name="x_strPCB"></param>
        /// <param name="x_strPCBDesc"></param>
        /// <returns></returns>
        private static string ChangeCharParamExportDeliveryNote(string x_strData, string x_strDN, string x_strBoardsQty, string x_strMFGName, string x_strMFGType, string x_strMFGOrder, string x_strPCB, string x_strPCBDesc)
        {
            string x_strResult = x_strData;
            // The order matters: a placeholder that is a prefix of another must be replaced after
            // the longer one. "$PCBQuantity" and "$PCBDesc" are replaced separately, so they do
            // not clash with each other.
            x_strResult = x_strResult.Replace("$PCBQuantity", x_strBoardsQty);
            x_strResult = x_strResult.Replace("$MFGName", x_strMFGName);
            x_strResult = x_strResult.Replace("$AssemblyType", x_strMFGType);
            x_strResult = x_strResult.Replace("$DNN°", x_strDN);
            x_strResult = x_strResult.Replace("$Date", Global.CurrentDate);
            x_strResult = x_strResult.Replace("$MFGOrder", x_strMFGOrder);
            x_strResult = x_strResult.Replace("$CurrentPCB", x_strPCB);
            x_strResult = x_strResult.Replace("$PCBDesc", x_strPCBDesc);
            return x_strResult;
        }

        /// <summary>
        /// Change every parameter excel to the choosed value - Value in first should start with a $
        /// </summary>
        /// <param name="x_ParamsToChange"></param>
        /// <param name="x_DataToChange"></param>
        /// <returns></returns>
        public static ExportExcel ChangeExcelParam(ExportExcel x_ParamsToChange, Dictionary<string, string> x_DataToChange)
        {
            // This changes and returns the passed object. Keys are applied in dictionary order, so
            // a value containing another key can be replaced again by a later key.
            ExportExcel x_Result = x_ParamsToChange;
            string[] l_strKeysVal = x_DataToChange.Keys.ToArray();

            //Remplacer les noms de variables
            for (int i = 0; i < x_Result.TitleText.GetLength(0); i++)
            {
                for (int j = 0; j < x_Result.TitleText.GetLength(1); j++)
                {
                    for (int k = 0; k < l_strKeysVal.Length; k++)
                    {
                        // A null cell throws here.
                        x_Result.TitleText[i, j] = x_Result.TitleText[i, j].Replace(l_strKeysVal[k], x_DataToChange[l_strKeysVal[k]]);
                    }
                }
            }

            //Remplacer les en-têtes et pieds de page
            for (int i = 0; i < l_strKeysVal.Length; i++)
            {
                x_Result.LeftFooterPDF = x_Result.LeftFooterPDF.Replace(l_strKeysVal[i], x_DataToChange[l_strKeysVal[i]]);
                x_Result.RightFooterPDF = x_Result.RightFooterPDF.Replace(l_strKeysVal[i], x_DataToChange[l_strKeysVal[i]]);
                x_Result.LeftHeaderPDF = x_Result.LeftHeaderPDF.Replace(l_strKeysVal[i], x_DataToChange[l_strKeysVal[i]]);
                x_Result.RightHeaderPDF = x_Result.RightHeaderPDF.Replace(l_strKeysVal[i], x_DataToChange[l_strKeysVal[i]]);
            }
            return x_Result;
        }

        /// <summary>
        /// Change a SqlListParameters object with previously set of parameter
        /// </summary>
        /// <param name="x_ParamsToChange"></param>
        /// <param name="x_DataToChange"></param>
        /// <returns></returns>
        public static SqlListParameters ChangeSqlListParameters(SqlListParameters x_ParamsToChange, Dictionary<string, string> x_DataToChange)
        {
            // The conditions and associations are changed in place on the input object, which is
            // also the returned object. A null array is skipped through the null-conditional
            // length.
            string[] l_strKeysVal = x_DataToChange.Keys.ToArray();
            //Change les conditions
            for (int i = 0; i < x_ParamsToChange.SqlList.Conditions?.Length; i++)
            {
                for (int j = 0; j < l_strKeysVal.Length; j++)
                {
                    //Changer les valeurs
                    x_ParamsToChange.SqlList.Conditions[i].Table = x_ParamsToChange.SqlList.Conditions[i].Table.Replace(l_strKeysVal[j], x_DataToChange[l_strKeysVal[j]]);
                    x_ParamsToChange.SqlList.Conditions[i].Restriction = x_ParamsToChange.SqlList.Conditions[i].Restriction.Replace(l_strKeysVal[j], x_DataToChange[l_strKeysVal[j]]);
                }
            }

            //Change les associations
            for (int i = 0; i < x_ParamsToChange.SqlList.Associations?.Length; i++)
            {
                for (int j = 0; j < l_strKeysVal.Length; j++)
                {
                    //Changer les valeurs
                    x_ParamsToChange.SqlList.Associations[i].TableName1 = x_ParamsToChange.SqlList.Associations[i].TableName1.Replace(l_strKeysVal[j], x_DataToChange[l_strKeysVal[j]]);
                    x_ParamsToChange.SqlList.Associations[i].TableName2 = x_ParamsToChange.SqlList.Associations[i].TableName2.Replace(l_strKeysVal[j], x_DataToChange[l_strKeysVal[j]]);
                    x_ParamsToChange.SqlList.Associations[i].Field1 = x_ParamsToChange.SqlList.Associations[i].Field1.Replace(l_strKeysVal[j], x_DataToChange[l_strKeysVal[j]]);
                    x_ParamsToChange.SqlList.Associations[i].Field2 = x_ParamsToChange.SqlList.Associations[i].Field2.Replace(l_strKeysVal[j], x_DataToChange[l_strKeysVal[j]]);
                }
            }
            return x_ParamsToChange;
        }

        /// <summary>
        /// Create ParamFilter Object
        /// </summary>
        /// <param name="x_ConnectedDataBase"></param>
        /// <param name="x_strTable"></param>
        /// <param name="x_iNbTextBox"></param>
        /// <returns></returns>
        public static ParamsTextBox[] CreateParamFilter(ManageDataBase x_ConnectedDataBase, string x_strTable, int x_iNbTextBox)
        {
            var l_SQLRequest = new MySQLRequestCreator();
            RequestSimplifier l_SQLRequestSimple = new RequestSimplifier(x_ConnectedDataBase);
            //Tableau contenant toutes les valeurs possibles
            ParamsTextBox[] l_PossibleValue = new ParamsTextBox[x_iNbTextBox];

            //Tableau contenant les valeurs selon l'utilisateur
            ParamsTextBox[] l_ParamFilter = new ParamsTextBox[(x_iNbTextBox)];

            //Envoye la requête pour trouver les noms de table et les références des clés étrangères ainsi que toutes les colonnes
            var l_SQLResult = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetColumn(x_strTable), ManageDataBase.Access.Read);
            var l_DtReq = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetInfoForeignKey(x_strTable), ManageDataBase.Access.Read);
            string l_strFieldKeyPrimary = l_SQLRequestSimple.GetNamePrimaryKey(x_strTable);

            //Ajoute toutes les valeurs possibles
            int l_iOffsetPrimaryKey = 0;
            for (int i = 0; i < x_iNbTextBox; i++)
            {
                l_PossibleValue[i] = new ParamsTextBox();
                l_PossibleValue[i].TableName = x_strTable;
                l_PossibleValue[i].Field = l_SQLResult.Rows[i][0].ToString();
                // tinyint(1) columns are treated as boolean and shown as a boolean input.
                l_PossibleValue[i].TType = x_ConnectedDataBase.TypeField(l_PossibleValue[i].TableName, l_PossibleValue[i].Field) == "tinyint(1)" ? ParamsTextBox.TypeTextBox.SmartCheckBox : ParamsTextBox.TypeTextBox.SmartTextBox;
                l_PossibleValue[i].Descritpion = "";
                l_PossibleValue[i].Enabled = true;
                l_PossibleValue[i].SpaceLbTb = 0;
                l_PossibleValue[i].TFonction = ParamsTextBox.Fonction.Insert;
                //Si le champ est un clé étrangère
                for (int t = 0; t < l_DtReq.Rows.Count; t++)
                {
                    //Change le champ qui contient la clé étrangère
                    if (l_DtReq.Rows[t]["Column_name"].ToString() == l_PossibleValue[i].Field)
                    {
                        //Récupère la table de la clé étrangère
                        var l_DtReferencedTable = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetReferenceTable(l_DtReq.Rows[t]["Key_name"].ToString()), ManageDataBase.Access.Read);
                        l_PossibleValue[i].FieldDest = l_PossibleValue[i].Field;
                        l_PossibleValue[i].TableNameDest = l_PossibleValue[i].TableName;
                        l_PossibleValue[i].TableName = l_DtReferencedTable.Rows[0]["REFERENCED_TABLE_NAME"].ToString();
                        l_PossibleValue[i].Field = l_DtReferencedTable.Rows[0]["REFERENCED_COLUMN_NAME"].ToString();
                        //La remplace dans le nom de champ si jamais il n'y a qu'un seul champ
                        if (x_ConnectedDataBase.SendRequest(l_SQLRequest.GetColumnWithoutPrimaryKey(l_PossibleValue[i].TableName), ManageDataBase.Access.Read).Rows.Count == 1)
                        {
                            l_PossibleValue[i].Field = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetColumnWithoutPrimaryKey(l_PossibleValue[i].TableName), ManageDataBase.Access.Read).Rows[0][0].ToString();
                        }
                        l_PossibleValue[i].TType = ParamsTextBox.TypeTextBox.SmartList;
                    }
                }
            }
            //Trouve l'id de la clé primaire dans le tableau
            for (int k = 0; k < l_PossibleValue.Length; k++)
            {
                // The comparison ignores case. When there is no match, the offset stays 0 and the
                // order below is unchanged.
                if (l_PossibleValue[k].TableName == x_strTable && l_PossibleValue[k].Field.ToUpper() == l_strFieldKeyPrimary.ToUpper())
                {
                    l_iOffsetPrimaryKey = k;
                }
            }

            //Rouvre le tableau en permutant la valeur de la clé priamire avec le premier index
            for (int j = 0; j < l_PossibleValue.Length; j++)
            {
                if (j == 0)
                {
                    l_ParamFilter[j] = l_PossibleValue[l_iOffsetPrimaryKey];
                }
                else if (j == l_iOffsetPrimaryKey)
                {
                    l_ParamFilter[j] = l_PossibleValue[0];
                }
                else
                {
                    l_ParamFilter[j] = l_PossibleValue[j];
                }
            }
            return l_ParamFilter;
        }

        /// <summary>
        /// Create ParamsSqlList following the Database
        /// </summary>
        /// <param name="x_ConnectedDataBase"></param>
        /// <param name="x_strTable"></param>
        /// <returns></returns>
        public static ParamsSqlList CreateParamSqlList(ManageDataBase x_ConnectedDataBase, string x_strTable)
        {
            var l_SQLRequest = new MySQLRequestCreator();
            //Définie les paramètres de listings
            List<Table> l_Table = new List<Table>();
            List<Association> l_Asso = new List<Association>();
            Table l_TableTmp;
            int l_iActualIndex = 0;

            //Envoye la requête pour trouver les noms de table et les références des clés étrangères ainsi que toutes les colonnes
            var l_DtTmp = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetColumn(x_strTable), ManageDataBase.Access.Read);
            var l_DtReq = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetInfoForeignKey(x_strTable), ManageDataBase.Access.Read);

            //Jointure des champs primaires
            string[] l_strForeignKey = new string[l_DtReq.Rows.Count];
            List<string> l_FieldCurrentTable = new List<string>();
            for (int i = 0; i < l_DtTmp.Rows.Count; i++)
            {
                l_FieldCurrentTable.Add(l_DtTmp.Rows[i]["Field"].ToString());
            }
            // Foreign key columns are removed from the main table's columns, because they are
            // shown through their referenced tables instead.
            for (int i = 0; i < l_strForeignKey.Length; i++)
            {
                l_strForeignKey[i] = l_DtReq.Rows[i]["Column_name"].ToString();
                l_FieldCurrentTable.Remove(l_strForeignKey[i]);
            }
            l_TableTmp = new Table();
            l_TableTmp.TableName = x_strTable;
            l_TableTmp.Columns = new Column[l_FieldCurrentTable.Count];
            //Remplie la table qui correspond à la table principale
            for (int j = 0; j < l_FieldCurrentTable.Count; j++)
            {
                l_TableTmp.Columns[j] = new Column
                {
                    Field = l_FieldCurrentTable[j],
                    Index = l_iActualIndex,
                    Width = 100,
                };
                l_iActualIndex++;
            }
            l_Table.Add(l_TableTmp); //Success

            //Remplie les autres tables par rapport au champ de références
            for (int i = 0; i < l_DtReq.Rows.Count; i++)
            {
                //Récupère les champs qui correspondent à une clé étrangère
                var l_DtReferencedTable = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetReferenceTable(l_DtReq.Rows[i]["Key_name"].ToString()), ManageDataBase.Access.Read);

                //Fait l'association dans la table
                l_Asso.Add(new Association
                {
                    TableName1 = x_strTable,
                    Field1 = l_DtReq.Rows[i]["Column_name"].ToString(),
                    TableName2 = l_DtReferencedTable.Rows[0]["REFERENCED_TABLE_NAME"].ToString(),
                    Field2 = l_DtReferencedTable.Rows[0]["REFERENCED_COLUMN_NAME"].ToString(),
                });

                //Créé une nouvelle table à partir des données
                l_TableTmp = new Table();
                l_TableTmp.TableName = l_DtReferencedTable.Rows[0]["REFERENCED_TABLE_NAME"].ToString();
                var l_strFieldSelected = x_ConnectedDataBase.SendRequest(l_SQLRequest.GetColumnWithoutPrimaryKey(l_DtReferencedTable.Rows[0]["REFERENCED_TABLE_NAME"].ToString()), ManageDataBase.Access.Read);
                l_TableTmp.Columns = new Column[]{
                    new Column{
                    Width = 100,
                    Index = l_iActualIndex,
                    Field = l_strFieldSelected.Rows.Count == 1 ? l_strFieldSelected.Rows[0][0].ToString() : l_DtReferencedTable.Rows[0]["REFERENCED_COLUMN_NAME"].ToString()
                    },
                };
                l_iActualIndex++;
                l_Table.Add(l_TableTmp);
            }
            return new ParamsSqlList { Tables = l_Table.ToArray(), Associations = l_Asso.ToArray() };
        }

        /// <summary>
        /// Create ParamsSqlList following a DataTable
        /// </summary>
        /// <param name="x_DataTable"></param>
        /// <returns></returns>
        public static ParamsSqlList CreateParamSqlList(System.Data.DataTable x_DataTable)
        {
            // The "$" prefixes mark this table and its columns as coming from a DataTable and not
            // from a database table.
            Table[] l_Tab = new Table[1] { new Table { TableName = "$Custom DataTable", Columns = new Column[x_DataTable.Columns.Count] } };
            for (int i = 0; i < x_DataTable.Columns.Count; i++)
            {
                l_Tab[0].Columns[i] = new Column { Field = ("$" + x_DataTable.Columns[i].ColumnName), Index = i, Width = 100 };
            }
            return new ParamsSqlList { Tables = l_Tab };
        }

        /// <summary>
        /// Remettre à la valeur par défaut la base des utilisateurs
        /// </summary>
        /// <param name="x_ConnectedDataBase"></param>
        public static void ResetUsers(ManageDataBase x_ConnectedDataBase)
        {
            var l_SQLRequest = new MySQLRequestCreator();
            // This drops the Users table and recreates it with default rights. All existing
            // accounts are lost. ForceWrite bypasses the current user's rights.
            x_ConnectedDataBase.SendRequest("DROP TABLE Users", ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest("CREATE TABLE Users (`Username` VARCHAR(30) NOT NULL,`Password` VARCHAR(128) DEFAULT NULL,`Select` BOOLEAN NULL DEFAULT TRUE,`Update` BOOLEAN NULL DEFAULT FALSE,`Insert` BOOLEAN NULL DEFAULT FALSE,`Delete` BOOLEAN NULL DEFAULT FALSE,`Alter` BOOLEAN NULL DEFAULT FALSE,`Drop` BOOLEAN NULL DEFAULT FALSE,`ExportFile` BOOLEAN NULL DEFAULT TRUE,`AdminPanel` BOOLEAN NULL DEFAULT FALSE,`UserTools` BOOLEAN NULL DEFAULT FALSE,`TableTools` BOOLEAN NULL DEFAULT FALSE,`CryptTools` BOOLEAN NULL DEFAULT FALSE,`ExportTable` BOOLEAN NULL DEFAULT FALSE,`ImportTable` BOOLEAN NULL DEFAULT FALSE,PRIMARY KEY (Username)) ENGINE=INNODB;", ManageDataBase.Access.ForceWrite);
            x_ConnectedDataBase.SendRequest(l_SQLRequest.InsertInTable("Users", new string[] { "Username=AdminTEMP", "Password=<ADMIN_PASSWORD_HASH>",
            "Select=1","Update=1","Insert=1","Delete=1","Alter=1","AdminPanel=1","UserTools=1","TableTools=1","CryptTools=1", "ExportTable=1", "ImportTable=1", "Drop=1"}), ManageDataBase.Access.ForceWrite);
            // Guest receives only the column defaults: Select and ExportFile allowed, everything
            // else denied.
            x_ConnectedDataBase.SendRequest(l_SQLRequest.InsertInTable("Users", new string[] { "Username=Guest" }), ManageDataBase.Access.ForceWrite);
        }

        /// <summary>
        /// Check if a user is autorised
        /// </summary>
        /// <param name="x_strRequest"></param>
        /// <returns></returns>
        public static bool CheckUserAccessRequest(string x_strRequest)
        {
            ManageDataBase.RequestType l_DBReqType = ManageDataBase.GetRequestType(x_strRequest);
            bool l_bAuthorized = false;
            string l_strTableType = ManageLog.GetMainTable(x_strRequest, l_DBReqType);
            bool l_bIsStockTable = Global.StockTable.Contains(l_strTableType);
            bool l_bIsBOMTable = l_strTableType == "BOM";

            switch (l_DBReqType)
            {
                case ManageDataBase.RequestType.Select:
                    l_bAuthorized = Global.UserAccess.Select;
                    break;

                case ManageDataBase.RequestType.Insert:
                    l_bAuthorized = Global.UserAccess.Insert;
                    // Without the general right, BOM and stock tables fall back to their specific
                    // rights. Other tables stay denied.
                    if (!l_bAuthorized)
                    {
                        if (l_bIsBOMTable)
                        {
                            l_bAuthorized = Global.UserAccess.InsertBOM;
                        }
                        else if (l_bIsStockTable)
                        {
                            l_bAuthorized = Global.UserAccess.InsertStock;
                        }
                    }
                    break;

                case ManageDataBase.RequestType.Update:
                    l_bAuthorized = Global.UserAccess.Update;
                    if (!l_bAuthorized)
                    {
                        if (l_bIsBOMTable)
                        {
                            l_bAuthorized = Global.UserAccess.UpdateBOM;
                        }
                        else if (l_bIsStockTable)
                        {
                            l_bAuthorized = Global.UserAccess.UpdateStock;
                        }
                    }
                    break;

                case ManageDataBase.RequestType.Delete:
                    l_bAuthorized = Global.UserAccess.Delete;
                    if (!l_bAuthorized)
                    {
                        if (l_bIsBOMTable)
                        {
                            l_bAuthorized = Global.UserAccess.DeleteBOM;
                        }
                        else if (l_bIsStockTable)
                        {
                            l_bAuthorized = Global.UserAccess.DeleteStock;
                        }
                    }
                    break;

                case ManageDataBase.RequestType.Alter:
                    l_bAuthorized = Global.UserAccess.Alter;
                    break;

                case ManageDataBase.RequestType.Drop:
                    l_bAuthorized = Global.UserAccess.Drop;
                    break;

                // Requests whose type cannot be determined are allowed.
                case ManageDataBase.RequestType.Undefined:
                    l_bAuthorized = true;
                    break;

                default:
                    MessageBox.Show("Error switch Utils.cs l1209");
                    break;
            }
            return l_bAuthorized;
        }

        /// <summary>
        /// Check if a string contained ghost file
        /// </summary>
        /// <param name="x_strString"></param>
        /// <returns></returns>
        public static bool CheckForGhostChar(string x_strString)
        {
            bool l_bHasChar = false;

            //Check for true ghost char
            if (!File.Exists(x_strString))
            {
                var l_CharBanned = GhostChar();
                l_bHasChar = new MySQLRequestCreator().CheckCharOperation(x_strString);

                for (int i = 0; i < l_CharBanned.Length; i++)
                {
                    // Matching is by substring and is case-sensitive. For example, "VOID" is
                    // banned, but "void" is not caught by this list.
                    l_bHasChar |= x_strString.Contains(l_CharBanned[i]);
                }

                if (l_bHasChar)
                {
                    MessageDetails.ShowAsync("Wrong char", "Some input character are not allowed.\n" +
                        "Clic on details to see all the forbidden characters.", l_CharBanned, MessageBoxIcon.Error, false);
                }
            }

            return l_bHasChar;
        }

        /// <summary>
        /// Remove ghost char from string
        /// </summary>
        /// <param name="x_strString"></param>
        /// <returns></returns>
        public static string RemoveGhostChar(string x_strString)
        {
            string l_strResult = x_strString;
            var l_CharBanned = GhostChar();
            for (int i = 0; i < l_CharBanned.Length; i++)
            {
                // The tokens are removed in list order, so a removal can join text into a new
                // banned token that is not removed again.
                l_strResult = l_strResult.Replace(l_CharBanned[i], "");
            }

            return l_strResult;
        }

        /// <summary>
        /// Get array of ghost char
        /// </summary>
        /// <returns></returns>
        public static string[] GhostChar()
        {
            return new string[] { "&", "|", "*", "!", "VOID", "<", ">", "(minus)", "(add)", "(multiply)", "(divide)", "(SUM)", "(COUNT)", "(DEFAULT)", "(CONCAT)", "(IF)" };
        }
    }
}
