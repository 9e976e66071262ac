/*
 * Attaches, detaches and deletes manufacturer part numbers (MPNs) against a part number (PN)
 * through rows of the PartNumberAssembly table, copies MPN datasheet paths into a Case record, and
 * builds the button and double-click action lists shown by the PN details window. Each database
 * step is sent through m_Main.m_DVPELEC.SendRequest, using SQL built by m_RequestCreator or
 * m_RequestSimplifier with Read or Write access. After an assembly change,
 * ActionOnModifyPartNumberAssembly refreshes the PN list, recomputes multi-source status and
 * reloads the open PNDetails and MPNDetails forms. The bulk methods switch Global.AutoRefresh off
 * during their loops and restore it just before the last item, so that refresh runs at most once.
 * Button lambdas read the selection (m_strPNSelected, m_strCurrentMPN, m_strCurrentCase) from
 * m_Main.m_FormPNDetails when clicked, not when the lists are built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Tools;
using CustomMessage = Tools.CustomMessage;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Holds no state besides the main form and reaches every service, tab action and open form
    /// through it.
    /// </summary>
    public class MainActionPNDetails
    {
        /// <summary>
        /// Shared entry point to the database connection, request builders, tab actions, parameters
        /// and the current PN details form.
        /// </summary>
        private MainForm m_Main;

        public MainActionPNDetails(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        /// <summary>
        /// Opens the add-MPN form for an existing PN with an extra Quantity box defaulting to "1",
        /// and defers the attachment to the form's close callback. An unknown PN only gets an error
        /// box.
        /// </summary>
        public void AttachNewMPN(string x_strPartNumber)
        {
            if (m_Main.m_RequestSimplifier.PNExist(x_strPartNumber))
            {
                m_Main.m_ActTabMPN.AddMPN();
                TextBox l_TBQuantity = m_Main.m_FormAdd.AddTextBox("1", "Quantity :");
                // The form reference is copied into a local, so the callback reads the form that
                // was open at this point even if m_Main.m_FormAdd is later set to another form.
                AddInDataBase l_FormAdd = m_Main.m_FormAdd;
                m_Main.m_FormAdd.m_ActClosed = () =>
                {
                    // Closing the form without saving leaves the PN untouched.
                    if (l_FormAdd.m_bHasBeenSentToDB)
                    {
                        m_Main.m_ActTabMPN.ActionOnRefreshMPN();
                        // The MPN tab is refreshed before attaching. The new MPN's ID is read back
                        // from the saved form, and false skips the confirmation and the duplicate
                        // check. An emptied Quantity box makes AttachMPNPN prompt for a value.
                        AttachMPNPN(x_strPartNumber, l_FormAdd.GetValue("MfrPartNumber", "ID"), l_TBQuantity.Text, false);
                    }
                };
            }
            else
            {
                MessageBox.Show(string.Format("Part Number '{0}' not found\nPlease select a Part Number or check if it exists", x_strPartNumber), "Attache new MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Inserts one PartNumberAssembly row linking x_strPN to x_strMPNID and returns whether it
        /// was inserted. With l_bWarning false it inserts at once. With true it first shows the
        /// MPN's item number and manufacturer for confirmation, then refuses a pair that is already
        /// linked.
        /// </summary>
        public bool AttachMPNPN(string x_strPN, string x_strMPNID, string x_strQuantity, bool l_bWarning)
        {
            // Without warning the insert goes ahead by default. With warning it starts false and
            // becomes true only after confirmation and the duplicate check.
            bool l_bProceed = !l_bWarning;
            string l_strQuantity = x_strQuantity;

            // Reads the MPN's ID and item number, plus the manufacturer name joined through
            // MfrPartNumber."Manufacturer Name" = MfrName.ID. The ID is concatenated straight into
            // the restriction. Only the warning branch uses the result.
            DataTable l_tableMPN = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInMultitable(new ParamsSqlList
            {
                Tables = new Table[]
                {
                    new Table { TableName = "MfrPartNumber", Columns = new Column[] {
                        new Column{Field = "ID"},
                        new Column{Field = "Mfr Item No"}
                    }},
                    new Table { TableName = "MfrName", Columns = new Column[] {
                        new Column{Field = "Manufacturer Name"},
                    }}
                },
                Associations = new Association[]
                {
                    new Association { TableName1 = "MfrPartNumber", Field1 = "Manufacturer Name", TableName2 = "MfrName", Field2 = "ID" }
                },
                Conditions = new Condition[]
                {
                    new Condition { Table = "MfrPartNumber", Restriction = "ID=" + x_strMPNID }
                }
            }), ManageDataBase.Access.Read);
            if (l_bWarning)
            {
                if (l_tableMPN.Rows.Count > 0)
                {
                    DialogResult dialog = MessageBox.Show(string.Format("Attach the MPN : ID={0}, MFR item ={1}, MFR={2}\nTo the PN={3}",
                       l_tableMPN.Rows[0]["ID"],
                       l_tableMPN.Rows[0]["Mfr Item No"],
                       l_tableMPN.Rows[0]["Manufacturer Name"],
                       x_strPN), "MPN attach", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    // Cancel returns false here, because l_bProceed is still !true.
                    if (dialog != DialogResult.OK)
                    {
                        return l_bProceed;
                    }
                    // Any existing row with the same PN and MPN ID sets l_bProceed to false, so
                    // the same pair is never inserted twice through this path.
                    l_bProceed = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectAllInTable("PartNumberAssembly",
                   m_Main.m_RequestCreator.CreateCondition("PartNumberAssembly", "Part Number", x_strPN) + " AND " +
                   m_Main.m_RequestCreator.CreateCondition("PartNumberAssembly", "Mfr Part Number ID", x_strMPNID)), ManageDataBase.Access.Read).Rows.Count > 0 ? false : true;

                    if (l_bProceed == false)
                    {
                        MessageBox.Show("This MPN is already attached to this PN.\nRefresh the list if you don't see it", "Attach MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Lists whichever input was empty: an empty MPN ID adds "MPN not found". If
                    // both are filled but the ID matched no row, only the first line is shown.
                    // l_bProceed stays false.
                    MessageBox.Show(string.Format("Please select a PN and a MPN\n{0}{1}", (String.IsNullOrEmpty(x_strMPNID) ? "MPN not found\n" : ""), (String.IsNullOrEmpty(x_strPN) ? "PN not found\n" : "")),
                      "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            if (l_bProceed)
            {
                // An empty quantity opens an input box defaulting to "1". Appending "" turns a
                // null result into an empty string. For example, "" with input "3" gives "3",
                // while a passed "2" is kept as is.
                l_strQuantity = (l_strQuantity == "") ? CustomMessage.InputMessage.Show("Enter a quantity", "1", false) + "" : l_strQuantity;
                // The literal "NULL" becomes an empty string before being written as "Quantity=".
                l_strQuantity = (l_strQuantity == "NULL") ? "" : l_strQuantity;
                // Values go in as "field=value" strings, e.g. "Part Number=PN1", "Mfr Part Number
                // ID=42", "Quantity=3".
                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.InsertInTable("PartNumberAssembly", new string[] { 
                "Part Number=" + x_strPN,
                "Mfr Part Number ID=" + x_strMPNID,
                "Quantity="+l_strQuantity }), ManageDataBase.Access.Write);
                ActionOnModifyPartNumberAssembly();
            }
            return l_bProceed;
        }

        /// <summary>
        /// Refresh chain run after any change to PartNumberAssembly. It does nothing unless
        /// auto-refresh is on and the user has update access, so the bulk loops can silence it by
        /// clearing Global.AutoRefresh.
        /// </summary>
        public void ActionOnModifyPartNumberAssembly()
        {
            if (Global.AutoRefresh && Global.UserAccess.Update)
            {
                // The PN list is refreshed and the status recomputed before the open detail forms
                // reload, so those forms read the updated status.
                m_Main.m_MTabPN.RefreshList();
                MultiSourceStatusUpdate();
                // Every open PNDetails form reloads its data, not only the one that made the
                // change.
                foreach (PNDetails detail in Application.OpenForms.OfType<PNDetails>())
                {
                    detail.InitData();
                }
                foreach (MPNDetails detail in Application.OpenForms.OfType<MPNDetails>())
                {
                    detail.RefreshList();
                }
            }
        }

        /// <summary>
        /// Recomputes multi-source status with seven write requests. Each passes a pipe-separated
        /// list of status names, a comparison string and a code, all fixed here. They run as
        /// separate writes in exactly this order, so keep the order when adding or changing a rule.
        /// </summary>
        public void MultiSourceStatusUpdate()
        {
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestSimplifier.RequestUpdateMultiSourceStatus("Approved|Forbidden|No Info|Restricted|VOID", "=>0", "4"), ManageDataBase.Access.Write);
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestSimplifier.RequestUpdateMultiSourceStatus("Approved|Forbidden|No Info|Restricted|VOID", "=<1", "5"), ManageDataBase.Access.Write);
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestSimplifier.RequestUpdateMultiSourceStatus("Forbidden", "=>0", "3"), ManageDataBase.Access.Write);
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestSimplifier.RequestUpdateMultiSourceStatus("Restricted", "=1", "6"), ManageDataBase.Access.Write);
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestSimplifier.RequestUpdateMultiSourceStatus("Restricted", "=>1", "7"), ManageDataBase.Access.Write);
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestSimplifier.RequestUpdateMultiSourceStatus("Approved", "=1", "1"), ManageDataBase.Access.Write);
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestSimplifier.RequestUpdateMultiSourceStatus("Approved", "=>1", "2"), ManageDataBase.Access.Write);
        }


        /// <summary>
        /// Removes the PartNumberAssembly row for one PN–MPN pair and returns l_bProceed. With
        /// warning on, it asks first; if that pair is the MPN's only attachment, it also offers to
        /// delete the MPN itself. With warning off and a missing PN or MPN, nothing is deleted, yet
        /// true is returned, since l_bProceed starts as true.
        /// </summary>
        public bool DetachPNMPN(string x_strMPNID, string x_strPN, bool x_bWarning)
        {
            bool l_bProceed = !x_bWarning;
            bool l_bNeedDeleteMFR = false;

            // The count is read before the delete. A value of 1 (or 0) therefore means this PN
            // holds the MPN's only attachment.
            int l_iNbAttachedPN = m_Main.m_RequestSimplifier.GetAttachedPN(x_strMPNID);

            if (m_Main.m_RequestSimplifier.PNExist(x_strPN) && m_Main.m_RequestSimplifier.MPNExists(x_strMPNID))
            {
                if (x_bWarning)
                {
                    // Example: an MPN on PN1 and PN2 gets a plain OK/Cancel prompt. An MPN only on
                    // PN1 gets the Yes/No/Cancel prompt below.
                    if (l_iNbAttachedPN > 1)
                    {
                        DialogResult dialog = MessageBox.Show(string.Format("Delete the attachment of the MPN '{0}'\nwith the PN {1}?",
                                m_Main.m_RequestSimplifier.DataMfrPartNumber(x_strMPNID, "Mfr Item No"), x_strPN), "Delete attachment", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                        if (dialog != DialogResult.OK)
                        {
                            // Cancel returns false here, because l_bProceed is still !true.
                            return l_bProceed;
                        }
                        l_bProceed = true;
                    }
                    else
                    {
                        // Yes detaches and deletes the MPN, and No only detaches. Cancel matches
                        // neither case and leaves both flags false, so nothing is changed.
                        switch (MessageBox.Show(string.Format("This MPN '{0}' will not be attached to any PN.\nDo you want to delete it also?",
                   m_Main.m_RequestSimplifier.DataMfrPartNumber(x_strMPNID, "Mfr Item No")), "Delete attachment", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                        {
                            case DialogResult.Yes:
                                l_bProceed = true;
                                l_bNeedDeleteMFR = true;
                                break;
                            case DialogResult.No:
                                l_bProceed = true;
                                break;
                        }
                    }
                }

                if (l_bProceed)
                {
                    // Deletes only rows matching both the PN and the MPN ID, built from two
                    // "field=value" conditions.
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteTableCond("PartNumberAssembly",
                              m_Main.m_RequestCreator.CreateCondition("PartNumberAssembly", new string[]{
		                    "Part Number="+x_strPN,
                            "Mfr Part Number ID="+x_strMPNID})), ManageDataBase.Access.Write);
                }
                // The attachment row is removed first, so DeleteMPN runs on an MPN with no link to
                // this PN. false suppresses its own prompt.
                if (l_bNeedDeleteMFR)
                {
                    m_Main.m_ActTabMPN.DeleteMPN(x_strMPNID, x_strPN, false);
                }
                // l_bNeedDeleteMFR is only ever set together with l_bProceed, so this runs
                // whenever the detach went ahead.
                if (l_bNeedDeleteMFR | l_bProceed)
                {
                    ActionOnModifyPartNumberAssembly();
                }
            }
            else
            {
                if (x_bWarning)
                {
                    MessageBox.Show("Data not found in the database\nPlease select a row in the list", "Detach MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            return l_bProceed;
        }

        /// <summary>
        /// Detaches every MPN linked to x_strPN. With warning on, one Yes/No prompt covers them
        /// all. Returns false when none are linked or the user declines; otherwise it returns the
        /// AND of each single detach's result.
        /// </summary>
        public bool DetachAllMPN(string x_strPN, bool x_bWarning)
        {
            string[] l_strIDs = m_Main.m_RequestSimplifier.GetMfrPartNumberID(x_strPN);
            bool l_bProceed = !x_bWarning;
            bool l_bIsDeleteRealyDone = false;
            if (l_strIDs.Length > 0)
            {
                if (x_bWarning)
                {
                    // Example: 3 IDs on PN1 give "detach the 3MPNs attached to the PN 'PN1'".
                    DialogResult dialog = MessageBox.Show(string.Format("Do you want to detach the {0}MPN{1} attached to the PN '{2}'", l_strIDs.Length,
                        (l_strIDs.Length > 1) ? "s" : "", x_strPN), "Detach MPN", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialog != DialogResult.Yes)
                    {
                        // l_bProceed is false here, since x_bWarning was true.
                        return l_bProceed;
                    }
                    l_bProceed = true;
                }
                if (l_bProceed)
                {
                    l_bIsDeleteRealyDone = true;
                    // Example with 3 IDs: auto-refresh is off for items 0 and 1, then restored
                    // before item 2. Only the last DetachPNMPN triggers
                    // ActionOnModifyPartNumberAssembly, and only if auto-refresh was on before the
                    // loop.
                    bool l_bRefresh = Global.AutoRefresh;
                    Global.AutoRefresh = false;
                    for (int i = 0; i < l_strIDs.Length; i++)
                    {
                        if (i == l_strIDs.Length - 1)
                        {
                            Global.AutoRefresh = l_bRefresh;
                        }
                        // false makes each single detach run silently. A PN or MPN missing from
                        // the database still reports true for that item.
                        l_bIsDeleteRealyDone &= DetachPNMPN(l_strIDs[i], x_strPN, false);
                    }
                }
            }
            else
            {
                if (x_bWarning)
                {
                    MessageBox.Show("No MPN attached found", "Detach all MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return l_bIsDeleteRealyDone;
        }

        /// <summary>
        /// Deletes every MPN linked to x_strPN after one Yes/No prompt. First it detaches them all
        /// from this PN. Then it deletes each one no longer attached to any PN and lists the rest
        /// in a warning. Returns true once the user has confirmed, even if some MPNs were kept.
        /// </summary>
        public bool DeleteAllMPN(string x_strPN)
        {
            string[] l_strIDs = m_Main.m_RequestSimplifier.GetMfrPartNumberID(x_strPN);
            List<string> l_strErrors = new List<string>();
            int l_iAttachedPN = 0;
            bool l_bIsDeleteRealyDone = false;
            if (l_strIDs.Length > 0)
            {
                DialogResult dialog = MessageBox.Show(string.Format("Do you want to delete the {0}MPN{1} attached to the PN '{2}'", l_strIDs.Length,
                   (l_strIDs.Length > 1) ? "s" : "", x_strPN), "Detach MPN", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialog != DialogResult.Yes)
                {
                    // Declining returns false.
                    return l_bIsDeleteRealyDone;
                }
                l_bIsDeleteRealyDone = true;

                if (l_bIsDeleteRealyDone)
                {
                    //On détache tous avant
                    DetachAllMPN(x_strPN, false);

                    // Same auto-refresh handling as in DetachAllMPN: only the final loop item may
                    // trigger a refresh.
                    bool l_bRefresh = Global.AutoRefresh;
                    Global.AutoRefresh = false;
                    for (int i = 0; i < l_strIDs.Length; i++)
                    {
                        if (i == l_strIDs.Length - 1)
                        {
                            Global.AutoRefresh = l_bRefresh;

                        }
                        // The count is re-read after the detach. Example: an MPN shared with PN2
                        // was counted 2 before and is now 1, so it is kept and reported as having
                        // 1 attached PN.
                        l_iAttachedPN = m_Main.m_RequestSimplifier.GetAttachedPN(l_strIDs[i]);
                        if (l_iAttachedPN > 0)
                        {
                            l_strErrors.Add(string.Format("The MPN with the ID : {0} has {1} attached PN{2}",
                                l_strIDs[i], l_iAttachedPN, (l_iAttachedPN > 1) ? "s" : ""));
                        }
                        else
                        {
                            // Only MPNs with no remaining attachment reach here, and false
                            // suppresses DeleteMPN's own prompt.
                            m_Main.m_ActTabMPN.DeleteMPN(l_strIDs[i], x_strPN, false);
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("No MPN attached found", "Delete all MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (l_strErrors.Count > 0)
            {
                // Example: 2 kept MPNs give "Warning : 2MPNs have not been deleted...", with one
                // detail line per MPN.
                CustomMessage.MessageDetails.Show("Delete all MPN", string.Format("Warning : {0}MPN{1} not been deleted since its\nstill attached to other PN", l_strErrors.Count, (l_strErrors.Count > 1) ? "s have" : " has"), l_strErrors.ToArray(), MessageBoxIcon.Warning, false);
            }

            return l_bIsDeleteRealyDone;
        }

        /// <summary>
        /// Returns true when both the MPN ID and the PN are non-empty. Otherwise it shows one
        /// warning naming the missing value(s) and returns false. The bottom buttons use it as
        /// their guard.
        /// </summary>
        public bool CheckMPNPNNull(string x_strMPNID, string x_strPN)
        {
            bool l_bisOk = true;
            if (String.IsNullOrEmpty(x_strMPNID) || x_strMPNID == null || String.IsNullOrEmpty(x_strPN) || x_strPN == null)
            {
                l_bisOk = false;
                MessageBox.Show(string.Format("Please select a PN and a MPN\n{0}{1}", (String.IsNullOrEmpty(x_strMPNID) ? "MPN not found\n" : ""), (String.IsNullOrEmpty(x_strPN) ? "PN not found\n" : "")),
                       "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return l_bisOk;
        }

        /// <summary>
        /// Writes chosen MPN datasheet paths into the Case record's PDF fields. It needs the MPN ID
        /// in MfrPartNumber and the case in the Case table, and offers only datasheet paths that
        /// exist on disk.
        /// </summary>
        public void CopyDataSheet(string x_strMPNId, string x_strCase)
        {

            string[] l_strPathSheets;
            string[] l_strResult = null;
            List<string> l_strListSheets = new List<string>();
            if (m_Main.m_RequestSimplifier.FieldValueExists("MfrPartNumber", "ID", x_strMPNId) &&
                m_Main.m_RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
            {
                // Positions in this array set the PDF numbers, so files that do not exist leave
                // gaps rather than renumbering.
                l_strPathSheets = m_Main.m_RequestSimplifier.DataSheetMPN(x_strMPNId);
                for (int i = 0; i < l_strPathSheets.Length; i++)
                {
                    if (System.IO.File.Exists(l_strPathSheets[i]))
                    {
                        // Example: with paths [missing, "D:\b.pdf"], only "PDF2 (D:\b.pdf)" is
                        // listed, keeping its position 2.
                        l_strListSheets.Add(string.Format("PDF{0} ({1})", i + 1, l_strPathSheets[i]));
                    }
                }
                if (l_strListSheets.Count > 0)
                {
                    l_strResult = CustomMessage.CheckListMessage.Show("Copy Datasheet", "Please select the PDF you want to copy in the case\nThe PDF1 is correponding to the PDF1 in the case", l_strListSheets.ToArray(), true);
                    // A null result from the check list writes nothing.
                    if (l_strResult != null)
                    {
                        List<string> l_strSheetsForCase = new List<string>();
                        for (int i = 0; i < l_strResult.Length; i++)
                        {
                            // Turns each label back into a "field=path" assignment. "PDF2
                            // (D:\b.pdf)" gives "PDF2=D:\b.pdf", and "PDF1 (D:\a.pdf)" gives
                            // "PDF=D:\a.pdf", because the first sheet maps to the field named PDF.
                            l_strSheetsForCase.Add(l_strResult[i].Split('(')[0].Trim().Replace("PDF1", "PDF") + "=" + l_strResult[i].Substring(l_strResult[i].IndexOf('(') + 1).TrimEnd(')').Trim());
                        }
                        if (l_strSheetsForCase.Count > 0)
                        {
                            // Updates only the Case row whose Case value equals x_strCase, setting
                            // just the selected PDF fields.
                            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("Case", l_strSheetsForCase.ToArray(),
                                m_Main.m_RequestCreator.CreateCondition("Case", "Case", x_strCase)), ManageDataBase.Access.Write);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("No Datasheet found\nCheck if the path is correct", "Copy Datasheet", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("Data not found in the database(MPN or case or both)\nPlease select a row", "Copy datasheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Builds the single Stock button. The selected PN is read when the button is clicked.
        /// </summary>
        public List<MainForm.STParamsButton> InitListPNDetailsStock()
        {
            List<MainForm.STParamsButton> l_ListBottomButton = new List<MainForm.STParamsButton>();
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabPN.ViewStockPn(m_Main.m_FormPNDetails.m_strPNSelected , null); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Stock...",
                m_strToolTipText = "Open the stock details"
            });
            return l_ListBottomButton;
        }
        /// <summary>
        /// Builds the seven PN tool buttons at indexes 0 to 6. Each reads m_strPNSelected when
        /// clicked, and some look up the PN's Case or Short Description at that moment.
        /// </summary>
        public List<MainForm.STParamsButton> InitListPNDetailsTools()
        {
            List<MainForm.STParamsButton> l_ListBottomButton = new List<MainForm.STParamsButton>();
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabPN.ViewPartNumber(m_Main.m_FormPNDetails.m_strPNSelected); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "View PN",
                m_strToolTipText = "View the PN properties"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabPN.ModifyPartNumber(m_Main.m_FormPNDetails.m_strPNSelected); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify PN (crtl + Dclic)",
                m_strToolTipText = "Modify the selected PN in the PN list"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabPN.SearchPNinPCBA(m_Main.m_FormPNDetails.m_strPNSelected, null); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Search in PCBA",
                m_strToolTipText = "Search all PCBAs containing the selected PN"
            });
            // The case name is looked up from the PN's "Case" field on every click, so edits to
            // the PN are picked up.
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { m_Main.m_ActTabCase.ViewCase(m_Main.m_RequestSimplifier.DataPartNumber(m_Main.m_FormPNDetails.m_strPNSelected, "Case"), null); },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Show Case (Dclic)",
                m_strToolTipText = "Show the CASE of the selected PN in the PN list"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { Utils.SafeClipboard(m_Main.m_FormPNDetails.m_strPNSelected); },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Clipboard PN",
                m_strToolTipText = "Copy the selected PN Name to the clipboard"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { Utils.SafeClipboard(m_Main.m_RequestSimplifier.DataPartNumber(m_Main.m_FormPNDetails.m_strPNSelected, "Short Description")); },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Clipboard Short Desc.",
                m_strToolTipText = "Copy the selected PN Short Description to the clipboard"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { Utils.SafeClipboard(m_Main.m_RequestSimplifier.DataPartNumber(m_Main.m_FormPNDetails.m_strPNSelected, "Case")); },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Clipboard Case",
                m_strToolTipText = "Copy the selected PN Case to the clipboard"
            });
            return l_ListBottomButton;
        }

        /// <summary>
        /// Builds the last tool row. InitActionSelectInList supplies buttons at indexes 0, 1, 4 and
        /// 5 that pick a PN from x_SqlSelectionList. Hidden no-op buttons fill indexes 2 and 6, and
        /// the Allegro and Capture buttons fill 3 and 7.
        /// </summary>
        public List<MainForm.STParamsButton> InitListPNDetailsLastTools(SmartSqlList x_SqlSelectionList)
        {
            List<MainForm.STParamsButton> l_ListBottomButton = new List<MainForm.STParamsButton>();
            l_ListBottomButton.AddRange(m_Main.m_ActSearchPNinPCBA.InitActionSelectInList(x_strPN =>
            {
                // When a PN is chosen, the current details form (if any) is closed and a new one
                // opens for that PN with the same selection list.
                m_Main.m_FormPNDetails?.Close();
                m_Main.m_ActTabPN.PNDetails(x_strPN,x_SqlSelectionList);
            }
            , x_SqlSelectionList, "Part Number", 0, 1, 4, 5));
            // The hidden entry occupies index 2 and does nothing.
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Hidden btn",
                m_bHide = true
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // The viewer path is CadenceInstallDir and AllegroViewer joined as plain
                    // strings, so the install directory must end with its separator. The file
                    // opened is the current case's "Path" field.
                    Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.DataCase(m_Main.m_FormPNDetails.m_strCurrentCase, "Path"),
                                                 m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.AllegroViewer); 
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Allegro...",
                m_strToolTipText = "Open the Allegro Footprint"

            });
            
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Hidden btn",
                m_bHide = true
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // The "Schematic part" value is read as a library path and a symbol name
                    // separated by the last backslash.
                    string l_strCaptureDB = m_Main.m_RequestSimplifier.DataPartNumber(m_Main.m_FormPNDetails.m_strPNSelected, "Schematic part");
                    int l_iIndex = l_strCaptureDB.LastIndexOf("\\");
                    // A value with no backslash counts as having no schematic part.
                    if (l_iIndex < 0)
                    {
                        MessageBox.Show("No schematic part found for this PN", "Capture", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Example: "C:\Lib\Parts\RES" gives library "C:\Lib\Parts.olb" and symbol
                    // "RES".
                    Utils.OpenCaptureSymbol( l_strCaptureDB.Remove(l_iIndex) +".olb", l_strCaptureDB.Substring(l_iIndex + 1),
                                                 m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Capture, m_Main.m_Params.Applications.TempPath);

                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Capture",
                m_strToolTipText = "Open the Capture Symbol"

            
            });
            return l_ListBottomButton;
        }
        /// <summary>
        /// Builds the twelve MPN action buttons at indexes 0 to 11. The delete, detach and modify
        /// buttons first pass through CheckMPNPNNull, while the copy and datasheet buttons only
        /// check that the current MPN is not an empty string.
        /// </summary>
        public List<MainForm.STParamsButton> InitListPNDetailsBottom()
        {
            List<MainForm.STParamsButton> l_ListBottomButton = new List<MainForm.STParamsButton>();
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // Switches to the MPN tab and brings the details form back to front. It then
                    // attaches the ID selected in the MPN tab's list, with confirmation and an
                    // empty quantity, so the user is asked for a quantity.
                    m_Main.SetTabFocus("m_tabMPN");
                    m_Main.m_FormPNDetails.Focus();
                    AttachMPNPN(m_Main.m_FormPNDetails.m_strPNSelected, m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID"), "", true);
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Attach MPN",
                m_strToolTipText = "Attach the selected MPN (INDEX form) to the selected PN"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { AttachNewMPN(m_Main.m_FormPNDetails.m_strPNSelected); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Attach New MPN",
                m_strToolTipText = "Attach a new MPN to the selected PN"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (CheckMPNPNNull(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected))
                    {
                        // true lets DeleteMPN ask for confirmation itself.
                        m_Main.m_ActTabMPN.DeleteMPN(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected, true);
                    }
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete MPNs",
                m_strToolTipText = "Delete the MPN and its attachement to the selected PN"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (CheckMPNPNNull(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected))
                    {
                        // true makes DetachPNMPN confirm, and offer to delete the MPN when this is
                        // its last attachment.
                        DetachPNMPN(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected, true);
                    }
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Delete Attached",
                m_strToolTipText = "Delete the MPN attachement of the selected PN (MPN is not deleted)"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (CheckMPNPNNull(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected))
                    {
                        // Only the PN is used, but the guard still requires a current MPN to be
                        // selected.
                        DeleteAllMPN(m_Main.m_FormPNDetails.m_strPNSelected);
                    }
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Delete all MPNs",
                m_strToolTipText = "Delete all the MPN and their attachements to the selected PN"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (CheckMPNPNNull(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected))
                    {
                        // true gives the single Yes/No prompt for all attachments.
                        DetachAllMPN(m_Main.m_FormPNDetails.m_strPNSelected, true);
                    }
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Delete all Attached",
                m_strToolTipText = "Delete all the MPN attachements of the selected PN (MPNs are not deleted)"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (CheckMPNPNNull(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected))
                    {
                        m_Main.m_ActTabMPN.ModifyMPN(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected);
                    }
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Modify MPN (crtl + Dclic)",
                m_strToolTipText = "Modify the selected MPN in the MPN list"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (m_Main.m_FormPNDetails.m_strCurrentMPN != "")
                    {
                        m_Main.m_ActTabMPN.CopyMPN(m_Main.m_FormPNDetails.m_strCurrentMPN);
                    }
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Copy MPN",
                m_strToolTipText = "Copy the selected MPN into a new one"
            });

            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (m_Main.m_FormPNDetails.m_strCurrentMPN != "")
                    {
                        // DataSheetMPN returns the MPN's datasheet paths, which OpenFile opens.
                        Tools.Utils.OpenFile(m_Main.m_RequestSimplifier.DataSheetMPN(m_Main.m_FormPNDetails.m_strCurrentMPN));
                    }
                },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Datasheet MPN (Dclic)",
                m_strToolTipText = "Show the Datasheet(s) of the selected MPN"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (m_Main.m_FormPNDetails.m_strCurrentMPN != "")
                    {
                        Tools.Utils.OpenFile(m_Main.m_RequestSimplifier.DataSheetFolderMPN(m_Main.m_FormPNDetails.m_strCurrentMPN));
                    }
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Datasheet MPN Folder",
                m_strToolTipText = "Show the Datasheet(s) Folder of the selected MPN"
            });
            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => { Tools.Utils.SafeClipboard(m_Main.m_FormPNDetails.m_strCurrentMfrItemNo); },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Clipboard MPN",
                m_strToolTipText = "Copy the selected MPN to the clipboard"
            });

            l_ListBottomButton.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    if (m_Main.m_FormPNDetails.m_strCurrentMPN != "")
                    {
                        CopyDataSheet(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strCurrentCase);
                    }
                },
                m_bEnable = true,
                m_iIndex = 11,
                m_strBtnText = "Copy Datasheet to Case",
                m_strToolTipText = "Copy the MPN datasheet to the Case datasheet"
            });
            return l_ListBottomButton;
        }
        /// <summary>
        /// Actions for the MPN list in the details form. A double-click opens the current MPN's
        /// datasheets; a Ctrl+double-click edits the MPN after the same null/empty guard the
        /// buttons use.
        /// </summary>
        public ActionSQlList InitActionSqlListPNDetailsMPN()
        {

            return new ActionSQlList
            {

                m_ActDClickSqlList = () =>
                {
                    // Unlike the Datasheet button, this does not check for an empty current MPN
                    // first.
                    Tools.Utils.OpenFile(m_Main.m_RequestSimplifier.DataSheetMPN(m_Main.m_FormPNDetails.m_strCurrentMPN));
                },
                m_ActDClickControlSqlList = () =>
                {
                    if (m_Main.m_ActPNDetails.CheckMPNPNNull(m_Main.m_FormPNDetails.m_strCurrentMPN , m_Main.m_FormPNDetails.m_strPNSelected))
                    {
                        m_Main.m_ActTabMPN.ModifyMPN(m_Main.m_FormPNDetails.m_strCurrentMPN, m_Main.m_FormPNDetails.m_strPNSelected);
                    }
                }
            };
        }
        /// <summary>
        /// Actions for the PN list. A Ctrl+double-click edits the selected PN; a double-click shows
        /// the Case named in its "Case" field.
        /// </summary>
        public ActionSQlList InitActionSqlListPNDetailsPN()
        {
            return new ActionSQlList
            {
                m_ActDClickControlSqlList = () => { m_Main.m_ActTabPN.ModifyPartNumber(m_Main.m_FormPNDetails.m_strPNSelected); },
                m_ActDClickSqlList = () => { m_Main.m_ActTabCase.ViewCase(m_Main.m_RequestSimplifier.DataPartNumber(m_Main.m_FormPNDetails.m_strPNSelected, "Case"), null); }
            };
        }
    }
}
