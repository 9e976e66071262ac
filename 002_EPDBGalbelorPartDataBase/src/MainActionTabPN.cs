/*
 * Implements the actions behind the Part Number tab: adding, modifying, viewing, copying and
 * deleting part numbers, copying their manufacturer part numbers (MPNs), and opening the detail,
 * PCBA search and stock windows. Most actions first confirm the PN exists, then work through the
 * shared MainForm, which holds the database connection, the request builders, the PN list and the
 * child forms currently open. The add form's close callback leads to ActionOnRefreshPN, which may
 * copy MPNs, syncs footprint, alternate symbols and multi-source status, recomputes ECAD status
 * for all PNs and refreshes open dependent windows. InitListPNTabButtonArea and
 * InitActionSqlListMainPN bind these actions to the tab's buttons and list double-clicks.
 */
using GUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Tools;
using CustomMessage = Tools.CustomMessage;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Holds no state of its own besides the main form reference; every database call, request
    /// builder and child form it touches is reached through that form.
    /// </summary>
    public class MainActionTabPN
    {
        /// <summary>
        /// Shared hub for the database handle (m_DVPELEC), request builders, the PN list (m_MTabPN)
        /// and the slots that hold the open child forms, which several methods here overwrite.
        /// </summary>
        private MainForm m_Main;

        /// <summary>
        /// The main form must already have its database, parameters and other action objects set up
        /// before any method here runs, since none of them are null-checked.
        /// </summary>
        public MainActionTabPN(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        /// <summary>
        /// Display Pn creating form
        /// </summary>
        public void AddPartNumber()
        {
            // Replaces whatever form was stored in m_FormAdd; ModifyPartNumber, CopyPartNumber and
            // ViewPartNumber call this first and then customise the same stored instance.
            m_Main.m_FormAdd = new AddInDataBase(m_Main.m_DVPELEC, m_Main.m_Params.InsertFilterPartNumber);
            m_Main.m_FormAdd.AddPath("Schematic Part", true);
            // Captured in a local so the close callback checks the form it was created with, even
            // if m_Main.m_FormAdd is replaced by another form before this one closes.
            AddInDataBase l_FormAdd = m_Main.m_FormAdd;
            // Refresh runs only when the form actually wrote to the database; with
            // MPNCopyMODE.None and an empty source PN no MPN copy happens, only the field sync and
            // ECAD status refresh. CopyPartNumber overwrites this callback afterwards.
            m_Main.m_FormAdd.m_ActClosed = () =>
            {
                if (l_FormAdd.m_bHasBeenSentToDB)
                {
                    ActionOnRefreshPN(MPNCopyMODE.None, "", l_FormAdd);
                }
            };
            // CheckPNandPartType reads from m_Main.m_FormAdd, i.e. whichever add form is stored on
            // the main form at the moment the condition is evaluated.
            m_Main.m_FormAdd.m_FuncAdditionalCondition = new Func<bool>(CheckPNandPartType);
        }

        /// <summary>
        /// Display PN form to modify specified PN
        /// </summary>
        public void ModifyPartNumber(string x_strPartNumber)
        {
            // Unknown PNs get an error box and no form is opened.
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber))
            {
                AddPartNumber();
                // Both status fields are added before InitFilter, the same order ViewPartNumber
                // uses; the false second argument differs from ViewPartNumber, which omits it.
                m_Main.m_FormAdd.AddTextBox("ECAD Status", false);
                m_Main.m_FormAdd.AddTextBox("Multi-Source Status", false);
                m_Main.m_FormAdd.InitFilter();
                // ChangeMode loads the given PN into the form that AddPartNumber already set up,
                // so the close callback and extra condition from AddPartNumber stay in place.
                m_Main.m_FormAdd.ChangeMode(x_strPartNumber);
                m_Main.m_FormAdd.m_bLockModify = true;
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\n" +
                "Please select a Part Number or check if it exists"
                , x_strPartNumber), "Modify PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Used as the add form's extra validation: returns false and shows an error when either
        /// field is blank, true otherwise.
        /// </summary>
        public bool CheckPNandPartType()
        {
            bool bRes = true;
            string strPN = m_Main.m_FormAdd.GetValue("PartNumber", "Part Number");
            string strPartType = m_Main.m_FormAdd.GetValue("PartType", "Part Type");

            // Only the empty string counts as blank here; a value of spaces passes this check.
            if (strPN == "" || strPartType == "")
            {
                bRes = false;
                MessageBox.Show("Part Number and Part Type must be filled", "Add PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return bRes;
        }

        /// <summary>
        /// Does some things depending on x_TCopyMPN
        /// Does some refresh
        /// </summary>
        /// <param name="x_FormAdd">The add form that closes (its getter gives null once the form is closed)</param>
        public void ActionOnRefreshPN(MPNCopyMODE x_TCopyMPN, string x_strSelectedPN, AddInDataBase x_FormAdd = null)
        {
            // If auto-refresh is off or the user lacks update rights, nothing below runs: no MPN
            // copy, no field sync, no ECAD status update and no window refresh.
            if (Global.AutoRefresh && Global.UserAccess.Update)
            {
                // The copy and field sync only run after the add form has actually written to the
                // database. The null-conditional covers the case where no add form is given, for
                // example after a delete.
                if (x_FormAdd?.m_bHasBeenSentToDB == true)
                {
                    // The source PN only matters for the two copy modes; with MPNCopyMODE.None it
                    // is ignored.
                    string strPNSource = x_strSelectedPN;
                    string strPNDestination = x_FormAdd.GetValue("PartNumber", "Part Number");
                    string strCase = x_FormAdd.GetValue("Case", "Case");
                    // Footprint and alternate symbols come from the Case record named on the form,
                    // so a PN inherits them from its case rather than from its own fields.
                    string strFootprint = m_Main.m_RequestSimplifier.DataCase(strCase, "Allegro_PCB_Footprint");
                    string strAltSym = m_Main.m_RequestSimplifier.DataCase(strCase, "ALT_SYMBOLS");

                    // Copying happens before the multi-source status is read below, so any MPNs
                    // CopyMPN attaches are already in the database when the status is computed.
                    // Copy keeps the source MPN IDs; CopyNew inserts duplicates under new IDs.
                    if (x_TCopyMPN == MPNCopyMODE.Copy)
                    {
                        CopyMPN(strPNSource, strPNDestination, false);
                    }
                    else if (x_TCopyMPN == MPNCopyMODE.CopyNew)
                    {
                        CopyMPN(strPNSource, strPNDestination, true);
                    }

                    // Read for the destination PN, which was just written by the add form.
                    string strStatus = m_Main.m_RequestSimplifier.GetMultiSourceStatus(strPNDestination);
                    // An empty lookup result is sent as the literal NULL so the column is cleared
                    // instead of being set to an empty string.
                    strAltSym = (strAltSym == "") ? "NULL" : strAltSym;
                    strFootprint = (strFootprint == "") ? "NULL" : strFootprint;

                    // Writes the synced footprint, alternate symbols and multi-source status onto
                    // the destination PN's row only, selected by its Part Number.
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("PartNumber",
                                                        new string[] { "PCB_Footprint=" + strFootprint, "ALT_SYMBOLS=" + strAltSym, "Multi-Source Status=" + strStatus },
                                                        m_Main.m_RequestCreator.CreateCondition(
                                                            "PartNumber",
                                                            "Part Number",
                                                            strPNDestination)
                                                        ));
                }

                // Sets ECAD status 1 on every PartNumber row whose Schematic Part, Case and
                // PCB_Footprint are all non-void, not only on the PN just edited, so this
                // recompute runs even after a delete.
                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("PartNumber",
                                                    new string[] { "ECAD Status=1" },
                                                    m_Main.m_RequestCreator.CreateCondition(
                                                        new Condition
                                                        {
                                                            Table = "PartNumber",
                                                            Restriction = "Schematic Part=!VOID"
                                                        },
                                                        new Condition
                                                        {
                                                            Table = "PartNumber",
                                                            Restriction = "Case=!VOID"
                                                        },
                                                        new Condition
                                                        {
                                                            Table = "PartNumber",
                                                            Restriction = "PCB_Footprint=!VOID"
                                                        }
                                                    )));


                // This sets status 2 wherever any of these void conditions holds (false joins them
                // with OR), the complement of status 1. It runs after status 1.
                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("PartNumber",
                                                    new string[] { "ECAD Status=2" },
                                                    m_Main.m_RequestCreator.CreateCondition(new Condition[] {
                                                        new Condition
                                                        {
                                                            Table = "PartNumber",
                                                            Restriction = "Schematic Part=VOID"
                                                        },
                                                        new Condition
                                                        {
                                                            Table = "PartNumber",
                                                            Restriction = "Case=VOID"
                                                        },
                                                        new Condition
                                                        {
                                                            Table = "PartNumber",
                                                            Restriction = "PCB_Footprint=VOID"
                                                        }
                                                    }, false)), ManageDataBase.Access.Write);

                // Reloads the main PN list so adds, edits and deletes show up immediately.
                m_Main.m_MTabPN.RefreshList();

                // Each open window of each listed type is refreshed, e.g. two open PNDetails
                // windows both get InitData; types with no open window are skipped.
                foreach (PNDetails frm in Application.OpenForms.OfType<PNDetails>())
                {
                    frm.InitData();
                }

                foreach (PNStockView frm in Application.OpenForms.OfType<PNStockView>())
                {
                    frm.RefreshAll();
                }

                foreach (SearchPNinPCBA frm in Application.OpenForms.OfType<SearchPNinPCBA>())
                {
                    // Refreshes each open PCBA search window through RefreshList, called with the
                    // argument "1".
                    frm.RefreshList("1");
                }

                foreach (PCBADetails frm in Application.OpenForms.OfType<PCBADetails>())
                {
                    frm.RefreshLists();
                }

                foreach (PCBAStockDetails frm in Application.OpenForms.OfType<PCBAStockDetails>())
                {
                    frm.UpdateParams();
                }

                foreach (ManufacturingOrder frm in Application.OpenForms.OfType<ManufacturingOrder>())
                {
                    frm.RefreshMfrList();
                }

                foreach (MPNDetails frm in Application.OpenForms.OfType<MPNDetails>())
                {
                    frm.RefreshList();
                }

                foreach (PNCheckBox frm in Application.OpenForms.OfType<PNCheckBox>())
                {
                    frm.RefreshData();
                }
            }
        }

        /// <summary>
        /// Display PN form with Primary key prefilled to the specified PN
        /// </summary>
        public void CopyPartNumber(string x_strPartNumber, MPNCopyMODE x_TCopyMPN)
        {
            // Unknown PNs get an error box and no form is opened.
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber))
            {
                AddPartNumber();
                // Prefills the new form with the source PN's values, which makes the new PN start
                // as a copy.
                m_Main.m_FormAdd.FillWithPK(x_strPartNumber);
                // Turned off so later mode changes do not overwrite the values copied by
                // FillWithPK.
                m_Main.m_FormAdd.m_bAutoFillOnChangeMode = false;
                // Replaces the copied Part Number with the literal "$Last", so the source key
                // itself is not in the field when the form is submitted.
                m_Main.m_FormAdd.SetValue("PartNumber", "Part Number", "$Last");

                // Captured locally for the same reason as in AddPartNumber; this callback replaces
                // the one AddPartNumber installed so the chosen copy mode reaches
                // ActionOnRefreshPN.
                AddInDataBase l_FormAdd = m_Main.m_FormAdd;
                m_Main.m_FormAdd.m_ActClosed = () =>
                {
                    if (l_FormAdd.m_bHasBeenSentToDB)
                    {
                        if (l_FormAdd.m_bHasBeenSentToDB)
                        {
                            // The source PN is read from the main list's selection when the form
                            // closes, not captured from x_strPartNumber.
                            ActionOnRefreshPN(x_TCopyMPN, m_Main.m_MTabPN.GetSelectedValue("Part Number"), l_FormAdd);
                        }
                    }
                };
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\n" +
                "Please select a Part Number or check if it exists", x_strPartNumber), "Copy PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Request to delete the Pn in DB
        /// </summary>
        public bool DeletePN(string x_strPartNumber)
        {
            bool bDeleted = false;
            // The attached MPN IDs are fetched before the existence check; they are only used when
            // the PN exists.
            string[] straMPNIDUsed = m_Main.m_RequestSimplifier.GetMfrPartNumberID(x_strPartNumber);
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber))
            {
                // A PN with any attached MPN cannot be deleted; the message lists the IDs, e.g.
                // three IDs give "3 attached MPNs", one gives "1 attached MPN".
                if (straMPNIDUsed.Length > 0)
                {
                    CustomMessage.MessageDetails.Show("Delete PN", string.Format("You can't delete this PN because it has\n{0} attached MPN{1}", straMPNIDUsed.Length, straMPNIDUsed.Length > 1 ? "s" : ""), straMPNIDUsed, MessageBoxIcon.Error);
                }
                else
                {
                    // Declining the confirmation returns false right away, with no delete and no
                    // refresh.
                    DialogResult result = MessageBox.Show(string.Format("Do you want to delete the PN {0}", x_strPartNumber), "Delete PN", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result != DialogResult.Yes)
                    {
                        return false;
                    }

                    // Reached only after a Yes; the blocked case above leaves bDeleted false, so
                    // nothing is deleted.
                    bDeleted = true;
                }

                if (bDeleted)
                {
                    // Deletes the PartNumber row matched by its Part Number value.
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("PartNumber", "Part Number=" + x_strPartNumber));
                    // Called without an add form, so the copy and field sync steps are skipped and
                    // only the ECAD status recompute and window refresh run.
                    ActionOnRefreshPN(MPNCopyMODE.None, "");
                }
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\n" +
                "Please select a Part Number or check if it exists", x_strPartNumber), "Delete PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return bDeleted;
        }

        /// <summary>
        /// Copy the MPN and attach them to the Dest PN
        /// </summary>
        public bool CopyMPN(string x_strPNToCopy, string x_strPNDest, bool x_bCreateNewMPN)
        {
            // Set only when the user agrees to go on, or when the destination has no MPNs yet.
            bool bOperate = false;
            string[] straMPNIDUsedPNToCopy = m_Main.m_RequestSimplifier.GetMfrPartNumberID(x_strPNToCopy);
            // Counted before any change, so the prompt reports the destination's MPN count as it
            // was when the copy started.
            int iMPNNbAttachedToDestPN = m_Main.m_RequestSimplifier.GetMfrPartNumberID(x_strPNDest).Length;
            string strQtyPerPN = "";
            DataTable dtSelectedMPN;
            string[] straMsg;
            string[] straQty;
            string strInListID = "";

            if (m_Main.m_RequestSimplifier.PNExist(x_strPNToCopy) && m_Main.m_RequestSimplifier.PNExist(x_strPNDest))
            {
                // Yes adds the source MPNs beside the existing ones, No detaches all of the
                // destination's MPNs first, Cancel or closing the box leaves bOperate false so
                // nothing is copied.
                if (iMPNNbAttachedToDestPN > 0)
                {
                    switch (MessageBox.Show(
                        string.Format("There is already {0}MPN{1} attached to this PN\n" +
                        "Do you want to add the MPN{2} (yes) or replace the older MPN (no) " +
                        "or abort operation (cancel)", iMPNNbAttachedToDestPN,
                        iMPNNbAttachedToDestPN > 1 ? "s" : "",
                        iMPNNbAttachedToDestPN > 1 ? "s" : "")
                        , "Copy MPN", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning))
                    {
                        case DialogResult.Yes:
                            bOperate = true;
                            break;
                        // Detaching happens before any attach below, so with No the destination
                        // ends up with only the copied MPNs.
                        case DialogResult.No:
                            bOperate = true;
                            m_Main.m_ActPNDetails.DetachAllMPN(x_strPNDest, false);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    bOperate = true;
                }

                if (bOperate)
                {
                    // Sized to the source MPN list so each quantity lines up with the same index i
                    // used to build strInListID.
                    straQty = new string[straMPNIDUsedPNToCopy.Length];
                    for (int i = 0; i < straMPNIDUsedPNToCopy.Length; i++)
                    {
                        // Without new MPNs, the destination is linked to the same MPN IDs as the
                        // source.
                        if (!x_bCreateNewMPN)
                        {
                            // Looks for an existing PartNumberAssembly link between the
                            // destination PN and this MPN; one is attached only when none exists,
                            // so a Yes-merge never creates duplicate links.
                            if (m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectAllInTable("PartNumberAssembly",
                                                                    m_Main.m_RequestCreator.CreateCondition(
                                                                        "PartNumberAssembly",
                                                                        "Part Number", x_strPNDest)
                                                                     + " AND "
                                                                     + m_Main.m_RequestCreator.CreateCondition(
                                                                         "PartNumberAssembly",
                                                                         "Mfr Part Number ID", straMPNIDUsedPNToCopy[i])
                                                                     ), ManageDataBase.Access.Read).Rows.Count == 0)
                            {
                                // The per-PN quantity is taken from the source PN's link; an empty
                                // quantity is stored as NULL.
                                strQtyPerPN = m_Main.m_RequestSimplifier.GetQuantity(straMPNIDUsedPNToCopy[i], x_strPNToCopy);
                                m_Main.m_ActPNDetails.AttachMPNPN(x_strPNDest, straMPNIDUsedPNToCopy[i],
                                    (strQtyPerPN == "") ? "NULL" : strQtyPerPN, false);
                            }
                        }
                        else
                        {
                            // Builds a pipe-separated ID list, e.g. IDs 12 and 15 give "12|15|"
                            // here and "12|15" after the trim below; quantities are collected now
                            // because the source links are read per ID.
                            strInListID += straMPNIDUsedPNToCopy[i] + "|";
                            straQty[i] = m_Main.m_RequestSimplifier.GetQuantity(straMPNIDUsedPNToCopy[i], x_strPNToCopy);
                        }
                    }

                    if (x_bCreateNewMPN)
                    {
                        // The trailing pipe left by the loop is removed before the list is used as
                        // a condition value.
                        strInListID = strInListID.TrimEnd('|');
                        // Selects the full MfrPartNumber rows for the collected IDs, so each new
                        // MPN starts as a copy of all columns of its source.
                        dtSelectedMPN = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectAllInTable("MfrPartNumber",
                                                m_Main.m_RequestCreator.CreateCondition("MfrPartNumber", "ID", strInListID)), ManageDataBase.Access.Read);


                        for (int i = 0; i < dtSelectedMPN.Rows.Count; i++)
                        {
                            // The new ID is the highest existing MfrPartNumber ID plus one,
                            // re-queried each pass, so after inserting ID 41 the next row gets 42.
                            // This changes only the in-memory row, not the source record.
                            dtSelectedMPN.Rows[i]["ID"] = Utils.StringToInt(m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("MfrPartNumber",
                                                                        new string[] { "ID" }).TrimEnd(';') + " ORDER BY `MfrPartNumber`.`ID` DESC;", ManageDataBase.Access.Read).Rows[0][0].ToString()) + 1;
                            // If a row with the computed ID already exists, the row is skipped and
                            // its column values are listed in a non-blocking error message.
                            if (m_Main.m_RequestSimplifier.MPNExists(dtSelectedMPN.Rows[i]["ID"].ToString()))
                            {
                                straMsg = new string[dtSelectedMPN.Columns.Count];
                                for (int j = 0; j < straMsg.Length; j++)
                                {
                                    straMsg[j] = string.Format("{0} with value {1}", dtSelectedMPN.Columns[j].ColumnName, dtSelectedMPN.Rows[i][j]);
                                }
                                CustomMessage.MessageDetails.ShowAsync("Create MPN", string.Format("Error while creating MPN, primary key already exist\n" +
                                    "Can't create the MPN with the ID {0}", dtSelectedMPN.Rows[i]["ID"]), straMsg, MessageBoxIcon.Error);
                            }
                            else
                            {
                                // Clone copies only the table schema; ImportRow then adds just
                                // this row, so the insert request carries exactly one MPN with the
                                // new ID.
                                DataTable dtInsertMPN = dtSelectedMPN.Clone();
                                dtInsertMPN.ImportRow(dtSelectedMPN.Rows[i]);

                                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.InsertInTable("MfrPartNumber", dtInsertMPN));

                                // Links the newly inserted MPN to the destination PN using the
                                // quantity stored at index i, sending NULL when it is empty.
                                m_Main.m_ActPNDetails.AttachMPNPN(x_strPNDest, dtInsertMPN.Rows[0]["ID"].ToString(),
                                (straQty[i] == "") ? "NULL" : straQty[i], false);
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\n" +
                "Please select a Part Number or check if it exists.\n" +
                "Or the PN to copy MPN '{1}' is not found either.", x_strPNToCopy, x_strPNDest),
                "Copy MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return true;
        }

        /// <summary>
        /// Display Pn creating form filled with specified part number information as view mode
        /// </summary>
        public void ViewPartNumber(string x_strPartNumber)
        {
            // Unknown PNs get an error box and no form is opened.
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber))
            {
                AddPartNumber();
                m_Main.m_FormAdd.AddTextBox("ECAD Status");
                m_Main.m_FormAdd.AddTextBox("Multi-Source Status");
                m_Main.m_FormAdd.InitFilter();
                // Same setup as ModifyPartNumber except the status boxes keep their default second
                // argument and the form enters view mode instead of change mode.
                m_Main.m_FormAdd.SetViewMode(x_strPartNumber);
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\n" +
                "Please select a Part Number or check if it exists", x_strPartNumber), "Delete PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the detail window for an existing PN, built from the parameter lists and list
        /// actions supplied by m_ActPNDetails; the stored window replaces any earlier one in
        /// m_FormPNDetails.
        /// </summary>
        public void PNDetails(string x_strPartNumber, SmartSqlList x_SqlSelectionList)
        {
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber))
            {
                // The case-view callback reads m_FormPNDetails when it fires, so it uses the
                // current case of whichever details window is stored at that moment.
                m_Main.m_FormPNDetails = new PNDetails(m_Main.m_DVPELEC, m_Main.m_Params.SqlListPNDetailsStock,
                    m_Main.m_Params.SqlListPNDetailsMPN, x_strPartNumber,
                    m_Main.m_ActPNDetails.InitListPNDetailsStock(),
                    m_Main.m_ActPNDetails.InitListPNDetailsTools(),
                    m_Main.m_ActPNDetails.InitListPNDetailsLastTools(x_SqlSelectionList),
                    m_Main.m_ActPNDetails.InitListPNDetailsBottom(),
                    m_Main.m_ActPNDetails.InitActionSqlListPNDetailsPN(),
                    m_Main.m_ActPNDetails.InitActionSqlListPNDetailsMPN(),
                    () => m_Main.m_ActTabCase.ViewCase(m_Main.m_FormPNDetails.m_strCurrentCase, null));
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\n" +
                    "Please select a Part Number or check if it exists", x_strPartNumber), "PNDetails", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the window listing PCBAs that contain the PN; the window is stored in
        /// m_FormSearchPNinPCBA, which the callbacks below read.
        /// </summary>
        public void SearchPNinPCBA(string x_strPartNumber, SmartSqlList x_SqlSelectionList)
        {
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber))
            {
                m_Main.m_FormSearchPNinPCBA = new SearchPNinPCBA(m_Main.m_DVPELEC, x_strPartNumber,
                    m_Main.m_Params.SqlListSearchPNinPCBA,
                    m_Main.m_ActSearchPNinPCBA.InitActionSelectInList((strPN) =>
                    {
                        // Picking another PN in the list closes the current search window, if any,
                        // and reopens the search for the picked PN with the same selection list.
                        m_Main.m_FormSearchPNinPCBA?.Close();
                        SearchPNinPCBA(strPN, x_SqlSelectionList);
                    }, x_SqlSelectionList, "Part Number"),
                    m_Main.m_ActSearchPNinPCBA.InitListSearchInPCBABottomBtn(),
                    () => m_Main.m_ActTabCase.ViewCase(m_Main.m_FormSearchPNinPCBA.m_strCurrentCase, null),
                    m_Main.m_ActSearchPNinPCBA.InitActionSqlListSearchPNinPCBA(),
                    m_Main.m_Params.FilterSearchPNinPCBA);
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\n" +
                    "Please select a Part Number or check if it exists",
                    x_strPartNumber), "SearchPNinPCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the stock view for an existing PN with its stock, in-preparation and
        /// potential-return lists, storing it in m_FormViewStockPN.
        /// </summary>
        public void ViewStockPn(string x_strPartNumber, SmartSqlList x_SqlSelectionList)
        {
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber))
            {
                m_Main.m_FormViewStockPN = new PNStockView(m_Main.m_DVPELEC, x_strPartNumber,
                                    m_Main.m_Params.SqlListStockDetailsStock,
                                    m_Main.m_Params.SqlListStockDetailsInPrep,
                                    m_Main.m_Params.SqlListStockDetailsPotRet,
                                    m_Main.m_ActStockView.InitListStockView(),
                                    m_Main.m_ActSearchPNinPCBA.InitActionSelectInList((strPN) =>
                                    {
                                        // As in SearchPNinPCBA, choosing another PN closes this
                                        // stock view and opens a new one for the chosen PN.
                                        m_Main.m_FormViewStockPN?.Close();
                                        ViewStockPn(strPN, x_SqlSelectionList);
                                    }, x_SqlSelectionList, "Part Number"),
                                    m_Main.m_ActStockView.InitActionList());

                // Set after construction; the callback reads m_FormViewStockPN when the picture is
                // double-clicked, so it shows the case of the stored window.
                m_Main.m_FormViewStockPN.m_ActDClickPicture = () =>
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_FormViewStockPN.m_CurrentCase, null);
                };
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\n" +
                    "Please select a Part Number or check if it exists",
                    x_strPartNumber), "SearchPNinPCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the tab's 14 buttons, indexed 0 to 13; every button except Add PN acts on the
        /// main list's selection as it is when clicked.
        /// </summary>
        public List<MainForm.STParamsButton> InitListPNTabButtonArea()
        {
            // m_iIndex gives each button its slot; the indexes run 0 to 13 in the order they are
            // added.
            List<MainForm.STParamsButton> ListBtn = new List<MainForm.STParamsButton>();

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    AddPartNumber();
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Add PN",
                m_strToolTipText = "Add a new PN"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // The selected value may name a PN that no longer exists; ModifyPartNumber
                    // then shows its not-found error.
                    ModifyPartNumber(m_Main.m_MTabPN.GetSelectedValue("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify the selected PN",
                m_strToolTipText = ""
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    DeletePN(m_Main.m_MTabPN.GetSelectedValue("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete PN",
                m_strToolTipText = "Delete the selected PN"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    ViewPartNumber(m_Main.m_MTabPN.GetSelectedValue("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "View PN",
                m_strToolTipText = "View the selected PN properties"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    PNDetails(m_Main.m_MTabPN.GetSelectedValue("Part Number"), m_Main.m_MTabPN.m_SmartSqlList);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "View MPNs (Dclic)",
                m_strToolTipText = "View the MPN attached to the selected PN"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    SearchPNinPCBA(m_Main.m_MTabPN.GetSelectedValue("Part Number"), m_Main.m_MTabPN.m_SmartSqlList);
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Search in PCBA",
                m_strToolTipText = "Search all PCBAs containing the selected PN"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // The three copy buttons differ only in MPNCopyMODE: None copies no MPNs, Copy
                    // links the source MPNs, CopyNew inserts new MPN rows from them.
                    CopyPartNumber(m_Main.m_MTabPN.GetSelectedValue("Part Number"), MPNCopyMODE.None);
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Copy PN",
                m_strToolTipText = "Copy the selected PN to a new one without its MPNs attached"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    CopyPartNumber(m_Main.m_MTabPN.GetSelectedValue("Part Number"), MPNCopyMODE.Copy);
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Copy PN + MPNs",
                m_strToolTipText = "Copy the selected PN to a new one and attach the same MPNs of the source PN"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    CopyPartNumber(m_Main.m_MTabPN.GetSelectedValue("Part Number"), MPNCopyMODE.CopyNew);
                },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Copy PN + new MPNs",
                m_strToolTipText = "Copy the selected PN to a new one, create new MPNs from those attached to the source PN and attached them to the new PN"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // The clipboard buttons copy one column of the selected row: Part Number,
                    // Short Description or Case.
                    Tools.Utils.SafeClipboard(m_Main.m_MTabPN.GetSelectedValue("Part Number"));
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Clipboard PN",
                m_strToolTipText = "Copy the selected PN Name to the clipboard"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    Tools.Utils.SafeClipboard(m_Main.m_MTabPN.GetSelectedValue("Short Description"));
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Clipboard Short Desc.",
                m_strToolTipText = "Copy the selected PN Short Description to the clipboard"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    Tools.Utils.SafeClipboard(m_Main.m_MTabPN.GetSelectedValue("Case"));
                },
                m_bEnable = true,
                m_iIndex = 11,
                m_strBtnText = "Clipboard Case",
                m_strToolTipText = "Copy the selected PN Case to the clipboard"
            });

            // Passes the PN list's selection list so the case view can work with the same list as
            // the PN tab.
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_MTabPN.GetSelectedValue("Case"), m_Main.m_MTabPN.m_SmartSqlList);
                },
                m_bEnable = true,
                m_iIndex = 12,
                m_strBtnText = "Show Case (shift + Dclic)",
                m_strToolTipText = "Show the selected PN Case"
            });

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    ViewStockPn(m_Main.m_MTabPN.GetSelectedValue("Part Number"), m_Main.m_MTabPN.m_SmartSqlList);
                },
                m_bEnable = true,
                m_iIndex = 13,
                m_strBtnText = "Show stock",
                m_strToolTipText = "Show the selected PN stock"
            });

            return ListBtn;
        }

        /// <summary>
        /// Init control Sql list display events action (Control + Double click, Double click and Shift + Double click)
        /// </summary>
        public ActionSQlList InitActionSqlListMainPN()
        {
            // Ctrl+double-click opens the modify form, double-click the PN details, and
            // Shift+double-click the case view, matching the labels on buttons 4 and 12.
            return new ActionSQlList
            {
                m_ActDClickControlSqlList = () =>
                {
                    m_Main.m_ActTabPN.ModifyPartNumber(m_Main.m_MTabPN.GetSelectedValue("Part Number"));
                },
                m_ActDClickSqlList = () =>
                {
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_MTabPN.GetSelectedValue("Part Number"), m_Main.m_MTabPN.m_SmartSqlList);
                },
                m_ActDClickShiftSqlList = () =>
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_MTabPN.GetSelectedValue("Case"), m_Main.m_MTabPN.m_SmartSqlList);
                }
            };
        }
    }
}
