using System;
using System.IO;
using System.Reflection;

/// <summary>
/// The product line of the start dialog, read from the built program.
/// </summary>
static class SystemInfo
{
    static Assembly program = typeof(SystemInfo).Assembly;

    public static string GetProductName()
    {
        return ((AssemblyProductAttribute)Attribute.GetCustomAttribute(program, typeof(AssemblyProductAttribute))).Product;
    }
    public static string GetVersion()
    {
        return program.GetName().Version.ToString();
    }
    /// <summary>
    /// The date the program's assembly was built.
    /// </summary>
    public static string GetReleaseDate()
    {
        return File.GetLastWriteTime(program.Location).ToShortDateString();
    }
}
