/*
 * Builds the bottom button list and the double-click actions for the MPN details form. None of the
 * actions captures a value up front. Each one reads m_Main.m_FormMPNDetails at the moment it runs,
 * so it acts on that form's current selection. Buttons hand off to the part number and case action
 * classes on m_Main, or copy one field to the clipboard.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionMPNDetails
    {
        private MainForm m_Main;

        /*******************************    Init    ********************************/
        public MainActionMPNDetails(MainForm x_Main) { m_Main = x_Main; }




        /// <summary>
        /// The m_iIndex values run 0 to 8 in list order. Two disabled hidden entries take 5 and 7,
        /// which places "Show Case" at 6 and "Search in PCBA" at 8.
        /// </summary>
        public List<MainForm.STParamsButton> InitListMPNDetailsBottom()
        {
            List<MainForm.STParamsButton> l_lstStButtons = new List<MainForm.STParamsButton>();

            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // An empty part number means there is no selection, so no edit form is opened.
                    if(m_Main.m_FormMPNDetails.m_strPartNumber != "")
                    {
                        m_Main.m_ActTabPN.ModifyPartNumber(m_Main.m_FormMPNDetails.m_strPartNumber);
                        // Takes whatever m_Main.m_FormAdd holds once ModifyPartNumber returns and
                        // overwrites its m_ActClosed, replacing any close action already set on
                        // it. The MPN list then refreshes only when that form actually wrote to
                        // the database.
                        AddInDataBase l_FormAdd = m_Main.m_FormAdd;
                        m_Main.m_FormAdd.m_ActClosed = () =>
                        {
                            if(l_FormAdd.m_bHasBeenSentToDB)
                            {
                                m_Main.m_FormMPNDetails.RefreshList();
                            }
                        };
                    }
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Modify PN (crtl + Dclic)",
                m_strToolTipText = "Modify the selected PN"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // The form's MPN list is handed over together with the PN, so the opened view
                    // can work with this list.
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_FormMPNDetails.m_strPartNumber, m_Main.m_FormMPNDetails.m_SqlListMPN);
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "View PNs (Dclic)",
                m_strToolTipText = "View the MPNs attached to the selected PN"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // Buttons 2 to 4 each copy one field of the current selection. How an empty
                    // value is handled is left to Utils.SafeClipboard.
                    Utils.SafeClipboard(m_Main.m_FormMPNDetails.m_strPartNumber);
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Clipboard PN",
                m_strToolTipText = "Copy the selected PN Name to the clipboard"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    Utils.SafeClipboard(m_Main.m_FormMPNDetails.m_strShortDesc);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Clipboard Short Desc.",
                m_strToolTipText = "Copy the selected PN Short Description to the clipboard"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    Utils.SafeClipboard(m_Main.m_FormMPNDetails.m_strCase);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Clipboard Case",
                m_strToolTipText = "Copy the selected PN Case to the clipboard"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton    // Hidden button to help the column alignement
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 5,
                m_strBtnText = "Hidden btn",
                m_bHide = true
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // Opens the selected PN's case in view mode. The MPN list is passed on as the
                    // selection list for the case view's button area.
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_FormMPNDetails.m_strCase, m_Main.m_FormMPNDetails.m_SqlListMPN);
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Show Case (shift+Dclic)",
                m_strToolTipText = "Show the selected PN Case"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton    // Hidden button to help the column alignement
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 7,
                m_strBtnText = "Hidden btn",
                m_bHide = true
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // Searches PCBAs for the selected PN, again passing this form's MPN list
                    // along.
                    m_Main.m_ActTabPN.SearchPNinPCBA(m_Main.m_FormMPNDetails.m_strPartNumber, m_Main.m_FormMPNDetails.m_SqlListMPN);
                },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Search in PCBA",
                m_strToolTipText = "Search the PN in PCBAs"
            });

            return l_lstStButtons;
        }

        /// <summary>
        /// Double-click modifiers map to the same actions as the labelled buttons: Ctrl modifies
        /// the PN, Shift shows the case and a plain double-click views the PNs.
        /// </summary>
        public ActionSQlList InitActionSqlListMPNDetails()
        {
            return new ActionSQlList
            {
                m_ActDClickControlSqlList = () =>
                {
                    // Unlike button 0, this path neither checks for an empty part number nor
                    // attaches the list refresh on close.
                    m_Main.m_ActTabPN.ModifyPartNumber(m_Main.m_FormMPNDetails.m_strPartNumber);
                },
                m_ActDClickShiftSqlList = () =>
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_FormMPNDetails.m_strCase, m_Main.m_FormMPNDetails.m_SqlListMPN);
                },
                m_ActDClickSqlList = () =>
                {
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_FormMPNDetails.m_strPartNumber, m_Main.m_FormMPNDetails.m_SqlListMPN);
                }
            };
        }
    }
}
