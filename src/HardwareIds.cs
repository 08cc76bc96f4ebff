using System.Management;

/// <summary>
/// Each lookup returns the first non-null property of the first matching WMI object, or an empty
/// string when nothing matches or WMI throws.
/// </summary>
static class HardwareIds
{
    /// <summary>
    /// Any exception is swallowed, so callers see failure only as an empty string.
    /// </summary>
    public static string GetCpuIdentifier()
    {
        try
        {
            ManagementObjectSearcher s = new ManagementObjectSearcher(Strings.Get(1359894855));
            // The loop returns on the first object with a value; later objects are never read.
            foreach (ManagementObject wmi_hd in s.Get())
            {
                if (wmi_hd[Strings.Get(1359894681)] != null)
                    return wmi_hd[Strings.Get(1359894681)].ToString();
            }
        }
        catch {}
        return string.Empty;
    }
    /// <summary>
    /// The searcher and its result collection are both disposed before the method returns.
    /// </summary>
    public static string GetBoardIdentifier()
    {
        try
        {
            using (ManagementObjectSearcher s = new ManagementObjectSearcher(Strings.Get(1359894670)))
            {
                using (ManagementObjectCollection mn = s.Get())
                {
                    foreach (ManagementObject mo in mn)
                    {
                        if (mo[Strings.Get(1359894738)] != null)
                        {
                            return mo[Strings.Get(1359894738)].ToString();
                        }
                    }
                }
            }
        }
        catch {}
        return string.Empty;
    }
    /// <summary>
    /// ComputeMachineCode tries this one first, so this value decides the machine code wherever it
    /// is available.
    /// </summary>
    public static string GetDiskIdentifier()
    {
        try
        {
            using (ManagementObjectSearcher s = new ManagementObjectSearcher(Strings.Get(1359894720)))
            {
                using (ManagementObjectCollection mn = s.Get())
                {
                    foreach (ManagementObject mo in mn)
                    {
                        if (mo[Strings.Get(1359894756)] != null)
                        {
                            return mo[Strings.Get(1359894756)].ToString();
                        }
                    }
                }
            }
        }
        catch {}
        return string.Empty;
    }
    /// <summary>
    /// Last hardware source before ComputeMachineCode falls back to a fixed string.
    /// </summary>
    public static string GetBiosIdentifier()
    {
        try
        {
            using (ManagementObjectSearcher s = new ManagementObjectSearcher(Strings.Get(1359894555)))
            {
                foreach (ManagementObject wmi_hd in s.Get())
                {
                    if (wmi_hd[Strings.Get(1359894589)] != null)
                        return wmi_hd[Strings.Get(1359894589)].ToString();
                }
            }
        }
        catch {}
        return string.Empty;
    }
}
