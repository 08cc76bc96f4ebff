using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

/// <summary>
/// Start dialog. GetResult reports Continue or Cancel. ControlBox is false, so the buttons are the
/// normal way to close it.
/// </summary>
sealed class ActivationForm : Form
{
	System.ComponentModel.IContainer components;
	Button button1;
	Button button2;
    Label label1;
    ProgressBar trialProgressBar;
    Label label3;
    Label label6;
    Label label4;
    Button button3;
    Label label5;
    Label label7;
    Panel panel1;
    ActivationContext context;
    ActivationResult result;

    public ActivationForm(ActivationContext activationContext)
    {
        context = activationContext;
        InitializeComponent();
        ShowProductInfo();
    }
    protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationForm));
        this.button1 = new System.Windows.Forms.Button();
        this.button2 = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.trialProgressBar = new System.Windows.Forms.ProgressBar();
        this.label3 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.button3 = new System.Windows.Forms.Button();
        this.label5 = new System.Windows.Forms.Label();
        this.label7 = new System.Windows.Forms.Label();
        this.panel1 = new System.Windows.Forms.Panel();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(40, 127);
        this.button1.Name = Strings.Get(1359902177);
        this.button1.Size = new System.Drawing.Size(80, 23);
        this.button1.TabIndex = 0;
        this.button1.Text = Strings.Get(1359901978);
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // button2
        // 
        this.button2.Location = new System.Drawing.Point(193, 127);
        this.button2.Name = Strings.Get(1359892484);
        this.button2.Size = new System.Drawing.Size(114, 23);
        this.button2.TabIndex = 1;
        this.button2.Text = Strings.Get(1359901964);
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Click += new System.EventHandler(this.button2_Click);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(81, 49);
        this.label1.Name = Strings.Get(1359901995);
        this.label1.Size = new System.Drawing.Size(182, 13);
        this.label1.TabIndex = 4;
        this.label1.Text = Strings.Get(1359902019);
        // 
        // trialProgressBar
        // 
        this.trialProgressBar.Location = new System.Drawing.Point(58, 73);
        this.trialProgressBar.Maximum = 21;
        this.trialProgressBar.Name = Strings.Get(1359901843);
        this.trialProgressBar.Size = new System.Drawing.Size(226, 13);
        this.trialProgressBar.Step = 3;
        this.trialProgressBar.TabIndex = 5;
        this.trialProgressBar.Value = 1;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(39, 73);
        this.label3.Name = Strings.Get(1359894521);
        this.label3.Size = new System.Drawing.Size(13, 13);
        this.label3.TabIndex = 6;
        this.label3.Text = Strings.Get(1359901830);
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(290, 73);
        this.label6.Name = Strings.Get(1359894480);
        this.label6.Size = new System.Drawing.Size(19, 13);
        this.label6.TabIndex = 7;
        this.label6.Text = Strings.Get(1359901838);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(134, 31);
        this.label4.Name = Strings.Get(1359895333);
        this.label4.Size = new System.Drawing.Size(112, 13);
        this.label4.TabIndex = 2;
        this.label4.Text = Strings.Get(1359901879);
        // 
        // button3
        // 
        this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.button3.Location = new System.Drawing.Point(126, 127);
        this.button3.Name = Strings.Get(1359894329);
        this.button3.Size = new System.Drawing.Size(61, 23);
        this.button3.TabIndex = 8;
        this.button3.Text = Strings.Get(1359894314);
        this.button3.UseVisualStyleBackColor = true;
        this.button3.Click += new System.EventHandler(this.button3_Click);
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(25, 101);
        this.label5.Name = Strings.Get(1359892607);
        this.label5.Size = new System.Drawing.Size(299, 13);
        this.label5.TabIndex = 9;
        this.label5.Text = Strings.Get(1359901904);
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Font = new System.Drawing.Font(Strings.Get(1359890599), 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.label7.Location = new System.Drawing.Point(101, 2);
        this.label7.Name = Strings.Get(1359894414);
        this.label7.Size = new System.Drawing.Size(143, 18);
        this.label7.TabIndex = 10;
        this.label7.Text = Strings.Get(1359901722);
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.label7);
        this.panel1.Controls.Add(this.button1);
        this.panel1.Controls.Add(this.label5);
        this.panel1.Controls.Add(this.button2);
        this.panel1.Controls.Add(this.button3);
        this.panel1.Controls.Add(this.label4);
        this.panel1.Controls.Add(this.label6);
        this.panel1.Controls.Add(this.label1);
        this.panel1.Controls.Add(this.label3);
        this.panel1.Controls.Add(this.trialProgressBar);
        this.panel1.Location = new System.Drawing.Point(3, 2);
        this.panel1.Name = Strings.Get(1359893309);
        this.panel1.Size = new System.Drawing.Size(341, 175);
        this.panel1.TabIndex = 11;
        // 
        // ActivationForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.button3;
        this.ClientSize = new System.Drawing.Size(352, 184);
        this.ControlBox = false;
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(Strings.Get(1359894359))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = Strings.Get(1359901709);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = Strings.Get(1359901735);
        this.Load += new System.EventHandler(this.SplashForm_Load);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);

	}
	/// <summary>
	/// Overwrites the designer text and icon with runtime product information.
	/// </summary>
	void ShowProductInfo()
	{
        label4.Text = SystemInfo.GetProductName() + Strings.Get(1359901764) + SystemInfo.GetVersion() + Strings.Get(1359892808) + SystemInfo.GetReleaseDate();
        Icon = AppResources.GetAppIcon();
	}
    public ActivationResult GetResult()
    {
        return result;
    }
    void button1_Click(object sender, System.EventArgs e)
	{
        result = ActivationResult.Continue;
        Close();
	}
	/// <summary>
	/// The dialog closes only if activation succeeded while the child dialog was open. Otherwise
	/// the user stays on this form.
	/// </summary>
	void button2_Click(object sender, System.EventArgs e)
	{
        ActivationDialog dialog = new ActivationDialog();
        dialog.ShowDialog(this);
        if (Activation.IsActivated())
        {
            result = ActivationResult.Continue;
            Close();	
        }
	}

    private void SplashForm_Load(object sender, System.EventArgs e)
    {
        int days = Activation.GetTrialDaysLeft();
        // A fresh trial shows a value of 1 rather than 0, so the bar is never empty.
        if (days == 21)
        { trialProgressBar.Value = 1; }
        else
        {
            // Days used fill the bar. At 0 days left, the value reaches Maximum (21).
            trialProgressBar.Value = 21 - days;
        }
        if (days == 0)
        {
            label1.Text = Strings.Get(1359901810);
            // With the trial over, Continue is disabled, leaving Activate and Cancel as the only
            // choices.
            button1.Enabled = false;
        }
        else
        {
            label1.Text = Strings.Get(1359903619) + days + Strings.Get(1359903656);
        }
        // Size is set again here after designer layout, which fixes the window at this size.
        Width = 358;
        Height = 212;
    }

    private void button3_Click(object sender, System.EventArgs e)
    {
        result = ActivationResult.Cancel;
        Close();
    }

}
