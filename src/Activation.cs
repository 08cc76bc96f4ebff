using System;
using System.Collections.Generic;
using Microsoft.Win32;

/// <summary>
/// Registry-backed trial and activation state, plus code derivation from a machine code.
/// </summary>
static class Activation
{
    static string Alphabet = Strings.Get(1359902086);
    static int CodeLength = 12;
    /// <summary>
    /// The three Derive methods differ only in the constant added to each character, so the same
    /// machine code gives three different keys.
    /// </summary>
    static string DeriveCodeOffset6(string source)
    {
        string padded = string.Empty;
        if (source.Length == 12)
        {
            padded = source;
        }
        else if (source.Length > 12)
        {
            padded = source.Remove(12);
        }
        else
        {
            // Shorter input is repeated until it is 12 characters, so "ABCDE" becomes
            // "ABCDEABCDEAB". The source must not be empty, because source[0] would throw.
            int index = 0;
            while (padded.Length != 12)
            {
                padded += source[index];
                index++;
                if (index == source.Length)
                {
                    index = 0;
                }
            }

        }

        string code = "";
        int position = 0;
        for (int i = 0; i < CodeLength; i++)
        {
            // The position carries over between characters, so each output character depends on
            // every character before it.
            position += padded[i] + 6;
            // This works like a modulo. If the position is 71 and Alphabet has 36 characters, 71 -
            // 36 leaves 35.
            while (position >= Alphabet.Length)
            {
                position -= Alphabet.Length;
            }
            code += Alphabet[position];
        }
        return code;
    }
    static string DeriveCodeOffset7(string source)
    {
        string padded = string.Empty;
        if (source.Length == 12)
        {
            padded = source;
        }
        else if (source.Length > 12)
        {
            padded = source.Remove(12);
        }
        else
        {
            int index = 0;
            while (padded.Length != 12)
            {
                padded += source[index];
                index++;
                if (index == source.Length)
                {
                    index = 0;
                }
            }

        }

        string code = "";
        int position = 0;
        for (int i = 0; i < CodeLength; i++)
        {
            position += padded[i] + 7;
            while (position >= Alphabet.Length)
            {
                position -= Alphabet.Length;
            }
            code += Alphabet[position];
        }
        return code;
    }
    public static string DeriveCodeOffset8(string source)
    {
        string padded = string.Empty;
        if (source.Length == 12)
        {
            padded = source;
        }
        else if (source.Length > 12)
        {
            padded = source.Remove(12);
        }
        else
        {
            int index = 0;
            while (padded.Length != 12)
            {
                padded += source[index];
                index++;
                if (index == source.Length)
                {
                    index = 0;
                }
            }

        }

        string code = "";
        int position = 0;
        for (int i = 0; i < CodeLength; i++)
        {
            position += padded[i] + 8;
            while (position >= Alphabet.Length)
            {
                position -= Alphabet.Length;
            }
            code += Alphabet[position];
        }
        return code;
    }
    /// <summary>
    /// Returns true if the flag written by MarkActivated exists. Otherwise it returns true only if
    /// the stored key equals DeriveCodeOffset7 of the stored machine code, ignoring case.
    /// </summary>
    public static bool IsActivated()
    {
        try
        {
            RegistryKey root = Registry.LocalMachine;

            RegistryKey key = root.OpenSubKey(RegistryPaths.ProductKeyPath);

            if (key == null)
            {
                return false;
            }
            if (key.GetValue(Strings.Get(1359902251)) != null)
            {
                return true;
            }
            else
            {
                // If either value is missing, ToString throws. The catch below turns that into
                // false.
                string machineCode = key.GetValue(Strings.Get(1359902291)).ToString();
                string storedKey = key.GetValue(Strings.Get(1359902274)).ToString().ToUpper();
                if (DeriveCodeOffset7(machineCode).ToUpper() == storedKey.ToUpper())
                {
                    return true;
                }
            }
        }
        catch (Exception)
        {

        }

        return false;
    }
    /// <summary>
    /// The Matches methods compare ignoring case, so a key typed in lower case is still accepted.
    /// </summary>
    public static bool MatchesOffset7(string machineCode, string key)
    {
        if (DeriveCodeOffset7(machineCode).ToUpper() == key.ToUpper())
        {
            return true;
        }

        return false;
    }
    public static bool MatchesOffset6(string machineCode, string key)
    {
        if (DeriveCodeOffset6(machineCode).ToUpper() == key.ToUpper())
        {
            return true;
        }

        return false;
    }
    public static bool MatchesOffset8(string machineCode, string key)
    {
        if (DeriveCodeOffset8(machineCode).ToUpper() == key.ToUpper())
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Reads the stored machine code value, not the activation key. It returns empty when the key
    /// or value is missing.
    /// </summary>
    public static string ReadStoredKey()
    {
        string machineCode = string.Empty;
        try
        {
            RegistryKey root = Registry.LocalMachine;

            RegistryKey key = root.OpenSubKey(RegistryPaths.ProductKeyPath);

            if (key == null)
            {
                machineCode = string.Empty;
            }
            else
            {
                machineCode = key.GetValue(Strings.Get(1359902291)).ToString();
            }

        }
        catch (Exception)
        {
            machineCode = string.Empty;
        }

        return machineCode;
    }
    /// <summary>
    /// CreateSubKey under LocalMachine needs write access. Any failure is swallowed, so nothing is
    /// stored and no error is reported.
    /// </summary>
    public static void StoreKey(string machineCode, string activationKey)
    {
        try
        {
            RegistryKey root = Registry.LocalMachine;

            RegistryKey key = root.CreateSubKey(RegistryPaths.ProductKeyPath);
            key.SetValue(Strings.Get(1359902291), machineCode);
            key.SetValue(Strings.Get(1359902274), activationKey);
        }
        catch (Exception)
        {

        }	
    }
    /// <summary>
    /// Any non-null value under this name makes IsActivated return true, whatever the stored codes
    /// are.
    /// </summary>
    public static void MarkActivated()
    {
        try
        {
            RegistryKey root = Registry.LocalMachine;

            RegistryKey key = root.CreateSubKey(RegistryPaths.ProductKeyPath);
            key.SetValue(Strings.Get(1359902251), true);

        }
        catch (Exception)
        {

        }	

    }
    /// <summary>
    /// The first call records the current time as the trial start and returns 21. Later calls count
    /// down from that stored time.
    /// </summary>
    public static int GetTrialDaysLeft()
    {
        RegistryKey root;
        RegistryKey key;
        try
        {
            root = Registry.LocalMachine;

            key = root.CreateSubKey(RegistryPaths.ProductKeyPath);
            if (key.GetValue(Strings.Get(1359902284)) == null)
            {
                key.SetValue(Strings.Get(1359902284), DateTime.Now.ToFileTime());
                return 21;
            }
            long fileTime = long.Parse(key.GetValue(Strings.Get(1359902284)).ToString());
            DateTime firstRun = DateTime.FromFileTime(fileTime);
            TimeSpan elapsed = DateTime.Now - firstRun;
            // Any part of a day counts as a full day. For example, 0.5 days elapsed gives 1 used
            // and 21 left, and 21.2 days gives 22 used and 0 left.
            double daysUsed = Math.Ceiling(elapsed.TotalDays);
            double daysLeft = 22.0 - daysUsed;
            if (daysLeft <= 0)
            {
                return 0;
            }
            return (int) daysLeft;
        }
        catch (Exception)
        {

        }
        // A registry or parse failure ends the trial by returning 0.
        return 0;
    }
    /// <summary>
    /// Fallback order is disk, board, CPU, BIOS, then a fixed string, so the code only changes when
    /// the first available source changes.
    /// </summary>
    public static string ComputeMachineCode()
    {
        string hardwareId = HardwareIds.GetDiskIdentifier();
        if (hardwareId.Length == 0)
        {
            hardwareId = HardwareIds.GetBoardIdentifier();
        }
        if (hardwareId.Length == 0)
        {
            hardwareId = HardwareIds.GetCpuIdentifier();
        }
        if (hardwareId.Length == 0)
        {
            hardwareId = HardwareIds.GetBiosIdentifier();
        }
        if (hardwareId.Length == 0)
        {
            hardwareId = Strings.Get(1359902324);
        }
        // This uses a different alphabet from the Derive methods, and no offset is added in the
        // mapping step below.
        string alphabet = Strings.Get(1359902097);
        int codeLength = 12;

        #region take 12 chars from the raw string

        string padded = string.Empty;

        if (hardwareId.Length == 12)
        {
            padded = hardwareId;
        }
        else if (hardwareId.Length > 12)
        {
            padded = hardwareId.Remove(12);
        }
        else
        {
            int index = 0;
            while (padded.Length != 12)
            {
                padded += (hardwareId[index] + 9);
                index++;
                if (index == hardwareId.Length)
                {
                    index = 0;
                }
            }

        }
        #endregion
        #region  map 12 chars onto the alphabet

        string code = "";
        int position = 0;
        for (int i = 0; i < codeLength; i++)
        {
            // As in the Derive methods, the position accumulates and wraps around the alphabet
            // length.
            position += padded[i];
            while (position >= alphabet.Length)
            {
                position -= alphabet.Length;
            }
            code += alphabet[position];
        }
        #endregion
        return code;
    }
}
