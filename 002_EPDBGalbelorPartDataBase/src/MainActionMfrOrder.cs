/*
 * Provides the manufacturing-order actions of the main form: creating, editing and deleting
 * orders, delivery notes (BL rows) and BOMorder preparation rows, plus the button and double-click
 * handlers that trigger them. Each action first checks the current selection against the database
 * through m_RequestSimplifier. Most destructive steps then ask the user to confirm in a
 * MessageBox, send the request through m_DVPELEC with read or write access, and finally call
 * ActionRefreshMFGOrder so every open view shows the change. The Init methods build lists of
 * STParamsButton whose lambdas read the selection from m_FormManufacturingOrder at click time, not
 * when the list is built, so that form must exist before any of these buttons is pressed. The only
 * state kept here is the reference to the main form, which owns the forms, request builders and
 * parameters that every method shares.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Tools;


namespace EPDB_GalbelorPartDataBase
{ 
    /// <summary>
    /// Stateless apart from the main form reference, so one instance can serve every button of the
    /// manufacturing order view.
    /// </summary>
    public class MainActionMfrOrder 
    {
        /// <summary>
        /// Every database call, form and parameter set is reached through this reference; it is
        /// assigned once in the constructor and never replaced.
        /// </summary>
        private MainForm m_Main;


        /// <summary>
        /// The main form must already hold its database access, request helpers and params, because
        /// later actions dereference them without checks.
        /// </summary>
        public MainActionMfrOrder(MainForm x_Main)
        {
            // Stored without a null check, so a null main form only fails at the first action.
            m_Main = x_Main;
        }



        /// <summary>
        /// Add a MFGorder to the database under the selected PCB
        /// </summary>
        /// <param name="x_strPCB"></param>
        public void AddMfgOrder(string x_strPCB)
        {
            // Check if PCB selected is ok
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Build the form
                m_Main.m_FormAdd = new AddInDataBase(m_Main.m_DVPELEC, m_Main.m_Params.InsertFilterMFGOrder);
                // The extra fields are added before SetValue so the form already has all its
                // inputs. The PCBA value is then pre-filled with the PCB that was just checked,
                // which ties the new order to it.
                m_Main.m_FormAdd.AddPath("Offer link", false);
                // The Date field uses a calendar picker rather than free text.
                m_Main.m_FormAdd.AddCalendar("Date");
                // Set the values in the TextBox
                m_Main.m_FormAdd.SetValue("MFGorder", "PCBA", x_strPCB);
                // Check number of board > 0
                m_Main.m_FormAdd.m_FuncAdditionalCondition = CheckBoardQty;
                // Refresh the form checkout closing
                m_Main.m_FormAdd.m_ActClosed = () => { ActionRefreshMFGOrder(); };
            }
            else
            {
                // No form is built here, so m_FormAdd keeps whatever form it held before.
                MessageBox.Show("PCBA not found, please select a PCB in the list", "Add MFGorder", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Criteria : Check if the number of boards is an int value
        /// </summary>
        /// <returns></returns>
        public bool CheckBoardQty()
        {
            // Used as the add form's extra validation: it returns true only when the Boards Qty
            // text converts to an Int32. For example "12" passes, while "12.5", "abc" or
            // "3000000000" (too large for Int32) throw and fail.
            bool bError = false;
            // The converted value is discarded; only whether the conversion throws matters.
            try
            {
                // try to convert the value to int
                Convert.ToInt32(m_Main.m_FormAdd.GetValue("MFGorder", "Boards Qty"));
            }
            catch
            {
                // if error shows a message
                bError = true;
                // The error message is shown here, so the form only receives false and does not
                // need to report anything itself.
                MessageBox.Show("Boards qty must be an int value", "MFGorder", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // bError is true only when the conversion threw, so the method returns true for a
            // valid integer.
            return !bError;
        }
        

        /// <summary>
        /// Refresh the order list view
        /// </summary>
        public void ActionRefreshMFGOrder()
        {
            // Each refresh uses a null-conditional call, so only the views that are currently open
            // are refreshed. A closed view is skipped silently.
            m_Main.m_FormViewStockPN?.RefreshAll();
            // The PCBA stock details view updates its parameters rather than running a full
            // refresh.
            m_Main.m_FormPCBAStockDetails?.UpdateParams();
            m_Main.m_FormManufacturingOrder?.RefreshMfrList();
        }


        /// <summary>
        /// Delete order selected
        /// </summary>
        /// <param name="x_strMFGOrderID"></param>
        public void DeleteMfgOrder(string x_strMFGOrderID)
        {
            // The the number of BL attached to the order
            int iNbBL = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable(
                    "BL", new string[] { "MFG Order" }, m_Main.m_RequestCreator.CreateCondition("BL", "MFG Order", x_strMFGOrderID)), ManageDataBase.Access.Read).Rows.Count;

            // The BL count is queried before the existence check, and it counts every BL row whose
            // MFG Order matches the given ID.
            if (m_Main.m_RequestSimplifier.FieldValueExists("MFGorder", "MFG Order", x_strMFGOrderID)) // If an order exist
            {
                // Any delivery note still linked to the order blocks the deletion, so the BL rows
                // must be removed first through DeleteDN.
                if (iNbBL > 0) // If at least one DN attach
                {
                    // The plural is built inline: with iNbBL = 2 the text reads "There is 2 BLs
                    // attached to the order ...", and with 1 it reads "1 BL".
                    MessageBox.Show($"There is {iNbBL} BL{(iNbBL > 1?"s":"")} attached to the order {x_strMFGOrderID}\nPlease delete the DN first!", "Delete order", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The delete is sent only on an explicit Yes; No or closing the box leaves the
                    // order untouched.
                    DialogResult dr = MessageBox.Show($"Do you want to delete the order {x_strMFGOrderID} ?", "Delete order", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dr == DialogResult.Yes)
                    {
                        // Delete the order
                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("MFGorder", "MFG Order=" + x_strMFGOrderID), ManageDataBase.Access.Write);
                        // The refresh runs only after the write, so the views never show an order
                        // that was just removed.
                        ActionRefreshMFGOrder();
                    }
                }
            }
            else // if not selected
            {
                // A missing or unselected order ends here without touching the database.
                MessageBox.Show("MFG Order not found\nPlease select one in the list", "Delete MFG Order", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Modify order
        /// </summary>
        /// <param name="x_strPCB"></param>
        /// <param name="x_strMFGOrderID"></param>
        public void ModifyMfgOrder(string x_strPCB, string x_strMFGOrderID)
        {
            // Both the PCB and the order must exist. Because the PCB check passes here, the
            // AddMfgOrder call below is sure to build a fresh m_FormAdd.
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB) && 
                m_Main.m_RequestSimplifier.FieldValueExists("MFGorder", "MFG order", x_strMFGOrderID))
            {
                // Create the Form
                AddMfgOrder(x_strPCB);
                // This must follow AddMfgOrder, because it switches the form that call just
                // created into editing the given order ID instead of inserting a new one.
                m_Main.m_FormAdd.ChangeMode(x_strMFGOrderID);
                // Set last, after the mode change, on the same form instance.
                m_Main.m_FormAdd.m_bLockModify = true;
            }
            else
            {
                // Shown when either the PCB or the order lookup fails, without saying which one.
                MessageBox.Show("Datanot found, please select a row in the list", "Modify MFG order", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Reset the state of the DN to not sent
        /// </summary>
        /// <param name="x_strSelectedDN"></param>
        public bool ResetDeliveryNote(string x_strSelectedDN) 
        {
            // Returns true only when the reset was written. The caller uses this to decide whether
            // to refresh, since this method does not refresh itself.
            bool bRequestOk = false;
            // The DN must exist in the BL table before anything else is queried.
            if (m_Main.m_RequestSimplifier.FieldValueExists("BL", "DN N°", x_strSelectedDN))
            {
                // GetPNReturned lists the PNs of this DN that have already been returned; a single
                // row is enough to block the reset.
                DataTable dtReturned = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestSimplifier.GetPNReturned(x_strSelectedDN), ManageDataBase.Access.Read);
                if (dtReturned.Rows.Count > 0)
                {
                    // The verb follows the count: with 3 rows the text reads "There are 3 PN...",
                    // and with 1 it reads "There is 1 PN...".
                    MessageBox.Show($"There {(dtReturned.Rows.Count > 1 ? "are" : "is")} {dtReturned.Rows.Count} PN that has been already returned.\nImpossible to change the DN status", "Error reset DN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Only an explicit Yes leads to the update; any other answer returns false.
                    DialogResult dr = MessageBox.Show(string.Format("Are you sure you want to set back the DN N°{0} to 'not sent' status ?", x_strSelectedDN), "Reset DN", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        // Update database
                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("BL", new string[2] { "Sent=0", "Emission Date=NULL" },
                                                                                          m_Main.m_RequestCreator.CreateCondition("BL", "DN N°", x_strSelectedDN)), ManageDataBase.Access.Write);
                        // The update set Sent=0 and cleared Emission Date on the matching BL row,
                        // which puts the DN back into the not-sent state checked by the Send
                        // Delivery Note button.
                        bRequestOk = true;
                    }
                }
            }
            else
            {
                MessageBox.Show("DN not found, please select a Dn in the list", "Reset DN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return bRequestOk;
        }


        /// <summary>
        ///  Add a new delivery note to the order selected
        /// </summary>
        /// <param name="x_strMFGorder"></param>
        public bool AddDN(string x_strMFGorder)
        {
            // Returns true only when the new BL row was inserted.
            bool bRequestok = false;
            if (m_Main.m_RequestSimplifier.FieldValueExists("MFGorder", "MFG Order", x_strMFGorder))
            {
                // The order must exist first; the user then confirms before anything is written.
                DialogResult dr = MessageBox.Show(string.Format("Do you want to add a new delivery note to the Order {0} ?", x_strMFGorder), "New DN", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // The inserted BL row carries the order number, a NULL DN N° and a NULL emission
                // date, and Sent=0, so the new DN starts in the not-sent state.
                if (dr == DialogResult.Yes)
                {
                    // Update database
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.InsertInTable("BL",
                                                                                            new string[4] { "DN N°=NULL",
                                                                                                            "MFG Order=" + x_strMFGorder,
                                                                                                            "Emission Date=NULL",
                                                                                                            "Sent=0" }), ManageDataBase.Access.Write);
                    // The refresh makes the new DN visible in the order view right after the
                    // insert.
                    ActionRefreshMFGOrder();
                    bRequestok = true;
                }
            }
            else
            {
                MessageBox.Show("MFG order not found, please select one in the list", "Add DN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return bRequestok;
        }


        /// <summary>
        /// Delete a DN
        /// </summary>
        /// <param name="x_strDN"></param>
        public bool DeleteDN(string x_strDN)
        {
            // bDelete records the user's consent and is also the return value. It stays false when
            // the DN is missing or the user declines.
            bool bDelete = false;
            int iNbPrep = 0;
            if (m_Main.m_RequestSimplifier.FieldValueExists("BL", "DN N°", x_strDN)) // DN exist 
            {
                // The count of prepared PNs is only used in the wording of the not-sent prompt.
                iNbPrep = m_Main.m_RequestSimplifier.CountPNInPrep(x_strDN);

                // Only a value of exactly 1 is treated as sent. Any other result from IsDNSent,
                // including 0, takes the second prompt.
                if (m_Main.m_RequestSimplifier.IsDNSent(x_strDN) == 1) // if DN has been sent
                {
                    // A sent DN gets a stronger warning, because its prepared, potential-return
                    // and returned PNs all go with it.
                    DialogResult dr = MessageBox.Show(string.Format("The DN {0} has already been sent, do you still want to delete it.\n", x_strDN) +
                                                      "All prep./pot. return/returned PNs will be deleted and the stock might need to be updated manually",
                                                      "Delete DN", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dr == DialogResult.Yes) // Ask for deletion
                    {
                        bDelete = true;
                    }
                }
                else
                {
                    // With iNbPrep = 1 the prompt reads "its 1 PN associated", and with 4 it reads
                    // "its 4 PNs associated".
                    DialogResult dr = MessageBox.Show(string.Format("Do you want to delete the DN {0} and its {1} PN{2} associated.\n", x_strDN, iNbPrep, iNbPrep > 1 ? "s" : "") +
                                                      "All prep.PNs will be deleted and the stock might need to be updated manually",
                                                      "Delete DN", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dr == DialogResult.Yes)
                    {
                        bDelete = true;
                    }
                }
                // Delete the DN and its PNs if confirmed
                if (bDelete)
                {
                    // The BOMorder rows of the DN are deleted before the BL row itself, so no
                    // preparation row is left pointing at a DN that no longer exists.
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("BOMorder",
                                                    "DN N°=" + x_strDN),
                                                    ManageDataBase.Access.Write);

                    // The BL row goes last, once its dependent rows are gone.
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("BL",
                                                 "DN N°=" + x_strDN),
                                                 ManageDataBase.Access.Write);
                    // The refresh runs once, after both deletes.
                    ActionRefreshMFGOrder();
                }
            }
            else
            {
                // A DN that cannot be found ends here without any write.
                MessageBox.Show("DN not found, please select a Dn in the list", "Reset DN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return bDelete;
        }


        /// <summary>
        /// Delete a sentence in BOMorder
        /// </summary>
        /// <param name="x_strBOMorderID"></param>
        public bool DeleteBOMorderID(string x_strBOMorderID)
        {
            // Returns true only when the BOMorder row was deleted.
            bool bDelete = false;
            // Get info on the BOMorder
            int iDeliveredQty = Utils.StringToInt(m_Main.m_RequestSimplifier.BOMorderData(x_strBOMorderID, "Delivered Qty"));
            // The PN and the delivered quantity are read before the existence check and are used
            // only in the texts of the confirmation prompts.
            string strPN = m_Main.m_RequestSimplifier.BOMorderData(x_strBOMorderID, "PN");

            // The row is identified by its N° key; every branch below removes at most that single
            // row.
            if (m_Main.m_RequestSimplifier.FieldValueExists("BOMorder", "N°", x_strBOMorderID))
            {
                // The stored flag is compared with true.ToString(), so this branch is taken only
                // when BOMorderData returns exactly "True". In that case the row is a
                // manufacturer-supplied PN, like those inserted by InsertMFRSupply.
                if (m_Main.m_RequestSimplifier.BOMorderData(x_strBOMorderID, "SuppliedMFR") == true.ToString())
                {
                    // The quantity shown is the delivered quantity that was entered when the
                    // supply was set.
                    DialogResult dr = MessageBox.Show(string.Format("Are you sure you want to delete the PN{0} supplied by MFR with a quantity = {1}", strPN, iDeliveredQty),
                                        "Delete BOMorder", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        bDelete = true;
                    }
                }
                else if (iDeliveredQty > 0) // PN in prep = red warn this will update the stock
                {
                    // A positive delivered quantity means stock was taken for this row. For
                    // example, with 5 the prompt warns about "5PNs in preparation" and asks the
                    // user to check the stock by hand, since deleting the row does not restore it.
                    DialogResult dr = MessageBox.Show(string.Format("Are you sure you want to delete the preparation associated to the PN {0} ?\n Warning : manually check the stock due to {1}PN{2} in preparation", strPN, iDeliveredQty, iDeliveredQty > 1 ? "s" : ""),
                                        "Delete BOMorder", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dr == DialogResult.Yes)
                    {
                        bDelete = true;
                    }
                }
                else // PN is a potential return
                {
                    // A row with no delivered quantity only gets a plain question, because no
                    // stock figures are involved.
                    DialogResult dr = MessageBox.Show(string.Format("Are you sure you want to delete the preparation associated to the PN {0} ?", strPN),
                                        "Delete BOMorder", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        bDelete = true;
                    }
                }
                // All three branches lead to the same single-row delete and refresh; they differ
                // only in the prompt shown.
                if (bDelete)
                {
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("BOMorder", "N°=" + x_strBOMorderID), ManageDataBase.Access.Write);
                    ActionRefreshMFGOrder();
                }
            }
            else
            {
                // An unknown BOMorder key ends here without any write.
                MessageBox.Show("BOM reference not found, please select a row in the list", "Reset DN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return bDelete;
        }


        /// <summary>
        /// Set a PN to be supplied by the MFR (No qty from stock taken, But the qty must be input manually by the user
        /// </summary>
        /// <param name="x_strPartNumber"></param>
        /// <param name="x_strDN"></param>
        /// <param name="x_iSuppliedQty"></param>
        /// <param name="x_strMFGOrder"></param>
        public bool InsertMFRSupply(string x_strPartNumber, string x_strDN, int x_iSuppliedQty, string x_strMFGOrder)
        {
            // Returns true only when the manufacturer supply row was inserted.
            bool bRequestOk = false;
            if (m_Main.m_RequestSimplifier.FieldValueExists("PartNumber", "Part Number", x_strPartNumber) && // Check all params are valid
                m_Main.m_RequestSimplifier.FieldValueExists("BL", "DN N°", x_strDN) &&
                m_Main.m_RequestSimplifier.FieldValueExists("MFGorder", "MFG Order", x_strMFGOrder))
            {
                // IsDNSent returns -1, 0 or 1, as the comment below describes. It is used here
                // only to detect the -1 case.
                int iDNState = m_Main.m_RequestSimplifier.IsDNSent(x_strDN);

                if (iDNState == -1) // DN sent = -1 if message error, 0 : not sent, 1 : sent
                {
                    MessageBox.Show("You must select or create a DN first to set the PN to be supplied", "Set MFR supply", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // This leaves early with false, skipping the quantity check and the insert.
                    return bRequestOk;
                }
                else
                {
                    // Zero and negative quantities are rejected. The inserted row takes its
                    // Unitary Qty from the PCBA of the given MFG order, uses Stock ID=1,
                    // Returned=0, and sets SuppliedMFR=1, which is the flag DeleteBOMorderID
                    // tests.
                    if (x_iSuppliedQty > 0)
                    {
                        // Update database
                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.InsertInTable("BOMorder", new string[8] { string.Format("PN={0}",
                                                                                            x_strPartNumber),
                                                                                            "N°=NULL",
                                                                                            string.Format("DN N°={0}", x_strDN),
                                                                                            string.Format("Unitary Qty={0}", m_Main.m_RequestSimplifier.GetUnitaryQty(x_strPartNumber, m_Main.m_RequestSimplifier.DataMFGOrder(x_strMFGOrder, "PCBA"))),
                                                                                            string.Format("Delivered Qty={0}",x_iSuppliedQty),
                                                                                            "Stock ID=1",
                                                                                            "Returned=0",
                                                                                            "SuppliedMFR=1" }), ManageDataBase.Access.Write);
                        // The refresh runs only after a successful insert, so a rejected quantity
                        // leaves the views unchanged.
                        ActionRefreshMFGOrder();
                        bRequestOk = true;
                    }
                    else
                    {
                        // A quantity of zero or less writes nothing and returns false.
                        MessageBox.Show("The quantity must be greater than 0", "Set MFR supply", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            else
            {
                // Shown when the part number, the DN or the order fails its lookup, without saying
                // which one.
                MessageBox.Show("Data not found\nPlease select a row in the list", "Set MFR supply", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return bRequestOk;
        }


        /// <summary>
        /// Check PN prepared ---> PN check box info
        /// </summary>
        public void CheckPrepPN(string x_strPartNumber, int x_iRequiredQty, string x_strMFGorder, string x_strDN, int x_iBOMorderID)
        {
            // Check if param are ok
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber) &&
                m_Main.m_RequestSimplifier.FieldValueExists("MFGorder", "MFG Order", x_strMFGorder) &&
                m_Main.m_RequestSimplifier.FieldValueExists("BL", "DN N°", x_strDN))
            {
                // Nothing is written here. This opens the PN check box for the selected PN, DN and
                // order, passing the required quantity, the BOMorder ID and button lists built by
                // m_ActPNCheckBox; the stock changes happen from that box.
                m_Main.m_FormPNCheckBox = new PNCheckBox(m_Main.m_DVPELEC, x_strPartNumber, x_strMFGorder, x_strDN, m_Main.m_Params.SqlListStockPNCheckBox, x_iRequiredQty, 
                                                         m_Main.m_ActPNCheckBox.InitBtnPNCheckBoxTextBox(), m_Main.m_ActPNCheckBox.InitBtnPNCheckBoxRight(), x_iBOMorderID);
            }
            else
            {
                // Shown when the PN, the order or the DN is missing from the database.
                MessageBox.Show("Missing elements in the database, please select a row", "CheckPrepPN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Check PN to be return ---> PN return box info 
        /// </summary>
        /// <param name="x_strPartNumber"></param>
        public void ReturnPNs(string x_strPartNumber, string x_strPCB, int x_iPotReturn, string x_strDN, string x_strMFGOrder, SmartSqlList x_SqlListOpener)
        {
            // Check if param are ok
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber) &&
                m_Main.m_RequestSimplifier.FieldValueExists("MFGorder", "MFG Order", x_strMFGOrder) &&
                m_Main.m_RequestSimplifier.FieldValueExists("BL", "DN N°", x_strDN) &&
                m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // All four values must exist before the return box opens. The box receives the
                // list that opened it, so its text-box and group-box buttons are built against
                // that list.
                m_Main.m_FormPNReturnBox = new PNreturnBox(m_Main.m_DVPELEC, m_Main.m_Params.SqlListStockPNCheckBox, x_strPartNumber, x_strPCB, x_iPotReturn, 
                                                            x_strDN, x_strMFGOrder, m_Main.m_ActPNReturnBox.InitBtnPNReturnBoxTextBox(x_SqlListOpener), m_Main.m_ActPNReturnBox.InitBtnPNReturnBoxBottom(), m_Main.m_ActPNReturnBox.InitBtnPNReturnBoxGroupBox(x_SqlListOpener));
                // The re-affect DN is copied from the manufacturing order form after the box is
                // built, so that form must exist when this runs.
                m_Main.m_FormPNReturnBox.m_strReAffectDN = m_Main.m_FormManufacturingOrder.m_strReAffectDN;
            }
            else
            {
                // Shown when the PN, the order, the DN or the PCB is missing from the database.
                MessageBox.Show("Missing elements in the database, please select a row", "CheckPrepPN", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        #region Init buttons

        /// <summary>
        /// Init the manufacturing order form
        /// </summary>
        /// <returns></returns>
        public List<MainForm.STParamsButton> InitListMfrOrderBtnArea()
        {
            // Init method

            List<MainForm.STParamsButton> listModPosBtn = new List<MainForm.STParamsButton>();
            // ----------------------------
            // | Action | Text | tooltip |
            // ----------------------------
            listModPosBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { AddMfgOrder(m_Main.m_FormManufacturingOrder.m_strPCBASelected); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "New Order",
                m_strToolTipText = "Add a new order to the PCBA"
            });

            // Like every button here, the lambda reads the selected PCBA and order when it is
            // clicked, so it always acts on the current selection.
            listModPosBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { ModifyMfgOrder(m_Main.m_FormManufacturingOrder.m_strPCBASelected, m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify Order",
                m_strToolTipText = "Modify the selected order"
            });

            // The BL check and the confirmation prompt happen inside DeleteMfgOrder, not in this
            // button.
            listModPosBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { DeleteMfgOrder(m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete Order",
                m_strToolTipText = "Delete the selected order"
            });


            // Opens whatever MfgOrderOfferLink returns for the selected order.
            listModPosBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { Utils.OpenFile(m_Main.m_RequestSimplifier.MfgOrderOfferLink(m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder)); },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "View Offer",
                m_strToolTipText = "View the associated offer"
            });
            // The m_iIndex values 0 to 3 give the order of the buttons in this area.
            return listModPosBtn;
        }


        /// <summary>
        /// Init button right side of the form
        /// </summary>
        public List<MainForm.STParamsButton> InitListMfrOrderBtnAreaRight()
        {
            // These buttons act on the delivery note selected in the manufacturing order form.
            List<MainForm.STParamsButton> listModPosBtnRight = new List<MainForm.STParamsButton>();
            // ----------------------------
            // | Action | Text | tooltip |
            // ----------------------------
            listModPosBtnRight.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => 
                {
                    // With no DN selected the button does nothing at all.
                    if (m_Main.m_FormManufacturingOrder.m_strSelectedDN != null)
                    {
                        // One button covers both directions: an unsent DN is sent, and a sent DN
                        // is reset, depending on m_bIsDNSent.
                        if (!m_Main.m_FormManufacturingOrder.m_bIsDNSent) // If DN not sent
                        {
                            // Sending goes through the stock management with the delivery note
                            // export parameters. The view is refreshed only when that call reports
                            // success.
                            if (m_Main.m_StockManagement.SentDeliveryNote(m_Main.m_FormManufacturingOrder.m_strSelectedDN, m_Main.m_Params.ExportDeliveryNote))
                            {
                                ActionRefreshMFGOrder();
                            }
                        }
                        else // DN sent, reset the state to "not sent"
                        {
                            // ResetDeliveryNote does not refresh on its own, so the refresh is
                            // done here, only when it returns true.
                            if (ResetDeliveryNote(m_Main.m_FormManufacturingOrder.m_strSelectedDN))
                            {
                                ActionRefreshMFGOrder();
                            }
                        }
                    }
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Send Delivery Note",
                m_strToolTipText = "Validate/Modify the delivery note"
            });

            // AddDN checks the order, asks for confirmation and refreshes by itself, so its return
            // value is not used here.
            listModPosBtnRight.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { AddDN(m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Add Delivery Note",
                m_strToolTipText = "Add a new delivery note to the selected order"
            });

            // DeleteDN performs its own checks, confirmation and refresh.
            listModPosBtnRight.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { DeleteDN(m_Main.m_FormManufacturingOrder.m_strSelectedDN); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete Delivery Note",
                m_strToolTipText = "Delete the selected delivery note"
            });
            // The m_iIndex values 0 to 2 give the order of the buttons in this area.
            return listModPosBtnRight;
        }


        /// <summary>
        ///  Init button bottom side of the form
        /// </summary>
        public List<MainForm.STParamsButton> InitListMfrOrderBtnAreaBottom()
        {

            // The bottom buttons act on the selected PN row of the delivery list and on the
            // quantity filter combo box.
            List<MainForm.STParamsButton> listModPosBtnBottom = new List<MainForm.STParamsButton>();
            // ----------------------------
            // | Action | Text | tooltip |
            // ----------------------------
            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_FormManufacturingOrder.RefreshMfrList(); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Refresh",
                m_strToolTipText = "Refresh the current list"
            });
            // This does the same as Shift plus double-click on the delivery list, which is set up
            // in InitActionSqlListDelivery.
            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_FormManufacturingOrder.FastSearchPN(1); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "get PN(shift + Dclic)",
                m_strToolTipText = "Get The PN and put it in filter criteria"
            });
            // Exports whichever table is currently shown, either the DN or the preparation.
            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_FormManufacturingOrder.ExportCurrentTable(); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Print...",
                m_strToolTipText = "Print the current DN or preparation"
            });


            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => {

                    // A value of -1 is treated as no BOMorder row selected, and in that case the
                    // click does nothing.
                    int iEquivBOMOrderID = m_Main.m_FormManufacturingOrder.m_iBOMorderID;

                    // DeleteBOMorderID receives the ID as a string, because that method
                    // concatenates it into its requests.
                    if(iEquivBOMOrderID != -1)
                    { 
                        // If the BOMorderID is selected, delete it (asks first, then refreshes)
                        DeleteBOMorderID(iEquivBOMOrderID.ToString());
                    }
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Delete Prepared PN",
                m_strToolTipText = "Delete the selected prepared PN"
            });


            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => {
                    // The remaining quantity of the selected row is passed as the required
                    // quantity for the check box.
                    CheckPrepPN(m_Main.m_FormManufacturingOrder.m_strPartNumberSelected,
                    m_Main.m_FormManufacturingOrder.m_iRemainQuantity,
                    m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder,
                    m_Main.m_FormManufacturingOrder.m_strSelectedDN,
                    m_Main.m_FormManufacturingOrder.m_iBOMorderID);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Check prepared PNs",
                m_strToolTipText = "Check the prepared PNs (qty taken from stock & stock update)"
            });

            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Declare null
                    object objInput = null;
                    // This button's action depends on the quantity filter, which is compared
                    // without regard to case.
                    int iEquivBOMOrderID = m_Main.m_FormManufacturingOrder.m_iBOMorderID; // Get the select BOMorderID

                    // The branch is entered when a BOMorder row is selected or the filter is
                    // Remaining. In Remaining mode no row ID is needed, because a new row will be
                    // inserted.
                    if (iEquivBOMOrderID != -1 || m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text.ToUpper() == "Remaining".ToUpper()) // Check valid DN of BOM order ID and remaining filter
                    {
                        // With the Supplied by MFR filter the click removes the supply row, which
                        // makes the button a reset.
                        if (m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text.ToUpper() == "Supplied by MFR".ToUpper()) // If supplied MFR filter is selected --> remove BOM order
                        {
                            DeleteBOMorderID(iEquivBOMOrderID.ToString());
                        }
                        else if (m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text.ToUpper() == "Remaining".ToUpper()) // if remaining is selected
                        {
                            // The input box is pre-filled with the remaining quantity. For
                            // example, with 40 remaining it shows 40, and if the user enters 25,
                            // 25 is set as the manufacturer supply.
                            objInput = Tools.CustomMessage.InputMessage.Show(string.Format("Set the PN [{0}] to be supplied by the\nmanufacturer for the following quantity :", m_Main.m_FormManufacturingOrder.m_strPartNumberSelected),
                                                                 string.Format("{0}", m_Main.m_FormManufacturingOrder.m_iRemainQuantity), true);
                                                                                        // Open an input message window param : message , val , bvalid
                                                                                        // Return Null if the window is closed

                            if(objInput != null) // if the user as input something in the input window and clic on ok
                            {
                                // The text entered is converted with Convert.ToInt32 before the
                                // call, and InsertMFRSupply then rejects a quantity of zero or
                                // less.
                                InsertMFRSupply(m_Main.m_FormManufacturingOrder.m_strPartNumberSelected,
                                            m_Main.m_FormManufacturingOrder.m_strSelectedDN,
                                            Convert.ToInt32(objInput),
                                            m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder);
                            }
                        }
                    }
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Reset MFR supply",
                m_strToolTipText = "Set/Reset the PN to manufacturer supply"
            });

            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => {
                    // The filter is forced to To return before the return box opens, so the list
                    // shows the rows that box works on.
                    if (m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text != "To return") // if the filter is not to return the change the filter
                    {
                        m_Main.m_FormManufacturingOrder.m_CBQtyFilter.Text = "To return";
                    }

                    // The delivery list is passed as the opener, so the return box builds its
                    // buttons against that list.
                    ReturnPNs(m_Main.m_FormManufacturingOrder.m_strPartNumberSelected, m_Main.m_FormManufacturingOrder.m_strPCBASelected,
                              m_Main.m_FormManufacturingOrder.m_iPotentialReturned, m_Main.m_FormManufacturingOrder.m_strSelectedDN,
                              m_Main.m_FormManufacturingOrder.m_strSelectedMFGOrder,
                              m_Main.m_FormManufacturingOrder.m_SqlListDelivery);
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "PNs return",
                m_strToolTipText = "Check the returned PNs from manufacturer"
            });

            // This does the same as a plain double-click on the delivery list.
            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_ActTabPN.PNDetails(m_Main.m_FormManufacturingOrder.m_strPartNumberSelected, m_Main.m_FormManufacturingOrder.m_SqlListDelivery); },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "View PN/MPNs (Dclic)",
                m_strToolTipText = "Show the MPNs of th selected PN"
            });

            // This does the same as Ctrl plus double-click on the delivery list.
            listModPosBtnBottom.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_ActTabPN.ViewStockPn(m_Main.m_FormManufacturingOrder.m_strPartNumberSelected, m_Main.m_FormManufacturingOrder.m_SqlListDelivery); },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Stock (Crtl+DClic)",
                m_strToolTipText = "Show the current PN stock"
            });

            // The m_iIndex values 0 to 8 give the order of the buttons in this area.
            return listModPosBtnBottom;
        }

        #endregion


        /// <summary>
        /// Init the sql list delivery actions
        /// </summary>
        /// <returns></returns>
        public ActionSQlList InitActionSqlListDelivery()
        {
            // The three double-click handlers call the same methods as the get PN, View PN/MPNs
            // and Stock bottom buttons, so the mouse and button paths stay the same. Each handler
            // reads the selected PN when it runs.
            return new ActionSQlList()
            {
                m_ActDClickShiftSqlList = () => { m_Main.m_FormManufacturingOrder.FastSearchPN(1); },
                // Dclick open the PN part details window
                m_ActDClickSqlList = () => { m_Main.m_ActTabPN.PNDetails(m_Main.m_FormManufacturingOrder.m_strPartNumberSelected,
                                                                      m_Main.m_FormManufacturingOrder.m_SqlListDelivery); },
                // Ctrl + Dclick open the PN part stock details window
                m_ActDClickControlSqlList = () => { m_Main.m_ActTabPN.ViewStockPn(m_Main.m_FormManufacturingOrder.m_strPartNumberSelected,
                                                                                 m_Main.m_FormManufacturingOrder.m_SqlListDelivery); }
            };
        }
    }
}
