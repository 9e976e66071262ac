/*
 * Base window that gives derived forms such as LogIn a shared icon, font scaling, default size and
 * a centered start position.
 */
using System.Windows.Forms;

namespace Tools
{
    public class FormTemplate : Form
    {
        // Composant object
        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components = null;

        // +#==============================================
        // |                   Constructor
        // +==============================================
        public FormTemplate()
        {
            InitializeComponent();
        }

        // +#==============================================
        // |                   Methods
        // +==============================================
        protected override void Dispose(bool disposing)
        {
            // The container that holds toolTip1 is disposed only when disposing is true, that is
            // on an explicit Dispose call and not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplate));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // FormTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormTemplate";
            this.ResumeLayout(false);

        }
    }
}
