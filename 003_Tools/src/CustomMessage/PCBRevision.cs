/*
 * Modal dialog that edits the four parts of a board name held in a PCBStruct and hands that struct
 * back. Show builds the form from an initial name string, which the PCBName setter splits into
 * fields, and SetDataAllTB copies those fields into the text boxes before InitEvent wires their
 * handlers. Each edit is cut to a maximum length, written into the struct and then read back, so
 * the struct's setters decide what stays while the bold label shows the rebuilt name. Show returns
 * the struct only when the dialog ends with OK or Yes, otherwise null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tools.CustomMessage
{
    // ----------------------------------
    // Class PCBRevision
    // ----------------------------------
    public class PCBRevision : Tools.FormTemplate
    {
        // ----------------------------------
        // Attributs
        // ----------------------------------
        private System.Windows.Forms.TextBox m_TBPCBNumber;
        private System.Windows.Forms.TextBox m_TBPCBMajRev;
        private System.Windows.Forms.TextBox m_TBPCBAMajRev;
        private System.Windows.Forms.TextBox m_TBPCBAMinRev;
        private System.Windows.Forms.Label m_lbPCBNumber;
        private System.Windows.Forms.Label m_lbPCBMajRev;
        private System.Windows.Forms.Label m_lbPCBAMajRev;
        private System.Windows.Forms.Label m_lbPCBAMinRev;
        private System.Windows.Forms.Label m_lbPCBName;
        private System.Windows.Forms.Button m_btnReset;
        private System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.Button m_btnOk;

        /// <summary>
        /// Shared by every handler and returned by Show as this same instance; its setters keep the
        /// old value on input they reject, and the handlers rely on that.
        /// </summary>
        public PCBStruct m_PCBA = new PCBStruct();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // ----------------------------------
        // Methodes
        // ----------------------------------
        private PCBRevision()
        {
            InitializeComponent();
        }

        private PCBRevision(string x_strPCB)
        {
            InitializeComponent();

            // Reset reparses the initial string into the existing struct, so only the parts that
            // string holds come back: with a single '_' the number and PCB major revision are
            // reset, while both PCBA revisions keep their edited values.
            m_btnReset.Click += ( sender, e ) =>
            {
                m_PCBA.PCBName = x_strPCB;
                // The TextChanged handlers are wired by the time this runs, so each box's handler
                // fires and writes the same value back.
                SetDataAllTB();
            };

            m_PCBA.PCBName = x_strPCB;
            m_lbPCBName.Text = m_PCBA.PCBName;

            // Filled before InitEvent, so the initial fill runs no TextChanged handler.
            SetDataAllTB();
            InitEvent();
        }

        /// <summary>
        /// Set data in all textbox.
        /// </summary>
        private void SetDataAllTB()
        {
            m_TBPCBNumber.Text = m_PCBA.PCBNumber;
            m_TBPCBMajRev.Text = m_PCBA.PCBMajRev;
            m_TBPCBAMajRev.Text = m_PCBA.PCBAMajRev;
            m_TBPCBAMinRev.Text = m_PCBA.PCBAMinRev;
        }

        /// <summary>
        /// Initialize textbox and button event.
        /// </summary>
        private void InitEvent()
        {
            Utils.DefaultCursor();
            m_TBPCBNumber.TextChanged += ( sender, e ) =>
            {
                // Setting Text to a shorter value raises TextChanged again, so the cut re-enters
                // this handler with four characters before the outer call goes on; SelectAll then
                // lets the next keystroke replace the field.
                if (m_TBPCBNumber.Text.Length > 4)
                {
                    m_TBPCBNumber.Text = m_TBPCBNumber.Text.Remove(4);
                    m_TBPCBNumber.SelectAll();
                }
                m_PCBA.PCBNumber = m_TBPCBNumber.Text;
                m_lbPCBName.Text = m_PCBA.PCBName;
                // Reading back undoes a rejected edit: when the setter kept the old value, the box
                // is reset to it, and the label already shows the name built from the stored
                // parts.
                m_TBPCBNumber.Text = m_PCBA.PCBNumber;
            };
            m_TBPCBMajRev.TextChanged += ( sender, e ) =>
            {
                if (m_TBPCBMajRev.Text.Length > 2)
                {
                    m_TBPCBMajRev.Text = m_TBPCBMajRev.Text.Remove(2);
                    m_TBPCBMajRev.SelectAll();
                }
                m_PCBA.PCBMajRev = m_TBPCBMajRev.Text;
                m_lbPCBName.Text = m_PCBA.PCBName;
                m_TBPCBMajRev.Text = m_PCBA.PCBMajRev;
            };
            m_TBPCBAMajRev.TextChanged += ( sender, e ) =>
            {
                if (m_TBPCBAMajRev.Text.Length > 2)
                {
                    m_TBPCBAMajRev.Text = m_TBPCBAMajRev.Text.Remove(2);
                    m_TBPCBAMajRev.SelectAll();
                }
                m_PCBA.PCBAMajRev = m_TBPCBAMajRev.Text;
                m_lbPCBName.Text = m_PCBA.PCBName;
                m_TBPCBAMajRev.Text = m_PCBA.PCBAMajRev;

            };
            m_TBPCBAMinRev.TextChanged += ( sender, e ) =>
            {
                // One character only; upper-casing before the setter, whose check is
                // Utils.CheckForCapitalLetter, lets a typed lower-case letter be stored, and the
                // write-back then shows it upper-cased.
                if (m_TBPCBAMinRev.Text.Length > 1)
                {
                    m_TBPCBAMinRev.Text = m_TBPCBAMinRev.Text.Remove(1);
                    m_TBPCBAMinRev.SelectAll();
                }
                m_PCBA.PCBAMinRev = m_TBPCBAMinRev.Text.ToUpper();
                m_lbPCBName.Text = m_PCBA.PCBName;
                m_TBPCBAMinRev.Text = m_PCBA.PCBAMinRev;
            };

            // Selecting on entry makes typing replace the whole value instead of adding to it,
            // which would usually pass the length limit.
            m_TBPCBNumber.Enter += ( sender, e ) =>
            {
                m_TBPCBNumber.SelectAll();
            };
            m_TBPCBMajRev.Enter += ( sender, e ) =>
            {
                m_TBPCBMajRev.SelectAll();
            };
            m_TBPCBAMajRev.Enter += ( sender, e ) =>
            {
                m_TBPCBAMajRev.SelectAll();
            };
            m_TBPCBAMinRev.Enter += ( sender, e ) =>
            {
                m_TBPCBAMinRev.SelectAll();
            };
        }

        /// <summary>
        /// Show dialog form PCB Revision.
        /// </summary>
        /// <param name="x_strInitPCB">PCB initialize</param>
        /// <returns>PCBStruct if ok , null otherwise</returns>
        public static PCBStruct Show( string x_strInitPCB )
        {
            PCBStruct l_PCBStruct = null;
            PCBRevision l_PCBRF = new PCBRevision(x_strInitPCB);
            DialogResult l_DResult = l_PCBRF.ShowDialog();
            // Any other result, such as Cancel or closing the window, leaves the return value
            // null, so callers must test for it.
            if (l_DResult == DialogResult.OK || l_DResult == DialogResult.Yes)
            {
                l_PCBStruct = l_PCBRF.m_PCBA;
            }

            return l_PCBStruct;
        }

        // --
        // On doit laisser le designer volontairement.
        // --

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_TBPCBNumber = new System.Windows.Forms.TextBox();
            this.m_TBPCBMajRev = new System.Windows.Forms.TextBox();
            this.m_TBPCBAMajRev = new System.Windows.Forms.TextBox();
            this.m_TBPCBAMinRev = new System.Windows.Forms.TextBox();
            this.m_lbPCBNumber = new System.Windows.Forms.Label();
            this.m_lbPCBMajRev = new System.Windows.Forms.Label();
            this.m_lbPCBAMajRev = new System.Windows.Forms.Label();
            this.m_lbPCBAMinRev = new System.Windows.Forms.Label();
            this.m_lbPCBName = new System.Windows.Forms.Label();
            this.m_btnReset = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_TBPCBNumber
            // 
            this.m_TBPCBNumber.Location = new System.Drawing.Point(137, 12);
            this.m_TBPCBNumber.Name = "m_TBPCBNumber";
            this.m_TBPCBNumber.Size = new System.Drawing.Size(100, 20);
            this.m_TBPCBNumber.TabIndex = 1;
            // 
            // m_TBPCBMajRev
            // 
            this.m_TBPCBMajRev.Location = new System.Drawing.Point(137, 38);
            this.m_TBPCBMajRev.Name = "m_TBPCBMajRev";
            this.m_TBPCBMajRev.Size = new System.Drawing.Size(100, 20);
            this.m_TBPCBMajRev.TabIndex = 3;
            // 
            // m_TBPCBAMajRev
            // 
            this.m_TBPCBAMajRev.Location = new System.Drawing.Point(137, 74);
            this.m_TBPCBAMajRev.Name = "m_TBPCBAMajRev";
            this.m_TBPCBAMajRev.Size = new System.Drawing.Size(100, 20);
            this.m_TBPCBAMajRev.TabIndex = 5;
            // 
            // m_TBPCBAMinRev
            // 
            this.m_TBPCBAMinRev.Location = new System.Drawing.Point(137, 100);
            this.m_TBPCBAMinRev.Name = "m_TBPCBAMinRev";
            this.m_TBPCBAMinRev.Size = new System.Drawing.Size(100, 20);
            this.m_TBPCBAMinRev.TabIndex = 7;
            // 
            // m_lbPCBNumber
            // 
            this.m_lbPCBNumber.AutoSize = true;
            this.m_lbPCBNumber.Location = new System.Drawing.Point(59, 15);
            this.m_lbPCBNumber.Name = "m_lbPCBNumber";
            this.m_lbPCBNumber.Size = new System.Drawing.Size(72, 13);
            this.m_lbPCBNumber.TabIndex = 0;
            this.m_lbPCBNumber.Text = "PCB number :";
            // 
            // m_lbPCBMajRev
            // 
            this.m_lbPCBMajRev.AutoSize = true;
            this.m_lbPCBMajRev.Location = new System.Drawing.Point(30, 41);
            this.m_lbPCBMajRev.Name = "m_lbPCBMajRev";
            this.m_lbPCBMajRev.Size = new System.Drawing.Size(101, 13);
            this.m_lbPCBMajRev.TabIndex = 2;
            this.m_lbPCBMajRev.Text = "PCB major revision :";
            // 
            // m_lbPCBAMajRev
            // 
            this.m_lbPCBAMajRev.AutoSize = true;
            this.m_lbPCBAMajRev.Location = new System.Drawing.Point(23, 74);
            this.m_lbPCBAMajRev.Name = "m_lbPCBAMajRev";
            this.m_lbPCBAMajRev.Size = new System.Drawing.Size(108, 13);
            this.m_lbPCBAMajRev.TabIndex = 4;
            this.m_lbPCBAMajRev.Text = "PCBA major revision :";
            // 
            // m_lbPCBAMinRev
            // 
            this.m_lbPCBAMinRev.AutoSize = true;
            this.m_lbPCBAMinRev.Location = new System.Drawing.Point(23, 100);
            this.m_lbPCBAMinRev.Name = "m_lbPCBAMinRev";
            this.m_lbPCBAMinRev.Size = new System.Drawing.Size(108, 13);
            this.m_lbPCBAMinRev.TabIndex = 6;
            this.m_lbPCBAMinRev.Text = "PCBA minor revision :";
            // 
            // m_lbPCBName
            // 
            this.m_lbPCBName.AutoSize = true;
            this.m_lbPCBName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lbPCBName.Location = new System.Drawing.Point(271, 100);
            this.m_lbPCBName.Name = "m_lbPCBName";
            this.m_lbPCBName.Size = new System.Drawing.Size(147, 16);
            this.m_lbPCBName.TabIndex = 11;
            this.m_lbPCBName.Text = "DPNCAAA_BB_CCD";
            // 
            // m_btnReset
            // 
            this.m_btnReset.Location = new System.Drawing.Point(274, 74);
            this.m_btnReset.Name = "m_btnReset";
            this.m_btnReset.Size = new System.Drawing.Size(75, 23);
            this.m_btnReset.TabIndex = 10;
            this.m_btnReset.Text = "Next new...";
            this.m_btnReset.UseVisualStyleBackColor = true;
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(274, 38);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 9;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // m_btnOk
            // 
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Location = new System.Drawing.Point(274, 9);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 8;
            this.m_btnOk.Text = "Ok";
            this.m_btnOk.UseVisualStyleBackColor = true;
            // 
            // PCBRevision
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 143);
            this.Controls.Add(this.m_btnReset);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_lbPCBName);
            this.Controls.Add(this.m_lbPCBAMinRev);
            this.Controls.Add(this.m_lbPCBAMajRev);
            this.Controls.Add(this.m_lbPCBMajRev);
            this.Controls.Add(this.m_lbPCBNumber);
            this.Controls.Add(this.m_TBPCBAMinRev);
            this.Controls.Add(this.m_TBPCBAMajRev);
            this.Controls.Add(this.m_TBPCBMajRev);
            this.Controls.Add(this.m_TBPCBNumber);
            this.Name = "PCBRevision";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PCBRevision";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
