/*
 * Handles the actions behind the PCBA details window: deleting a manually added BOM reference,
 * importing, deleting and exporting the BOM of one PCB, and opening its stock view. Each action
 * first checks that the PCB exists in PCBAssembly. It then reads the PCB's state (archived,
 * protected) through m_Main.m_RequestSimplifier and asks the user through message boxes before any
 * write request. Reads and writes are SQL strings built by m_Main.m_RequestCreator and sent
 * through m_Main.m_DVPELEC. The Init methods build the button and list-action tables for the form;
 * their lambdas call back into m_Main.m_FormPCBADetails and the action methods here when clicked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Tools;
using GUI;
using Tools.CustomMessage;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Holds no state besides the main form reference, so every action reads current data from the
    /// database and from m_Main on each call.
    /// </summary>
    public class MainActionPCBADetails
    {
        /// <summary>
        /// Shared main form: the single route to the database objects, parameters, other action
        /// classes and the open PCBA details form. It is set once, in the constructor.
        /// </summary>
        private MainForm m_Main;
        /***************************************************************************************************/

        public MainActionPCBADetails(MainForm x_Main)
        {
            // Only stores the reference. The members of m_Main are read later, when an action or
            // button lambda runs, so they need to be ready by then rather than at construction.
            m_Main = x_Main;
        }
        /***************************************************************************************************/

        public bool DeleteSelectedRef(string x_strBOMID)
        {
            // Starts false, so an unknown BOM ID, a reference that was not added by hand, or a No
            // answer all leave the row in place and make the method return false.
            bool bDeleted = false;
            // Reads part number, reference and the Added flag for this BOM ID; only the first
            // returned row is checked below.
            DataTable dt = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("BOM", new string[] { "Part Number", "Part Reference", "Added" },
                                m_Main.m_RequestCreator.CreateCondition("BOM", "BOM ID", x_strBOMID)), ManageDataBase.Access.Read);

            if (dt.Rows.Count > 0)
            {
                // Added is compared as upper-case text against the upper-cased text of true, so
                // True and TRUE both count as manually added. Imported references fail this test
                // and get the error box instead.
                if (dt.Rows[0]["Added"].ToString().ToUpper() == true.ToString().ToUpper())
                {
                    DialogResult dr;
                    // The prompt shows the reference and part number from the same row, so the
                    // user confirms against exactly what will be removed.
                    if ((dr = MessageBox.Show(String.Format("Do you want to delete the reference : {0}, corresponding to the PN : {1}", dt.Rows[0]["Part Reference"], dt.Rows[0]["Part Number"]),
                        "Delete reference",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question)) == DialogResult.Yes)
                    {
                        bDeleted = true;
                    }
                }
                else
                {
                    MessageBox.Show("Not a manual added reference : can not delete the reference",
                                        "Delete reference",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                }
            }
            // The write runs only after a Yes. Its condition is formatted straight from the BOM ID
            // text; for example, BOM ID 42 gives BOM ID=42.
            if (bDeleted)
            {
                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("BOM", String.Format("BOM ID={0}", x_strBOMID)), ManageDataBase.Access.Write);
            }
            // The Delete Ref. button refreshes the form lists only when this returns true.
            return bDeleted;
        }
        /***************************************************************************************************/

        public ErrorType ImportBom(string x_strPCB)
        {
            // Only the archived case and the import call itself set a value other than OK. An
            // unknown PCB or an already attached BOM also leave the result at OK.
            ErrorType eError = ErrorType.OK;

            // The PCB text comes from the form selection, so it is checked against PCBAssembly
            // before anything else is read or shown.
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Compares with the exact text of true.ToString(), so unlike the archived check in
                // DeleteBom this one is case sensitive.
                if (m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Archived") != true.ToString())
                {
                    //check that no BOM is already attached
                    if (m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInMultitable(new Tools.Table[]
                                {
                                new Tools.Table()
                                {
                                    // Joins BOM and PCBAssembly and selects BOM ID and PCB under
                                    // the BOM.PCB condition; any returned row means a BOM is
                                    // already attached to this PCBA.
                                    TableName = "BOM",
                                    Columns = new Column[]
                                    {
                                        new Column()
                                        {
                                            // Index sets the column order in the result: BOM ID
                                            // first (0), PCB second (1).
                                            Index = 0,
                                            Field = "BOM ID",
                                        },
                                    }
                                },
                                new Tools.Table()
                                {
                                    TableName = "PCBAssembly",
                                    Columns = new Column[]
                                    {
                                        new Column()
                                        {
                                            Index = 1,
                                            Field = "PCB",
                                        }
                                    }
                                },
                                },
                                new Association[]
                                {
                                new Association()
                                        {
                                            // Links BOM.PCB to PCBAssembly.PCB, so only BOM rows
                                            // whose PCB also exists in PCBAssembly are counted.
                                            Field1 = "PCB",
                                            Field2 = "PCB",
                                            TableName1 = "BOM",
                                            TableName2 = "PCBAssembly",
                                        }
                                },
                                m_Main.m_RequestCreator.CreateCondition("BOM", "PCB", x_strPCB)), ManageDataBase.Access.Read).Rows.Count > 0)
                    {
                            // The import is refused rather than merged. The user has to run Delete
                            // BOM first, which also clears the import date and flag of the PCBA.
                            MessageBox.Show("A BOM is already attached to this PCBA\nPlease delete it first before imorting a new one",
                            "Can't import BOM",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // The wait cursor is set just before the import call. It is reset below at
                        // the end of the found-PCB branch, which also runs after the archived and
                        // already-attached messages.
                        Utils.WaitCursor();
                        // Import settings come from m_Main.m_Params.ImportBOM, and whatever this
                        // call returns becomes the method's result.
                        eError = m_Main.m_ToolsBOM.ImportBOM(x_strPCB, m_Main.m_Params.ImportBOM);
                    }
                    
                }
                else
                {
                    MessageBox.Show(String.Format("The PCB {0} is archived : can not import BOM", x_strPCB),
                        "Import BOM",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    // KO makes the Import BOM button skip its list refresh.
                    eError = ErrorType.KO;
                }
                Utils.DefaultCursor();
            }
            else //invalid : Can't identify PCBA
            {
                // eError is still OK on this path, so the calling button still refreshes the
                // lists.
                MessageBox.Show("PCBA not found, please select a PCB in the list",
                                    "Import BOM",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }

            return eError;
        }
        /***************************************************************************************************/

        public bool DeleteBom(string x_strPCB, bool x_bWarning)
        {
            // Starts true, so the delete runs unless the PCB is archived or the user answers No.
            // When the PCB is not found nothing is deleted, yet true is still returned.
            bool bDelete = true;
            string strCond = "";

            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // This archived test upper-cases both sides, so any casing of True blocks the
                // delete.
                if (m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Archived").ToUpper() == true.ToString().ToUpper())
                {
                    MessageBox.Show(String.Format("The PCB {0} is archived : can not delete BOM", x_strPCB),
                        "Delete BOM",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    bDelete = false;
                }
                else if (x_bWarning)
                {
                    // In warning mode, the prompts appear only when the PCB has at least one BOM
                    // row; with none, nothing is asked and the delete below matches no rows. With
                    // x_bWarning false, every prompt is skipped and all BOM rows of the PCB are
                    // deleted, manual ones included.
                    if (m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("BOM",
                                    new string[] { "PCB" },
                                    m_Main.m_RequestCreator.CreateCondition("BOM", "PCB", x_strPCB))).Rows.Count > 0)
                    {
                        DialogResult dr;

                        // A YesNo box can only return Yes or No, so these two cases cover every
                        // answer.
                        switch (dr = MessageBox.Show(String.Format("Do you want to delete the BOM attached to the PCBA {0} ?", x_strPCB),
                                "Delete BOM",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning))
                        {
                            // After Yes, a second query looks for imported rows that were edited
                            // (Modified=1 and Added=0). Deleting them loses those edits, so the
                            // user is asked again.
                            case DialogResult.Yes:
                                //check if there is some modifed references
                                if (m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("BOM",
                                                new string[] { "PCB" },
                                                m_Main.m_RequestCreator.CreateCondition("BOM",
                                                                                            new string[] { String.Format("PCB={0}", x_strPCB),
                                                                                                            "Modified=1",
                                                                                                            "Added=0"}))).Rows.Count > 0)
                                {
                                    DialogResult dr2;
                                    if ((dr2 = MessageBox.Show("There is some modified references into this BOM, do you want to continue ?",
                                            "Delete BOM",
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Warning)) == DialogResult.No)
                                    {
                                        bDelete = false;
                                    }
                                }
                                break;
                            // A No on the first question stops the whole delete, including the
                            // manual-reference question below.
                            case DialogResult.No:
                                bDelete = false;
                                break;
                        }
                    }
                }

                if (bDelete)
                {
                    // The base condition matches every BOM row of this PCB; it may be narrowed
                    // below.
                    strCond = m_Main.m_RequestCreator.CreateCondition("BOM", "PCB", x_strPCB);
                    // The manual-reference question comes only in warning mode, after both earlier
                    // confirmations.
                    if (x_bWarning)
                    {
                        //check if there is some manual added references
                        if (m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("BOM",
                                        new string[] { "PCB" },
                                        m_Main.m_RequestCreator.CreateCondition("BOM", new string[] { String.Format("PCB={0}", x_strPCB), "Added=1" }))).Rows.Count > 0)
                        {
                            DialogResult dr3;
                            // A No here keeps the hand-added rows by appending AND plus an Added=0
                            // condition to the PCB condition.
                            if ((dr3 = MessageBox.Show("There is some manual added references in this BOM, do you want to remove them also ?",
                            "Delete BOM",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning)) == DialogResult.No)
                            {
                                //remove only imported references
                                strCond += " AND " + m_Main.m_RequestCreator.CreateCondition("BOM", "Added", "0");
                            }
                        }
                    }
                    // Rows are deleted first, then the PCBA's Date Import is set to NULL and
                    // Import OK to 0. The update runs even when manual rows were kept, so the flag
                    // is cleared while those rows remain.
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteTableCond("BOM", strCond), ManageDataBase.Access.Write);
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("PCBAssembly",
                                                new string[] { "Date Import=NULL", "Import OK=0" },
                                                m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), ManageDataBase.Access.Write);

                    // Refreshes the PCBA tab so the cleared import fields show there; the details
                    // form lists are refreshed by the calling button.
                    m_Main.m_ActTabPCBA.ActionOnRefreshPCBA();
                }
            }
            else //invalid : Can't identify PCBA
            {
                MessageBox.Show("PCBA not found, please select a PCB in the list",
                                    "Delete BOM",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }
            return bDelete;
        }
        /***************************************************************************************************/

        public ErrorType ExportBom(string x_strPCB)
        {
            DataTable dt;
            string strReq = "";
            List<string> horizontalData = new List<string>();
            List<string> horizontalDataCondensed = new List<string>();
            List<string> horizontalDataErrors = new List<string>();
            List<Condition> conds = new List<Condition>();

            // Stays OK when the PCB is missing or protected, when SC_PN errors exist, or when the
            // user cancels; only the export call changes it.
            ErrorType eError = ErrorType.OK;

            conds.AddRange(m_Main.m_Params.ExportBOM.BOMTable.Conditions);

            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // A protected PCB stops the export before any BOM query runs; the comparison
                // ignores case.
                if (m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Protected").ToUpper() == "True".ToUpper())
                {
                    MessageBox.Show(String.Format("The PCB {0} is protected : can not unprotect archive directory : export aborted", x_strPCB),
                        "Can't export BOM",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                else
                {
                    // The query text comes from the configured BOM table description. Any
                    // $CurrentPCB placeholder in it is then replaced by the PCB name after MySQL
                    // string escaping, so a quote in the name is escaped before it reaches the
                    // SQL.
                    strReq = m_Main.m_RequestCreator.SelectInMultitable(m_Main.m_Params.ExportBOM.BOMTable);
                    strReq = strReq.Replace("$CurrentPCB", MySql.Data.MySqlClient.MySqlHelper.EscapeString(x_strPCB));
                    // The BOM is read before the SC_PN check, so this query runs even when the
                    // export is then refused.
                    dt = m_Main.m_DVPELEC.SendRequest(strReq, ManageDataBase.Access.Read);

                    // Any wrong SC_PN for this PCB blocks the export. All of them are listed in a
                    // details box, and the wording follows the count: 1 gives "There is 1 wrong
                    // SC_PN", 3 gives "There are 3".
                    string[] strErrorsSCPN = m_Main.m_RequestSimplifier.GetAllWrongSC_PN(x_strPCB, true);
                    if (strErrorsSCPN.Length > 0)
                    {
                        MessageDetails.Show("Error SC_PN",
                                                    String.Format("There {0} {1} wrong SC_PN\nCan't export BOM", strErrorsSCPN.Length > 1 ? "are" : "is", strErrorsSCPN.Length),
                                                    strErrorsSCPN,
                                                    MessageBoxIcon.Error, false);
                    }
                    else
                    {
                        // The default button is the third, Cancel. Cancel matches no case in the
                        // switch, so nothing is exported and OK is returned.
                        switch (MessageBox.Show("Would you like to have a dash condensed BOM [e.g. R1-R10](Yes)\nOr an expended BOM [e.g. R1,R2,R3...](No)",
                                "BOM export",
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button3))
                        {
                            // No means the expanded form. The rows pass through CondenseList with
                            // the BOMTableCondensed settings, and only Item1 of its returned tuple
                            // is kept.
                            case DialogResult.No:
                                dt = m_Main.m_ManageDataTable.CondenseList(dt, m_Main.m_Params.ExportBOM.BOMTableCondensed).Item1;
                                // Both branches export with the same ExportBOM and
                                // ExportBOMAssembly parameters; only the prepared table differs.
                                eError = m_Main.m_ToolsBOM.ExportBOM(x_strPCB, dt, m_Main.m_Params.ExportBOM, m_Main.m_Params.ExportBOMAssembly);
                                break;
                            case DialogResult.Yes:
                                // Yes runs the same CondenseList step, then DashCondensed on the
                                // Part Reference column, giving the R1-R10 style named in the
                                // prompt.
                                dt = m_Main.m_ManageDataTable.CondenseList(dt, m_Main.m_Params.ExportBOM.BOMTableCondensed).Item1;
                                dt = m_Main.m_ManageDataTable.DashCondensed(dt, "Part Reference");
                                eError = m_Main.m_ToolsBOM.ExportBOM(x_strPCB, dt, m_Main.m_Params.ExportBOM, m_Main.m_Params.ExportBOMAssembly);
                                break;
                        }
                    }
                }
            }
            else //invalid : Can't identify PCBA
            {
                MessageBox.Show("PCBA not found, please select a PCB in the list",
                                    "PCBAStockView",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }

            return eError;
        }
        /***************************************************************************************************/

        public void PCBAStockView(string x_strPCB)
        {
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Builds a new stock details form for this PCB and stores it in
                // m_Main.m_FormPCBAStockDetails, replacing any earlier reference. Its list
                // queries, list actions, bottom buttons and export settings all come from m_Main.
                m_Main.m_FormPCBAStockDetails = new PCBAStockDetails(m_Main.m_DVPELEC,
                        x_strPCB,
                        m_Main.m_Params.SqlListPCBAStockDetails,
                        m_Main.m_ActPCBAStockDetails.InitActionSqlListPCBA(),
                        m_Main.m_Params.SqlListPCBAStockDetailsAll,
                        m_Main.m_Params.SqlListPCBAStockDetailsDetails,
                        m_Main.m_Params.SqlListPCBAStockDetailsSum,
                        m_Main.m_Params.SqlListPCBAStockDetailsInPrep,
                        m_Main.m_Params.SqlListPCBAStockDetailsPotRet,
                        m_Main.m_ActPCBAStockDetails.InitListPCBAStockDetailsButtonBottom(),
                        m_Main.m_Params.ExportPCBAStockDetails,
                        m_Main.m_Params.ExportPCBAStockSum,
                        m_Main.m_Params.ExportPCBAStockInPrep,
                        m_Main.m_Params.ExportPCBAStockPotRet,
                        m_Main.m_Params.ExportPCBAStockAll);
            }
            else //invalid : Can't identify PCBA
            {
                MessageBox.Show("PCBA not found, please select a PCB in the list",
                                    "PCBAStockView",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
            }
        }
        /***************************************************************************************************/

        public List<MainForm.STParamsButton> InitListPCBADetailsButtonAreaTitle()
        {
            // Each entry's m_iIndex equals its position in the list, 0 to 6. The lambdas read
            // m_FormPCBADetails.m_PCBASelected when clicked, not when the list is built, so they
            // act on the current selection.
            List<MainForm.STParamsButton> lst = new List<MainForm.STParamsButton>();

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The Capture executable path is CadenceInstallDir and the Capture entry
                    // joined by plain concatenation, with no separator added between them.
                    Utils.OpenCaptureProject(m_Main.m_RequestSimplifier.CapturePathPCBA(m_Main.m_FormPCBADetails.m_PCBASelected), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Capture, m_Main.m_Params.Applications.TempPath);
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Capture...",
                m_strToolTipText = "Open the schematics with Capture",
            }
            );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Builds the Allegro path the same way, by concatenation, and opens the board
                    // file found for the selected PCBA.
                    Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.AllegroBoardPathPCBA(m_Main.m_FormPCBADetails.m_PCBASelected), m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Allegro);
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Allegro...",
                m_strToolTipText = "Open the PCB with Allegro",
            }
            );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The Folder and the three PDF buttons each read one PCBAssembly field through
                    // DataPCBA and pass that text to Utils.OpenFile.
                    Utils.OpenFile(m_Main.m_RequestSimplifier.DataPCBA(m_Main.m_FormPCBADetails.m_PCBASelected, "Path"));
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Folder...",
                m_strToolTipText = "Open the schematics folder",
            }
            );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    Utils.OpenFile(m_Main.m_RequestSimplifier.DataPCBA(m_Main.m_FormPCBADetails.m_PCBASelected, "Schematic PDF"));
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Schem. PDF",
                m_strToolTipText = "Open the schematics PDF",
            }
            );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    Utils.OpenFile(m_Main.m_RequestSimplifier.DataPCBA(m_Main.m_FormPCBADetails.m_PCBASelected, "Layout PDF"));
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Layout PDF",
                m_strToolTipText = "Open the layout PDF",
            }
            );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    Utils.OpenFile(m_Main.m_RequestSimplifier.DataPCBA(m_Main.m_FormPCBADetails.m_PCBASelected, "PCB tech file"));
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Tech. file PDF",
                m_strToolTipText = "Open the technical file PDF",
            }
            );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Hands the selected PCB to the PCBA tab's own view action.
                    m_Main.m_ActTabPCBA.ViewPCBA(m_Main.m_FormPCBADetails.m_PCBASelected);
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "View PCBA",
                m_strToolTipText = "View the PCBA properties",
            }
            );
            return lst;
        }
        /***************************************************************************************************/

        public List<MainForm.STParamsButton> InitListPCBADetailsButtonAreaBottom()
        {
            // Fifteen entries, with indices 0 to 14 in list order. Entries 5, 8 and 11 are
            // disabled, hidden and empty, which keeps the later buttons' indices equal to their
            // positions.
            List<MainForm.STParamsButton> lst = new List<MainForm.STParamsButton>();

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The lists refresh after any result other than KO, so they also refresh when
                    // the PCB was not found or a BOM was already attached.
                    if (ImportBom(m_Main.m_FormPCBADetails.m_PCBASelected) != ErrorType.KO)
                    {
                        m_Main.m_FormPCBADetails.RefreshLists();
                    }
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Import BOM",
                m_strToolTipText = "Import a new PN BOM issued from ORCAD CIS into the selected PCBA",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The return value is ignored, and the lists refresh in every case, even after
                    // a No or an archived PCB.
                    DeleteBom(m_Main.m_FormPCBADetails.m_PCBASelected, true);
                    m_Main.m_FormPCBADetails.RefreshLists();
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Delete BOM",
                m_strToolTipText = "Delete the BOM attached to the selected PCBA",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // No refresh follows, since the export only reads the BOM.
                    ExportBom(m_Main.m_FormPCBADetails.m_PCBASelected);
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Export BOM",
                m_strToolTipText = "Export the full MPN BOM (production use) of the selected PCBA",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Shows a not-found message instead of opening the window when the selection
                    // is not a known PCB.
                    PCBAStockView(m_Main.m_FormPCBADetails.m_PCBASelected);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Stock details",
                m_strToolTipText = "Open the stock details window",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Manufacturing orders are handled by the stock details action class, given
                    // the same selected PCB.
                    m_Main.m_ActPCBAStockDetails.MfrOrderPCBA(m_Main.m_FormPCBADetails.m_PCBASelected);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Manufacturing orders",
                m_strToolTipText = "Open the manufacturing order window",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {

                },
                m_bEnable = false,
                m_iIndex = 5,
                m_strBtnText = "Hidden btn",
                m_bHide = true,
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Opens PN details for the part number selected in the BOM list, the same
                    // action as a plain double click set in InitActionSqlListBOM.
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_FormPCBADetails.m_strPartNumberSelected, m_Main.m_FormPCBADetails.m_SqlListBOM);
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "View MPNs (Dclic)",
                m_strToolTipText = "Show the MPNs of th selected PN",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Searches for the selected part number across other PCBAs, passing the BOM
                    // list along as well.
                    m_Main.m_ActTabPN.SearchPNinPCBA(m_Main.m_FormPCBADetails.m_strPartNumberSelected, m_Main.m_FormPCBADetails.m_SqlListBOM);
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Search PN in PCBAs",
                m_strToolTipText = "Search the PN in other PCBAs",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {

                },
                m_bEnable = false,
                m_iIndex = 8,
                m_strBtnText = "Hidden btn",
                m_bHide = true,
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The argument 9 equals this button's own m_iIndex; what the form does with it
                    // is decided in ChangeView.
                    m_Main.m_FormPCBADetails.ChangeView(9);
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "View Condensed",
                m_strToolTipText = "Show a condensed list of the BOM",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Passes 10, this button's own m_iIndex, to the form's filter update.
                    m_Main.m_FormPCBADetails.UpdateCustomFilterAddModify(10);
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "View Added/Modified Ref.",
                m_strToolTipText = "Show only modified/added or all references",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {

                },
                m_bEnable = false,
                m_iIndex = 11,
                m_strBtnText = "Hidden btn",
                m_bHide = true,
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The part number comes from the PN tab's list (m_MTabPN), not from the BOM
                    // list. The lists refresh only when AddReference returns true.
                    if (m_Main.m_FormPCBADetails.AddReference(m_Main.m_MTabPN.m_SmartSqlList.GetData("Part Number")))
                    {
                        m_Main.m_FormPCBADetails.RefreshLists();
                    }
                },
                m_bEnable = true,
                m_iIndex = 12,
                m_strBtnText = "Add Ref.",
                m_strToolTipText = "Add manually a reference to the BOM",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The same action as Ctrl + double click in the BOM list.
                    m_Main.m_ActBOMReference.ModifyReference(m_Main.m_FormPCBADetails.m_strSelectedBOMID);
                },
                m_bEnable = true,
                m_iIndex = 13,
                m_strBtnText = "Modify Reference\n(crtl + Dclic)",
                m_strToolTipText = "Modify the selected reference",
            }
           );

            lst.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Refresh only after a confirmed delete of a hand-added reference.
                    if (DeleteSelectedRef(m_Main.m_FormPCBADetails.m_strSelectedBOMID))
                    {
                        m_Main.m_FormPCBADetails.RefreshLists();
                    }
                },
                m_bEnable = true,
                m_iIndex = 14,
                m_strBtnText = "Delete Ref.",
                m_strToolTipText = "Delete a manually added reference of the BOM",
            }
           );

            return lst;
        }
        /***************************************************************************************************/

        public ActionSQlList InitActionSqlListBOM()
        {
            // A plain double click opens PN details, and Ctrl + double click opens the reference
            // editor. Both read the form's selection when fired.
            return new ActionSQlList()
            {
                m_ActDClickSqlList = () => //double click
                {
                    m_Main.m_ActTabPN.PNDetails(m_Main.m_FormPCBADetails.m_strPartNumberSelected, m_Main.m_FormPCBADetails.m_SqlListBOM);
                },
                m_ActDClickControlSqlList = () => //double click with Ctrl
                {
                    m_Main.m_ActBOMReference.ModifyReference(m_Main.m_FormPCBADetails.m_strSelectedBOMID);
                },
            };
        }
        /***************************************************************************************************/

        public ActionSQlList InitActionSqlListPCBA()
        {
            // Returns an action set with no handlers assigned.
            return new ActionSQlList()
            {
            };
        }
        /***************************************************************************************************/
    }
}
