/*
 * Reuses the filter panel's controls and column layout to collect field values instead of building
 * a search condition. Initialization marks every slot with the Insert function, and Validation
 * passes each call straight to m_ActValidationTextBox. GetValues gathers one string per enabled
 * control, text boxes first, then lists, then check boxes. SetReadOnly locks a single slot, found
 * by the same per-type counting as in ManageFilter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Tools;

namespace GUI
{
    public partial class ManageInsert : ManageFilter
    {
        /// <summary>
        /// Result of the list checks made by the last GetValues call. It is reset to true at the
        /// start of each call and turns false once a SmartList's CheckData fails.
        /// </summary>
        public bool m_InsertValid = true;
        public ManageInsert()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Same steps as ManageFilter.Initialization, with Insert instead of Search. The lists must
        /// be empty before Init so that its per-type counters match list positions.
        /// </summary>
        public void Initialization()
        {
            m_aSearchList.Clear();      //Clear list
            m_aInputTextBox.Clear();    //Clear Tb        
            m_aSmartCheckBox.Clear();   //Same...
            for (int i = 0; i < m_TextBoxAssociation.Count; ++i)
                m_TextBoxAssociation[i].TFonction = ParamsTextBox.Fonction.Insert;      //Used for sql Inserted line
            Init();
        }
        /// <summary>
        /// Raises m_ActValidationTextBox on every call, with no condition built and no comparison
        /// against the previous one.
        /// </summary>
        protected void Validation()//Your filter is talked
        {
            m_ActValidationTextBox();
        }
        /// <summary>
        /// An enabled text box or check box with an empty condition gives "Field=NULL", while a
        /// list's condition is added as it is. After the first failed CheckData the remaining lists
        /// are skipped, but the failing list's own value is still added, so callers should read
        /// m_InsertValid before using the array.
        /// </summary>
        public string[] GetValues()
        {
            m_InsertValid = true;
            List<string> m_UserValues = new List<string>();
            for (int i = 0; i < m_aInputTextBox.Count; i++)
            {
                if (m_aInputTextBox[i].Enabled)
                {
                    m_aInputTextBox[i].SetCondition();
                    m_UserValues.Add(m_aInputTextBox[i].m_strCondition == "" ? string.Format("{0}=NULL", m_aInputTextBox[i].m_Params.Field) : m_aInputTextBox[i].m_strCondition);
                }
            }
            for (int i = 0; i < m_aSearchList.Count; i++)
            {
                if (m_aSearchList[i].Enabled && m_InsertValid)
                {
                    m_InsertValid &= m_aSearchList[i].CheckData();
                    m_aSearchList[i].SetCondition();
                    m_UserValues.Add(m_aSearchList[i].m_strCondition);
                }
            }
            for (int i = 0; i < m_aSmartCheckBox.Count; ++i)
            {
                m_aSmartCheckBox[i].SetCondition();
                if (m_aSmartCheckBox[i].Enabled)
                    m_UserValues.Add(m_aSmartCheckBox[i].m_strCondition == "" ? string.Format("{0}=NULL", m_aSmartCheckBox[i].m_Params.Field) : m_aSmartCheckBox[i].m_strCondition);
            }
            return m_UserValues.ToArray();
        }
        /// <summary>
        /// Finds the slot's control by counting earlier slots of the same type, as GetIndexType
        /// does, then calls ReadOnly on it.
        /// </summary>
        public void SetReadOnly(int x_iIndex)
        {
            int iIndexInputTB = -1;
            int iIndexSerachBox = -1;
            int iIndexCb = -1;
            for (int i = 0; i <= x_iIndex; ++i)
            {
                switch (m_TextBoxAssociation[i].TType)
                {
                    case ParamsTextBox.TypeTextBox.SmartTextBox:
                        ++iIndexInputTB;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartList:
                        ++iIndexSerachBox;
                        break;
                    case ParamsTextBox.TypeTextBox.SmartCheckBox:
                        ++iIndexCb;
                        break;
                    default:
                        MessageBox.Show("Error switch AddinDataBase.cs l 222");
                        break;

                }
            }
            switch (m_TextBoxAssociation[x_iIndex].TType)
            {
                case ParamsTextBox.TypeTextBox.SmartTextBox:
                    m_aInputTextBox[iIndexInputTB].ReadOnly();
                    break;
                case ParamsTextBox.TypeTextBox.SmartList:
                    m_aSearchList[iIndexSerachBox].ReadOnly();
                    break;
                case ParamsTextBox.TypeTextBox.SmartCheckBox:
                    m_aSmartCheckBox[iIndexCb].ReadOnly();
                    break;
                default:
                    MessageBox.Show("Error switch AddinDataBase.cs l 222");
                    break;

            }
        }
    }
}
