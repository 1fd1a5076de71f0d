namespace com.renvonix.executive
{
    using System.Windows.Forms;
    using System.Drawing;

    partial class InstallLimitExceededPanel
    {
        private System.ComponentModel.IContainer components;
        private Label messageLabel;
        private Button releaseButton;
        private Label enterLicenseLabel;
        private TextBox enterLicenseText;
        private Button nextButton;
        private CheckBox offlineCheckBox;
        private Button exitButton;
        private Button helpButton;

        private void InitializeComponent()
        {
            this.messageLabel = new Label();
            this.enterLicenseLabel = new Label();
            this.releaseButton = new Button();
            this.enterLicenseText = new TextBox();
            this.nextButton = new Button();
            this.exitButton = new Button();
            this.offlineCheckBox = new CheckBox();
            this.helpButton = new Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel.Location = new Point(0, 0);
            this.messageLabel.Margin = new Padding(4, 0, 4, 0);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(480, 242);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "Enter a license key to continue...";
            // 
            // enterLicenseLabel
            // 
            this.enterLicenseLabel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.enterLicenseLabel.Location = new Point(0, 242);
            this.enterLicenseLabel.Margin = new Padding(4, 0, 4, 0);
            this.enterLicenseLabel.Name = "enterLicenseLabel";
            this.enterLicenseLabel.Size = new Size(500, 28);
            this.enterLicenseLabel.TabIndex = 0;
            this.enterLicenseLabel.Text = "License key";
            // 
            // enterLicenseText
            // 
            this.enterLicenseText.Font = new Font("Courier New", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.enterLicenseText.Location = new Point(0, 274);
            this.enterLicenseText.Margin = new Padding(4);
            this.enterLicenseText.Name = "enterLicenseText";
            this.enterLicenseText.Size = new Size(408, 34);
            this.enterLicenseText.TabIndex = 1;
            this.enterLicenseText.TextChanged += new System.EventHandler(this.licenseEntryText_TextChanged);
            // 
            // releaseButton
            // 
            this.releaseButton.BackColor = SystemColors.Control;
            this.releaseButton.FlatStyle = FlatStyle.Popup;
            this.releaseButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.releaseButton.Location = new Point(0, 412);
            this.releaseButton.Margin = new Padding(4);
            this.releaseButton.Name = "releaseButton";
            this.releaseButton.Size = new Size(178, 42);
            this.releaseButton.TabIndex = 2;
            this.releaseButton.Text = "Release";
            this.releaseButton.UseVisualStyleBackColor = false;
            this.releaseButton.Click += new System.EventHandler(this.releaseButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.BackColor = SystemColors.Control;
            this.exitButton.DialogResult = DialogResult.Abort;
            this.exitButton.FlatStyle = FlatStyle.Popup;
            this.exitButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.exitButton.Location = new Point(195, 412);
            this.exitButton.Margin = new Padding(4);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new Size(124, 42);
            this.exitButton.TabIndex = 4;
            this.exitButton.Text = "Exit";
            this.exitButton.UseVisualStyleBackColor = false;
            // 
            // nextButton
            // 
            this.nextButton.BackColor = SystemColors.Control;
            this.nextButton.DialogResult = DialogResult.OK;
            this.nextButton.FlatStyle = FlatStyle.Popup;
            this.nextButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.nextButton.Location = new Point(335, 412);
            this.nextButton.Margin = new Padding(4);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new Size(124, 42);
            this.nextButton.TabIndex = 3;
            this.nextButton.Text = "Next";
            this.nextButton.UseVisualStyleBackColor = false;
            // 
            // helpButton
            // 
            this.helpButton.BackColor = SystemColors.Control;
            this.helpButton.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.helpButton.Location = new Point(475, 412);
            this.helpButton.Margin = new Padding(4, 4, 4, 4);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new Size(42, 42);
            this.helpButton.TabIndex = 7;
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // offlineCheckBox
            // 
            this.offlineCheckBox.AutoSize = true;
            this.offlineCheckBox.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.offlineCheckBox.Location = new Point(0, 329);
            this.offlineCheckBox.Name = "offlineCheckBox";
            this.offlineCheckBox.Size = new Size(178, 27);
            this.offlineCheckBox.TabIndex = 7;
            this.offlineCheckBox.Text = "Offline Activation";
            this.offlineCheckBox.UseVisualStyleBackColor = true;
            // 
            // InstallLimitExceededPanel
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.offlineCheckBox);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.nextButton);
            this.Controls.Add(this.enterLicenseText);
            this.Controls.Add(this.releaseButton);
            this.Controls.Add(this.enterLicenseLabel);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.helpButton);
            this.Margin = new Padding(4);
            this.Name = "InstallLimitExceededPanel";
            this.Size = new Size(533, 467);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
