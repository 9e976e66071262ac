/*
 * Implements the actions of the PCB-assembly tab. It adds, modifies, views, copies and deletes
 * rows of the PCBAssembly table through the main form's shared add/edit form, and it creates a new
 * board's folders and template files on disk. It also finds schematic, layout and tech-file PDFs,
 * and it toggles the protected and archived states, which moves folders and rewrites stored paths.
 * Every method works through the MainForm given to the constructor: its database connection,
 * request creator, request simplifier and its single m_FormAdd, which AddPCBA replaces each time
 * it runs. Modify, View and Copy therefore call AddPCBA first and then change that new form.
 * InitListPCBATabButtonArea and InitActionListTabPCBA bind the methods to the tab's buttons and
 * double-click events, each acting on the PCB selected at click time.
 */
using Tools;
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Tools.CustomMessage;
using CustomMessage = Tools.CustomMessage;
using static Tools.ManageDataBase;
namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Keeps no state of its own beyond the main form reference. Forms, lists and database access
    /// all come from that MainForm, so this class cannot be used before the main form has built
    /// those members.
    /// </summary>
    public class MainActionTabPCBA
    {
        /// <summary>
        /// Main form whose members (database, request helpers, m_FormAdd, tab list, parameters)
        /// every method reads and replaces. It is set once in the constructor.
        /// </summary>
        private MainForm m_Main;

        /// <summary>
        /// Only stores the reference. None of the main form's members are touched here, so they may
        /// still be unbuilt when this runs.
        /// </summary>
        public MainActionTabPCBA(MainForm x_Main)
        {
            m_Main = x_Main;
        }

        /// <summary>
        /// Action to add a PCBA in database
        /// </summary>
        public void AddPCBA()
        {
            // When GetParams returns false, no form is created and m_FormAdd keeps whatever it
            // held before. Callers such as ModifyPCBA still use m_FormAdd right after this call.
            if (m_Main.GetParams())
            {
                // Proposes the next free PCB name from the database. PCBStruct splits it so that
                // the revision field below can be prefilled from the same name.
                string strPCB = Utils.GuessNextPCB(m_Main.m_DVPELEC);
                PCBStruct structPCB = new PCBStruct(strPCB);

                // Creating a new AddInDataBase replaces the form m_FormAdd held before. Every
                // later change to the form, here and in Modify, View and Copy, must therefore come
                // after this line.
                m_Main.m_FormAdd = new AddInDataBase(
                    m_Main.m_DVPELEC,
                    m_Main.m_Params.InsertFilterPCBA);
                // CheckPCBAValue runs as an extra check before the form sends its request. A false
                // result stops the write, so an empty PCB name never reaches the database.
                m_Main.m_FormAdd.m_FuncAdditionalCondition = CheckPCBAValue;

                m_Main.m_FormAdd.AddCalendar("Date Creation");

                // The lambda reads the PCB field when the button is clicked, not the name proposed
                // above. A name the user has typed by then is the one handed to the revision
                // dialog.
                m_Main.m_FormAdd.AddButton("PCBAssembly", "PCB", "Set revisions ...", () =>
                {
                    SetRevision(m_Main.m_FormAdd.GetValue("PCBAssembly", "PCB"));
                });

                m_Main.m_FormAdd.SetValue("PCBAssembly", "PCB", strPCB);
                // The revision field is the major and the minor assembly revision joined as text.
                // For example, parts "01" and "A" give "01A", the value NewPCB treats as a first
                // revision.
                m_Main.m_FormAdd.SetValue("PCBAssembly", "Revision", structPCB.PCBAMajRev + structPCB.PCBAMinRev);
                m_Main.m_FormAdd.SetValue("PCBAssembly", "Date Creation", Global.CurrentDate);
                m_Main.m_FormAdd.SetValue("PCBAssembly", "Designer", Global.UserAccess.Username);

                m_Main.m_FormAdd.AddButton("Projects", "Project", "Add project...", () =>
                {
                    // AddProject also returns a name that already existed, after showing its
                    // error. In that case the form still selects that existing project, and only
                    // an empty result is ignored.
                    string newPro = AddProject();
                    if (newPro != null
                        && newPro != "")
                    {
                        // The project list is reloaded before the value is set, so a project
                        // inserted a moment ago is among the choices when it is selected.
                        // m_bDataChanged tells the form the content was edited.
                        m_Main.m_FormAdd.RefreshList("Projects", "Project");
                        m_Main.m_FormAdd.SetValue("Projects", "Project", newPro);
                        m_Main.m_FormAdd.m_bDataChanged = true;
                    }
                });

                // Create all files necessary at closing and after new PCB
                AddInDataBase l_FormAdd = m_Main.m_FormAdd;
                // The handler uses the captured l_FormAdd, not m_Main.m_FormAdd. A later AddPCBA
                // call can replace the shared field before this form closes, and the handler must
                // still inspect the form that actually closed.
                m_Main.m_FormAdd.m_ActClosed = () =>
                {
                    // Nothing happens on close unless this form sent its content to the database.
                    // A form closed without saving creates no folders and triggers no refresh.
                    if (l_FormAdd.m_bHasBeenSentToDB)
                    {
                        // Folders and template files are created only after an insert. A form
                        // switched to another mode by ModifyPCBA or ViewPCBA only refreshes. A
                        // form filled by CopyPCBA stays in insert mode and so also gets folders
                        // for its new name.
                        if (l_FormAdd.m_TCurrentMode == AddInDataBase.TMode.insert)
                        {
                            // The name is read from the closed form, so it is the name that was
                            // saved. NewPCB ends with its own refresh, and the refresh on the next
                            // line then runs a second time for inserts.
                            NewPCB(l_FormAdd.GetValue("PCBAssembly", "PCB"));
                        }
                        ActionOnRefreshPCBA();
                    }
                };
            }
        }

        /// <summary>
        /// Action to delete the selected PCBA from database
        /// </summary>
        /// 
        /// <returns>
        /// Returns true if PCBA was deleted
        /// </returns>
        public bool DeletePCBA(string x_strPCB)
        {
            // Stays false unless the PCBA exists, is neither archived nor protected, and the user
            // answers Yes. The caller learns from this value whether anything was deleted.
            bool bOut = false;

            // Reads the two lock flags for the exact PCB name. The result is only used once
            // FieldValueExists below has confirmed that the name is in the table.
            DataTable dtbl = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("PCBAssembly", new string[] { "Archived", "Protected" },
                m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), Access.Read);

            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                if (dtbl.Rows.Count > 0)
                {
                    // The cell's text is compared, ignoring case, with the text of true. The
                    // archived check comes first, so a PCBA that is both archived and protected
                    // reports archived.
                    if (dtbl.Rows[0]["Archived"].ToString().ToUpper() == true.ToString().ToUpper()) // equal 1
                    {
                        MessageBox.Show(string.Format("The PCBA {0} is archived: can not delete PCBA", x_strPCB),
                                        "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (dtbl.Rows[0]["Protected"].ToString().ToUpper() == true.ToString().ToUpper()) // equal 1
                    {
                        MessageBox.Show(string.Format("The PCBA {0} is protected: can not delete PCBA", x_strPCB),
                                        "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The question warns that the attached BOM goes too. Any answer but Yes
                        // leaves bOut false, so nothing below is deleted.
                        DialogResult dialogResult = MessageBox.Show(string.Format("Do you want to delete the PCB {0}.\nIt will also delete its attached BOM.", x_strPCB), "Delete PCB", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.Yes)
                        {
                            bOut = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("PCBA not found\nPlease select a PCBA", "Delete PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The BOM is deleted first, while the PCBA row it belongs to still exists.
                // DeleteBom gets false here, whereas the Delete BOM button passes true. The PCBA
                // row is removed after that.
                if (bOut)
                {
                    // Delete attached bom
                    m_Main.m_ActPCBADetails.DeleteBom(x_strPCB, false);

                    // Delete PCBA
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("PCBAssembly",
                        "PCB=" + x_strPCB), Access.Write);

                    // The refresh only has an effect when auto-refresh is on and the user may
                    // update. Otherwise the tab keeps showing the deleted row until refreshed by
                    // other means.
                    ActionOnRefreshPCBA();
                }
            }
            else
            {
                // Reached for a name that is not in the PCBAssembly table, for example when no row
                // is selected and the list returns an empty value.
                MessageBox.Show(string.Format("PCBA '{0}' not found\nPlease select a PCBA in the list", x_strPCB), "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // True only on the path where both delete requests were sent.
            return bOut;
        }

        /// <summary>
        /// Action to modify a PCBA in database
        /// </summary>
        /// <paramref name="x_strPCB">PCB name</paramref>
        public void ModifyPCBA(string x_strPCB)
        {
            // The check runs before AddPCBA so that an unknown name opens no form at all.
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Builds a fresh form with all the add-mode buttons and the close handler, and
                // then extends it. The modify form therefore shares the add form's validation and
                // its refresh on close.
                AddPCBA();
                m_Main.m_FormAdd.AddTextBox("Archived", false);
                m_Main.m_FormAdd.AddTextBox("Protected", false);
                m_Main.m_FormAdd.AddTextBox("Schematic PDF");
                m_Main.m_FormAdd.AddTextBox("Layout PDF");
                // Later calls refer to this field as "PCB tech file", the text before the '$'.
                m_Main.m_FormAdd.AddTextBox("PCB tech file$Tech. file :                    ");
                m_Main.m_FormAdd.InitFilter();

                // The three paths are registered after InitFilter and before ChangeMode. They use
                // the same field names as the text boxes just added.
                m_Main.m_FormAdd.AddPath("Schematic PDF", false);
                m_Main.m_FormAdd.AddPath("Layout PDF", false);
                m_Main.m_FormAdd.AddPath("PCB tech file", false);

                // Switches the form to this PCB. The close handler from AddPCBA calls NewPCB only
                // when the form is still in insert mode, so saving a modification does not
                // recreate folders.
                m_Main.m_FormAdd.ChangeMode(x_strPCB);

                // Each of the three PDF buttons reads the PCB field when clicked. Its search
                // method then writes the chosen file back into the field it sits on.
                m_Main.m_FormAdd.AddButton("PCBAssembly", "Schematic PDF", "Get PDF ...", () =>
                {
                    GuessSchematicPDF(m_Main.m_FormAdd.GetValue("PCBAssembly", "PCB"));
                });

                m_Main.m_FormAdd.AddButton("PCBAssembly", "Layout PDF", "Get PDF ...", () =>
                {
                    GuessLayoutPDF(m_Main.m_FormAdd.GetValue("PCBAssembly", "PCB"));
                });

                m_Main.m_FormAdd.AddButton("PCBAssembly", "PCB tech file", "Get PDF ...", () =>
                {
                    GuessTechFilePDF(m_Main.m_FormAdd.GetValue("PCBAssembly", "PCB"));
                });

                // Set as the final step, after all fields, paths and buttons have been added.
                m_Main.m_FormAdd.m_bLockModify = true;
            }
            else
            {
                MessageBox.Show(string.Format("PCBA '{0}' not found\nPlease select a PCBA in the list", x_strPCB),
                                      "Modify PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Action to view the selected PCBA properties
        /// </summary>
        /// <paramref name="x_strPCB">PCB name</paramref>

        public void ViewPCBA(string x_strPCB)
        {
            // ModifyPCBA repeats this existence check. This check only decides whether the error
            // message or the view form appears.
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // The full modify form is built first. SetViewMode is then applied on top of that
                // same m_FormAdd instance.
                ModifyPCBA(x_strPCB);
                m_Main.m_FormAdd.SetViewMode(x_strPCB);
            }
            else
            {
                MessageBox.Show(string.Format("PCBA '{0}' not found\nPlease select a PCBA in the list", x_strPCB),
                                        "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Action to copy the selected PCBA in database
        /// </summary>
        /// <paramref name="x_strPCB">PCB name</paramref>
        public void CopyPCBA(string x_strPCB)
        {
            // An unknown name opens no form, so m_FormAdd keeps its previous instance.
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                AddPCBA();
                // Cleared before FillWithPK, so the fill from the source PCB is not followed by
                // the form's own automatic fill.
                m_Main.m_FormAdd.m_bAutoFillOnChangeMode = false;
                // Copies the source record's values into the new insert form. The form stays in
                // insert mode, so saving creates a new row and NewPCB then runs for the new name.
                m_Main.m_FormAdd.FillWithPK(x_strPCB);
                // Only the PCB field is overwritten after the fill, with the next free name from
                // the database. All other copied values are kept, so saving does not collide with
                // the source row's name.
                m_Main.m_FormAdd.SetValue("PCBAssembly", "PCB", Utils.GuessNextPCB(m_Main.m_DVPELEC));
            }
            else
            {
                MessageBox.Show(string.Format("PCBA '{0}' not found\nPlease select a PCBA in the list", x_strPCB), "Delete PCBA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Action to add a new PCB in database, createing folder and sub folder for EnCours
        /// </summary>
        /// <paramref name="x_strPCB">PCB name</paramref>
        public void NewPCB(string x_strPCB)
        {
            // The name is parsed once. Its major revision builds the board folder, and its joined
            // assembly revision decides first revision or later revision.
            PCBStruct pcbStruct = new PCBStruct(x_strPCB);
            // Build the folder path from the PCB name
            string strPath = (x_strPCB == pcbStruct.PCBName) ? string.Format(@"V:\EnCours\{0}\A60\",
                                           string.Format("JALVEVIK{0}_{1}", pcbStruct.PCBNumber, pcbStruct.PCBMajRev)) : "";
            // Stays empty when the name is not in the standard form. In that case no folder work
            // is done and only the database update below runs.
            string strParent = "";

            // A first revision is the joined assembly revision "01A". It gets a new board folder
            // holding A60 and allegro subfolders. Any other revision gets a C60_<revision>
            // subfolder inside the existing board folder.
            bool bIsFirstRev = pcbStruct.PCBAMajRev + pcbStruct.PCBAMinRev == "01A";
            bool bError = false;

            // Empty only when PCBStruct did not reproduce the name exactly. All disk work is
            // skipped, while the Path update after this block still runs.
            if (strPath != "")
            {
                // Drops the trailing separator so that GetParent returns the board folder rather
                // than the A60 folder. For example, "<root>\<board>\A60\" becomes
                // "<root>\<board>\A60", whose parent is "<root>\<board>".
                strParent = Directory.GetParent(strPath.TrimEnd('\\')).FullName; // Remove the trailing '\'
                // A later revision needs the board folder from the first revision. Without it the
                // method reports an error and creates nothing.
                if (!bIsFirstRev)
                {
                    if (!Directory.Exists(strParent))
                    {
                        MessageBox.Show(string.Format("The folder '{0}' doesn't exists : can not create folder C60 neither copy Capture project.\nPlease do it manually", strParent),
                                        "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Stops all folder creation and copying below. The Path column is still
                        // written at the end of the method.
                        bError = true;
                    }
                    else
                    {
                        // For example, revision parts "02" and "B" give "<board>\C60_02B" as the
                        // folder to create.
                        strParent = strParent.TrimEnd('\\') + string.Format(@"\C60_{0}", pcbStruct.PCBAMajRev + pcbStruct.PCBAMinRev);
                    }
                }

                if (!bError)
                {
                    // An existing target folder is refused outright. No subfolders or template
                    // files are created, so files already in it are not overwritten.
                    if (Directory.Exists(strParent))
                    {
                        MessageBox.Show(string.Format("Folder : '{0}' already exists, sub-folders can not be created", strParent),
                                        "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        DialogResult dialogResult = MessageBox.Show(string.Format("Do you want to create the folder '{0}' with its sub-folder",
                            strParent), "Add PCB", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.Yes)
                        {
                            // CreateDirectory also creates missing parents. For a first revision
                            // it makes the board folder itself, and the two subfolders follow.
                            Directory.CreateDirectory(strParent);

                            if (bIsFirstRev)
                            {
                                Directory.CreateDirectory(strParent + @"\A60");
                                Directory.CreateDirectory(strParent + @"\allegro");
                            }

                            // Asked only after the folder was created. Declining leaves an empty
                            // folder structure.
                            DialogResult dialogResult1 = MessageBox.Show("Do you want to create the Capture source project ?", "Add PCBA", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (dialogResult1 == DialogResult.Yes)
                            {
                                // A first revision gets two project templates renamed "<PCB>_A60"
                                // in A60 and three parameter files in allegro. A later revision
                                // gets only the two project templates, renamed "<PCB>_C60",
                                // directly in its C60 folder.
                                if (bIsFirstRev)
                                {
                                    // All copies share one try block. The first missing file stops
                                    // the remaining copies, and the files already copied stay in
                                    // place.
                                    try
                                    {
                                        File.Copy(@"L:\PCB_lib\pcbenv\capture\new_jalvevik_pcb_01a_A60.DSN", string.Format(@"{0}\A60\{1}_A60.dsn", strParent, pcbStruct.PCBName));
                                        File.Copy(@"L:\PCB_lib\pcbenv\capture\new_jalvevik_pcb_01a_A60.opj", string.Format(@"{0}\A60\{1}_A60.opj", strParent, pcbStruct.PCBName));
                                        File.Copy(@"L:\PCB_lib\templates\artwork\params\art_param.txt", string.Format(@"{0}\allegro\art_param.txt", strParent));
                                        File.Copy(@"L:\PCB_lib\templates\artwork\params\ncroutebits.txt", string.Format(@"{0}\allegro\ncroutebits.txt", strParent));
                                        File.Copy(@"L:\PCB_lib\templates\artwork\params\nc_param.txt", string.Format(@"{0}\allegro\nc_param.txt", strParent));
                                    }
                                    catch (FileNotFoundException e)
                                    {
                                        // Only FileNotFoundException is caught here. Other IO
                                        // errors from File.Copy, such as an existing destination
                                        // file or a missing source folder, propagate to the
                                        // caller.
                                        MessageBox.Show(string.Format("File '{0}' not found.\n{1}'", e.FileName, e.Message), "File not found",
                                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    // The same template pair as for a first revision is copied,
                                    // but it is named with the C60 suffix and placed in the
                                    // revision folder itself.
                                    try
                                    {
                                        File.Copy(@"L:\PCB_lib\pcbenv\capture\new_jalvevik_pcb_01a_A60.DSN", string.Format(@"{0}\{1}_C60.dsn", strParent, pcbStruct.PCBName));
                                        File.Copy(@"L:\PCB_lib\pcbenv\capture\new_jalvevik_pcb_01a_A60.opj", string.Format(@"{0}\{1}_C60.opj", strParent, pcbStruct.PCBName));
                                    }
                                    catch (FileNotFoundException e)
                                    {
                                        MessageBox.Show(string.Format("File '{0}' not found.\n{1}'", e.FileName, e.Message), "File not found",
                                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Update path field
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("PCBAssembly", new string[] { @"Path=" + strParent + (bIsFirstRev ? @"\A60\" : @"\") },
                m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), Access.Write);

            // Goes through the main form's PCBA tab action object rather than calling this
            // instance directly.
            m_Main.m_ActTabPCBA.ActionOnRefreshPCBA();
        }

        /// <summary>
        /// Recomputes the archived-but-unprotected warning and reloads every view that shows PCBA
        /// data. It does nothing when auto-refresh is off or the user lacks update rights.
        /// </summary>
        public void ActionOnRefreshPCBA()
        {
            // Both conditions must hold. When either is false the list and the open detail windows
            // keep their old content after an add, delete or import.
            if (Global.AutoRefresh
                && Global.UserAccess.Update)
            {
                // Manage error
                string[] strError = m_Main.m_RequestSimplifier.WarningPCBA("The PCBA '$PCB' is archived but not protected");
                // The count drives the wording. One entry gives "There is 1PCBA which is archived
                // ... re-protect it", and two give "There are 2PCBAs which are archived ...
                // re-protect them". The entries themselves appear as the message details.
                if (strError.Length > 0)
                {
                    CustomMessage.MessageDetails.Show("Error PCBA", string.Format("There {0} {1}PCBA{2} which {3} archived\nand left unprotected, please re-protect {4}",
                        strError.Length > 1 ? "are" : "is",
                        strError.Length,
                        strError.Length > 1 ? "s" : "",
                        strError.Length > 1 ? "are" : "is",
                        strError.Length > 1 ? "them" : "it"), strError, MessageBoxIcon.Warning, false);
                }

                // Refresh all lists
                m_Main.m_MTabPCBA?.RefreshList();    // Refresh if not null

                // Brut force on all PCBADetails windows open
                foreach (PCBADetails f in Application.OpenForms.OfType<PCBADetails>())
                {
                    // Every open PCBADetails window is refreshed, whichever PCBA it shows, because
                    // this method does not know which of them changed.
                    f.RefreshLists();
                }

                // Brut force on all PCBAStockDetails windows open
                foreach (PCBAStockDetails f in Application.OpenForms.OfType<PCBAStockDetails>())
                {
                    // Open stock detail windows get UpdateParams rather than a list refresh.
                    f.UpdateParams();
                }
            }
        }

        // Get schematic for a pcb in encours or archive
        public void GuessSchematicPDF(string x_strPCB)
        {
            // Works on the stored Path of the PCB. A name that is not in the table never reaches
            // the folder search.
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Trailing separators are trimmed so that the path can be shown in messages and
                // searched directly.
                string strPath = m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Path").TrimEnd('\\');
                if (Directory.Exists(strPath))
                {
                    // Files whose names contain "A60" are tried first. Only when there are none
                    // does the search fall back to names containing "C60". The search covers only
                    // the top folder.
                    string[] strPDF = Directory.GetFiles(strPath, "*A60*.pdf");
                    string strOut = "";
                    int iIndParam = -1;
                    // Maps each list position to the full path. The array is reused for bare file
                    // names in the chooser, so the full paths must be kept here before they are
                    // replaced.
                    Dictionary<int, string> dicFullPath = new Dictionary<int, string>();

                    if (strPDF.Length == 0)
                    {
                        strPDF = Directory.GetFiles(strPath, "*C60*.pdf");

                        if (strPDF.Length == 0)
                        {
                            MessageBox.Show(string.Format("No schematics PDF found in {0}", strPath), "Get schematic", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    if (strPDF.Length != 0)
                    {
                        // With several matches the user picks from a list. With exactly one the
                        // user only confirms, and the chooser is skipped.
                        if (strPDF.Length > 1)
                        {
                            for (int i = 0; i < strPDF.Length; i++)
                            {
                                dicFullPath.Add(i, strPDF[i]);
                                strPDF[i] = Path.GetFileName(strPDF[i]);
                            }
                            // A negative index means nothing was chosen, and strOut then stays
                            // empty. A chosen index i maps back through the dictionary to the full
                            // path.
                            iIndParam = ListMessage.Show("Get schematic", "Please choose one schematic PDF", strPDF, MessageBoxIcon.Question);
                            if (iIndParam > -1)
                            {
                                strOut = dicFullPath[iIndParam];
                            }
                        }
                        else
                        {
                            DialogResult dialogResult = MessageBox.Show(string.Format("Get the file {0} ?", Path.GetFileName(strPDF[0])),
                                "Get schematic", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                            if (dialogResult == DialogResult.OK)
                            {
                                strOut = strPDF[0];
                            }
                        }

                        // Only a chosen file is written into the form and marks it changed.
                        // Cancelling leaves the field as it was. The target is the current
                        // m_FormAdd, so this is meant to run from the modify form's button.
                        if (strOut != "")
                        {
                            m_Main.m_FormAdd.SetValue("PCBAssembly", "Schematic PDF", strOut);
                            m_Main.m_FormAdd.m_bDataChanged = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Path '{0}' not found", strPath), "Get schematic", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("PCBA not found in database", "Get schematic", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Get layout for a pcb in encours and archive
        public void GuessLayoutPDF(string x_strPCB)
        {
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Goes one level above the stored Path, and then into the allegro area. For
                // example, a stored "<root>\<board>\A60\" gives "<root>\<board>".
                string strPath = Directory.GetParent(m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Path").TrimEnd('\\')).FullName.TrimEnd('\\');
                PCBStruct structPCB = new PCBStruct(x_strPCB);
                // The layout folder is named from the board number and the joined assembly
                // revision. For example, number 12 and revision "01A" give
                // "...\allegro\<prefix>12_01A\PDF".
                strPath = string.Format(@"{0}\allegro\JALVEVIK{1}_{2}\PDF", strPath, structPCB.PCBNumber, structPCB.PCBAMajRev + structPCB.PCBAMinRev);

                if (Directory.Exists(strPath))
                {
                    // An exact file name for this revision is tried first. If it is missing, the
                    // fallback below accepts any PDF in the folder whose name contains the board
                    // prefix and number.
                    string[] strPDF = Directory.GetFiles(strPath, string.Format("JALVEVIK{0}_{1}.pdf", structPCB.PCBNumber, structPCB.PCBAMajRev + structPCB.PCBAMinRev));
                    string strOut = "";
                    int iIndParam = -1;
                    Dictionary<int, string> dicFullPath = new Dictionary<int, string>();

                    if (strPDF.Length == 0)
                    {
                        strPDF = Directory.GetFiles(strPath, string.Format("*JALVEVIK{0}*.pdf", structPCB.PCBNumber));

                        if (strPDF.Length == 0)
                        {
                            MessageBox.Show(string.Format("No layout PDF found in {0}", strPath), "Get layout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // Selection follows the same rules as for schematics: a list for several
                    // files, a confirmation for one, and nothing written when the user cancels.
                    if (strPDF.Length != 0)
                    {
                        if (strPDF.Length > 1)
                        {
                            for (int i = 0; i < strPDF.Length; i++)
                            {
                                dicFullPath.Add(i, strPDF[i]);
                                strPDF[i] = Path.GetFileName(strPDF[i]);
                            }
                            iIndParam = ListMessage.Show("Get layout", "Please choose a layout PDF", strPDF, MessageBoxIcon.Question);
                            if (iIndParam > -1)
                            {
                                strOut = dicFullPath[iIndParam];
                            }
                        }
                        else
                        {
                            DialogResult dialogResult = MessageBox.Show(string.Format("Get the file {0} ?", Path.GetFileName(strPDF[0])),
                                "Get layout", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                            if (dialogResult == DialogResult.OK)
                            {
                                strOut = strPDF[0];
                            }
                        }

                        if (strOut != "")
                        {
                            // The full path of the chosen file goes into the Layout PDF field of
                            // the current m_FormAdd, which is then marked as changed.
                            m_Main.m_FormAdd.SetValue("PCBAssembly", "Layout PDF", strOut);
                            m_Main.m_FormAdd.m_bDataChanged = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Path '{0}' not found", strPath), "Get layout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("PCBA not found in database", "Get layout", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Get tech file for a pcb in encours and archive
        public void GuessTechFilePDF(string x_strPCB)
        {
            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // Same base folder as the layout search. The revision folder itself is searched,
                // not its PDF subfolder.
                string strPath = Directory.GetParent(m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Path").TrimEnd('\\')).FullName.TrimEnd('\\');
                PCBStruct structPCB = new PCBStruct(x_strPCB);
                strPath = string.Format(@"{0}\allegro\JALVEVIK{1}_{2}", strPath, structPCB.PCBNumber, structPCB.PCBAMajRev + structPCB.PCBAMinRev);

                if (Directory.Exists(strPath))
                {
                    // Only names containing "A56" are accepted, with no fallback pattern. An empty
                    // result ends the search with an error.
                    string[] strPDF = Directory.GetFiles(strPath, "*A56*.pdf");
                    string strOut = "";
                    int iIndParam = -1;
                    Dictionary<int, string> dicFullPath = new Dictionary<int, string>();

                    if (strPDF.Length == 0)
                    {
                        MessageBox.Show(string.Format("No tech. file PDF found in {0}", strPath), "Get Tech. file",
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Same choice logic as the other two searches, with the result written to
                        // the tech file field.
                        if (strPDF.Length > 1)
                        {
                            for (int i = 0; i < strPDF.Length; i++)
                            {
                                dicFullPath.Add(i, strPDF[i]);
                                strPDF[i] = Path.GetFileName(strPDF[i]);
                            }
                            iIndParam = ListMessage.Show("Get layout", "Please choose a Tech. file PDF", strPDF, MessageBoxIcon.Question);
                            if (iIndParam > -1)
                            {
                                strOut = dicFullPath[iIndParam];
                            }
                        }
                        else
                        {
                            DialogResult dialogResult = MessageBox.Show(string.Format("Get the file {0} ?", Path.GetFileName(strPDF[0])),
                                "Get Tech. file", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                            if (dialogResult == DialogResult.OK)
                            {
                                strOut = strPDF[0];
                            }
                        }

                        if (strOut != "")
                        {
                            m_Main.m_FormAdd.SetValue("PCBAssembly", "PCB tech file", strOut);
                            m_Main.m_FormAdd.m_bDataChanged = true;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Path '{0}' not found", strPath), "Get Tech. file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("PCBA not found in database", "Get Tech. file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Action on add project button
        public string AddProject()
        {
            // Joining with "" turns a null result from the input dialog into an empty string, so
            // the method never returns null.
            string projectName = "" + InputMessage.Show("Enter the new name for the project", "", false);

            // An empty entry inserts nothing and returns "", which AddPCBA's button then ignores.
            if (projectName != ""
                && projectName != null)
            {
                // Check if project not already exist
                if (m_Main.m_RequestSimplifier.FieldValueExists("Projects", "Project", projectName))
                {
                    MessageBox.Show("This project already exist\nCan't add it", "Error project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Create project in table
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.InsertInTable("Projects", new string[] { "Project=" + projectName }), Access.Write);
                }
            }

            // Returns the entered name whether it was inserted or already existed.
            return projectName;
        }

        // Action on add button for revision pcba
        public void SetRevision(string x_strDefaultPCB)
        {
            // The dialog starts from the given PCB name. A null result means it was cancelled, and
            // the form is left untouched.
            PCBStruct structNewRev = CustomMessage.PCBRevision.Show(x_strDefaultPCB);

            if (structNewRev != null)
            {
                // Name and revision are updated together, so the revision field keeps matching the
                // PCB name.
                m_Main.m_FormAdd.SetValue("PCBAssembly", "PCB", structNewRev.PCBName);
                m_Main.m_FormAdd.SetValue("PCBAssembly", "Revision", structNewRev.PCBAMajRev + structNewRev.PCBAMinRev);
                m_Main.m_FormAdd.m_bDataChanged = true;
            }
        }

        /// <summary>
        /// Validation of the value to add / modify a PCBA
        /// </summary>
        /// <returns>If returns true, it will send the request to DB</returns>
        public bool CheckPCBAValue()
        {
            bool bOut = true;
            // The value is read from the current m_FormAdd, which is the form that holds this
            // method as its extra check.
            string strPCB = m_Main.m_FormAdd.GetValue("PCBAssembly", "PCB");
            PCBStruct structPCB = new PCBStruct(strPCB);
            // An empty name always blocks the write, with no prompt.
            if (strPCB == "")
            {
                MessageBox.Show("PCBA must be filled", "Add PCB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bOut = false;
            }
            else if (strPCB != structPCB.PCBName)
            {
                DialogResult dialogResult = MessageBox.Show("PCB name doest not meet the standard syntax.\nThe standard syntax is : DPNCAAA_BB_CCD.\nContinue anymway ?",
                                                            "Add PCB", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult != DialogResult.Yes)
                {
                    bOut = false;
                }
            }

            return bOut;
        }

        /// <summary>
        /// Toggle beetween protect and unprotect a pcba, rename folder in protect or unproctect (with chmod)
        /// </summary>
        /// <param name="x_strPCB"> PCB name</param>
        /// <returns> Return if folder renamed</returns>
        public bool ToggleProtect(string x_strPCB, bool x_bWarning)
        {
            // Stays false unless the folder operation succeeds and the database update has been
            // sent.
            bool bOut = false;

            // License verification
            if (!Global.UserAccess.ArchiveProtect)
            {
                // The access-denied message is shown even when x_bWarning is false. The user's
                // access text is split after each colon and at each comma, one detail line per
                // piece; for example "A:1,B:0" gives "A:", "1", "B:", "0".
                CustomMessage.MessageDetails.Show("Access denied", @"Sorry but you don't have the access for this request type",
                                                        Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
                return bOut;
            }

            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                bool bProceed = true;
                PCBStruct PCBStructOld = new PCBStruct(x_strPCB);
                // Built from the board number and major revision plus a trailing '*'. It is used
                // only as the condition of the database update, while the row is read with the
                // exact name.
                string Conditions = string.Format("JALVEVIK{0}_{1}*", PCBStructOld.PCBNumber, PCBStructOld.PCBMajRev);

                // Reads the current flag and the stored path for the exact PCB name.
                DataTable dtbl = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("PCBAssembly", new string[] { "Protected", "Path" },
                                m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), Access.Read);

                if (dtbl.Rows.Count > 0)
                {
                    // The cell's text is compared, ignoring case, with the text of true, as in
                    // DeletePCBA.
                    bool bIsProtected = dtbl.Rows[0]["Protected"].ToString().ToUpper() == true.ToString().ToUpper(); // equal 1
                    string strPathD = dtbl.Rows[0]["Path"].ToString();

                    // Re-compose path if needed
                    while (strPathD.Length > 1 && !strPathD.Split('\\', '/')[strPathD.Split('\\', '/').Length - 1].Contains("JALVEVIK"))
                    {
                        // Walks up the stored path until its last segment contains the board
                        // prefix. For example, "<root>\<prefix>12_01\A60" climbs once, to
                        // "<root>\<prefix>12_01", which is the folder that gets protected.
                        strPathD = Directory.GetParent(strPathD).FullName;
                    }

                    // Toggle protect state
                    bIsProtected = !bIsProtected;

                    // The folder must exist and have more than one path segment. A bare drive or
                    // an empty stored path is refused.
                    if (Directory.Exists(strPathD) && strPathD.Split('\\', '/').Length > 1) // Contains at leat drive letter
                    {
                        // When x_bWarning is false there is no confirmation and the not-found
                        // messages are skipped. ToggleArchive calls this method that way. The
                        // failure message after ProtectPath is still shown.
                        if (x_bWarning)
                        {
                            DialogResult dialogResult = MessageBox.Show(string.Format("Do you want to {0} the path : {1}?"
                                        , bIsProtected ? "protect" : "unprotect", strPathD), "Toggle protect", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (dialogResult != DialogResult.Yes)
                            {
                                bProceed = false;
                            }
                        }

                        if (bProceed)
                        {
                            // Do rename special stuffs : for protections
                            if (Utils.ProtectPath(strPathD, m_Main.m_Params.Applications.TempPath, Global.UserAccess.WindowsName, bIsProtected,
                                                    m_Main.m_Params.Applications.SSHPath, m_Main.m_Params.Applications.LinuxProjectPath))
                            {
                                // Insert into field
                                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("PCBAssembly",
                                    new string[] { "Protected=" + (bIsProtected ? "1" : "0") },
                                    m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", Conditions)), Access.Write);
                                // The new flag is written as 1 or 0 under the pattern condition,
                                // not the exact name.
                                bOut = true;
                            }
                            else
                            {
                                // The flag in the database is left unchanged when the folder
                                // operation reports failure.
                                MessageBox.Show(string.Format("Error while {0} project.\nCan't change protect state", bIsProtected ? "protecting" : "unprotecting"),
                                                    "Toggle protect", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        // Reached when the recomposed folder does not exist, for example after it
                        // was moved by hand.
                        if (x_bWarning)
                        {
                            MessageBox.Show("PCBA path not found\nprotect\\unprotect action can't be done", "Toggle protect",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    // FieldValueExists found the name but the select returned no row.
                    if (x_bWarning)
                    {
                        MessageBox.Show("PCBA not found\nPlease select a PCBA", "Toggle protect",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // The name is not in the table, for example when nothing is selected.
                if (x_bWarning)
                {
                    MessageBox.Show(string.Format("PCBA '{0}' not found\nPlease select a PCBA in the list", x_strPCB), "Toggle protect status",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return bOut;
        }

        /// <summary>
        /// Toggle beetween archive and unarchive a pcba, rename folder in archive or unarchive with the config settings of the software
        /// </summary>
        /// <paramref name="x_strPCB"> PCB name</paramref>
        /// <returns> Return if folder renamed</returns>
        public bool ToggleArchive(string x_strPCB) // Use ccurate PCB name in DB, used for archevie with regex so better not use Conditions to find the path
        {
            // True only after the folder was moved and the database rows were updated. Some early
            // exits after the move still return false.
            bool bOut = false;

            // License verification
            if (!Global.UserAccess.ArchiveProtect)
            {
                // Same access check and message as in ToggleProtect. Nothing is read or moved
                // without that right.
                CustomMessage.MessageDetails.Show("Access denied", @"Sorry but you don't have the access for this request type",
                                                        Global.UserAccess.ToString().Replace(":", ":,").Split(','), MessageBoxIcon.Error, false);
                return bOut;
            }

            // Reads the exact row, including the three PDF paths. These values are rewritten after
            // the move, so they must be read before anything changes.
            DataTable dtblSelRes = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("PCBAssembly",
                                   new string[] { "Archived", "Protected", "Path", "PCB", "Schematic PDF", "Layout PDF", "PCB tech file" },
                                   m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", x_strPCB)), Access.Read);

            if (dtblSelRes.Rows.Count > 0)
            {
                PCBStruct PCBStructOld = new PCBStruct(x_strPCB);
                // Built from the board number and major revision with a trailing '*'. The database
                // updates below use it, while the folder is found from the exact row read above.
                string Conditions = string.Format("JALVEVIK{0}_{1}*", PCBStructOld.PCBNumber, PCBStructOld.PCBMajRev);

                // The first cell of GetRows for the pattern condition is read as a number. It
                // appears in the confirmation as the count of attached BOMs: 1 gives "BOM" and 3
                // gives "BOMs".
                int iNbBom = Utils.StringToInt(m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.GetRows("PCBAssembly",
                    m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", Conditions)), Access.Read).Rows[0][0].ToString());

                if (dtblSelRes.Rows.Count > 0)
                {
                    // This is the current state. After the negation below it is the requested
                    // state, so true means "archive now".
                    bool bIsArchive = dtblSelRes.Rows[0]["Archived"].ToString().ToUpper() == true.ToString().ToUpper(); // equal 1
                    string strPathD = dtblSelRes.Rows[0]["Path"].ToString();
                    string strPathDArchive = "";

                    // Re-compose path if needed
                    while (strPathD.Length > 1 && !strPathD.Split('\\', '/')[strPathD.Split('\\', '/').Length - 1].Contains("JALVEVIK"))
                    {
                        // Climbs to the folder whose last segment contains the board prefix,
                        // exactly as in ToggleProtect. That folder is the one moved.
                        strPathD = Directory.GetParent(strPathD).FullName;
                    }

                    // Toggle archive state
                    bIsArchive = !bIsArchive;

                    // The folder word is swapped with a case-insensitive regex, and every
                    // occurrence in the path is replaced. For example, archiving "X:\encours\B"
                    // gives "X:\Archives\B", and unarchiving reverses it with the other pair.
                    strPathDArchive = (bIsArchive) ?
                        Regex.Replace(strPathD, "encours", "Archives", RegexOptions.IgnoreCase)
                        : Regex.Replace(strPathD, "archives", "EnCours", RegexOptions.IgnoreCase);

                    // Same guard as in ToggleProtect. Unlike there, the error message is always
                    // shown.
                    if (Directory.Exists(strPathD) && strPathD.Split('\\', '/').Length > 1) // Contains at leat drive letter
                    {
                        DialogResult dialogResult = MessageBox.Show(string.Format("Do you want to {0} the file '{1}' with {2} attached BOM{3} to '{4}'"
                                    , bIsArchive ? "archive" : "unarchive"
                                    , strPathD
                                    , iNbBom
                                    , iNbBom > 1 ? "s" : ""
                                    , strPathDArchive), "Toggle archive", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.Yes)
                        {
                            // Pauses until the user confirms, because open design tools may hold
                            // files in the folder that is about to be moved.
                            MessageBox.Show("Please close all Allegro and Capture windows opened on the board path and click OK", "Archive", MessageBoxButtons.OK, MessageBoxIcon.Information); // To close allegro and capture

                            // Archiving offers an optional cleanup first. Unarchiving instead
                            // toggles protection off silently before the move and stops if that
                            // toggle fails.
                            if (bIsArchive)
                            {
                                // Do the cleanup of folder
                                DialogResult dialogResultCleanUps = MessageBox.Show(string.Format("Do you want to clean up the 'a60{0}' and allegro directories under '{1}'",
                                       Directory.GetDirectories(strPathD, "C60*").Length != 0 ? "/c60" : "", strPathD), "Archive", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                // Yes cleans up and stops on failure, No skips the cleanup, and
                                // Cancel or closing the box stops the whole operation before
                                // anything is moved.
                                switch (dialogResultCleanUps)
                                {
                                    case DialogResult.Yes:
                                        if (!Utils.CleanUpDirectory(strPathD))
                                        {
                                            MessageBox.Show("Something wrong happened when cleaning up file, stop process", "Archive", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return bOut;
                                        }
                                        break;
                                    case DialogResult.No:

                                        break;
                                    default: // Cancel
                                        return bOut;
                                }
                                // An information pause only. Any answer continues.
                                MessageBox.Show("Please clean up Pspice simulations .dat files if you have them and click OK", "Archive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                // Toggle protection before moving
                                if (!ToggleProtect(x_strPCB, false))
                                    return bOut;
                            }

                            // When the move fails, nothing in the database is changed. When it
                            // succeeds, the Archived flag and all four stored paths are rewritten
                            // under the pattern condition, each path from the value read before
                            // the move.
                            if (Utils.MoveDirectory(strPathD, strPathDArchive))
                            {
                                // Protect it after moving
                                if (bIsArchive)
                                {
                                    // Updata my PCB contens paths
                                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("PCBAssembly",
                                        new string[] {
                                        "Archived=1",
                                        "Schematic PDF=" + Regex.Replace(dtblSelRes.Rows[0]["Schematic PDF"].ToString(), "encours", "Archives", RegexOptions.IgnoreCase),
                                        "Layout PDF=" + Regex.Replace(dtblSelRes.Rows[0]["Layout PDF"].ToString(), "encours", "Archives", RegexOptions.IgnoreCase),
                                        "PCB tech file=" + Regex.Replace(dtblSelRes.Rows[0]["PCB tech file"].ToString(), "encours", "Archives", RegexOptions.IgnoreCase),
                                        "Path=" + Regex.Replace(dtblSelRes.Rows[0]["Path"].ToString(), "encours", "Archives", RegexOptions.IgnoreCase)
                                        },
                                        m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", Conditions)), Access.Write);

                                    // Protect
                                    if (dtblSelRes.Rows[0]["Protected"].ToString() == false.ToString()) // Equal 0
                                    {
                                        // Runs after the Path column was rewritten, because
                                        // ToggleProtect locates the folder from the stored Path.
                                        // Run earlier, it would look in the old location. The row
                                        // read before the move decides whether protection is
                                        // needed. If the toggle fails, the method returns false
                                        // even though the move and the update are already done.
                                        if (!ToggleProtect(x_strPCB, false))
                                            return bOut;
                                    }

                                    // Update Mfg linked to PCBA
                                    dtblSelRes = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("MFGorder", new string[] { "Offer link", "MFG Order" },
                                                    m_Main.m_RequestCreator.CreateCondition("MFGorder", "PCBA", x_strPCB)), Access.Read);

                                    // dtblSelRes now holds the manufacturing orders linked to the
                                    // exact PCBA name. It is reused only after every value of the
                                    // PCBA row has been consumed. Each order's Offer link is
                                    // rewritten, keyed by its order number.
                                    for (int i = 0; i < dtblSelRes.Rows.Count; i++)
                                    {
                                        // Insert into field
                                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("MFGorder",
                                            new string[] {
                                            "Offer link=" + Regex.Replace(dtblSelRes.Rows[i]["Offer link"].ToString(), "encours", "Archives", RegexOptions.IgnoreCase)
                                            },
                                            m_Main.m_RequestCreator.CreateCondition("MFGorder", "MFG Order", dtblSelRes.Rows[i]["MFG Order"].ToString())), Access.Write);
                                    }
                                }
                                else // Unarchive
                                {
                                    // Updata my PCB contens paths
                                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("PCBAssembly",
                                        new string[] {
                                        "Archived=0",
                                        "Schematic PDF=" + Regex.Replace(dtblSelRes.Rows[0]["Schematic PDF"].ToString(), "archives", "EnCours", RegexOptions.IgnoreCase),
                                        "Layout PDF=" + Regex.Replace(dtblSelRes.Rows[0]["Layout PDF"].ToString(), "archives", "EnCours", RegexOptions.IgnoreCase),
                                        "PCB tech file=" + Regex.Replace(dtblSelRes.Rows[0]["PCB tech file"].ToString(), "archives", "EnCours", RegexOptions.IgnoreCase),
                                        "Path=" + Regex.Replace(dtblSelRes.Rows[0]["Path"].ToString(), "archives", "EnCours", RegexOptions.IgnoreCase)
                                        },
                                        m_Main.m_RequestCreator.CreateCondition("PCBAssembly", "PCB", Conditions)), Access.Write);

                                    // Update Mfg linked to PCBA
                                    dtblSelRes = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("MFGorder", new string[] { "Offer link", "MFG Order" },
                                                    m_Main.m_RequestCreator.CreateCondition("MFGorder", "PCBA", x_strPCB)), Access.Read);

                                    // Mirror of the archive branch, with the folder word replaced
                                    // the other way.
                                    for (int i = 0; i < dtblSelRes.Rows.Count; i++)
                                    {
                                        // Insert into field
                                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("MFGorder",
                                            new string[] {
                                            "Offer link=" + Regex.Replace(dtblSelRes.Rows[i]["Offer link"].ToString(), "archives", "EnCours", RegexOptions.IgnoreCase)
                                            },
                                            m_Main.m_RequestCreator.CreateCondition("MFGorder", "MFG Order", dtblSelRes.Rows[i]["MFG Order"].ToString())), Access.Write);
                                    }
                                }
                                // Reached only after the move and all database updates. Protection
                                // was handled earlier: toggled before the move when unarchiving,
                                // or after the path update when archiving.
                                bOut = true;
                            }
                            else
                            {
                                // The move returned false, so nothing in the database was changed.
                                MessageBox.Show("Error while moving folder.\nCheck if the destination is empty", "Toggle archive",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else MessageBox.Show("PCBA path not found\narchive/unarchive action can't be done", "Toggle archive", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else MessageBox.Show("PCBA not found\nPlease select a PCBA", "Toggle archive", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return bOut;
        }

        /// <summary>
        /// Open the tech file of the PCB
        /// </summary>
        /// <paramref name="x_strPCB"> PCB name</paramref>
        public void OpenPCBTechFile(string x_strPCB)
        {
            // Starts empty and is replaced by the stored tech file value. Null later means "open
            // nothing".
            string strOut = "";
            string strFolderPCB = "";
            int iR = 0;

            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // The stored tech file path is the default, and it is opened as is unless several
                // board files lead to a choice.
                strOut = m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "PCB tech file");

                // TrimEnd strips any trailing run of the characters '0', '6', 'a', 'A' and '\', not the
                // literal suffix "A60", so any folder name ending in those letters loses them as
                // well. With "V:\EnCours\X\A60\" it gives "V:\EnCours\X".
                strFolderPCB = m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Path").TrimEnd('0', '6', 'a', 'A', '\\') + @"\allegro";

                // Without an allegro folder, or with at most one board file in it, the stored path
                // is opened directly.
                if (Directory.Exists(strFolderPCB))
                {
                    string[] strBrdFiles = Directory.GetFiles(strFolderPCB, "*.brd");
                    if (strBrdFiles.Length > 1)
                    {
                        DialogResult dialogResult = MessageBox.Show(string.Format("More than 1 brd files found for the PCBA {0}\n" +
                            "Do you want to choose one of them (YES), or open the default path (NO)", x_strPCB), "Tech. file", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // Yes builds the path from the chosen board name, No keeps the stored
                        // path, and Cancel or closing sets null so that nothing opens.
                        switch (dialogResult)
                        {
                            case DialogResult.Yes:
                                string[] strShort = new string[strBrdFiles.Length];
                                for (int i = 0; i < strBrdFiles.Length; i++)
                                {
                                    strShort[i] = Path.GetFileNameWithoutExtension(strBrdFiles[i]);
                                }

                                iR = ListMessage.Show("Tech file.", "Please select a PCB in the list", strShort, MessageBoxIcon.Question);
                                if (iR >= 0)
                                {
                                    // For a board named N the path becomes "<allegro>\N\N-A56-PCB
                                    // technical specification.pdf". The file's existence is not
                                    // checked before opening it.
                                    strOut = strFolderPCB + string.Format(@"\{0}\{0}-A56-PCB technical specification.pdf", strShort[iR]);
                                }
                                else
                                {
                                    strOut = null;
                                }

                                break;
                            case DialogResult.No:
                                break;
                            default:
                                strOut = null;
                                break;
                        }
                    }
                }
                // Null here only when the user cancelled the question or the list. An empty stored
                // value is still passed on.
                if (strOut != null)
                {
                    Utils.OpenFile(strOut);
                }
            }
            else
            {
                MessageBox.Show("PCB not found, please select a PCB in the list", "Open PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Open the layout PDF of the PCB, in a special case where name a none identic
        /// </summary>
        /// <paramref name="x_strPCB"> PCB name </paramref>
        public void OpenPCBLayout(string x_strPCB)
        {
            string strOut = "";
            string strFolderPCB = "";
            int iR = 0;

            if (m_Main.m_RequestSimplifier.FieldValueExists("PCBAssembly", "PCB", x_strPCB))
            {
                // The stored Layout PDF is the default, used unless the user picks a specific
                // board.
                strOut = m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Layout PDF");

                // The same character-set trim as in OpenPCBTechFile: trailing '0', '6', 'a', 'A' and
                // '\' are removed one by one, not as a single suffix, before "\allegro" is
                // appended.
                strFolderPCB = m_Main.m_RequestSimplifier.DataPCBA(x_strPCB, "Path").TrimEnd('0', '6', 'a', 'A', '\\') + @"\allegro";

                if (Directory.Exists(strFolderPCB))
                {
                    string[] strBrdFiles = Directory.GetFiles(strFolderPCB, "*.brd");
                    if (strBrdFiles.Length > 1)
                    {
                        DialogResult dialogResult = MessageBox.Show(string.Format("More than 1 brd files found for the PCBA {0}\n" +
                            "Do you want to choose one of them (YES), or open the default path (NO)", x_strPCB), "Tech. file", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        switch (dialogResult)
                        {
                            case DialogResult.Yes:
                                string[] strShort = new string[strBrdFiles.Length];
                                for (int i = 0; i < strBrdFiles.Length; i++)
                                {
                                    strShort[i] = Path.GetFileNameWithoutExtension(strBrdFiles[i]);
                                }

                                iR = ListMessage.Show("Layout", "Please select a PCB in the list", strShort, MessageBoxIcon.Question);
                                if (iR >= 0)
                                {
                                    // For a board named N the path becomes
                                    // "<allegro>\N\pdf\N.pdf".
                                    strOut = strFolderPCB + string.Format(@"\{0}\pdf\{0}.pdf", strShort[iR]);
                                }
                                else
                                {
                                    strOut = null;
                                }

                                break;
                            case DialogResult.No:
                                break;
                            default:
                                strOut = null;
                                break;
                        }
                    }
                }
                if (strOut != null)
                {
                    Utils.OpenFile(strOut);
                }
            }
            else
            {
                MessageBox.Show("PCB not found, please select a PCB in the list", "Open PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Iniatlize the listpcbatab array of button area action
        /// </summary>
        public List<MainForm.STParamsButton> InitListPCBATabButtonArea()
        {
            // The entries get m_iIndex values from 0 to 20 in order. The two hidden disabled
            // entries at 11 and 13 keep the numbering continuous. Each action reads the selected
            // PCB when clicked, not when the list is built.
            var ListBtn = new List<MainForm.STParamsButton>();
            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    AddPCBA();
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Add PCB",
                m_strToolTipText = "Add a new PCBA"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    ModifyPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify PCB (crtl+Dclic)",
                m_strToolTipText = "Modify the selected PCBA"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    DeletePCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete PCB",
                m_strToolTipText = "Delete the selected PCBA"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // ToggleProtect does not refresh the list itself, so this button does it only
                    // when the toggle succeeded.
                    if (ToggleProtect(m_Main.m_MTabPCBA.GetSelectedValue("PCB"), true))
                    { m_Main.m_MTabPCBA.RefreshList(); }
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Protect Folder",
                m_strToolTipText = "Unprotect/Reprotect the selected archived PCBA folder"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Like protect, the list is reloaded only after a successful archive toggle.
                    // The broader ActionOnRefreshPCBA is not run.
                    if (ToggleArchive(m_Main.m_MTabPCBA.GetSelectedValue("PCB")))
                    { m_Main.m_MTabPCBA.RefreshList(); }
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Archive PCBA",
                m_strToolTipText = "Archive/Unarchive the PCBA"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActSearchPNinPCBA.PCBADetails(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "View BOM  (Dclic)",
                m_strToolTipText = "View the BOM of the selected PCBA"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // A full refresh follows any import result except cancel.
                    if (m_Main.m_ActPCBADetails.ImportBom(m_Main.m_MTabPCBA.GetSelectedValue("PCB")) != Tools.ErrorType.cancel)
                    {
                        ActionOnRefreshPCBA();
                    }
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Import BOM PN",
                m_strToolTipText = "Import a new PN BOM issued from ORCAD CIS into the selected PCBA"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActPCBADetails.ExportBom(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Export BOM PN/MPN",
                m_strToolTipText = "Export the full MPN BOM (production use) of the selected PCBA"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActPCBADetails.DeleteBom(m_Main.m_MTabPCBA.GetSelectedValue("PCB"), true);
                },
                m_bEnable = true,
                m_iIndex = 8,
                m_strBtnText = "Delete BOM",
                m_strToolTipText = "Delete the BOM attached to the selected PCBA"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActPCBAStockDetails.MfrOrderPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Manufacturing order",
                m_strToolTipText = "Open the manufacturing order window"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    m_Main.m_ActPCBADetails.PCBAStockView(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Stock view",
                m_strToolTipText = "Open the current stock view for the selected PCBA"
            });

            // Placeholder with an empty action, disabled and hidden, which holds index 11.
            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {

                },
                m_bEnable = false,
                m_iIndex = 11,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    CopyPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 12,
                m_strBtnText = "Copy PCBA",
                m_strToolTipText = "Copy the selected PCBA to a new one"
            });

            // Second placeholder, which holds index 13.
            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {

                },
                m_bEnable = false,
                m_iIndex = 13,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    ViewPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 14,
                m_strBtnText = "View PCBA",
                m_strToolTipText = "View the selected PCBA properties"
            });

            // Open PDF
            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Opens the stored schematic path directly, with no chooser as the layout and
                    // tech file buttons have.
                    Utils.OpenFile(m_Main.m_RequestSimplifier.DataPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB"), "Schematic PDF"));
                },
                m_bEnable = true,
                m_iIndex = 15,
                m_strBtnText = "Schematic PDF",
                m_strToolTipText = "Open the Schematic PDF"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    OpenPCBLayout(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 16,
                m_strBtnText = "Layout PDF",
                m_strToolTipText = "Open the Layout PDF"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    OpenPCBTechFile(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_bEnable = true,
                m_iIndex = 17,
                m_strBtnText = "Tech. file",
                m_strToolTipText = "Open the technical file PDF"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // The schematic project path comes from the request simplifier, and the
                    // program path is the install folder joined with the configured executable.
                    Utils.OpenCaptureProject(m_Main.m_RequestSimplifier.CapturePathPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB")),
                        m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Capture,
                        m_Main.m_Params.Applications.TempPath);
                },
                m_bEnable = true,
                m_iIndex = 18,
                m_strBtnText = "Capture...",
                m_strToolTipText = "Open Schematics with Capture"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.AllegroBoardPathPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB")),
                            m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.Allegro);
                },
                m_bEnable = true,
                m_iIndex = 19,
                m_strBtnText = "Allegro...",
                m_strToolTipText = "Open PCB with Allegro editor"
            });

            ListBtn.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    // Opens the stored Path itself, the same folder NewPCB wrote.
                    Utils.OpenFile(m_Main.m_RequestSimplifier.DataPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB"), "Path"));
                },
                m_bEnable = true,
                m_iIndex = 20,
                m_strBtnText = "Folder...",
                m_strToolTipText = "Open the schematics folder"
            });

            return ListBtn;
        }

        /// <summary>
        /// Initialize the events of DoubleClick
        /// </summary>
        public Tools.ActionSQlList InitActionListTabPCBA()
        {
            // A control+double-click on the list opens the modify form, and a plain double-click
            // opens the details view, matching the two button texts that mention these clicks.
            return new Tools.ActionSQlList()
            {
                m_ActDClickControlSqlList = () =>
                {
                    ModifyPCBA(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                },
                m_ActDClickSqlList = () =>
                {
                    m_Main.m_ActSearchPNinPCBA.PCBADetails(m_Main.m_MTabPCBA.GetSelectedValue("PCB"));
                }
            };
        }
    }
}
