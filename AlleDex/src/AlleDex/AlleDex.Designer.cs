namespace AlleDex
{
    partial class AlleDex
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
            this.buttonDrop = new System.Windows.Forms.Button();
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonDrop
            // 
            this.buttonDrop.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonDrop.Location = new System.Drawing.Point(79, 0);
            this.buttonDrop.Name = "buttonDrop";
            this.buttonDrop.Size = new System.Drawing.Size(21, 20);
            this.buttonDrop.TabIndex = 0;
            this.buttonDrop.TabStop = false;
            this.buttonDrop.Text = "-";
            this.buttonDrop.UseVisualStyleBackColor = true;
            this.buttonDrop.Click += new System.EventHandler(this.buttonDrop_Click);
            // 
            // textBox
            // 
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(100, 20);
            this.textBox.TabIndex = 0;
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // QUAREVIARefEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonDrop);
            this.Controls.Add(this.textBox);
            this.MinimumSize = new System.Drawing.Size(100, 20);
            this.Name = "QUAREVIARefEdit";
            this.Size = new System.Drawing.Size(100, 20);
            this.Leave += new System.EventHandler(this.QUAREVIARefEdit_Leave);
            this.Enter += new System.EventHandler(this.QUAREVIARefEdit_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonDrop;
        private System.Windows.Forms.TextBox textBox;
    }
}
