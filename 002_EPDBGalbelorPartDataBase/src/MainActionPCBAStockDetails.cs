/*
 * Supplies the actions behind the PCBA stock details form: its bottom button bar, the double-click
 * handlers of its SQL list, and the opening of a manufacturing order. Every action reads the
 * current selection from m_Main.m_FormPCBAStockDetails when it runs, not when the list is built.
 * That form therefore only needs to exist by the time a button is clicked. Three gestures share
 * code with buttons: shift+double-click matches button 1 (FastSearchPN(1)), plain double-click
 * matches button 4 (PNDetails), and ctrl+double-click matches button 5 (ViewStockPn).
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionPCBAStockDetails
    {
        private MainForm m_Main;

        public MainActionPCBAStockDetails(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        /// <summary>
        /// Opens a manufacturing order window for a PCB, but only if it is known.
        /// </summary>
        public void MfrOrderPCBA(string x_strPCB)
        {
            // The window opens only when FieldValueExists finds x_strPCB under the "PCB" field of
            // "PCBAssembly". Otherwise an error box appears and m_FormManufacturingOrder keeps its
            // previous value.
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // The new window replaces the reference in m_Main.m_FormManufacturingOrder, which
                // other action classes read. Its three button lists and its delivery actions are
                // built fresh from m_ActMfrOrder on each call.
                m_Main.m_FormManufacturingOrder = new ManufacturingOrder(m_Main.m_DVPELEC, x_strPCB,
                                                                       m_Main.m_Params.SqlListMfrOrderMfr,
                                                                       m_Main.m_ActMfrOrder.InitActionSqlListDelivery(),
                                                                       m_Main.m_Params.SqlListMfrOrderDeliveryStockOnly,
                                                                       m_Main.m_Params.SqlListMfrOrderDeliverySentOnly,
                                                                       m_Main.m_Params.SqlListMfrOrderDeliveryInPrep,
                                                                       m_Main.m_Params.SqlListMfrOrderDeliverySuppliedByMfr,
                                                                       m_Main.m_Params.SqlListMfrOrderDeliverySynthesis,
                                                                       m_Main.m_Params.SqlListMfrOrderDeliveryStockAll,
                                                                       m_Main.m_Params.SqlListMfrOrderDeliveryReturned,
                                                                       m_Main.m_ActMfrOrder.InitListMfrOrderBtnArea(),
                                                                       m_Main.m_ActMfrOrder.InitListMfrOrderBtnAreaRight(),
                                                                       m_Main.m_ActMfrOrder.InitListMfrOrderBtnAreaBottom(),
                                                                       0,
                                                                       m_Main.m_Params.ExportDeliveryNoteStockOnly,
                                                                       m_Main.m_Params.ExportDeliveryNoteSentOnlyAll,
                                                                       m_Main.m_Params.ExportDeliveryNoteSentOnly,
                                                                       m_Main.m_Params.ExportDeliveryNoteInPrep,
                                                                       m_Main.m_Params.ExportDeliveryNoteSuppliedByMfr,
                                                                       m_Main.m_Params.ExportDeliveryNoteSynthesis,
                                                                       m_Main.m_Params.ExportDeliveryNoteAll,
                                                                       m_Main.m_Params.ExportDeliveryNoteReturned,
                                                                       m_Main.m_Params.ExportDeliveryNoteRemaining,
                                                                       m_Main.m_Params.ExportDeliveryNoteToReturn);
            }
            else
            {
                MessageBox.Show("PCBA not found, please select one in the list", "MfrOrder", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each entry's m_iIndex matches its position, 0 to 5. ChangeParameter places entries by
        /// m_iIndex, not by list order.
        /// </summary>
        public List<MainForm.STParamsButton> InitListPCBAStockDetailsButtonBottom()
        {
            List<MainForm.STParamsButton> l_ListButton = new List<MainForm.STParamsButton>();

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Re-reads the form's parameters to rebuild the current list.
                    m_Main.m_FormPCBAStockDetails.UpdateParams();
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Refresh",
                m_strToolTipText = "Refresh the current list"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    m_Main.m_FormPCBAStockDetails.FastSearchPN(1);
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "get PN (shift + Dclic)",
                m_strToolTipText = "Get The PN and put it in filter criteria"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Passes the form's m_PCBASelected, so an empty or unknown selection ends in
                    // the "PCBA not found" message.
                    MfrOrderPCBA(m_Main.m_FormPCBAStockDetails.m_PCBASelected);
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Manufacturing order...",
                m_strToolTipText = "Open the manufacturing order window"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    m_Main.m_FormPCBAStockDetails.ExportCurrentTable();
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Print...",
                m_strToolTipText = "Print the current view for a BOM preparation"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // The selected PN and the stock SQL list are both read from the details form
                    // at click time.
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_FormPCBAStockDetails.m_strPartNumberSelected, m_Main.m_FormPCBAStockDetails.m_SqlListPCBAStock);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "View PN\\MPNs (Dclic)",
                m_strToolTipText = "Show the MPNs of th selected PN"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Same arguments as button 4, but opens the PN's stock view instead of its
                    // details.
                    m_Main.m_ActTabPN.ViewStockPn(m_Main.m_FormPCBAStockDetails.m_strPartNumberSelected, m_Main.m_FormPCBAStockDetails.m_SqlListPCBAStock);
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Stock (Crtl + Dclic)",
                m_strToolTipText = "Show the current PN stock"
            });

            return l_ListButton;
        }

        /// <summary>
        /// The three double-click variants call the same methods as buttons 1, 4 and 5, so a change
        /// to one should be mirrored in the other.
        /// </summary>
        public ActionSQlList InitActionSqlListPCBA()
        {
            return new ActionSQlList
            {
                m_ActDClickShiftSqlList =  () =>
                {
                    m_Main.m_FormPCBAStockDetails.FastSearchPN(1);
                },
                m_ActDClickSqlList =  () =>
                {
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_FormPCBAStockDetails.m_strPartNumberSelected, m_Main.m_FormPCBAStockDetails.m_SqlListPCBAStock);
                },
                m_ActDClickControlSqlList =  () =>
                {
                    m_Main.m_ActTabPN.ViewStockPn(m_Main.m_FormPCBAStockDetails.m_strPartNumberSelected, m_Main.m_FormPCBAStockDetails.m_SqlListPCBAStock);
                },
            };
        }
    }
}
