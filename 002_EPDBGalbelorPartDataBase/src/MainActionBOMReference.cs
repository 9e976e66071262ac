/*
 * Opens an edit form for one BOM reference row and wires up its validation, its "Not Mounted"
 * toggle, a multi-field modify button and two restore buttons. ModifyReference builds the form and
 * stores it in the shared m_Main.m_FormAdd field. CheckSCPN and the button actions later read and
 * write that same field, so they act on whichever form it holds when they run. Both restore
 * buttons go through SetBackPNProperties, which copies the part number's properties from the
 * PartNumber table into the form and sends it to the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace EPDB_GalbelorPartDataBase
{
    public class MainActionBOMReference
    {
        private MainForm m_Main;

        /*******************************    Init    ********************************/
        public MainActionBOMReference(MainForm x_Main) { m_Main = x_Main; }




        /*******************************    Modify Ref   ********************************/
        public void ModifyReference(string x_strBOMID)
        {
            // Nothing opens unless the BOM ID already exists in the BOM table, so an empty or
            // stale selection lands in the error branch.
            if(m_Main.m_RequestSimplifier.FieldValueExists("BOM", "BOM ID", x_strBOMID))
            {
                string l_strValue = m_Main.m_RequestSimplifier.DataBOM(x_strBOMID, "Value");
                bool l_bNoMountedPN = false;
                // A reference stored as "NC" no longer holds its real value, so the part number's
                // own Value is fetched instead. For example, a BOM row "NC" on a PN whose Value is
                // "10k" gives l_strValue "10k" and starts the checkbox checked.
                if (l_strValue == "NC")
                {
                    l_strValue = m_Main.m_RequestSimplifier.DataPartNumber(m_Main.m_RequestSimplifier.DataBOM(x_strBOMID, "Part Number"), "Value");
                    l_bNoMountedPN = true;
                }
                m_Main.m_FormAdd = new AddInDataBase(m_Main.m_DVPELEC, m_Main.m_Params.InsertBOMReference);

                // ChangeMode loads the row for this BOM ID, so the Value read just below is the
                // stored one.
                m_Main.m_FormAdd.ChangeMode(x_strBOMID);
                m_Main.m_FormAdd.m_FuncAdditionalCondition = CheckSCPN;
                // SC_PN is editable only when Value is "SC". Comparing both sides upper-cased
                // means "sc" or "Sc" match too.
                m_Main.m_FormAdd.EnableTB("BOM", "SC_PN", m_Main.m_FormAdd.GetValue("BOM", "Value").ToUpper() == "SC".ToUpper());
                // Any save through this form marks the row as modified. SetBackPNProperties is the
                // path that sets it back to "0".
                m_Main.m_FormAdd.SetValue("BOM", "Modified", "1");
                // Checking the box writes "NC" into Value. Unchecking restores l_strValue, which
                // is the part number's value when the row started as "NC" and the stored BOM value
                // otherwise.
                m_Main.m_FormAdd.AddCheckBox("Not Mounted", l_bNoMountedPN,
                    () =>
                    {
                        m_Main.m_FormAdd.SetValue("BOM", "Value", "NC");
                    },
                    () =>
                    {
                        m_Main.m_FormAdd.SetValue("BOM", "Value", l_strValue);
                    });
                m_Main.m_FormAdd.AddButtonMultiModify("Reference", new string[,]
                {
                    { "BOM", "Part Number" },
                    { "BOM", "PCB" },
                    { "BOM", "SC_PN" }
                });
                m_Main.m_FormAdd.AddButtonArea(2, 1, 150, InitListAddedButtonBOMReference());
                // Kept in a local so the close handler tests the form built here, even if
                // m_Main.m_FormAdd is replaced by another form before this one closes.
                AddInDataBase l_FormAdd = m_Main.m_FormAdd;
                m_Main.m_FormAdd.m_ActClosed = () =>
                {
                    if (l_FormAdd.m_bHasBeenSentToDB)
                    {
                        // The PCBA details form may not be open, hence the null-conditional call.
                        m_Main.m_FormPCBADetails?.RefreshLists();
                    }
                };
            }
            else
            {
                MessageBox.Show("BOM reference not found, please select a row in the list", "Modify reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public bool CheckSCPN()
        {
            // Starts true, so a value other than "SC" always passes.
            bool l_bCheckOk = true;
            if(m_Main.m_FormAdd.GetValue("BOM", "Value").ToUpper() == "SC".ToUpper())
            {
                // With Value "SC", the check fails unless SC_PN names an existing part number. The
                // user is told why before false is returned.
                if (m_Main.m_RequestSimplifier.PNExist(m_Main.m_FormAdd.GetValue("BOM", "SC_PN")) == false)
                {
                    l_bCheckOk = false;
                    MessageBox.Show("The short circuit PN is not existing in the PartNumber table\nPlease set an existing PN", 
                        "Wrong SC_PN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // For any other value SC_PN is cleared, so a leftover short-circuit PN is not kept
                // once Value stops being "SC".
                m_Main.m_FormAdd.SetValue("BOM", "SC_PN", "");
            }
            return l_bCheckOk;
        }

        public void SetBackPNProperties()    // The function modify back the :
                                            // short desccription, the value, the PCB_Footprint and the ALT_Symbols
                                            // from the Data PN back to the BOM
        {
            // The lookup uses the Part Number currently in the form, which can differ from the
            // stored one if the user has edited it.
            string l_strPN = m_Main.m_FormAdd.GetValue("BOM", "Part Number");
            DataTable l_DataTBL = m_Main.m_DVPELEC.SendRequest(m_Main.m_RequestCreator.SelectInTable("PartNumber",
                new string[] { "Short Description", "Value", "PCB_Footprint", "ALT_SYMBOLS" },
                m_Main.m_RequestCreator.CreateCondition("PartNumber", "Part Number", l_strPN)));
            // When several rows match, only the first is used. No match leaves the form untouched
            // and shows an error.
            if (l_DataTBL.Rows.Count > 0)
            {
                m_Main.m_FormAdd.SetValue("BOM", "Short Description", l_DataTBL.Rows[0]["Short Description"].ToString());
                m_Main.m_FormAdd.SetValue("BOM", "Value", l_DataTBL.Rows[0]["Value"].ToString());
                // The source column is PCB_Footprint, while the BOM field is named "PCB
                // Footprint".
                m_Main.m_FormAdd.SetValue("BOM", "PCB Footprint", l_DataTBL.Rows[0]["PCB_Footprint"].ToString());
                m_Main.m_FormAdd.SetValue("BOM", "ALT_SYMBOLS", l_DataTBL.Rows[0]["ALT_SYMBOLS"].ToString());
                // Restoring the PN properties also clears the BOM overrides: Modified goes back to
                // "0", Comment is emptied and NoExport goes back to "0".
                m_Main.m_FormAdd.SetValue("BOM", "Modified", "0");
                m_Main.m_FormAdd.SetValue("BOM", "Comment", "");
                m_Main.m_FormAdd.SetValue("BOM", "NoExport", "0");
                m_Main.m_FormAdd.SendToDataBase();
            }
            else
            {
                MessageBox.Show("PN not found", "BOM reference", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public List<MainForm.STParamsButton> InitListAddedButtonBOMReference()
        {
            List<MainForm.STParamsButton> l_lstStButtons = new List<MainForm.STParamsButton>();
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // m_bUpdateAll is set only around this one call and cleared right after it, so
                    // the other button and later saves run with it false.
                    m_Main.m_FormAdd.m_bUpdateAll = true;
                    SetBackPNProperties();
                    m_Main.m_FormAdd.m_bUpdateAll = false;
                },
                m_bEnable = true,
                m_iIndex = 0,
                m_strBtnText = "Back All to current PN prop.",
                m_strToolTipText = "Set all the same reference back to the PN properties"
            });
            l_lstStButtons.Add(new MainForm.STParamsButton
            {
                m_ActButton = () =>
                {
                    // The same restore without touching m_bUpdateAll, so the form's current value
                    // of that flag applies.
                    SetBackPNProperties();
                },
                m_bEnable = true,
                m_iIndex = 1,
                m_strBtnText = "Back to current PN prop.",
                m_strToolTipText = "Set this reference back to its PN properties"
            });

            return l_lstStButtons;
        }
    }
}
