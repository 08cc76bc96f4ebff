using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Each test starts on a fresh trial: the program's registry key is removed first. No test makes
/// or enters a valid key.
/// </summary>
public class ActivationTests
{
    public ActivationTests()
    {
        Registry.LocalMachine.DeleteSubKeyTree(RegistryPaths.ProductKeyPath, false);
    }

    static T Control<T>(Form form, string field)
    {
        return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void RecordFirstRun(double daysAgo)
    {
        Registry.LocalMachine.CreateSubKey(RegistryPaths.ProductKeyPath)
            .SetValue(Strings.Get(1359902284), DateTime.Now.AddDays(-daysAgo).ToFileTime());
    }

    /// <summary>
    /// Once a form of this type is up, hands it to drive, which closes it.
    /// </summary>
    static void When<TForm>(Action<TForm> drive) where TForm : Form
    {
        EventHandler onIdle = null;
        onIdle = (sender, e) =>
        {
            TForm form = Application.OpenForms.OfType<TForm>().LastOrDefault();
            if (form != null && form.Visible)
            {
                Application.Idle -= onIdle;
                drive(form);
            }
        };
        Application.Idle += onIdle;
    }

    /// <summary>
    /// Runs the program's start, its dialog driven by drive; returns the exit code.
    /// </summary>
    static int Start(Action<ActivationForm> drive)
    {
        When(drive);
        return Program.Main();
    }

    [Fact]
    public void FreshTrialShowsProductLineAndFullTrialThenContinueExitsZero()
    {
        int exitCode = Start(form =>
        {
            Assert.Equal(SystemInfo.GetProductName() + Strings.Get(1359901764) + SystemInfo.GetVersion()
                + Strings.Get(1359892808) + SystemInfo.GetReleaseDate(), Control<Label>(form, "label4").Text);
            Assert.Equal(Strings.Get(1359903619) + 21 + Strings.Get(1359903656), Control<Label>(form, "label1").Text);
            Assert.Equal(1, Control<ProgressBar>(form, "trialProgressBar").Value);
            Control<Button>(form, "button1").PerformClick();
        });
        Assert.Equal(0, exitCode);
    }

    [Fact]
    public void FreshTrialCancelExitsOne()
    {
        Assert.Equal(1, Start(form => Control<Button>(form, "button3").PerformClick()));
    }

    [Fact]
    public void ExpiredTrialFillsTheBarAndDisablesContinue()
    {
        RecordFirstRun(30);
        int exitCode = Start(form =>
        {
            Assert.Equal(Strings.Get(1359901810), Control<Label>(form, "label1").Text);
            Assert.Equal(21, Control<ProgressBar>(form, "trialProgressBar").Value);
            Assert.False(Control<Button>(form, "button1").Enabled);
            Assert.True(Control<Button>(form, "button2").Enabled);
            Control<Button>(form, "button3").PerformClick();
        });
        Assert.Equal(1, exitCode);
    }

    [Fact]
    public void ActivationDialogRefusesEmptyAndWrongKeys()
    {
        int exitCode = Start(form =>
        {
            When<ActivationDialog>(dialog =>
            {
                Assert.Equal(Activation.ComputeMachineCode(), Control<TextBox>(dialog, "machineCodeTextBox").Text);
                Assert.True(Control<TextBox>(dialog, "machineCodeTextBox").ReadOnly);
                Label message = Control<Label>(dialog, "messageLabel");
                Control<Button>(dialog, "okButton").PerformClick();
                string emptyKeyMessage = message.Text;
                Assert.NotEqual("", emptyKeyMessage);
                Control<TextBox>(dialog, "keyTextBox").Text = "WRONGKEYWXYZ";
                Control<Button>(dialog, "okButton").PerformClick();
                Assert.NotEqual(emptyKeyMessage, message.Text);
                Assert.NotEqual("", message.Text);
                Assert.True(dialog.Visible);
                Control<Button>(dialog, "cancelButton").PerformClick();
            });
            Control<Button>(form, "button2").PerformClick();
            Assert.True(form.Visible);
            Assert.False(Activation.IsActivated());
            Control<Button>(form, "button3").PerformClick();
        });
        Assert.Equal(1, exitCode);
    }

    /// <summary>
    /// Any part of a day counts as a whole day.
    /// </summary>
    [Theory]
    [InlineData(0.5, 21)]
    [InlineData(21.2, 0)]
    public void TrialDaysLeftCountsPartDaysAsWhole(double daysAgo, int daysLeft)
    {
        RecordFirstRun(daysAgo);
        Assert.Equal(daysLeft, Activation.GetTrialDaysLeft());
    }

    [Fact]
    public void MachineCodeIsTwelveCharactersAndStable()
    {
        string code = Activation.ComputeMachineCode();
        Assert.Equal(12, code.Length);
        Assert.Equal(code, Activation.ComputeMachineCode());
    }
}
