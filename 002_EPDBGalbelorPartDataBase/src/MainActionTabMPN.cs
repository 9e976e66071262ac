/*
 * Builds the add, modify, copy, delete, details and datasheet actions for the manufacturer part
 * number (MPN) tab and wires them to buttons and list double-clicks. Each action checks through
 * m_RequestSimplifier that the selected ID exists, then opens a form held on MainForm or sends a
 * write request through m_DVPELEC. AddMPN builds the shared editing form, and ModifyMPN and
 * CopyMPN call it first and then adjust that form. Any write that reaches the database ends in
 * ActionOnRefreshMPN, which refreshes the main list and every open PN and MPN details window.
 */
namespace EPDB_GalbelorPartDataBase
{
    using GUI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Tools;

    public class MainActionTabMPN
    {
        #region Class

        /// <summary>
        /// Owning main form; every action reads its shared forms, request helpers and selected list
        /// row through it.
        /// </summary>
        private MainForm m_Main;
        public MainActionTabMPN(MainForm x_Main)
        {
            m_Main = x_Main;
        }
        #endregion
        #region MPN
        /// <summary>
        /// AddMPN
        /// </summary>
        public void AddMPN()
        {
            // Replaces any previous m_FormAdd; ModifyMPN and CopyMPN rely on this call to create
            // the form they then configure.
            m_Main.m_FormAdd = new AddInDataBase(m_Main.m_DVPELEC, m_Main.m_Params.InsertMPN);
            // CheckMPN is hooked in as the form's extra condition, so an empty Mfr Item No gives
            // an error message and a false result.
            m_Main.m_FormAdd.m_FuncAdditionalCondition = CheckMPN;

            // Three optional path fields for PDF documents are added to the form.
            m_Main.m_FormAdd.AddPath("PDF", false);
            m_Main.m_FormAdd.AddPath("PDF2", false);
            m_Main.m_FormAdd.AddPath("PDF3", false);

            // Extra button next to the manufacturer name field that creates a new manufacturer and
            // then selects it in the form.
            m_Main.m_FormAdd.AddButton("MfrName", "Manufacturer Name", "New Mfr Name", () =>
            {
                string strRes = AddMfrName();
                // A null or empty result means the user gave no name, so the list and form are
                // left unchanged.
                if (strRes != null && strRes != string.Empty)
                {
                    // The list is reloaded before SetValue so that the new name is among the
                    // choices when it is selected.
                    m_Main.m_FormAdd.RefreshList("MfrName", "Manufacturer Name");
                    m_Main.m_FormAdd.SetValue("MfrName", "Manufacturer Name", strRes);
                    // Marks the form as changed, because setting the value from code is not a user
                    // edit.
                    m_Main.m_FormAdd.m_bDataChanged = true;
                }
            });

            //Refresh Main List on closed Add Windows
            AddInDataBase l_FormAdd = m_Main.m_FormAdd;
            // The closure uses the captured local, not m_Main.m_FormAdd, so it checks the form it
            // was built for even if another form replaces it later.
            m_Main.m_FormAdd.m_ActClosed = new Action(() =>
            {
                if (l_FormAdd.m_bHasBeenSentToDB)
                {
                    ActionOnRefreshMPN();
                }
            });
        }

        /// <summary>
        /// ModifyMPN
        /// </summary>
        /// <param name="x_strMPNID"></param>
        public void ModifyMPN(string x_strMPNID, string x_strPN)
        {
            bool bRes = true;
            // A non-null part number means the MPN is edited from one PN's context, so its
            // assembly quantity can be edited too.
            bool bChangeQuantity = ((x_strPN != null) ? true : false);
            int iAttached = m_Main.m_RequestSimplifier.GetAttachedPN(x_strMPNID);

            if (m_Main.m_RequestSimplifier.MPNExists(x_strMPNID))
            {
                // The warning appears only when more than one PN shares this MPN, because an edit
                // affects all of them; with 0 or 1 attached the form opens at once.
                if (iAttached > 1)
                {
                    DialogResult x_DRes = MessageBox.Show(string.Format("There are {0} PNs attached to this MPN\nDo you want to continue ?", iAttached), "Modify MPN", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (x_DRes != DialogResult.OK)
                    {
                        bRes = false;
                    }
                }

                if (bRes)
                {
                    // Builds the standard add form, which the following calls turn into an edit
                    // form for x_strMPNID.
                    AddMPN();

                    m_Main.m_FormAdd.AddTextBox("Purchasing & Quality Status");
                    m_Main.m_FormAdd.InitFilter();
                    // The status field is shown but disabled.
                    m_Main.m_FormAdd.EnableTB("PurchasingQualityStatus", "Purchasing and quality status", false);
                    // Switches the form from insert to modifying the existing record with this ID.
                    m_Main.m_FormAdd.ChangeMode(x_strMPNID);

                    if (bChangeQuantity)
                    {
                        // Quantity box prefilled with the current quantity of this PN/MPN pair.
                        TextBox l_TBQuantity = m_Main.m_FormAdd.AddTextBox(m_Main.m_RequestSimplifier.GetQuantity(x_strMPNID, x_strPN), "Quantity :");

                        AddInDataBase l_FormAdd = m_Main.m_FormAdd;
                        // Replaces the m_ActClosed set in AddMPN, so this closure must call
                        // ActionOnRefreshMPN itself.
                        m_Main.m_FormAdd.m_ActClosed = new Action(() =>
                        {
                            MessageBox.Show(l_FormAdd.m_bHasBeenSentToDB.ToString());
                            if (l_FormAdd.m_bHasBeenSentToDB)
                            {
                                // Writes the quantity typed in the box to the PartNumberAssembly
                                // row that matches both the part number and the MPN ID, and only
                                // after the form was sent to the database.
                                m_Main.m_DVPELEC.SendRequest(
                                    m_Main.m_RequestCreator.UpdateTable("PartNumberAssembly",
                                        new string[] { "Quantity=" + l_TBQuantity.Text },
                                        m_Main.m_RequestCreator.CreateCondition(
                                            "PartNumberAssembly",
                                            new string[] {
                                                "Part Number=" + x_strPN,
                                                "Mfr Part Number ID=" + x_strMPNID,
                                            })), ManageDataBase.Access.Write);

                                ActionOnRefreshMPN();
                            }
                        });

                    }
                }
            }
            else
            {
                MessageBox.Show("Manufacturer Part Number not found\nPlease select a MPN or check if it exists", nameof(ModifyMPN), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// CopyMPN
        /// </summary>
        /// <param name="x_strMPN"></param>
        public void CopyMPN(string x_strMPN)
        {
            if (m_Main.m_RequestSimplifier.MPNExists(x_strMPN))
            {
                AddMPN();
                // Fills the new form from the existing record whose key is x_strMPN.
                m_Main.m_FormAdd.FillWithPK(x_strMPN);
                // Turned off after the fill so a later mode change does not reload fields over the
                // copied values.
                m_Main.m_FormAdd.m_bAutoFillOnChangeMode = false;
                // Replaces the copied ID field value with the literal "$Last".
                m_Main.m_FormAdd.SetValue("MfrPartNumber", "ID", "$Last");
            }
            else
            {
                MessageBox.Show("Manufacturer Part Number not found\nPlease select a MPN or check if it exists", nameof(CopyMPN), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// DeleteMPN
        /// </summary>
        /// <param name="x_strMPNID"></param>
        /// <returns></returns>
        public bool DeleteMPN(string x_strMPNID, string x_strPartNumber, bool x_bWarning)
        {
            int iAttached = m_Main.m_RequestSimplifier.GetAttachedPN(x_strMPNID);
            // The MPN may be deleted only when its attached PN count is at most the allowed count:
            // 0 when no part number is given, 1 when it is. For example, 1 attached with a PN
            // given gives 1 > 1, which is false, so deletion is allowed; with no PN given, 1 > 0
            // blocks it.
            bool bReturn = ((iAttached > ((x_strPartNumber == null) ? 0 : 1)) ? false : true);

            // Without x_bWarning no question is asked and the precomputed bReturn decides.
            if (m_Main.m_RequestSimplifier.MPNExists(x_strMPNID))
            {
                if (x_bWarning)
                {
                    if (!bReturn)
                    {
                        // Builds a singular or plural message, for example "attached to 2PNs".
                        MessageBox.Show(string.Format("You can't delete this MPN is already attached to {0}PN{1}\nDelete those link before deleting this MPN", iAttached, (iAttached > 1) ? "s" : ""), "Delete MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Even when allowed, deletion with a warning still needs a Yes from the
                        // user.
                        DialogResult x_DRes = MessageBox.Show(string.Format("Do you want to delete the MPN {0}?", x_strMPNID), "Delete MPN", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (x_DRes != DialogResult.Yes)
                        {
                            bReturn = false;
                        }
                        else
                        {
                            bReturn = true;
                        }
                    }
                }

                if (bReturn)
                {
                    // The link to the given PN is removed first, so the one allowed attachment
                    // does not remain after the MPN row is deleted.
                    if (x_strPartNumber != null)
                    {
                        m_Main.m_ActPNDetails.DetachPNMPN(x_strMPNID, x_strPartNumber, false);
                    }

                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("MfrPartNumber", "ID=" + x_strMPNID), ManageDataBase.Access.Write);
                    ActionOnRefreshMPN();
                }
            }
            else if (x_bWarning)
            {
                MessageBox.Show("Manufacturer Part Number not found\nPlease select a MPN or check if it exists", "Delete MPN", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // True only when the delete request was sent; a missing MPN returns the precomputed
            // value without deleting.
            return bReturn;
        }

        /// <summary>
        /// Fonction checkMPN
        /// </summary>
        /// <returns></returns>
        public bool CheckMPN()
        {
            bool bReturn = true;

            // Only an exact empty string fails this check.
            if (m_Main.m_FormAdd.GetValue("MfrPartNumber", "Mfr Item No") == string.Empty)
            {
                bReturn = false;
                MessageBox.Show("The field Mfr Item No must be filled", "Error insert", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return bReturn;
        }

        /// <summary>
        /// AddMfrName
        /// </summary>
        /// <returns></returns>
        public string AddMfrName()
        {
            // Asks the user for a manufacturer name.
            string strRes = string.Concat(Tools.CustomMessage.InputMessage.Show("Enter the new name for the Manufacturer", "", false));
            if (strRes != string.Empty && strRes != null)
            {
                // A duplicate name is refused, but strRes is still returned, so the add form's
                // button then selects the existing name.
                if (m_Main.m_RequestSimplifier.MfrNameExists(strRes))
                {
                    MessageBox.Show("This MFR already exist\nCan't add it", "Error MfrName", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    string[] strColumn = { "Manufacturer Name=" + strRes };

                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.InsertInTable("MfrName", strColumn), ManageDataBase.Access.Write);
                }
            }

            return strRes;
        }

        /// <summary>
        /// ActionOnRefreshMPN
        /// </summary>
        public void ActionOnRefreshMPN()
        {
            // Does nothing unless auto-refresh is on and the user has update rights.
            if (Global.AutoRefresh && Global.UserAccess.Update)
            {
                // Recomputes the purchasing and quality status before the lists reload, so they
                // show the new values.
                m_Main.m_RequestSimplifier.UpdateMFRPurchAndQualityStatus();
                m_Main.m_MTabMPN.RefreshList();

                //MPN and PartNumber is link, when we update one need to update the other
                //PartNumberDetails update itself and MPNDetails
                foreach (PNDetails form in Application.OpenForms.OfType<PNDetails>())
                {
                    form.InitData();
                }
                foreach (MPNDetails form in Application.OpenForms.OfType<MPNDetails>())
                {
                    form.RefreshList();
                }
            }
        }

        /// <summary>
        /// MPNDetails
        /// </summary>
        /// <param name="x_strMPNID"></param>
        /// <param name="x_SqlSelectionList"></param>
        public void MPNDetails(string x_strMPNID, SmartSqlList x_SqlSelectionList)
        {
            if (m_Main.m_RequestSimplifier.MPNExists(x_strMPNID))
            {
                // Opens a details window for the MPN and stores it on MainForm so the callbacks
                // below can reach it.
                m_Main.m_FormMPNDetails = new MPNDetails(m_Main.m_DVPELEC, x_strMPNID, m_Main.m_Params.SqlListMPNDetails, m_Main.m_ActMPNDetails.InitActionSqlListMPNDetails(),
                    m_Main.m_ActSearchPNinPCBA.InitActionSelectInList(
                        new Action<string>((string x_strIDMPN) =>
                        {
                            // Choosing another MPN in the list closes the current details window
                            // and opens one for the chosen ID with the same selection list.
                            m_Main.m_FormMPNDetails?.Close();
                            MPNDetails(x_strIDMPN, x_SqlSelectionList);
                        }),
                        x_SqlSelectionList, "ID"
                    ),
                    m_Main.m_ActMPNDetails.InitListMPNDetailsBottom(),
                    () =>
                    {
                        // The case view reads m_strCase and m_SqlListMPN from the details window
                        // when clicked, not when the window is built.
                        m_Main.m_ActTabCase.ViewCase(m_Main.m_FormMPNDetails.m_strCase, m_Main.m_FormMPNDetails.m_SqlListMPN);
                    }
                );
            }
            else
            {
                MessageBox.Show("Manufacturer Part Number not found\nPlease select a MPN or check if it exists", nameof(MPNDetails), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Button
        /// <summary>
        /// Buttons for the MPN tab in index order 0 to 5; each lambda reads the selected row's ID
        /// when clicked, not when the list is built.
        /// </summary>
        public List<MainForm.STParamsButton> InitListMPNTabButtonArea()
        {
            List<MainForm.STParamsButton> listRes = new List<MainForm.STParamsButton>();

            listRes.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_ActTabMPN.AddMPN(); },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Add MPN",
                m_strToolTipText = "Add a new MPN"
            });
            // A null part number means no quantity box and no prompt about the PN context.
            listRes.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_ActTabMPN.ModifyMPN(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID"), null); },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Modify MPN(crtl + Dclic)",
                m_strToolTipText = "Modify the selected MPN"
            });
            // With no part number and warnings on, any attached PN blocks the deletion.
            listRes.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_ActTabMPN.DeleteMPN(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID"), null, true); },
                m_bEnable = true,
                m_iIndex = 2,
                m_strBtnText = "Delete MPN",
                m_strToolTipText = "Delete the selected MPN"
            });
            listRes.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { MPNDetails(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID"), m_Main.m_MTabMPN.m_SmartSqlList); },
                m_bEnable = true,
                m_iIndex = 3,
                m_strBtnText = "View PNs (Dclic)",
                m_strToolTipText = "Search all PNs with an attachment of the selected MPN"
            });
            listRes.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () => { m_Main.m_ActTabMPN.CopyMPN(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID")); },
                m_bEnable = true,
                m_iIndex = 4,
                m_strBtnText = "Copy MPN",
                m_strToolTipText = "Copy the selected MPN to a new one"
            });
            // Opens the datasheet only when the selected MPN exists; otherwise the click does
            // nothing and shows no message.
            listRes.Add(new MainForm.STParamsButton()
            {
                m_ActButton = () =>
                {
                    if (m_Main.m_RequestSimplifier.MPNExists(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID")))
                    {
                        Utils.OpenFile(m_Main.m_RequestSimplifier.DataSheetMPN(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID")));
                    }
                },
                m_bEnable = true,
                m_iIndex = 5,
                m_strBtnText = "Datasheet (shift+Dclic)",
                m_strToolTipText = "Show the Datasheet(s) of the selected MPN"
            });


            return listRes;
        }

        #endregion

        #region ActionSQlListMain
        /// <summary>
        /// Maps double-click variants on the main MPN list to the same actions as the buttons:
        /// Ctrl+double-click modifies, double-click opens details, Shift+double-click opens the
        /// datasheet.
        /// </summary>
        public ActionSQlList InitActionSqlListMainMPN()
        {
            return new ActionSQlList()
            {
                m_ActDClickControlSqlList = () => { m_Main.m_ActTabMPN.ModifyMPN(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID"), null); },
                m_ActDClickSqlList = () => { MPNDetails(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID"), m_Main.m_MTabMPN.m_SmartSqlList); },
                m_ActDClickShiftSqlList = () =>
                                {
                                    if(m_Main.m_RequestSimplifier.MPNExists(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID")))
                                    {
                                        Utils.OpenFile(m_Main.m_RequestSimplifier.DataSheetMPN(m_Main.m_MTabMPN.m_SmartSqlList.GetData("ID")));
                                    }
                                },
            };
        }
        #endregion
    }
}
