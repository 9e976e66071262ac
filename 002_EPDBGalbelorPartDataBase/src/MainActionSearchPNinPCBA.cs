/*
 * Supplies the actions for the search form held in m_FormSearchPNinPCBA, which tracks a selected
 * part number and a selected PCBA. These cover opening the PCBA BOM detail form, the form's bottom
 * button bar and its double-click handlers. The class also provides the previous/next/first/last
 * button builder that other action classes reuse. That builder pulls a column value from a
 * SmartSqlList row and passes it to a caller-supplied callback. The bottom buttons read the
 * selection at click time and route it to the PN or PCBA action classes.
 */
using System;
using System.Windows.Forms;

namespace EPDB_GalbelorPartDataBase {
    public class MainActionSearchPNinPCBA 
    {        
        private MainForm m_Main;

        #region CONSTRUCTOR
        public MainActionSearchPNinPCBA(MainForm x_Main) {
            m_Main = x_Main;
        }
        #endregion

        #region PRIVATE METHOD
        /// <summary>
        /// Opens the detail form only when the name exists in the PCB column of the PCBAssembly
        /// table; otherwise a message is shown and nothing opens. The new form is stored in
        /// m_Main.m_FormPCBADetails, replacing any earlier reference. Its list queries, filters and
        /// button areas come from m_Params and m_ActPCBADetails.
        /// </summary>
        public void PCBADetails(string x_strPCBA) {
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCBA)) {
                m_Main.m_FormPCBADetails = new PCBADetails(m_Main.m_DVPELEC, x_strPCBA, m_Main.m_Params.SqlListPCBADetails, m_Main.m_ActPCBADetails.InitActionSqlListPCBA(), m_Main.m_Params.FilterPCBADetails, 
                    m_Main.m_Params.SqlListPCBADetailsBOM, m_Main.m_Params.BOMTableCondensed, m_Main.m_ActPCBADetails.InitActionSqlListBOM(),
                    m_Main.m_ActPCBADetails.InitListPCBADetailsButtonAreaTitle(), m_Main.m_ActPCBADetails.InitListPCBADetailsButtonAreaBottom());                    
            }
            else 
                MessageBox.Show("PCBA not found, please select a PCBA a list", "PCBADetails", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        #endregion

        #region INIT PROC
        #region BUTTON AREA
        /// <summary>
        /// Shortcut that starts the four buttons at slot 0, so they take slots 0 to 3.
        /// </summary>
        public System.Collections.Generic.List<MainForm.STParamsButton> InitActionSelectInList(Action<string> x_ActionWithString, GUI.SmartSqlList x_SqlListChoice, string x_strColumnToSelect) {
            return InitActionSelectInList(x_ActionWithString, x_SqlListChoice, x_strColumnToSelect, 0);
        }

        /// <summary>
        /// Places the four buttons in consecutive slots from x_iStartIndex. For example, 12 gives
        /// Previous 12, Next 13, First 14 and Last 15.
        /// </summary>
        public System.Collections.Generic.List<MainForm.STParamsButton> InitActionSelectInList(Action<string> x_ActionWithString, GUI.SmartSqlList x_SqlListChoice, string x_strColumnToSelect, int x_iStartIndex) {
            return InitActionSelectInList(x_ActionWithString, x_SqlListChoice, x_strColumnToSelect, x_iStartIndex, 1 + x_iStartIndex, 2 + x_iStartIndex, 3 + x_iStartIndex);
        }

        /// <summary>
        /// Builds Previous, Next, First and Last buttons. Each fetches x_strColumnToSelect from the
        /// corresponding row of x_SqlListChoice and hands the value to x_ActionWithString. The four
        /// slot numbers are independent, so callers can place the buttons in any order.
        /// </summary>
        public System.Collections.Generic.List<MainForm.STParamsButton> InitActionSelectInList(Action<string> x_ActionWithString, GUI.SmartSqlList x_SqlListChoice, string x_strColumnToSelect, int x_iIndexPrevious, int x_iIndexNext, int x_iIndexFirst, int x_iIndexLast) {
            System.Collections.Generic.List<MainForm.STParamsButton> ListBtn = new System.Collections.Generic.List<MainForm.STParamsButton>();

            // With a null list the lifted comparison yields false, so the buttons are disabled
            // when there is no list or it has fewer than two rows. For example, one row gives
            // false and three rows give true.
            bool bEnable = x_SqlListChoice?.m_iTotRow > 1; 
            // When the list is null, the null-conditional call yields null, and that null is what
            // the callback receives.
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { x_ActionWithString(x_SqlListChoice?.GetPreviousData(x_strColumnToSelect)); }, m_bEnable = bEnable, m_iIndex = x_iIndexPrevious, m_strBtnText = "< Previous", m_strToolTipText = "Go to the previous row of the list" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { x_ActionWithString(x_SqlListChoice?.GetNextData(x_strColumnToSelect)); }, m_bEnable = bEnable, m_iIndex = x_iIndexNext, m_strBtnText = "Next >", m_strToolTipText = "Go to the next row of the list" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { x_ActionWithString(x_SqlListChoice?.GetFirstData(x_strColumnToSelect)); }, m_bEnable = bEnable, m_iIndex = x_iIndexFirst, m_strBtnText = "First", m_strToolTipText = "Go to the first row of the list" });
            ListBtn.Add(new MainForm.STParamsButton { m_ActButton = () => { x_ActionWithString(x_SqlListChoice?.GetLastData(x_strColumnToSelect)); }, m_bEnable = bEnable, m_iIndex = x_iIndexLast, m_strBtnText = "Last", m_strToolTipText = "Go to the last row of the list" });

            return ListBtn;
        }

        /// <summary>
        /// Returns the bottom bar of the search form in slots 0 to 5, where slot 5 is a hidden,
        /// disabled placeholder. The labels of slots 1 to 3 name mouse shortcuts, and
        /// InitActionSqlListSearchPNinPCBA wires those shortcuts to the same calls.
        /// </summary>
        public System.Collections.Generic.List<MainForm.STParamsButton> InitListSearchInPCBABottomBtn() {
            System.Collections.Generic.List<MainForm.STParamsButton> listBottomBtn = new System.Collections.Generic.List<MainForm.STParamsButton>();
                        
            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => { m_Main.m_FormSearchPNinPCBA.CondenseList(); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Condensed list",
                m_strToolTipText = "View a PN condensed list"
            });

            // Passes the search form's SmartSqlList along with the selected part number to the PN
            // detail form.
            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => { m_Main.m_ActTabPN.PNDetails(m_Main.m_FormSearchPNinPCBA.m_strPartNumberSelected, m_Main.m_FormSearchPNinPCBA.m_SmartSqlList); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "View PN (crtl + Dclic)",
                m_strToolTipText = "View the attached MPNs of the selected PN"

            });

            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => {m_Main.m_ActTabPCBA.ViewPCBA(m_Main.m_FormSearchPNinPCBA.m_strSelectedPCBA); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "View PCBA (Dclic)",
                m_strToolTipText = "View the PCBA properties"
            });

            // Goes through PCBADetails above, so a selection not found in PCBAssembly produces a
            // message instead of a form.
            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => { PCBADetails(m_Main.m_FormSearchPNinPCBA.m_strSelectedPCBA); },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "View BOM (shift + Dclic)",
                m_strToolTipText = "View the PCBA BOM"
            });

            // Resets the search to the part number selected in the main PN tab's "Part Number"
            // column, then reloads the list. The field is assigned before RefreshList is called,
            // so the reload sees the new value.
            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () =>    { 
                    m_Main.m_FormSearchPNinPCBA.m_strPartNumberSelected = m_Main.m_MTabPN.GetSelectedValue("Part Number"); 
                    m_Main.m_FormSearchPNinPCBA.RefreshList(null); 
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Search back PN",
                m_strToolTipText = "Search back from the initial selected PN"
            });

            listBottomBtn.Add(new MainForm.STParamsButton {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 5,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });
            return listBottomBtn;            
        }
        #endregion

        #region SQL LIST
        /// <summary>
        /// Maps control+double-click to the PN detail form, plain double-click to the PCBA view,
        /// and shift+double-click to the BOM detail form, matching the bottom buttons.
        /// </summary>
        public Tools.ActionSQlList InitActionSqlListSearchPNinPCBA() {
            return new Tools.ActionSQlList {
                m_ActDClickControlSqlList = () => { m_Main.m_ActTabPN.PNDetails(m_Main.m_FormSearchPNinPCBA.m_strPartNumberSelected, m_Main.m_FormSearchPNinPCBA.m_SmartSqlList); },
                m_ActDClickSqlList = () => {m_Main.m_ActTabPCBA.ViewPCBA(m_Main.m_FormSearchPNinPCBA.m_strSelectedPCBA); },
                m_ActDClickShiftSqlList = () => { m_Main.m_ActSearchPNinPCBA.PCBADetails(m_Main.m_FormSearchPNinPCBA.m_strSelectedPCBA); }
            };         
        }
        #endregion
        #endregion
    }
}
