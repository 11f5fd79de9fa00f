namespace Garvanex.AvaloniaIntegration
{
    partial class ControlPanelControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            winFormsAvaloniaControlHost1 = new Avalonia.Win32.Interoperability.WinFormsAvaloniaControlHost();
            SuspendLayout();
            // 
            // winFormsAvaloniaControlHost1
            // 
            winFormsAvaloniaControlHost1.Content = null;
            winFormsAvaloniaControlHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            winFormsAvaloniaControlHost1.Location = new System.Drawing.Point(0, 0);
            winFormsAvaloniaControlHost1.Name = "winFormsAvaloniaControlHost1";
            winFormsAvaloniaControlHost1.Size = new System.Drawing.Size(800, 450);
            winFormsAvaloniaControlHost1.TabIndex = 0;
            winFormsAvaloniaControlHost1.Text = "_winFormsAvaloniaControlHost";
            // 
            // ControlPanelControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(winFormsAvaloniaControlHost1);
            Name = "ControlPanelControl";
            Size = new System.Drawing.Size(800, 450);
            ResumeLayout(false);

        }

        #endregion

        private Avalonia.Win32.Interoperability.WinFormsAvaloniaControlHost winFormsAvaloniaControlHost1;

    }
}
