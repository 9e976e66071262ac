/*
 * Drives the admin tab of the main form. It builds three button grids whose click actions call
 * this class's methods. Those methods run chains of dialogs, then send requests built by
 * m_Main.m_RequestCreator through m_Main.m_DVPELEC. User actions read the username text box and
 * table actions read the table text box, so those boxes hold the current selection shared between
 * buttons. Actions that change the schema or import data call Global.InitGlobalObject afterwards,
 * so cached table and field lists match the database. Buttons must be created before events are
 * wired, because InitEvent recolors toggle buttons in the top grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Tools;
using CustomMessage = Tools.CustomMessage;
using System.IO;
using System.Data;

namespace EPDB_GalbelorPartDataBase
{
    /// <summary>
    /// Keeps only the main form reference and the top button grid; every other piece of state it
    /// touches lives on MainForm or in Global.
    /// </summary>
    public class MainActionAdminPanel
    {
        /// <summary>
        /// Main form whose controls, database access object and child form slots every action reads
        /// and writes.
        /// </summary>
        MainForm m_Main;
        /// <summary>
        /// Kept as a field, unlike the other two grids, because the toggle methods later recolor
        /// and relabel its buttons by index.
        /// </summary>
        CreateButtonArea m_BtnPanelAdminTop;
        /// <summary>
        /// Positions of the debug and auto-refresh toggles in the top grid; InitListAdminPanel
        /// assigns these same indexes, so the ChangeColor and ChangeText calls land on the right
        /// buttons.
        /// </summary>
        int m_iIndexButtonToggleDebug = 7, m_iIndexButtonToggleAutoRefresh = 8;
        /// <summary>
        /// Requires the admin controls of x_Main to exist already, since both calls below read
        /// them.
        /// </summary>
        public MainActionAdminPanel(MainForm x_Main)
        {
            m_Main = x_Main;
            // m_BtnPanelAdminTop stays null until this runs.
            CreateButtons();
            // InitEvent dereferences m_BtnPanelAdminTop, so swapping these two calls would throw.
            InitEvent(); // Call after button initialisation
        }
        public void InitEvent()
        {

            foreach (GroupBox GB in m_Main.m_TabPageAdmin.Controls.OfType<GroupBox>()) // Init events for all group boxes
            {
                foreach (TextBox TXBox in GB.Controls.OfType<TextBox>()) // Init events for all text boxes in group boxes
                {
                    // The text each box holds at this moment is captured as its default, which the
                    // click handler later compares against.
                    InitEventTB(TXBox, TXBox.Text);
                }
            }
            // Init events for passord gb
            m_Main.m_TBPasswordCryptedGBCrypt.Click += (sender, e) => { m_Main.m_TBPasswordCryptedGBCrypt.SelectAll(); };
            // Both the password and the username feed CryptPassword, so the crypted box is
            // recomputed whenever either one changes; a handler on only one box would leave a
            // stale result after editing the other.
            m_Main.m_TBPasswordGBCrypt.TextChanged += (sender, e) => { m_Main.m_TBPasswordCryptedGBCrypt.Text = LogIn.CryptPassword(m_Main.m_TBPasswordGBCrypt.Text, m_Main.m_TBUsernameGBCrypt.Text); };
            m_Main.m_TBUsernameGBCrypt.TextChanged += (sender, e) => { m_Main.m_TBPasswordCryptedGBCrypt.Text = LogIn.CryptPassword(m_Main.m_TBPasswordGBCrypt.Text, m_Main.m_TBUsernameGBCrypt.Text); };

            // Initial colors come from the current Global flags, green when on and red when off,
            // matching what the toggle methods set later.
            m_BtnPanelAdminTop.ChangeColor(m_iIndexButtonToggleDebug, Global.DebugMode ? Color.Green : Color.Red);
            m_BtnPanelAdminTop.ChangeColor(m_iIndexButtonToggleAutoRefresh, Global.AutoRefresh ? Color.Green : Color.Red);
            // A PasswordChar of '\0' shows the text in the clear; the handler keeps the box in
            // step with later checks, and the next line applies the current state once at start.
            m_Main.m_CBHidePwd.CheckStateChanged += (sender, e) => { m_Main.m_TBPasswordGBCrypt.PasswordChar = m_Main.m_CBHidePwd.Checked ? '*' : '\0'; };
            m_Main.m_TBPasswordGBCrypt.PasswordChar = m_Main.m_CBHidePwd.Checked ? '*' : '\0';
        }
        /// <summary>
        /// The default text is passed in and written back to the box, and each lambda closes over
        /// that string and the box itself.
        /// </summary>
        public void InitEventTB(TextBox x_TextBoxToInit, string x_strDefaultText)
        {
            
            x_TextBoxToInit.Text = x_strDefaultText;
            // Selecting all on focus lets a box reached by tabbing be overwritten just by typing.
            x_TextBoxToInit.Enter += (sender, e) => { x_TextBoxToInit.SelectAll(); };
            // A mouse click after focus drops the selection; this reselects only while the text
            // still equals the default and is not already fully selected, so text the user has
            // typed can be clicked into normally.
            x_TextBoxToInit.Click += (sender, e) => { if ((x_TextBoxToInit.Text == x_strDefaultText) && (x_TextBoxToInit.SelectionLength != x_TextBoxToInit.Text.Length)) { x_TextBoxToInit.SelectAll(); } };
            // Enter moves focus to the next tab-stop control in the admin tab, going forward,
            // descending into nested containers and wrapping at the end, as the SelectNextControl
            // arguments set.
            x_TextBoxToInit.KeyDown += (object sender, KeyEventArgs x_Keys) => { if (x_Keys.KeyData == Keys.Enter) m_Main.m_TabPageAdmin.SelectNextControl(x_TextBoxToInit, true, true, true, true); };
        }
        /// <summary>
        /// Builds three grids: the top admin actions, the user group box and the table management
        /// group box; each grid takes a parameter list whose m_iIndex values place the actions on
        /// the created buttons.
        /// </summary>
        public void CreateButtons()
        {
            CreateButtonArea BtnPanelAdmin = new CreateButtonArea(m_Main.m_PanelBtnAdmin);
            // Top grid: buttons of 180 by 25 pixels, four per column, with 15 horizontal and 5
            // vertical padding.
            m_BtnPanelAdminTop = new CreateButtonArea(m_Main.m_PanelBtnAdmin);
            m_BtnPanelAdminTop.m_PaddingHorizontal = 15;
            m_BtnPanelAdminTop.m_PaddingVertical = 5;
            m_BtnPanelAdminTop.m_iWidthButton = 180;
            m_BtnPanelAdminTop.m_iHeightButton = 25;
            m_BtnPanelAdminTop.m_iBtnPerCol = 4;
            // The button count covers the highest m_iIndex in InitListAdminPanel, whose entries
            // run from 0 to 10, so 11 buttons.
            m_BtnPanelAdminTop.CreateButton(11);
            m_BtnPanelAdminTop.ChangeParameter(InitListAdminPanel());
            // The panel is resized to the size the grid computes, so all 11 buttons fit.
            m_Main.m_PanelBtnAdmin.Size = m_BtnPanelAdminTop.GetSize();
            BtnPanelAdmin = new CreateButtonArea(m_Main.m_GroupBoxUser);
            BtnPanelAdmin.m_PaddingHorizontal = 0;
            BtnPanelAdmin.m_PaddingVertical = 8;
            BtnPanelAdmin.m_iWidthButton = 120;
            BtnPanelAdmin.m_iBtnPerCol = 3;
            // Six buttons match the six entries, indexes 0 to 5, of InitListAdminPanelGBUser.
            BtnPanelAdmin.CreateButton(6);
            BtnPanelAdmin.ChangeParameter(InitListAdminPanelGBUser());
            // Create buttons in manage table
            BtnPanelAdmin = new CreateButtonArea(m_Main.m_GroupBoxManageTable);
            BtnPanelAdmin.m_PaddingHorizontal = 5;
            BtnPanelAdmin.m_PaddingVertical = 8;
            BtnPanelAdmin.m_iWidthButton = 120;
            BtnPanelAdmin.m_iBtnPerCol = 3;
            // Fifteen buttons match indexes 0 to 14 of InitListAdminPanelGBManageTable.
            BtnPanelAdmin.CreateButton(15);
            BtnPanelAdmin.ChangeParameter(InitListAdminPanelGBManageTable());
        }
        /// <summary>
        /// Create a new user 
        /// </summary>
        public void NewUser()
        {
            // Starts at Failed so the loop shows the register dialog at least once.
            Register.RegisterState regState = Register.RegisterState.Failed;
            // Reopens the dialog after each failed attempt; only a result other than Failed leaves
            // the loop.
            while (regState == Register.RegisterState.Failed)
            {
                regState = Register.Show(m_Main.m_DVPELEC);
            }
            switch (regState)
            {
                case Register.RegisterState.Sucess:
                    // Puts the new name in the username box, so the delete, modify and permission
                    // buttons act on this user next.
                    m_Main.m_TBUsernameGBUser.Text = Register.LastUserName;
                    DialogResult UserModPerm = MessageBox.Show(string.Format("User {0} has been added successfully\nDo you want to edit his permissions ?", Register.LastUserName), "New User", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (UserModPerm != DialogResult.Yes)
                        break;
                    // Passes the value just written to the text box, which is the registered name.
                    ModifyUserPermission(m_Main.m_TBUsernameGBUser.Text);
                    break;
                case Register.RegisterState.Failed:
                    break;
                case Register.RegisterState.Abort:
                    break;
            }
        }
        /// <summary>
        /// Delete the acctual user
        /// </summary>
        public void DeleteUser(string x_strUserToDelete)
        {
            // With OKCancel, anything other than OK, including closing the box, returns before any
            // request is sent.
            DialogResult dlgResult = MessageBox.Show(string.Format("Do you want to delete the user {0} ?", x_strUserToDelete), "Delete user", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dlgResult != DialogResult.OK)
                return;
            // Sent with write access; afterwards the username box goes back to its default label.
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteFromTable("Users", "Username=" + x_strUserToDelete), ManageDataBase.Access.Write);
            m_Main.m_TBUsernameGBUser.Text = "Username";

        }
        /// <summary>
        /// Modify the actual user
        /// </summary>
        public void ModifyUser(string x_strUserToModify)
        {
            // Checks that the username exists first, so the edit form opens only for a known user.
            if (m_Main.m_RequestSimplifier.FieldValueExists("Users", "Username", x_strUserToModify))
            {
                // The new form is stored in m_Main.m_FormAdd, replacing any earlier reference
                // there.
                m_Main.m_FormAdd = new AddInDataBase(m_Main.m_DVPELEC, "Users");
                m_Main.m_FormAdd.SetReadOnly(0);
                m_Main.m_FormAdd.ChangeMode(x_strUserToModify);
            }
            else
            {
                MessageBox.Show(string.Format("Username '{0}' not found in the database", x_strUserToModify), "Delete user", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Modify the actual user permissions
        /// </summary>
        public void ModifyUserPermission(string x_strUserToModify)
        {
            // Reads the full user row; exactly one row is required, so zero or several matches
            // fall through to the not-found message.
            DataTable UserData = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectAllInTable("Users", m_Main.m_RequestCreator.CreateCondition("Users", "Username", x_strUserToModify)), ManageDataBase.Access.Read);
            if (UserData.Rows.Count == 1)
            {
                Dictionary<string, bool> DicPermission = new Dictionary<string, bool>();
                // The GetColumn rows carry Field and Type columns; only columns of type tinyint(1)
                // are treated as permission flags.
                DataTable UserColumns = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.GetColumn("Users"), ManageDataBase.Access.Read);
                for (int iIndexCol = 0; iIndexCol < UserColumns.Rows.Count; iIndexCol++)
                {
                    // The type match ignores case. A flag starts checked only when the cell's
                    // string form equals true.ToString(), which is "True", so any other value
                    // starts unchecked.
                    if (UserColumns.Rows[iIndexCol]["Type"].ToString().ToUpper() == ("tinyint(1)".ToUpper()))
                        DicPermission.Add(UserColumns.Rows[iIndexCol]["Field"].ToString(), UserData.Rows[0][UserColumns.Rows[iIndexCol]["Field"].ToString()].ToString() == true.ToString());
                }
                // The dialog returns the checked names, or null when cancelled; null skips the
                // update entirely.
                string[] NewRight = CustomMessage.CheckListMessage.Show("User permission", string.Format("Set the permission for the user {0}\nThe permission will be updated when you'll press the button 'OK'", x_strUserToModify), DicPermission.Keys.ToArray(), DicPermission.Values.ToArray());
                if (NewRight != null)
                {
                    // Every permission is reset to false, then only the returned names are set to
                    // true, so unchecking a box clears that right. Example: keys A, B and C with A
                    // and C returned give A=1, B=0, C=1.
                    DicPermission = DicPermission.ToDictionary(x_Key => x_Key.Key, X_Value => false);
                    for (int iIndexRight = 0; iIndexRight < NewRight.Length; iIndexRight++)
                        DicPermission[NewRight[iIndexRight]] = true;
                    // Builds a "Field=1" or "Field=0" assignment for every flag, changed or not,
                    // and sends them all in one UpdateTable request.
                    NewRight = new string[DicPermission.Count];
                    string[] strKeys = DicPermission.Keys.ToArray();
                    for (int iIndexRight = 0; iIndexRight < strKeys.Length; iIndexRight++)
                        NewRight[iIndexRight] = string.Format("{0}={1}", strKeys[iIndexRight], DicPermission[strKeys[iIndexRight]] ? 1 : 0);
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("Users", NewRight, m_Main.m_RequestCreator.CreateCondition("Users", "Username", x_strUserToModify)), ManageDataBase.Access.Write);
                    MessageBox.Show(string.Format("{0}'s rights has been successfully updated", x_strUserToModify), "User permission", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show(string.Format("Username '{0}' not found in the database", x_strUserToModify), "Delete user", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// All button for the user manage
        /// </summary>
        public List<MainForm.STParamsButton> InitListAdminPanelGBUser()
        {
            List<MainForm.STParamsButton> ListBtn = new List<MainForm.STParamsButton>();
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { NewUser(); }, m_bEnable = true, m_iIndex = 0, m_strBtnText = "Add user" });
            // Opens the Users table with a double-click action that copies the selected key into
            // the username box.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ShowTable("Users", InitActionUserList()); }, m_bEnable = true, m_iIndex = 1, m_strBtnText = "View users" });
            // Hidden and disabled, this entry leaves an empty slot at index 2 of the
            // three-per-column grid.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { }, m_bEnable = false, m_iIndex = 2, m_strBtnText = "Hidden btn", m_bHide = true });
            // The delete, modify and permission buttons all act on whatever the username box holds
            // at the moment of the click.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { DeleteUser(m_Main.m_TBUsernameGBUser.Text); }, m_bEnable = true, m_iIndex = 3, m_strBtnText = "Delete users" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ModifyUser(m_Main.m_TBUsernameGBUser.Text); }, m_bEnable = true, m_iIndex = 4, m_strBtnText = "Modify user" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ModifyUserPermission(m_Main.m_TBUsernameGBUser.Text); }, m_bEnable = true, m_iIndex = 5, m_strBtnText = "Permission user" });
            return ListBtn;
        }
        public ActionSQlList InitActionUserList()
        {
            // A double-click copies the viewer's selected primary key into the username box, or an
            // empty string when no viewer is referenced, and then closes the viewer.
            return new ActionSQlList() { m_ActDClickSqlList = () => { m_Main.m_TBUsernameGBUser.Text = m_Main.m_FormTableViewer?.m_strPrimaryKeySelected ?? ""; m_Main.m_FormTableViewer?.Close(); } };
        }
        /// <summary>
        /// Display a table in the database
        /// </summary>
        /// <param name="x_strTable"></param>
        public void ShowTable(string x_strTable)
        {
            // Default list actions: a double-click deletes the selected row and a Shift
            // double-click reloads the data, both through m_Main.m_FormTableViewer at click time.
            ShowTable(x_strTable, new ActionSQlList() { m_ActDClickSqlList = () => { m_Main.m_FormTableViewer.DeleteRow(); }, m_ActDClickShiftSqlList = () => { m_Main.m_FormTableViewer.RefreshData(); } });
        }
        public void ShowTable(string x_strTable, ActionSQlList x_ActionOnList)
        {
            // Utils.CheckTable gates the viewer; when it returns false, nothing opens.
            if (Utils.CheckTable(x_strTable))
            {
                // The new viewer replaces m_Main.m_FormTableViewer, which the action lambdas read
                // only when they run.
                m_Main.m_FormTableViewer = new TableViewer(m_Main.m_DVPELEC, x_strTable, x_ActionOnList);
            }
        }
        public void ShowColumnInfo(string x_strTable)
        {
            if (Utils.CheckTable(x_strTable))
            {
                // Shows the table's column listing; a double-click deletes the Field of the
                // selected row and, if that succeeds, closes and reopens this view so the list
                // reflects the change.
                m_Main.m_FormTableViewer = new TableViewer(m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.GetColumn(x_strTable), ManageDataBase.Access.Read), new ActionSQlList() { m_ActDClickSqlList = () => { if (DeleteField(x_strTable, m_Main.m_FormTableViewer.GetData("Field"))) { m_Main.m_FormTableViewer?.Close(); ShowColumnInfo(x_strTable); } } });
                m_Main.m_FormTableViewer.m_strInfo = "Double click to delete a field";
            }
        }
        public void ShowColumnRelation(string x_strTable)
        {
            if (Utils.CheckTable(x_strTable))
            {
                // After a relation is deleted, the viewer is rebuilt so the removed constraint no
                // longer appears. The list's actions use this viewer, as a details window opened
                // from it takes m_FormTableViewer.
                TableViewer l_RelationViewer = null;
                // A double-click opens the constraint details; a Shift double-click deletes the
                // constraint and, on success, closes and rebuilds this view.
                l_RelationViewer = m_Main.m_FormTableViewer = new TableViewer(m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.GetInfoRelation(x_strTable), ManageDataBase.Access.Read), new ActionSQlList() { m_ActDClickSqlList = () => { ShowRelationInfos(l_RelationViewer.GetData("Key_name")); }, m_ActDClickShiftSqlList = () => { if (DeleteRelation(x_strTable, l_RelationViewer.GetData("Key_name"))) { l_RelationViewer.Close(); ShowColumnRelation(x_strTable); } } });
                m_Main.m_FormTableViewer.m_strInfo = "Double click to show constraint details (do not works with primary key)\nShift click to delete a constraint";
            }
        }
        public void ShowRelationInfos(string x_strRelationName)
        {
            // The details query takes the constraint name alone; an empty result shows the
            // not-found error instead of a viewer.
            DataTable RelationInfo = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.GetDetailsFK(x_strRelationName), ManageDataBase.Access.Read);
            if (RelationInfo.Rows.Count > 0)
            {
                // The details viewer gets an action set with none assigned.
                m_Main.m_FormTableViewer = new TableViewer(RelationInfo, new ActionSQlList());
            }
            else
            {
                MessageBox.Show(string.Format("Relation '{0}' not found", x_strRelationName), "Relation info", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Create a new field
        /// </summary>
        /// <param name="x_bCreateDataTable">If true create a new data table</param>
        public bool CreateNewField(string x_strTable, bool x_bCreateDataTable)
        {
            // Tracks cancellation through every prompt; the method returns its negation.
            bool bCancelled = false;
            // When a new table is being created its name is not in the database yet, so CheckTable
            // is skipped.
            if (!x_bCreateDataTable)
                if (!Utils.CheckTable(x_strTable))
                    bCancelled = true;
            if (!bCancelled)
            {
                // Clones the type list because the chosen entry may get a length suffix appended,
                // which must not alter Global.MySQLDataType.
                string[] strListDataType = (string[])Global.MySQLDataType.Clone();
                string strFieldName = "FieldName";
                string strDefaultValue = "NULL";
                bool bValueNull = false;
                int iIndexDataType = -1;
                bCancelled = false;
                // Returns the chosen index, or -1 on cancel.
                iIndexDataType = CustomMessage.ListMessage.Show("MySqlType", "Please select a type for the new field\nMore info in MySQL.com", strListDataType, MessageBoxIcon.Question);
                if (iIndexDataType != -1)
                {
                    // Check if the type need a length
                    if (Global.MySQLDataTypeLength.ContainsKey(strListDataType[iIndexDataType]))
                    {
                        strListDataType[iIndexDataType] = strListDataType[iIndexDataType] + string.Format("({0})", Utils.StringToInt(string.Concat(CustomMessage.InputMessage.Show(string.Format("Please define a length\n{0}", Global.MySQLDataTypeLength[strListDataType[iIndexDataType]]), "1", true))));
                    }
                    strFieldName = string.Concat(CustomMessage.InputMessage.Show("Please enter the field name you want", strFieldName, false));
                    // An empty field name cancels.
                    if (strFieldName != "")
                    {
                        if (!x_bCreateDataTable)
                        {
                            // The duplicate check uses the cached Global.DataTableField, so it
                            // reflects the last InitGlobalObject refresh; a new table is skipped
                            // here because it has no entry yet.
                            if (Global.DataTableField[x_strTable].Contains(strFieldName))
                            {
                                bCancelled = true;
                                MessageBox.Show(string.Format("The field '{0}' already exist in the table", strFieldName), "new Field", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        if (!bCancelled)
                        {
                            // The default value prompt starts at "NULL"; an empty answer skips the
                            // NULL question and leaves bValueNull false.
                            strDefaultValue = string.Concat(CustomMessage.InputMessage.Show("Please enter the default value you want\nSet 'NULL' if you want it as NULL", strDefaultValue, false));
                            if (strDefaultValue != "")
                            {
                                // Yes allows NULL, No forbids it, and Cancel or closing the box
                                // aborts.
                                switch (MessageBox.Show("Allow NULL value ?", "New field", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                                {
                                    case DialogResult.Yes:
                                        bValueNull = true;
                                        break;
                                    case DialogResult.No:
                                        bValueNull = false;
                                        break;
                                    default:
                                        bCancelled = true;
                                        break;
                                }
                            }
                            if (!bCancelled)
                            {
                                // Final summary of every choice; only Yes goes on to send the
                                // request.
                                DialogResult VerifValue = MessageBox.Show(string.Format("Do you want to add a new field : '{0}' to the table '{1}' as type", strFieldName, x_strTable) + string.Format(" '{0}' with default value = '{1}'", strListDataType[iIndexDataType], strDefaultValue) + string.Format(" and NULL values {0}", bValueNull ? "allowed" : "forbidden"), "new Field", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                switch (VerifValue)
                                {
                                    case DialogResult.Yes: // Execute the request
                                        break;
                                    default:
                                        bCancelled = true;
                                        break; // Do nothing for the others values
                                }
                            }
                        }
                    }
                    else
                    {
                        bCancelled = true;
                    }
                }
                else
                {
                    bCancelled = true;
                }
                if (!bCancelled)
                {
                    if (x_bCreateDataTable)
                    {
                        // The text "NULL" is passed to the request creator as "VOID"; any other
                        // default is passed as typed.
                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.NewTable(x_strTable, strFieldName, strListDataType[iIndexDataType], bValueNull, (strDefaultValue == "NULL") ? "VOID" : strDefaultValue), ManageDataBase.Access.Write);
                        // The new table becomes the current table in the table text box.
                        m_Main.m_TBTableGBTable.Text =  x_strTable;
                        MessageBox.Show(string.Format("Table '{0}' successfully added", x_strTable), "Add table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.NewField(x_strTable, strFieldName, strListDataType[iIndexDataType], bValueNull, (strDefaultValue == "NULL") ? "VOID" : strDefaultValue), ManageDataBase.Access.Write);
                        MessageBox.Show(string.Format("Field '{0}' successfully added to the table '{1}'", strFieldName, x_strTable), "Add field", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // Reloads the cached table and field data so later duplicate checks see the
                    // new field or table.
                    Global.InitGlobalObject(m_Main.m_DVPELEC);
                }
            }
           return !bCancelled;
        }
        /// <summary>
        /// Delete a field
        /// </summary>
        public bool DeleteField(string x_strTable, string x_strField)
        {
            bool bReturned = false;
            // CheckField gates the prompt; when it fails the method returns false without sending
            // a request.
            if (Utils.CheckField(x_strTable, x_strField))
            {
                DialogResult DlgRes = MessageBox.Show(string.Format("Do you want to remove the field '{0}' from the table '{1}' ?", x_strField, x_strTable), "Remove field", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DlgRes != DialogResult.Yes)
                    return bReturned;
                m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteField(x_strTable, x_strField), ManageDataBase.Access.Write);
                bReturned = true; // Something done
                Global.InitGlobalObject(m_Main.m_DVPELEC); // Reset global variables
                MessageBox.Show(string.Format("Field {0} has been deleted from {1}", x_strField, x_strTable), "Remove field", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return bReturned;
        }
        /// <summary>
        /// Get a table from a list
        /// </summary>
        /// <param name="x_strDefaultTable">Return this table if no table has been selected</param>
        /// <returns></returns>
        public string GetTable(string x_strDefaultTable)
        {
            // The first column of each result row is taken as a table name.
            DataTable Table = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.GetTable(), ManageDataBase.Access.Read);
            string[] strTables = new string[Table.Rows.Count];
            int iSelected = -1;
            for (int iIndexTable = 0; iIndexTable < strTables.Length; iIndexTable++)
            {
                strTables[iIndexTable] = Table.Rows[iIndexTable][0].ToString();
            }
            iSelected = CustomMessage.ListMessage.Show("Tables", "All tables found in the database", strTables, MessageBoxIcon.Question);
            // Cancel returns the caller's default: the Get table button passes the current box
            // text so cancelling leaves it unchanged, and CreateRelation passes null so it can
            // detect the cancel.
            return (iSelected == -1) ? x_strDefaultTable : strTables[iSelected];
        }
        /// <summary>
        /// Create a echanical relation between two tables
        /// </summary>
        /// <param name="x_strTable"></param>
        public void CreateRelation(string x_strTable)
        {
            // Filled one step at a time; a null at any step, from a cancelled field or table pick,
            // ends the method without a message.
            Association association = new Association();
            association.TableName1 = x_strTable;
            if (Utils.CheckTable(association.TableName1))
            {
                association.Field1 = Utils.GetField(association.TableName1, m_Main.m_DVPELEC);
                if (association.Field1 != null)
                {
                    association.TableName2 = GetTable(null);
                    if (association.TableName2 != null)
                    {
                        association.Field2 = Utils.GetField(association.TableName2, m_Main.m_DVPELEC);
                        if (association.Field2 != null)
                        {
                            DialogResult DlgRes = MessageBox.Show(string.Format("Do you want to create the relation between\n'{0}' from '{1}'\n'{2}' from '{3}'", association.Field1, association.TableName1, association.Field2, association.TableName2), "New relation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (DlgRes != DialogResult.Yes)
                                return;
                            // Sends a foreign key request built from both table and field pairs.
                            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.AddForeignKey(association), ManageDataBase.Access.Write);
                            MessageBox.Show("New relation has been created", "New relation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Delete a relation
        /// </summary>
        /// <param name="x_strTable"></param>
        /// <param name="x_strRelation"></param>
        /// <returns></returns>
        public bool DeleteRelation(string x_strTable, string x_strRelation)
        {
            bool bReturned = false;
            // Returns true only after the delete request is sent, which lets ShowColumnRelation
            // rebuild its viewer; this method does not call Global.InitGlobalObject.
            DialogResult DlgRes = MessageBox.Show(string.Format("Do you want to delete the relation '{0}' from the table {1}?", x_strRelation, x_strTable), "Delete relation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (DlgRes != DialogResult.Yes)
                return bReturned;
            m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteForeignKey(x_strTable, x_strRelation), ManageDataBase.Access.Write);
            bReturned = true;
            return bReturned;
        }
        /// <summary>
        /// Add a table in the database
        /// </summary>
        public void AddTable()
        {
            // Offers "TableName" as the starting text; an empty answer does nothing.
            string strTableName = string.Concat(CustomMessage.InputMessage.Show("Please enter the name of the new table", "TableName", false));
            if (strTableName != "")
            {
                // The existence check uses the keys of the cached Global.DataTableField.
                if (Global.DataTableField.ContainsKey(strTableName))
                {
                    MessageBox.Show("This table already exists\nCan't create it", "New table", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // A table is created together with its first field, so creation goes through
                    // CreateNewField with the create-table flag set.
                    CreateNewField(strTableName, true);

                }
            }
        }
        /// <summary>
        /// Remove a table from the database
        /// </summary>
        /// <param name="x_strTable"></param>
        public void RemoveTable(string x_strTable)
        {
            if (Utils.CheckTable(x_strTable))
            {
                // Yes drops the table, No clears its rows, and Cancel does nothing.
                switch (MessageBox.Show(string.Format("Do you want to delete the table '{0}' (yes)\nOr clear all the table '{1}' (no)\nYou can also cancel?", x_strTable, x_strTable), "Delete table", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.DeleteTable(x_strTable), ManageDataBase.Access.Write);
                        Global.InitGlobalObject(m_Main.m_DVPELEC); // Reset global variables
                        // The table box goes back to its default label because the table no longer
                        // exists.
                        m_Main.m_TBTableGBTable.Text = "Table";
                        MessageBox.Show(string.Format("Table '{0}' deleted", x_strTable), "Delete Table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case DialogResult.No:
                        // Clearing keeps the schema, so Global is not reloaded here.
                        m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.ClearTable(x_strTable), ManageDataBase.Access.Write);
                        MessageBox.Show(string.Format("Table '{0}' cleaned", x_strTable), "Clean Table", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                }
            }
        }
        /// <summary>
        /// Set a field as Auto Increment
        /// </summary>
        /// <param name="x_strTable"></param>
        public void SetAutoIncrement(string x_strTable)
        {
            if (Utils.CheckTable(x_strTable))
            {
                // The user picks a field; null means the pick was cancelled.
                string strField = Utils.GetField(x_strTable, m_Main.m_DVPELEC);
                if (strField != null)
                {
                    DialogResult AIField = MessageBox.Show(string.Format("Do you want to set the field '{0}' in the table {1} as AUTO INCREMENT ?", strField, x_strTable), "AI Field", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (AIField != DialogResult.Yes)
                        return;
                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SetAutoIncrement(x_strTable, strField), ManageDataBase.Access.Write);
                }
            }
        }
        /// <summary>
        /// Export a table as a MYSQL file
        /// </summary>
        /// <param name="x_strTableToExport"></param>
        public void ExportTable(List<string> x_strTableToExport)
        {
            // A null list means export the whole database; an empty list means nothing was
            // selected, and then no folder dialog opens.
            FolderBrowserDialog FBDlg = new FolderBrowserDialog();
            DialogResult Result = DialogResult.None;
            string strPathFolder = "";
            bool bExport = false;
            if (x_strTableToExport == null)
            {
                bExport = true;
            }
            else
            {
                if (x_strTableToExport.Count > 0)
                {
                    bExport = true;
                }
            }
            if(bExport)
            {
                bExport = false;
                Result = FBDlg.ShowDialog();
                // Both OK and Yes count as acceptance; the chosen folder must also exist before
                // anything is exported.
                if (Result == DialogResult.OK || Result == DialogResult.Yes)
                {
                    strPathFolder = FBDlg.SelectedPath;
                    if (Directory.Exists(strPathFolder))
                    {
                        bExport = true;
                    }
                }
            }
            if (bExport)
            {
                // The list, or null for everything, is passed to ExportFile as received.
                m_Main.m_DVPELEC.ExportFile(strPathFolder, x_strTableToExport);
            }
        }
        /// <summary>
        /// Import a table as a MYSQL file
        /// </summary>
        public void ImportTable()
        {
            OpenFileDialog OPDlg = new OpenFileDialog();
            string strFile = "";
            // The filter lists only .sql files; the confirmation below still checks the extension
            // and adds a warning when it is not .SQL.
            OPDlg.Filter = "Fichier SQL|*.sql";
            if (OPDlg.ShowDialog() == DialogResult.OK)
            {
                strFile = OPDlg.FileName;
                DialogResult Valid = MessageBox.Show(string.Format("Do you want to import the file\n'{0}' to the database ?{1}", strFile, (Path.GetExtension(strFile).ToUpper() == ".SQL") ? "" : "\nBe careful this is not a SQL file an error might occur"), "Import file", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (Valid != DialogResult.Yes)
                    return;
                // Existence is checked again after the confirmation.
                if (File.Exists(strFile))
                {
                    // Global is reloaded only when ImportFile reports success.
                    if (m_Main.m_DVPELEC.ImportFile(strFile))
                    {
                        Global.InitGlobalObject(m_Main.m_DVPELEC); // Reset all global variables
                    }
                }
                else
                {
                    MessageBox.Show("File not found", "Error 404", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Select one or multiple table
        /// </summary>
        /// <returns></returns>
        public List<string> SelectTable()
        {
            DataTable dtTable = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.GetTable(), ManageDataBase.Access.Read);
            string[] strTable = new string[dtTable.Rows.Count];
            for (int iIndexTable = 0; iIndexTable < strTable.Length; iIndexTable++)
            {
                strTable[iIndexTable] = dtTable.Rows[iIndexTable][0].ToString();
            }
            // Returns the checked names or null; null becomes an empty list, which ExportTable
            // treats as nothing to export rather than as the whole database.
            string[] strTableToExport = CustomMessage.CheckListMessage.Show("Tables", "All tables found in the database\nPlease select the table to export", strTable, true);
            if (strTableToExport == null)
                return new List<string>();
            return strTableToExport.ToList();
        }
        /// <summary>
        /// Get the list of all the buttons for the group box
        /// </summary>
        /// <returns></returns>
        public List<MainForm.STParamsButton> InitListAdminPanelGBManageTable()
        {
            List<MainForm.STParamsButton> ListBtn = new List<MainForm.STParamsButton>();
            // Every table button reads the table text box at the moment it is clicked.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ShowTable(m_Main.m_TBTableGBTable.Text); }, m_bEnable = true, m_iIndex = 0, m_strBtnText = "Table View" });
            // Opens the add form for the table only when CheckTable passes.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { if (Utils.CheckTable(m_Main.m_TBTableGBTable.Text)) m_Main.m_FormAdd = new AddInDataBase(m_Main.m_DVPELEC, m_Main.m_TBTableGBTable.Text); }, m_bEnable = true, m_iIndex = 1, m_strBtnText = "Add in table" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => {  }, m_bEnable = false, m_iIndex = 2, m_strBtnText = "Hidden btn", m_bHide = true });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { CreateNewField(m_Main.m_TBTableGBTable.Text, false); }, m_bEnable = true, m_iIndex = 3, m_strBtnText = "New field" });
            // Opens the database admin web page through Utils.OpenFile, then shows a message with
            // login details.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { Utils.OpenFile("http://dbhost.example/phpMyAdmin/index.php"); CustomMessage.MessageDetails.Show("LogIn", "Username : <DB_ADMIN_USER>\nPassword : <DB_ADMIN_PASSWORD>\nPort : dbserver.example", new string[] { "<DB_ADMIN_USER>", "<DB_ADMIN_PASSWORD>", "http://dbhost.example/phpMyAdmin/index.php" }, MessageBoxIcon.Information, false); }, m_bEnable = true, m_iIndex = 4, m_strBtnText = "PhpMyAdmin" });
            // Writes back the chosen table, or the old text when the pick is cancelled.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { m_Main.m_TBTableGBTable.Text = GetTable(m_Main.m_TBTableGBTable.Text); }, m_bEnable = true, m_iIndex = 5, m_strBtnText = "Get table" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ShowColumnInfo(m_Main.m_TBTableGBTable.Text); }, m_bEnable = true, m_iIndex = 6, m_strBtnText = "Get columns info" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ShowColumnRelation(m_Main.m_TBTableGBTable.Text); }, m_bEnable = true, m_iIndex = 7, m_strBtnText = "Get columns relations" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { CreateRelation(m_Main.m_TBTableGBTable.Text); }, m_bEnable = true, m_iIndex = 8, m_strBtnText = "Create relation" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { AddTable(); }, m_bEnable = true, m_iIndex = 9, m_strBtnText = "Add table" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { RemoveTable(m_Main.m_TBTableGBTable.Text); }, m_bEnable = true, m_iIndex = 10, m_strBtnText = "Delete table" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { SetAutoIncrement(m_Main.m_TBTableGBTable.Text); }, m_bEnable = true, m_iIndex = 11, m_strBtnText = "Set Auto Increment" });
            // null exports everything; the next button passes the selected list instead.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ExportTable(null); }, m_bEnable = true, m_iIndex = 12, m_strBtnText = "Export database" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ExportTable(SelectTable()); }, m_bEnable = true, m_iIndex = 13, m_strBtnText = "Export tables" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ImportTable(); }, m_bEnable = true, m_iIndex = 14, m_strBtnText = "Import table" });
            return ListBtn;
        }
        /// <summary>
        /// Switch the state of the debug mode
        /// </summary>
        public void ToggleDebugMode()
        {
            // Flips the global flag, then updates the same button's color and label so both match
            // the new state.
            Global.DebugMode = !Global.DebugMode;
            m_BtnPanelAdminTop.ChangeColor(m_iIndexButtonToggleDebug, Global.DebugMode ? Color.Green : Color.Red);
            m_BtnPanelAdminTop.ChangeText(m_iIndexButtonToggleDebug, string.Format("Debug Mode : [{0}]", Global.DebugMode));
            MessageBox.Show(string.Format("Debug mode : {0}", Global.DebugMode ? "On" : "Off"), "Admin info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Switch the state of the auto refresh mode
        /// </summary>
        public void ToggleAutoRefreshMode()
        {
            // Same pattern as the debug toggle, applied to the auto-refresh flag and its button.
            Global.AutoRefresh = !Global.AutoRefresh;
            m_BtnPanelAdminTop.ChangeColor(m_iIndexButtonToggleAutoRefresh, Global.AutoRefresh ? Color.Green : Color.Red);
            m_BtnPanelAdminTop.ChangeText(m_iIndexButtonToggleAutoRefresh, string.Format("Auto refresh : [{0}]", Global.AutoRefresh));
            MessageBox.Show(string.Format("Auto refresh mode : {0}", Global.AutoRefresh ? "On" : "Off"), "Admin info", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Move the case files (and path)
        /// </summary>
        public void DeplaceCase()
        {
            FolderBrowserDialog FBDlg = new FolderBrowserDialog();
            string strPathSource = "";
            string strPathDestination = "";
            bool bValid = false;
            bool bDeplaceCase = false;
            string strNewPath = "";
            string[] strCurrentPath;
            int iCaseUpdated = 0;
            DialogResult DlgRes;
            DataTable DTLoc;
            // Only Yes starts the process; No or Cancel leave bValid false, and the method only
            // resets the cursor.
            if (MessageBox.Show("Do you want to deplace the case path ?\nIt will update also all the database and may take a while", "Admin case", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MessageBox.Show("Please select the folder to deplace", "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The folder prompt repeats while the user answers No to the confirmation; Yes
                // continues and Cancel ends the chain. The folder dialog's own result is not
                // checked, so cancelling it keeps the previously selected path.
                do
                {
                    FBDlg.ShowDialog();
                    strPathSource = FBDlg.SelectedPath;
                    DlgRes = MessageBox.Show(string.Format("Folder to deplace is : '{0}'", strPathSource), "Admin case", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                while (DlgRes == DialogResult.No);
                // DlgRes carries through the steps: Cancel on the source skips the destination
                // prompt, and the check after it fails too.
                if (DlgRes == DialogResult.Yes)
                {
                    MessageBox.Show("Please select the destination folder", "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    do
                    {
                        FBDlg.ShowDialog();
                        strPathDestination = FBDlg.SelectedPath;
                        DlgRes = MessageBox.Show(string.Format("Destination folder is : '{0}'", strPathDestination), "Admin case", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    } while (DlgRes == DialogResult.No);
                }
                if (DlgRes == DialogResult.Yes)
                {
                    DlgRes = MessageBox.Show(string.Format("Do you want to deplace ALL files\nfrom '{0}'\nto'{1}'\nand update the case path in the datatable ?\nPlease close all exlorer windows/files that might be deplaced", strPathSource, strPathDestination), "Admin case", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (DlgRes == DialogResult.Yes)
                        bValid = true;
                }
            }
            if (bValid)
            {
                // Both folders must exist before anything is moved.
                if (Directory.Exists(strPathSource) && Directory.Exists(strPathDestination))
                {
                    // Shows a wait cursor during the move and the database update; DefaultCursor
                    // at the end restores the normal cursor.
                    Utils.WaitCursor();
                    if (Utils.MoveDirectory(strPathSource, strPathDestination))
                    {
                        // Reads Case and Path for every case row, so paths under the moved folder
                        // can be rewritten.
                        DTLoc = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("Case", new string[] { "Case", "Path" }), ManageDataBase.Access.Read);
                        Utils.WaitCursor();
                        for (int iIndexPath = 0; iIndexPath < DTLoc.Rows.Count; iIndexPath++)
                        {
                            // Rebuilds the path one segment at a time. Whenever the accumulated
                            // prefix equals the source folder, ignoring case and trailing
                            // backslashes, the prefix is replaced by the destination. Example:
                            // source C:\A, destination D:\B and path C:\A\x.pdf give D:\B\x.pdf.
                            strCurrentPath = DTLoc.Rows[iIndexPath]["Path"].ToString().Split('\\');
                            strNewPath = "";
                            bDeplaceCase = false;
                            for (int iIndexC = 0; iIndexC < strCurrentPath.Length; iIndexC++)
                            {
                                strNewPath = strNewPath + strCurrentPath[iIndexC] + "\\";
                                if (strNewPath.TrimEnd('\\').ToUpper() == strPathSource.TrimEnd('\\').ToUpper())
                                {
                                    bDeplaceCase = true;
                                    strNewPath = strPathDestination + "\\";
                                }
                            }
                            // Removes the trailing separator that each appended segment added.
                            strNewPath = strNewPath.TrimEnd('\\');
                            if (bDeplaceCase)
                            {
                                // A row is updated and counted only when the rewritten path points
                                // at an existing file at the new location.
                                if (File.Exists(strNewPath))
                                {
                                    m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.UpdateTable("Case", new string[] { string.Format("Path={0}", strNewPath) }, m_Main.m_RequestCreator.CreateCondition("Case", "Case", DTLoc.Rows[iIndexPath]["Case"].ToString())), ManageDataBase.Access.Write);
                                    iCaseUpdated++;
                                }
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("Error while deplacing files", "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("Folder not found", "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Shown whenever the confirmations were accepted, including after a move or folder
            // error, with the number of rows updated.
            if (bValid)
                MessageBox.Show(string.Format("Done\n{0} case updated", iCaseUpdated), "Admin case", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Runs on every path through the method, including when no wait cursor was set.
            Utils.DefaultCursor();
        }
        /// <summary>
        /// Get the list of all the buttons for the global admin kit
        /// </summary>
        /// <returns></returns>
        public List<MainForm.STParamsButton> InitListAdminPanel()
        {
            List<MainForm.STParamsButton> ListBtn = new List<MainForm.STParamsButton>();
            // Each refresh button calls another tab's refresh action and then reports Done.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { m_Main.m_ActTabPN.ActionOnRefreshPN(MPNCopyMODE.None, ""); MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information); }, m_bEnable = true, m_iIndex = 0, m_strBtnText = "Update ECAD status" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { m_Main.m_ActTabMPN.ActionOnRefreshMPN(); MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information); }, m_bEnable = true, m_iIndex = 1, m_strBtnText = "Update purch&&qual status" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { m_Main.m_ActPNDetails.ActionOnModifyPartNumberAssembly(); MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information); }, m_bEnable = true, m_iIndex = 2, m_strBtnText = "Update Multi-source status" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { m_Main.m_ActTabCase.ActionOnRefreshCase(); MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information); }, m_bEnable = true, m_iIndex = 3, m_strBtnText = "Update PCB_FootPrint [table : PN]" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { m_Main.m_ActTabPCBA.ActionOnRefreshPCBA(); MessageBox.Show("Done", "Admin", MessageBoxButtons.OK, MessageBoxIcon.Information); }, m_bEnable = true, m_iIndex = 4, m_strBtnText = "Show Arch. and unprot. PCBA" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ShowTable("Log"); }, m_bEnable = true, m_iIndex = 5, m_strBtnText = "Log" });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ShowTable("LogStock"); }, m_bEnable = true, m_iIndex = 6, m_strBtnText = "Log stock" });
            // The label shows the flag's state when the list is built; ToggleDebugMode later
            // rewrites it in the same format.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ToggleDebugMode(); }, m_bEnable = true, m_iIndex = m_iIndexButtonToggleDebug, m_strBtnText = string.Format("Debug Mode : [{0}]", Global.DebugMode) });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { ToggleAutoRefreshMode(); }, m_bEnable = true, m_iIndex = m_iIndexButtonToggleAutoRefresh, m_strBtnText = string.Format("Auto refresh : [{0}]", Global.AutoRefresh) });
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { DeplaceCase(); }, m_bEnable = true, m_iIndex = 9, m_strBtnText = "Deplace case path" });
            // Reloads the main form parameters first, then rebuilds the global cached data from
            // the database.
            ListBtn.Add(new MainForm.STParamsButton() { m_ActButton = () => { m_Main.GetParams(); Global.InitGlobalObject(m_Main.m_DVPELEC); }, m_bEnable = true, m_iIndex = 10, m_strBtnText = "Refresh params+Global" });
            return ListBtn;
        }
    }
}
