/*
 * Supplies the bottom buttons and double-click actions for the form that lists the part numbers
 * using one case. Every action reads its selection from m_Main.m_FormSearchCaseInPN when it runs.
 * That lets the lists be built before the field is assigned, as MainActionTabCase.SearchCaseInPN
 * does by passing them into the form's constructor.
 */
using System.Collections.Generic;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionSearchCaseInPN
    {
        private MainForm m_Main;
        public MainActionSearchCaseInPN(MainForm x_Main) { m_Main = x_Main; }
        
        /// <summary>
        /// Six visible buttons with m_iIndex 0 to 5 in list order, and no hidden spacers.
        /// </summary>
        public List<MainForm.STParamsButton> InitListButtonBottom()
        {
            List<MainForm.STParamsButton> l_lstStButtons = new List<MainForm.STParamsButton>();

            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabPN.ViewPartNumber(m_Main.m_FormSearchCaseInPN.m_strSelectedPN);
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "View PN",
                m_strToolTipText = "View the selected PN properties"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // No close action is attached here, so this list is not reloaded by this path
                    // after the PN is saved.
                    m_Main.m_ActTabPN.ModifyPartNumber(m_Main.m_FormSearchCaseInPN.m_strSelectedPN);
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify PN (crtl+Dclic)",
                m_strToolTipText = "Modify the selected PN"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // The form's case list is passed along with the selected PN to the opened
                    // details view.
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_FormSearchCaseInPN.m_strSelectedPN, m_Main.m_FormSearchCaseInPN.m_SqlListCase);
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "View MPNS (Dclic)",
                m_strToolTipText = "View the attached MPNs of the selected PN"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // The clipboard buttons copy the selected PN and its short description as the
                    // form holds them at click time.
                    Utils.SafeClipboard(m_Main.m_FormSearchCaseInPN.m_strSelectedPN);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Clipboard PN",
                m_strToolTipText = "Copy the selected PN Name to the clipboard"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    Utils.SafeClipboard(m_Main.m_FormSearchCaseInPN.m_strSelectShortDesc);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Clipboard Short Desc.",
                m_strToolTipText = "Copy the selected PN Short Description to the clipboard"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // Views the case held by the search form, again passing its case list as the
                    // selection list.
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_FormSearchCaseInPN.m_strCase, m_Main.m_FormSearchCaseInPN.m_SqlListCase);
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Show Case (shift+Dclic)",
                m_strToolTipText = "Show the selected PN Case"
            });


            return l_lstStButtons;
        }

        /// <summary>
        /// Ctrl+double-click modifies the PN, a plain double-click opens its MPNs and Shift shows
        /// the case, matching buttons 1, 2 and 5.
        /// </summary>
        public ActionSQlList InitActionSqlList()
        {
            return new ActionSQlList
            {
                m_ActDClickControlSqlList = () =>
                {
                    m_Main.m_ActTabPN.ModifyPartNumber(m_Main.m_FormSearchCaseInPN.m_strSelectedPN);
                },
                m_ActDClickSqlList = () =>
                {
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_FormSearchCaseInPN.m_strSelectedPN, m_Main.m_FormSearchCaseInPN.m_SqlListCase);
                },
                m_ActDClickShiftSqlList = () =>
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_FormSearchCaseInPN.m_strCase, m_Main.m_FormSearchCaseInPN.m_SqlListCase);
                }
            };
        }
    }
}
