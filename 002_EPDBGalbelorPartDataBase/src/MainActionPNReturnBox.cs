/*
 * Supplies the actions of the PN return box, which records part numbers of a manufacturing order
 * going back to stock. There are three button sets. The group box set saves with
 * UpdateStock(false). The bottom set adds or edits a stock location through m_ActStockView. The
 * text box set combines search buttons from m_ActSearchPNinPCBA with buttons that save using
 * UpdateStock(true). After a successful "Ok && Next", the box closes and the order form's quantity
 * filter is forced to "To return". ReturnPNs then opens the next PN, unless the lookup gave back
 * the PN just returned.
 */
using Tools;
using System.Windows.Forms;
using System.Collections.Generic;
using GUI;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionPNReturnBox
    {
        private MainForm m_Main;

        public MainActionPNReturnBox(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        public List<MainForm.STParamsButton> InitBtnPNReturnBoxGroupBox(SmartSqlList x_SmartSqlList)
        {
            List<MainForm.STParamsButton> l_ListButton = new List<MainForm.STParamsButton>();
            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // This group box version checks that the order form still exists before
                    // reading from it.
                    if (m_Main.m_ActPNCheckBox.CheckMfgOrder())
                    {
                        if (m_Main.m_FormPNReturnBox.UpdateStock(false))
                        {
                            // Read while the box's data is still current, so the comparison below
                            // uses the PN that was just saved.
                            string l_strReturnedPN = m_Main.m_FormPNReturnBox.m_strCurrentPartNumber;
                            m_Main.m_FormPNReturnBox?.Close();
                            // The filter text is only assigned when it differs from "To return".
                            if (m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text != "To return")
                            {
                                m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text = "To return";
                            }

                            // At the last row the next-row lookup gives the returned PN again: there is no next one to open.
                            string l_strNextPN = x_SmartSqlList?.GetNextData("Part Number");
                            if (l_strNextPN != l_strReturnedPN)
                            {
                                m_Main.m_ActMfrOrder.ReturnPNs(l_strNextPN,
                                                               m_Main.m_FormManufacturingOrder.m_strPCBASelected,
                                                               m_Main.m_FormManufacturingOrder.m_iPotentialReturned,
                                                               m_Main.m_FormManufacturingOrder.m_strSelectedDN,
                                                               m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder,
                                                               x_SmartSqlList);
                            }

                            // The refresh runs whether or not a next PN was opened.
                            m_Main.m_FormManufacturingOrder?.RefreshMfrList(true);
                        }
                    }
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Ok && Next",
                m_strToolTipText = "Set quantities to a new preparation && go to next PN of the list to be checked"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Saves and closes without opening another PN. The refresh is skipped if the
                    // order form is gone.
                    if (m_Main.m_FormPNReturnBox.UpdateStock(false))
                    {
                        m_Main.m_FormPNReturnBox?.Close();
                        m_Main.m_FormManufacturingOrder?.RefreshMfrList(true);
                    }
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Ok",
                m_strToolTipText = "Set quantities to a new preparation and close form"
            });

            return l_ListButton;
        }

        /// <summary>
        /// Both buttons act on the PN currently shown in the return box, and Edit also passes its
        /// current stock id.
        /// </summary>
        public List<MainForm.STParamsButton> InitBtnPNReturnBoxBottom()
        {
            List<MainForm.STParamsButton> l_ListButton = new List<MainForm.STParamsButton>();

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Opens the new-stock-location action for the return box's current PN.
                    m_Main.m_ActStockView.NewStockPN(m_Main.m_FormPNReturnBox.m_strCurrentPartNumber);
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "New Location",
                m_strToolTipText = "Add a new location for this PN"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    m_Main.m_ActStockView.EditStockPN(m_Main.m_FormPNReturnBox.m_strCurrentPartNumber, m_Main.m_FormPNReturnBox.m_strStockID);
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Edit Location",
                m_strToolTipText = "Edit the current location"
            });

            return l_ListButton;
        }

        /// <summary>
        /// Search buttons from InitActionSelectInList start at slot 1: Previous and Next take slots
        /// 1 and 2, and First and Last (3 and 4) are overwritten by the entries below, which start
        /// at index 0, then jump to 3.
        /// </summary>
        public List<MainForm.STParamsButton> InitBtnPNReturnBoxTextBox(SmartSqlList x_SmartSqlList)
        {
            List<MainForm.STParamsButton> l_ListButton = new List<MainForm.STParamsButton>();

            // Each search entry's action closes this box and opens the chosen PN with the same
            // order data as "Ok && Next".
            l_ListButton.AddRange(m_Main.m_ActSearchPNinPCBA.InitActionSelectInList((x_strPN) =>
            {
                m_Main.m_FormPNReturnBox?.Close();
                m_Main.m_ActMfrOrder.ReturnPNs(x_strPN, m_Main.m_FormManufacturingOrder.m_strPCBASelected, m_Main.m_FormManufacturingOrder.m_iPotentialReturned, m_Main.m_FormManufacturingOrder.m_strSelectedDN, m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder, x_SmartSqlList);
            }, x_SmartSqlList, "Part Number", x_iStartIndex: 1));

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Unlike the group box version, this handler does not call CheckMfgOrder
                    // before reading the order form.
                    if (m_Main.m_FormPNReturnBox.UpdateStock(true))
                    {
                        string l_strReturnedPN = m_Main.m_FormPNReturnBox.m_strCurrentPartNumber;
                        m_Main.m_FormPNReturnBox?.Close();
                        if (m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text != "To return")
                        {
                            m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text = "To return";
                        }

                        // At the last row the next-row lookup gives the returned PN again: there is no next one to open.
                        string l_strNextPN = m_Main.m_FormManufacturingOrder.m_strNextPN;
                        if (l_strNextPN != l_strReturnedPN)
                        {
                            m_Main.m_ActMfrOrder.ReturnPNs(l_strNextPN,
                                                            m_Main.m_FormManufacturingOrder.m_strPCBASelected,
                                                            m_Main.m_FormManufacturingOrder.m_iPotentialReturned,
                                                            m_Main.m_FormManufacturingOrder.m_strSelectedDN,
                                                            m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder,
                                                            x_SmartSqlList);
                        }

                        m_Main.m_FormManufacturingOrder?.RefreshMfrList(true);
                    }
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Ok && Next",
                m_strToolTipText = "Set quantities && go to next PN of the list to be checked"
            });

            // Takes slot 3 in place of the search list's entry there.
            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    if (m_Main.m_FormPNReturnBox.UpdateStock(true))
                    {
                        m_Main.m_FormPNReturnBox?.Close();
                        m_Main.m_FormManufacturingOrder?.RefreshMfrList(true);
                    }
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Ok",
                m_strToolTipText = "Set quantities and close form"
            });

            // Takes slot 4 with a disabled entry whose m_bHide is set. ChangeParameter sets
            // Visible to !m_bHide, so nothing shows in that slot.
            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                },
                m_bEnable = false,
                m_iIndex = 4,
                m_strBtnText = "Hidden btn",
                m_bHide = true
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Closes without saving.
                    m_Main.m_FormPNReturnBox.Close();
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Cancel",
                m_strToolTipText = "Close form"
            });

            return l_ListButton;
        }
    }
}
