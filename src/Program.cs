using System;
using System.Windows.Forms;

/// <summary>
/// The start: the trial and activation dialog, unless the program is activated already. The main
/// window that would follow it is not part of these sources.
/// </summary>
static class Program
{
    [STAThread]
    internal static int Main()
    {
        if (Activation.IsActivated())
        {
            return 0;
        }
        ActivationForm form = new ActivationForm(new ActivationContext());
        Application.Run(form);
        return form.GetResult() == ActivationResult.Continue ? 0 : 1;
    }
}
