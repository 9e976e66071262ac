/*
 * Drives the Case tab: adding, modifying, copying, viewing, deleting and searching cases, plus the
 * tab's button grid and double-click actions. AddCase is the common base. ModifyCase, CopyCase and
 * ViewCase each call it first to build a fresh form in m_Main.m_FormAdd, then switch that form
 * into their own mode. After a save or a confirmed delete, ActionOnRefreshCase pushes case data
 * into the PartNumber table and refreshes the main lists and every open details or search form.
 * The tab buttons read the selected row of the case list at click time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionTabCase
    {
        private MainForm m_Main;

        /*******************************    Init    ********************************/
        public MainActionTabCase(MainForm x_Main) { m_Main = x_Main; }

        /// <summary>
        /// Each call replaces m_Main.m_FormAdd with a new form. The callers below depend on this,
        /// configuring that form right after the call returns.
        /// </summary>
        public void AddCase()
        {
            m_Main.m_FormAdd = new AddInDataBase(m_Main.m_DVPELEC, m_Main.m_Params.InsertFilterCase);
            m_Main.m_FormAdd.AddPath("PDF", false);
            m_Main.m_FormAdd.AddPath("PDF2", false);
            m_Main.m_FormAdd.AddPath("PDF3", false);
            m_Main.m_FormAdd.AddPath("Image", false);
            m_Main.m_FormAdd.AddPath("Path", false);
            // The same index, 12, is given to the picture and to OpenImage in its click action.
            m_Main.m_FormAdd.AddConnectedPicture(12,
                () =>
                {
                    m_Main.m_FormAdd.OpenImage(12);
                });
            // Saving is gated by CheckCase, which rejects an empty Case name.
            m_Main.m_FormAdd.m_FuncAdditionalCondition = CheckCase;
            // Switches to the case tab, then moves the case list to the row whose Case equals the
            // name currently in the form.
            m_Main.m_FormAdd.AddButtonTitle("Show in case list ...", () => {
                m_Main.SetTabFocus("m_tabCase");
                m_Main.m_MTabCase.m_SmartSqlList.GoToRowWithValue("Case", m_Main.m_FormAdd.GetValue("Case","Case"));
            });
            // A local copy, so the close handler checks this form and not a later one stored in
            // m_Main.m_FormAdd.
            AddInDataBase l_FormAdd = m_Main.m_FormAdd;
            m_Main.m_FormAdd.m_ActClosed = () =>
            {
                // The refresh runs only when this form was actually sent to the database. Closing
                // without saving changes nothing.
                if(l_FormAdd.m_bHasBeenSentToDB)
                    this.ActionOnRefreshCase();
            };
        }

        public void ModifyCase(string x_strCase)
        {
            // An empty or unknown selection shows the error box and opens no form.
            if (m_Main.m_RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
            {
                AddCase();
                // ChangeMode loads the existing case by name after AddCase has set up the fields
                // and handlers.
                m_Main.m_FormAdd.ChangeMode(x_strCase);
                m_Main.m_FormAdd.AddButtonArea(5, 2, 105, m_Main.m_ActCaseView.InitButtonAreaCaseUpdate());
                // m_bLockModify is set last, after the form is in modify mode and its button area
                // has been added.
                m_Main.m_FormAdd.m_bLockModify = true;
            }
            else
            {
                MessageBox.Show(string.Format("Case '{0}' not found\nPlease select a case or check if it exists", x_strCase),
                    "Modify case", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void CopyCase(string x_strCase)
        {
            if (m_Main.m_RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
            {
                m_Main.m_ActTabCase.AddCase();
                // FillWithPK loads the source case's values into the new form. Unlike ModifyCase,
                // no ChangeMode call follows.
                m_Main.m_FormAdd.FillWithPK(x_strCase);
                // The Case key is overwritten right after the fill, so the copy does not keep the
                // source case's name.
                m_Main.m_FormAdd.SetValue("Case", "Case", "Case name there");     // To put the case under the modification
                m_Main.m_FormAdd.m_bAutoFillOnChangeMode = false;                               // Desactivate the Auto fill
            }
            else
            {
                MessageBox.Show(string.Format("Case '{0}' not found\nPlease select a case or check if it exists", x_strCase)
                    , "Copy case", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ViewCase(string x_strCase, SmartSqlList x_SqlSelectionList)
        {
            if (m_Main.m_RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
            {
                AddCase();
                // SetViewMode loads the case for display. The button area receives the caller's
                // list so its actions can work with that list's selection.
                m_Main.m_FormAdd.SetViewMode(x_strCase);
                m_Main.m_FormAdd.AddButtonArea(16, 2, 105, m_Main.m_ActCaseView.InitButtonAreaCaseView(x_SqlSelectionList));
            }
            else
            {
                MessageBox.Show(string.Format("Case '{0}' not found\nPlease select a case or check if it exists", x_strCase)
                    , "View case", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public bool DeleteCase(string x_strCase)
        {
            // The PN count is read before the existence check, so it runs even for an unknown
            // case. A count of 3 gives "used by 3 PNs", and a count of 1 gives "used by 1 PN".
            int iRows = m_Main.m_RequestSimplifier.GetPNsCase(x_strCase);
            bool bDelete = false;
            if (m_Main.m_RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
            {
                // A case still referenced by any part number is not deleted; the user only sees
                // the count.
                if (iRows > 0)
                {
                    MessageBox.Show(string.Format("This case is used by {0} PN" + (iRows > 1 ? "s" : "") + "\nCan't delete this case", iRows)
                    , "Delete case", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    DialogResult dialogResult = MessageBox.Show(string.Format("Do you want to delete the CASE : {0}", x_strCase),
                        "Delete case", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                        bDelete = true;
                }
            }
            else
            {
                MessageBox.Show(string.Format("Case '{0}' not found\nPlease select a case or check if it exists", x_strCase)
                    , "Delete case", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The delete is sent with write access only when the user answered Yes. Every other
            // path returns false.
            if(bDelete)
            {
                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("Case",
                    "Case=" + x_strCase), ManageDataBase.Access.Write);
            }
            // The caller uses the result to decide whether to refresh, so false means no row was
            // removed.
            return bDelete;
        }

        public void SearchCaseInPN(string x_strCase, SmartSqlList x_SqlSelectionList)
        {
            if (m_Main.m_RequestSimplifier.FieldValueExists("Case", "Case", x_strCase))
            {
                // The closures passed here read m_Main.m_FormSearchCaseInPN only when they run.
                // Once the constructor has returned, that field holds the form assigned by this
                // statement.
                m_Main.m_FormSearchCaseInPN = new SearchCaseInPN(
                   m_Main.m_DVPELEC,
                   x_strCase,
                   m_Main.m_Params.SqlListSearchCaseInPN,
                   m_Main.m_ActSearchCaseInPN.InitActionSqlList(),
                   m_Main.m_ActSearchPNinPCBA.InitActionSelectInList((x_strPN) =>
                   {
                       // Picking a value in the list closes the current search form and reruns the
                       // search with the value received (x_strPN) as the case. The same selection
                       // list is forwarded, so the chain can repeat.
                       m_Main.m_FormSearchCaseInPN?.Close();
                       this.SearchCaseInPN(x_strPN, x_SqlSelectionList);
                   }, x_SqlSelectionList, "Case"),
                   m_Main.m_ActSearchCaseInPN.InitListButtonBottom(),
                   () =>
                   {
                       // The last argument views the case held by the open search form, together
                       // with its case list.
                       m_Main.m_ActTabCase.ViewCase(m_Main.m_FormSearchCaseInPN.m_strCase, m_Main.m_FormSearchCaseInPN.m_SqlListCase);
                   }
                   );
            }
            else
            {
                MessageBox.Show(string.Format("Case '{0}' not found\nPlease select a case or check if it exists", x_strCase)
                    , "Search Case in PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ActionOnRefreshCase()
        {
            // Both the global auto-refresh setting and the user's update right must be on.
            // Otherwise neither the PartNumber update nor any list refresh happens.
            if (Global.AutoRefresh && Global.UserAccess.Update)
            {
                // Joins PartNumber.Case to Case.Case and, through the two restrictions, carries
                // Case.Allegro_PCB_Footprint and Case.ALT_SYMBOLS into the matching PartNumber
                // columns.
                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateMultiTable(new string[] { "PartNumber", "Case" },
                new Association[]
                    {
                        new Association
                        {
                            TableName1 = "PartNumber",
                            Field1 = "Case",
                            TableName2 = "Case",
                            Field2 = "Case"
                        }
                    }, new Condition[]
                    {
                        new Condition
                        {
                            Table = "PartNumber",
                            Restriction = "PCB_Footprint=Case.Allegro_PCB_Footprint"
                        },
                        new Condition
                        {
                            Table = "PartNumber",
                            Restriction = "ALT_SYMBOLS=Case.ALT_SYMBOLS"
                        }
                    }), ManageDataBase.Access.Write);
                m_Main.m_MTabPN.RefreshList();                  // refresh the PN list
                m_Main.m_MTabCase.RefreshList();                // refresh the Case list
                // Every open form of each kind is refreshed, not only the one referenced from
                // m_Main, because several details and search windows can be open at once.
                foreach (PNDetails FormPNDetailsUnit in Application.OpenForms.OfType<PNDetails>())
                {
                    FormPNDetailsUnit.InitData();
                }
                foreach (MPNDetails FormMPNDetailsUnit in Application.OpenForms.OfType<MPNDetails>())
                {
                    FormMPNDetailsUnit.RefreshList();
                }
                foreach (SearchCaseInPN FormSearchCaseUnit in Application.OpenForms.OfType<SearchCaseInPN>())
                {
                    FormSearchCaseUnit.RefreshData();
                }
            }
        }

        public bool CheckCase()
        {
            // Only an exact empty string fails; a name made only of spaces passes this check.
            bool bCaseChecked = (m_Main.m_FormAdd.GetValue("Case", "Case") == "") ? false : true;

            if (!bCaseChecked)  // Show the wrong mess
            {
                MessageBox.Show("The case field must be filled", "Add case", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return bCaseChecked;
        }

        public List<MainForm.STParamsButton> InitListCaseTabButtonArea()
        {
            // Fourteen entries with m_iIndex 0 to 13 in list order. The disabled hidden ones at 5
            // and 8 place the datasheet group at 6 and 7 and the clipboard group from 9.
            List<MainForm.STParamsButton> ListBtn = new List<MainForm.STParamsButton>();

            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    m_Main.m_ActTabCase.AddCase();
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Add CASE",
                m_strToolTipText = "Add a new Case"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    m_Main.m_ActTabCase.ModifyCase(m_Main.m_MTabCase.GetSelectedValue("Case"));
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify CASE (crtl+Dcl)",
                m_strToolTipText = "Modify the selected Case"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // The lists are refreshed only when DeleteCase reports that the row was
                    // deleted.
                    if (DeleteCase(m_Main.m_MTabCase.GetSelectedValue("Case")))
                    {
                        ActionOnRefreshCase();
                    }
                },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete CASE",
                m_strToolTipText = "Delete the selected Case"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // Opens the search form for the selected case and passes the tab's list, so
                    // selections made there can chain further searches.
                    SearchCaseInPN(m_Main.m_MTabCase.GetSelectedValue("Case"), m_Main.m_MTabCase.m_SmartSqlList);
                },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "Search in PNs (shift+Dclic)",
                m_strToolTipText = "Search all PNs with the selected Case"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_MTabCase.GetSelectedValue("Case"), m_Main.m_MTabCase.m_SmartSqlList);
                },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Show Case (Dclic)",
                m_strToolTipText = "Show the selected CASE"
            });
            ListBtn.Add(new MainForm.STParamsButton    // Hidden button to help the column alignement
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 5,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // Opening the datasheet and the image is delegated to m_ActCaseView with the
                    // selected case name.
                    m_Main.m_ActCaseView.OpenDataSheet(m_Main.m_MTabCase.GetSelectedValue("Case"));
                },
                m_bEnable = true,
                m_iIndex = 6,
                m_strBtnText = "Datasheet",
                m_strToolTipText = "Show the Datasheet of the selected Case"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    m_Main.m_ActCaseView.OpenImage(m_Main.m_MTabCase.GetSelectedValue("Case"));
                },
                m_bEnable = true,
                m_iIndex = 7,
                m_strBtnText = "Image",
                m_strToolTipText = "Show the Image of the selected Case"
            });
            ListBtn.Add(new MainForm.STParamsButton    // Hidden button to help the column alignement
            {
                m_ActButton = () => { },
                m_bEnable = false,
                m_iIndex = 8,
                m_strBtnText = "Hidden button",
                m_bHide = true
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    Utils.SafeClipboard(m_Main.m_MTabCase.GetSelectedValue("Case"));
                },
                m_bEnable = true,
                m_iIndex = 9,
                m_strBtnText = "Clipboard Case",
                m_strToolTipText = "Copy the selected Case name to the clipboard"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // Copies the Image column of the selected row as text.
                    Utils.SafeClipboard(m_Main.m_MTabCase.GetSelectedValue("Image"));
                },
                m_bEnable = true,
                m_iIndex = 10,
                m_strBtnText = "Clipboard Image",
                m_strToolTipText = "Copy the selected Case image to the clipboard"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    Utils.SafeClipboard(m_Main.m_MTabCase.GetSelectedValue("Comment"));
                },
                m_bEnable = true,
                m_iIndex = 11,
                m_strBtnText = "Clipboard Comment",
                m_strToolTipText = "Copy the selected Case name to the clipboard"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // CopyCase opens an add form prefilled from the selected case.
                    CopyCase(m_Main.m_MTabCase.GetSelectedValue("Case"));
                },
                m_bEnable = true,
                m_iIndex = 12,
                m_strBtnText = "Copy CASE",
                m_strToolTipText = "Copy the selected Case to a new one"
            });
            ListBtn.Add(new MainForm.STParamsButton
            {
                m_ActButton = () => {
                    // The file opened is the Path value stored for the selected case. The viewer
                    // path is CadenceInstallDir concatenated directly with AllegroViewer, with no
                    // separator added between them.
                    Utils.OpenFileWithApp(m_Main.m_RequestSimplifier.DataCase(m_Main.m_MTabCase.GetSelectedValue("Case"), "Path"), 
                        m_Main.m_Params.Applications.CadenceInstallDir + m_Main.m_Params.Applications.AllegroViewer);
                },
                m_bEnable = true,
                m_iIndex = 13,
                m_strBtnText = "Allegro view...",
                m_strToolTipText = "Open the Allegro Footprint Viewer"
            });
            return ListBtn;
        }

        /// <summary>
        /// Ctrl+double-click modifies the case, Shift searches the PNs and a plain double-click
        /// shows the case, matching buttons 1, 3 and 4.
        /// </summary>
        public ActionSQlList InitActionListTabCase()
        {
            return new ActionSQlList
            {
                m_ActDClickControlSqlList = () =>
                {
                    m_Main.m_ActTabCase.ModifyCase(m_Main.m_MTabCase.GetSelectedValue("Case"));
                },
                m_ActDClickShiftSqlList = () =>
                {
                    SearchCaseInPN(m_Main.m_MTabCase.GetSelectedValue("Case"), m_Main.m_MTabCase.m_SmartSqlList);
                },
                m_ActDClickSqlList = () =>
                {
                    m_Main.m_ActTabCase.ViewCase(m_Main.m_MTabCase.GetSelectedValue("Case"), m_Main.m_MTabCase.m_SmartSqlList);
                }
            };
        }
    }
}
