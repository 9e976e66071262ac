/*
 * Builds the button definitions that the case forms show, along with the handlers those buttons
 * run. Each button is a MainForm.STParamsButton, and its m_iIndex sets its slot. When clicked,
 * each action reads the case name from the "Case" field of m_Main.m_FormAdd. It asks
 * m_RequestSimplifier for the matching path or column value, then hands the result to Utils to
 * open a file, launch an external program or fill the clipboard. The view set also appends
 * previous/next/first/last buttons from m_ActSearchPNinPCBA, so the user can step through the list
 * the case was picked from.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GUI;
using Tools;

namespace EPDB_GalbelorPartDataBase {
    /// <summary>
    /// Holds only a back-reference to the main form. Every action goes through its shared members
    /// (m_FormAdd, m_RequestSimplifier, m_Params), which are dereferenced when a button is clicked,
    /// not when the list is built.
    /// </summary>
    public class MainActionCaseView
    {
        private MainForm m_Main;

        #region CONSTRUCTOR
        public MainActionCaseView(MainForm x_Main) {
            m_Main = x_Main;
        }

        #endregion

        #region PRIVATE METHOD
        /// <summary>
        /// DataSheetCase can return several paths for one case, and each non-empty entry is opened
        /// in turn. For example, an array of two paths and one empty string opens two files. Empty
        /// strings are never passed to Utils.OpenFile.
        /// </summary>
        public void OpenDataSheet(string x_strCase) {            
            string[] strPath = m_Main.m_RequestSimplifier.DataSheetCase(x_strCase);
            for(int i = 0; i < strPath.Length; i++) {
                if(strPath[i] != "")
                    Utils.OpenFile(strPath[i]);
            }
        }

        /// <summary>
        /// The single path returned by PathImageCase is passed to Utils.OpenFile as is.
        /// </summary>
        public void OpenImage(string x_strCase) {
            Utils.OpenFile(m_Main.m_RequestSimplifier.PathImageCase(x_strCase));
        }
        #endregion

        #region INIT PROC
        #region BUTTON AREA
        /// <summary>
        /// Returns the buttons for viewing a case. Slots 0 and 2 to 11 are set here, slot 1 is a
        /// hidden placeholder, and the list navigation buttons take slots 12 to 15.
        /// x_SqlSelectionList is handed both to the navigation buttons and back into ViewCase, so
        /// further navigation keeps using the same list.
        /// </summary>
        public System.Collections.Generic.List<MainForm.STParamsButton> InitButtonAreaCaseView(SmartSqlList x_SqlSelectionList) {
            System.Collections.Generic.List<MainForm.STParamsButton> ListBtn = new System.Collections.Generic.List<MainForm.STParamsButton>();

            // Each lambda reads the case name only at click time, so it acts on whatever case the
            // form shows at that moment rather than on the case shown when the list was built.
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { m_Main.m_ActTabCase.ModifyCase(m_Main.m_FormAdd.GetValue("Case", "Case")); }, m_bEnable = true, m_iIndex = 0, m_strBtnText = "Modify", m_strToolTipText = "Modify the Case" });

            // Slot 1 is filled by a disabled, hidden button whose action is empty.
            ListBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 1,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });

            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { OpenDataSheet(m_Main.m_FormAdd.GetValue("Case", "Case")); }, m_bEnable = true, m_iIndex = 2, m_strBtnText = "Datasheet", m_strToolTipText = "Show the associated Datasheet" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { OpenImage(m_Main.m_FormAdd.GetValue("Case", "Case")); }, m_bEnable = true, m_iIndex = 3, m_strBtnText = "Image", m_strToolTipText = "Show the associated Image" });
            // The four clipboard buttons differ only in the column read from the case record:
            // Comment, Image, Path and Case.
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.SafeClipboard(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormAdd.GetValue("Case", "Case"), "Comment")); }, m_bEnable = true, m_iIndex = 4, m_strBtnText = "Clipboard comment", m_strToolTipText = "Copy to clipboard the comment" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.SafeClipboard(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormAdd.GetValue("Case", "Case"), "Image")); }, m_bEnable = true, m_iIndex = 5, m_strBtnText = "Clipboard Image", m_strToolTipText = "Copy to clipboard the image path" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.SafeClipboard(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormAdd.GetValue("Case", "Case"), "Path")); }, m_bEnable = true, m_iIndex = 6, m_strBtnText = "Clipboard Path", m_strToolTipText = "Copy to clipboard the path" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.SafeClipboard(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormAdd.GetValue("Case", "Case"), "Case")); }, m_bEnable = true, m_iIndex = 7, m_strBtnText = "Clipboard Case", m_strToolTipText = "Copy to clipboard the Case name" });

            // Viewer and editor buttons build the program path by joining the install directory
            // with the executable name from m_Params.Applications. The plain buttons open the
            // case's Path column, and the ALT buttons open the path returned by AltCasePath.
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormAdd.GetValue("Case", "Case"), "Path"), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.AllegroViewer); }, m_bEnable = true, m_iIndex = 8, m_strBtnText = "Allegro view...", m_strToolTipText = "View the Allegro Footprint" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.AltCasePath(m_Main.m_FormAdd.GetValue("Case", "Case")), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.AllegroViewer); }, m_bEnable = true, m_iIndex = 9, m_strBtnText = "Allegro ALT view...", m_strToolTipText = "View the Allegro alternate Footprints" });

            // Same pair as the viewer buttons above, but launched with the editor executable
            // instead of the viewer.
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormAdd.GetValue("Case", "Case"), "Path"), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Allegro); }, m_bEnable = true, m_iIndex = 10, m_strBtnText = "Allegro Edit...", m_strToolTipText = "Edit the Allegro Footprint" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.AltCasePath(m_Main.m_FormAdd.GetValue("Case", "Case")), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Allegro); }, m_bEnable = true, m_iIndex = 11, m_strBtnText = "Allegro ALT Edit...", m_strToolTipText = "Edit the alternate Allegro Footprints" });

            // A starting index of 12 gives Previous 12, Next 13, First 14 and Last 15. The
            // callback closes the current form first (skipped when m_FormAdd is null), then opens
            // the case named in the newly reached row.
            ListBtn.AddRange(m_Main.m_ActSearchPNinPCBA.InitActionSelectInList((string x_strCase) => { m_Main.m_FormAdd?.Close(); m_Main.m_ActTabCase.ViewCase(x_strCase, x_SqlSelectionList); }, x_SqlSelectionList, "Case", 12));

            return ListBtn;
        }

        /// <summary>
        /// Returns the buttons for the case edit form. Slots 0 to 3 hold the same four
        /// viewer/editor launchers, and slot 4 fills the Image field. No navigation buttons are
        /// added here.
        /// </summary>
        public System.Collections.Generic.List<MainForm.STParamsButton> InitButtonAreaCaseUpdate() {
            System.Collections.Generic.List<MainForm.STParamsButton> ListBtn = new System.Collections.Generic.List<MainForm.STParamsButton>();

            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormAdd.GetValue("Case", "Case"), "Path"), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.AllegroViewer); }, m_bEnable = true, m_iIndex = 0, m_strBtnText = "Allegro view...", m_strToolTipText = "Open the Allegro Footprint viewer" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.AltCasePath(m_Main.m_FormAdd.GetValue("Case", "Case")), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.AllegroViewer); }, m_bEnable = true, m_iIndex = 1, m_strBtnText = "Allegro ALT view...", m_strToolTipText = "View the Allegro alternate Footprints" });

            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormAdd.GetValue("Case", "Case"), "Path"), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Allegro); }, m_bEnable = true, m_iIndex = 2, m_strBtnText = "Allegro Edit...", m_strToolTipText = "Open the Allegro Footprint Editor" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.AltCasePath(m_Main.m_FormAdd.GetValue("Case", "Case")), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Allegro); }, m_bEnable = true, m_iIndex = 3, m_strBtnText = "Allegro ALT Edit...", m_strToolTipText = "Edit the alternate Allegro Footprints" });

            // Takes the footprint name currently in the form, derives an image path from it with
            // GuessImagePath, and writes that path into the form's Image field.
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { m_Main.m_FormAdd.SetValue("Case", "Image", m_Main.m_RequestSimplifier.GuessImagePath(m_Main.m_FormAdd.GetValue("Case", "Allegro_PCB_Footprint"))); }, m_bEnable = true, m_iIndex = 4, m_strBtnText = "Guess image path", m_strToolTipText = "Get the standard image path" });

            return ListBtn;
        }
        #endregion
        #endregion

    }
}
