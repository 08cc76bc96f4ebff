using System.Windows.Forms;

/// <summary>
/// Opened by the start dialog's Activate button. Shows this machine's code, to be copied when
/// asking for a key, and takes the key. It closes once a key is accepted, or by its Cancel button.
/// </summary>
sealed class ActivationDialog : Form
{
    Label label1;
    TextBox machineCodeTextBox;
    Label label2;
    TextBox keyTextBox;
    Label messageLabel;
    Button okButton;
    Button cancelButton;

    public ActivationDialog()
    {
        InitializeComponent();
        machineCodeTextBox.Text = Activation.ComputeMachineCode();
    }
    void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.machineCodeTextBox = new System.Windows.Forms.TextBox();
        this.label2 = new System.Windows.Forms.Label();
        this.keyTextBox = new System.Windows.Forms.TextBox();
        this.messageLabel = new System.Windows.Forms.Label();
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(12, 15);
        this.label1.Name = "label1";
        this.label1.TabIndex = 0;
        this.label1.Text = "Machine code:";
        // 
        // machineCodeTextBox
        // 
        this.machineCodeTextBox.Location = new System.Drawing.Point(110, 12);
        this.machineCodeTextBox.Name = "machineCodeTextBox";
        this.machineCodeTextBox.ReadOnly = true;
        this.machineCodeTextBox.Size = new System.Drawing.Size(160, 20);
        this.machineCodeTextBox.TabIndex = 1;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(12, 45);
        this.label2.Name = "label2";
        this.label2.TabIndex = 2;
        this.label2.Text = "Activation key:";
        // 
        // keyTextBox
        // 
        this.keyTextBox.Location = new System.Drawing.Point(110, 42);
        this.keyTextBox.Name = "keyTextBox";
        this.keyTextBox.Size = new System.Drawing.Size(160, 20);
        this.keyTextBox.TabIndex = 3;
        // 
        // messageLabel
        // 
        this.messageLabel.AutoSize = true;
        this.messageLabel.Location = new System.Drawing.Point(12, 72);
        this.messageLabel.Name = "messageLabel";
        this.messageLabel.TabIndex = 4;
        // 
        // okButton
        // 
        this.okButton.Location = new System.Drawing.Point(114, 98);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 5;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // cancelButton
        // 
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(195, 98);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 6;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        // 
        // ActivationDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(284, 133);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.machineCodeTextBox);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.keyTextBox);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ActivationDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Activation";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    /// <summary>
    /// An offset-7 key is stored with the machine code, which IsActivated checks. IsActivated
    /// does not check offset-6 and offset-8 keys, so these set the activated flag instead.
    /// </summary>
    void okButton_Click(object sender, System.EventArgs e)
    {
        string machineCode = machineCodeTextBox.Text;
        string key = keyTextBox.Text;
        if (key.Length == 0)
        {
            messageLabel.Text = "Enter the activation key.";
        }
        else if (Activation.MatchesOffset7(machineCode, key))
        {
            Activation.StoreKey(machineCode, key);
            Close();
        }
        else if (Activation.MatchesOffset6(machineCode, key) || Activation.MatchesOffset8(machineCode, key))
        {
            Activation.MarkActivated();
            Close();
        }
        else
        {
            messageLabel.Text = "The activation key is not valid.";
        }
    }
    void cancelButton_Click(object sender, System.EventArgs e)
    {
        Close();
    }
}
