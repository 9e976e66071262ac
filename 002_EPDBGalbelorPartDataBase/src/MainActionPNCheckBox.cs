/*
 * Supplies the actions of the PN check box form, which steps through the part numbers of a
 * manufacturing order to set prepared quantities. The right-hand buttons close the check box form
 * and then ask m_ActMfrOrder.CheckPrepPN to open the next or previous PN. The order data for that
 * call comes from m_Main.m_FormManufacturingOrder, so CheckMfgOrder runs first to catch the case
 * where that form was closed. The buttons that save stop when UpdateStock returns false, which
 * leaves the check box open for correction.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionPNCheckBox
    {
        private MainForm m_Main;

        public MainActionPNCheckBox(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        /// <summary>Check if the reference is empty, if so close the PNCheckBox, else return true</summary>
        public bool CheckMfgOrder()
        {
            bool l_bFoundReference = true;
            if (m_Main.m_FormManufacturingOrder == null)
            {
                MessageBox.Show("The form Manufacturing order has been closed\nPlease re-open it", "CheckPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                l_bFoundReference = false;

                // The null-conditional calls let either box already be closed or never opened.
                m_Main.m_FormPNCheckBox?.Close();
                m_Main.m_FormPNReturnBox?.Close();
            }

            return l_bFoundReference;
        }

        /// <summary>
        /// These three buttons only refill the quantities on the check box form; nothing is saved
        /// until a right-hand Ok button runs UpdateStock.
        /// </summary>
        public List<MainForm.STParamsButton> InitBtnPNCheckBoxTextBox()
        {
            List<MainForm.STParamsButton> l_ListButton = new List<MainForm.STParamsButton>();

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Restores the initial values, which the tooltip describes as the required
                    // quantity.
                    m_Main.m_FormPNCheckBox.InitValue();
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Get just",
                m_strToolTipText = "Get just the required quantity from stock"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    m_Main.m_FormPNCheckBox.GetAll();
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Get all",
                m_strToolTipText = "Get all the stock out"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    m_Main.m_FormPNCheckBox.GetBackAll();
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Back all",
                m_strToolTipText = "Put back all the preparation in the stock"
            });

            return l_ListButton;
        }

        public List<MainForm.STParamsButton> InitBtnPNCheckBoxRight()
        {
            List<MainForm.STParamsButton> l_ListButton = new List<MainForm.STParamsButton>();

            // "&&" shows as one "&" on a WinForms button, because a single "&" marks a keyboard
            // mnemonic.
            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // The order is fixed: save, close this box, confirm that the order form still
                    // exists, open the next PN, then refresh the order list.
                    if (m_Main.m_FormPNCheckBox.UpdateStock())
                    {
                        m_Main.m_FormPNCheckBox?.Close();
                        if (CheckMfgOrder())
                        {
                            // The next PN, remaining quantity, order, DN and BOM order id are all
                            // read from the order form at click time.
                            m_Main.m_ActMfrOrder.CheckPrepPN(m_Main.m_FormManufacturingOrder.m_strNextPN, m_Main.m_FormManufacturingOrder.m_iRemainQuantity, m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder, m_Main.m_FormManufacturingOrder.m_strSelectedDN, m_Main.m_FormManufacturingOrder.m_iBOMorderID);
                            m_Main.m_FormManufacturingOrder?.RefreshMfrList(true);
                        }
                    }
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Ok && Next",
                m_strToolTipText = "Set quantities && go to next PN of the list to be checked"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Moves on without calling UpdateStock and without refreshing the order list,
                    // so entered quantities are dropped.
                    m_Main.m_FormPNCheckBox?.Close();
                    if (CheckMfgOrder())
                    {
                        m_Main.m_ActMfrOrder.CheckPrepPN(m_Main.m_FormManufacturingOrder.m_strNextPN, m_Main.m_FormManufacturingOrder.m_iRemainQuantity, m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder, m_Main.m_FormManufacturingOrder.m_strSelectedDN, m_Main.m_FormManufacturingOrder.m_iBOMorderID);
                    }
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Next",
                m_strToolTipText = "Go to next PN of the list to be checked (no quantities refreshed)"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    m_Main.m_FormPNCheckBox?.Close();
                    if (CheckMfgOrder())
                    {
                        // Same call as Next, except that it passes m_strPreviousPN.
                        m_Main.m_ActMfrOrder.CheckPrepPN(m_Main.m_FormManufacturingOrder?.m_strPreviousPN, m_Main.m_FormManufacturingOrder.m_iRemainQuantity, m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder, m_Main.m_FormManufacturingOrder.m_strSelectedDN, m_Main.m_FormManufacturingOrder.m_iBOMorderID);
                    }
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Previous",
                m_strToolTipText = "Go to previous PN of the list to be checked (no quantities refreshed)"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Skips CheckMfgOrder. If the order form is gone, the null-conditional call
                    // just skips the refresh.
                    if (m_Main.m_FormPNCheckBox.UpdateStock())
                    {
                        m_Main.m_FormPNCheckBox?.Close();
                        m_Main.m_FormManufacturingOrder?.RefreshMfrList(true);
                    }
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Ok",
                m_strToolTipText = "Set quantities and close form"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    m_Main.m_FormPNCheckBox.GetPrep(true);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Get 1st prep.",
                m_strToolTipText = "Get the first associated preparation"
            });

            l_ListButton.Add(new MainForm.STParamsButton
            {
                m_ActButton =  () =>
                {
                    // Closes without saving.
                    m_Main.m_FormPNCheckBox.Close();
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
