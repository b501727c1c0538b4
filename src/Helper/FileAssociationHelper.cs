/*
 * Writes and removes per-user file associations under the current user's Software\Classes registry
 * tree and tells the shell when they change. Register first clears any earlier entries for the
 * ProgID and its extensions. It then writes the ProgID with a shell\Open\Command line and points
 * each extension key's default value at the ProgID. IsRegistred reads that default value back,
 * first from the per-user tree and then from the merged classes root. SetAssociation_User is a
 * separate path that builds an "<ext>_auto_file" class, an Applications entry for the executable
 * and Explorer's FileExts entries, including UserChoice.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace MeltaDex.Helper
{
    public class FileAssociationHelper
    {
        /// <summary>
        /// Opened writable once when the type loads; every write and delete in this class goes
        /// through this shared key.
        /// </summary>
        private static readonly RegistryKey ClassesRoot = Registry.CurrentUser.OpenSubKey("Software\\Classes", true);
        /// <summary>
        /// Merged view of the machine and user class keys, used only for the fallback read in
        /// IsRegistred.
        /// </summary>
        private static readonly RegistryKey HKCR = Registry.ClassesRoot;

        /// <summary>
        /// The helpers swallow their exceptions, so extensions or a ProgID that are not present are
        /// skipped without error.
        /// </summary>
        public static void Unregister(string progID, params string[] fileExtensions)
        {
            Array.ForEach(fileExtensions, assoc => UnregisterFileAssociation(progID, assoc));
            UnregisterProgId(progID);
        }

        public static void Register(string progID, string appID, string openWith, params string[] fileExtensions)
        {
            // Clearing first makes Register replace earlier entries rather than merge with them,
            // so stale verbs under the ProgID do not survive.
            Unregister(progID, fileExtensions);
            RegisterProgId(progID, appID, openWith);
            Array.ForEach(fileExtensions, assoc => RegisterFileAssociation(progID, assoc));

            // SHCNE_ASSOCCHANGED with SHCNF_IDLIST and two zero items makes the shell reload
            // associations after the registry writes.
            SHChangeNotify(HChangeNotifyEventID.SHCNE_ASSOCCHANGED, HChangeNotifyFlags.SHCNF_IDLIST, IntPtr.Zero,
                IntPtr.Zero);
        }

        /// <summary>
        /// True when the extension key's default value names appID; for example, with appID
        /// "MeltaDex", a ".epub" key holding "meltadex" fails the exact per-user match but passes
        /// the case-insensitive check against the merged root.
        /// </summary>
        public static bool IsRegistred(string appID, string fileExtension)
        {
            bool isRegistred = false;

            try
            {
                using RegistryKey userAssociation = ClassesRoot.OpenSubKey(fileExtension);

                if (userAssociation != null)
                {
                    object userAssociationValue = userAssociation.GetValue(string.Empty);
                    isRegistred = userAssociationValue != null && userAssociationValue.ToString() == appID;
                }

                using RegistryKey association = HKCR.OpenSubKey(fileExtension);
                if (!isRegistred && association != null)
                {
                    object associationValue = association.GetValue(string.Empty);
                    isRegistred = associationValue != null &&
                                  string.Equals(associationValue.ToString(), appID, StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception ex)
            {
                // On a registry error the method returns whatever had been found before the
                // failure, which is false unless the per-user check had already matched.
                Console.WriteLine(ex);
            }

            return isRegistred;
        }

        /// <summary>
        /// Sets the ProgID's default value to an empty string and stores openWith, the complete
        /// command line, as the default value of shell\Open\Command.
        /// </summary>
        private static void RegisterProgId(string progId, string appId, string openWith)
        {
            RegistryKey regKey = ClassesRoot.CreateSubKey(progId);
            if (regKey != null)
            {
                regKey.SetValue(string.Empty, string.Empty);
                RegistryKey shellKey = regKey.CreateSubKey("shell");
                if (shellKey != null)
                {
                    shellKey = shellKey.CreateSubKey("Open");
                    if (shellKey != null)
                    {
                        shellKey = shellKey.CreateSubKey("Command");
                        if (shellKey != null)
                        {
                            shellKey.SetValue(string.Empty, openWith);
                            shellKey.Close();
                        }
                    }
                }

                regKey.Close();
            }
        }

        /// <summary>
        /// DeleteSubKeyTree throws when the key does not exist, and the empty catch turns that into
        /// a no-op.
        /// </summary>
        private static void UnregisterProgId(string progId)
        {
            try
            {
                ClassesRoot.DeleteSubKeyTree(progId);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The extension key's default value is the ProgID, which is the value IsRegistred compares
        /// against.
        /// </summary>
        private static void RegisterFileAssociation(string progId, string extension)
        {
            RegistryKey regKey = ClassesRoot.CreateSubKey(extension);
            if (regKey != null)
            {
                regKey.SetValue(string.Empty, progId);
                regKey.Close();
            }
        }

        /// <summary>
        /// Removes the whole extension key tree under the per-user classes, whatever ProgID it
        /// points at; a missing key is ignored.
        /// </summary>
        private static void UnregisterFileAssociation(string progId, string extension)
        {
            try
            {
                ClassesRoot.DeleteSubKeyTree(extension);
            }
            catch (Exception)
            {
            }
        }

        [DllImport("shell32.dll", EntryPoint = "SHChangeNotify")]
        private static extern void SHChangeNotify(HChangeNotifyEventID wEventId,
            HChangeNotifyFlags uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Extension is given without its dot. For "epub" and "MeltaDex.exe", this writes ".epub" →
        /// "epub_auto_file", sets both open commands to "\"OpenWith\" \"%1\"", and sets
        /// UserChoice's ProgId to "Applications\MeltaDex.exe".
        /// </summary>
        public static void SetAssociation_User(string Extension, string OpenWith, string ExecutableName)
        {
            try
            {
                using (RegistryKey userKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Classes\\", true))
                using (RegistryKey classKey = userKey.CreateSubKey("." + Extension))
                using (RegistryKey classFileKey = userKey.CreateSubKey(Extension + "_auto_file"))
                using (RegistryKey classFileShellOpenCommand =
                    classFileKey.CreateSubKey("shell").CreateSubKey("open").CreateSubKey("command"))
                using (RegistryKey explorerFileAssoc =
                    Registry.CurrentUser.OpenSubKey(
                        "Software\\Microsoft\\Windows\\CurrentVersion\\ApplicationAssociationToasts\\", true))
                using (RegistryKey userKeyApplications = userKey.CreateSubKey("Applications"))
                using (RegistryKey exeKey = userKeyApplications.CreateSubKey(ExecutableName))
                using (RegistryKey exeKeyShellOpenCommand =
                    exeKey.CreateSubKey("shell").CreateSubKey("open").CreateSubKey("command"))
                using (RegistryKey explorerExtAssocKey =
                    Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\." +
                                                      Extension))
                using (RegistryKey userChoiceKey = explorerExtAssocKey.OpenSubKey("UserChoice"))
                {
                    classKey.SetValue("", Extension + "_auto_file", RegistryValueKind.String);
                    userKey.CreateSubKey(Extension + "_auto_file");
                    classFileShellOpenCommand.SetValue("", "\"" + OpenWith + "\" \"%1\"");

                    // If the ApplicationAssociationToasts key is absent, OpenSubKey returned null
                    // and this call throws. The catch swallows it, so the later writes and the
                    // shell notification are skipped.
                    explorerFileAssoc.SetValue(Extension + "_auto_file_." + Extension, 0);
                    explorerFileAssoc.SetValue(@"Applications\" + ExecutableName + "_." + Extension, 0);

                    exeKeyShellOpenCommand.SetValue("", "\"" + OpenWith + "\" \"%1\"");

                    explorerExtAssocKey.CreateSubKey("OpenWithList").SetValue("a", ExecutableName);
                    explorerExtAssocKey.CreateSubKey("OpenWithProgids")
                        .SetValue(Extension + "_auto_file", "0");
                    // An existing UserChoice key is deleted so that it can be recreated with the
                    // new ProgId value.
                    if (userChoiceKey != null)
                        explorerExtAssocKey.DeleteSubKey("UserChoice");
                    explorerExtAssocKey.CreateSubKey("UserChoice")
                        .SetValue("ProgId", @"Applications\" + ExecutableName);
                }

                // Inform Explorer for the file association change
                SHChangeNotify(HChangeNotifyEventID.SHCNE_ASSOCCHANGED, HChangeNotifyFlags.SHCNF_IDLIST, IntPtr.Zero,
                    IntPtr.Zero);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Event IDs for SHChangeNotify; this class passes only SHCNE_ASSOCCHANGED.
        /// </summary>
        [Flags]
        private enum HChangeNotifyEventID
        {
            SHCNE_ALLEVENTS = 0x7FFFFFFF,
            SHCNE_ASSOCCHANGED = 0x08000000,
            SHCNE_ATTRIBUTES = 0x00000800,
            SHCNE_CREATE = 0x00000002,
            SHCNE_DELETE = 0x00000004,
            SHCNE_DRIVEADD = 0x00000100,
            SHCNE_DRIVEADDGUI = 0x00010000,
            SHCNE_DRIVEREMOVED = 0x00000080,
            SHCNE_EXTENDED_EVENT = 0x04000000,
            SHCNE_FREESPACE = 0x00040000,
            SHCNE_MEDIAINSERTED = 0x00000020,
            SHCNE_MEDIAREMOVED = 0x00000040,
            SHCNE_MKDIR = 0x00000008,
            SHCNE_NETSHARE = 0x00000200,
            SHCNE_NETUNSHARE = 0x00000400,
            SHCNE_RENAMEFOLDER = 0x00020000,
            SHCNE_RENAMEITEM = 0x00000001,
            SHCNE_RMDIR = 0x00000010,
            SHCNE_SERVERDISCONNECT = 0x00004000,
            SHCNE_UPDATEDIR = 0x00001000,
            SHCNE_UPDATEIMAGE = 0x00008000
        }

        [Flags]
        public enum HChangeNotifyFlags
        {
            SHCNF_DWORD = 0x0003,
            /// <summary>
            /// Zero has no bit of its own, so HasFlag reports it as set for any value.
            /// </summary>
            SHCNF_IDLIST = 0x0000,
            SHCNF_PATHA = 0x0001,
            SHCNF_PATHW = 0x0005,
            SHCNF_PRINTERA = 0x0002,
            SHCNF_PRINTERW = 0x0006,
            SHCNF_FLUSH = 0x1000,
            SHCNF_FLUSHNOWAIT = 0x2000
        }
    }
}
