using System.Drawing;
using System.IO;

/// <summary>
/// The program's icon, app.ico: a blank placeholder, as the art is not part of these sources.
/// </summary>
static class AppResources
{
    public static Icon GetAppIcon()
    {
        using (Stream stream = typeof(AppResources).Assembly.GetManifestResourceStream("app.ico"))
        {
            return new Icon(stream);
        }
    }
}
