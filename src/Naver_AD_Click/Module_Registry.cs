/*
 * String extensions for splitting and CSV quoting, plus registry helpers. One helper registers a
 * URL protocol under HKEY_CLASSES_ROOT, so the shell launches this executable with the invoked URL
 * as an argument. The other helpers read, write and delete values under a subkey of
 * HKEY_CURRENT_USER. Each registry helper catches exceptions and does not rethrow them.
 */
using System;
using Microsoft.Win32;
using System.Reflection;

public static class StringExtension
{
    /// <summary>
    /// Splits on the whole separator string and keeps empty entries, e.g.
    /// "a::b::::c".strSplit("::") gives {"a", "b", "", "c"}.
    /// </summary>
    public static string[] strSplit(this string toSplit, string splitOn)

    {
        return toSplit.Split(new[] { splitOn }, StringSplitOptions.None);

    }

    // Quotes a CSV field that holds a comma, a quote or a line break, doubling its quotes; any
    // other field is written as it is.
    public static string CsvField(this string field)
    {
        if (field == null || field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            return field;
        // For example, the field say "hi", now contains a comma and a quote, so it becomes "say
        // ""hi"", now".
        return "\"" + field.Replace("\"", "\"\"") + "\"";
    }
}

static class Module_Registry
{
    public static void ClassesReadRegKey()
    {
        try
        {
            // CreateSubKey opens the key if it already exists, so running this again rewrites the
            // same values.
            RegistryKey key = Registry.ClassesRoot.CreateSubKey("플레이스 정보수집기");

            key.SetValue("URL Protocol", "");// 브라우저 프로토콜이 실행됨을 나타내는 문자열             

            RegistryKey setico1 = Registry.ClassesRoot.CreateSubKey("플레이스 정보수집기" + "\\shell");
            RegistryKey setico = Registry.ClassesRoot.CreateSubKey("플레이스 정보수집기" + "\\shell\\open");
            RegistryKey setico111 = Registry.ClassesRoot.CreateSubKey("플레이스 정보수집기" + "\\shell\\open\\command");

            string strOpenExePath = Assembly.GetExecutingAssembly().Location;

            // The empty name sets the key's default value, which the shell runs as the command
            // line. The quotes keep a path with spaces together, and "%1" is replaced by the
            // invoked URL.
            setico111.SetValue("", "\"" + strOpenExePath + "\" \"%1\"");
            key.Close(); setico1.Close(); setico.Close(); setico111.Close();

            Microsoft.Win32.Registry.ClassesRoot.Close();
        }
        catch (Exception exc)
        {
        }
    }

    /// <summary>
    /// Returns the stored value when it exists. Otherwise it writes DefaultValue and returns it, so
    /// the default persists for later reads. On any exception it shows a message box and returns
    /// DefaultValue, without writing anything.
    /// </summary>
    public static object ReadRegKey(string KeyString, string KeyName, object DefaultValue)
    {
        object obj = null;
        try
        {

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyString))
            {
                obj = key.GetValue(KeyName);
                // GetValue returns null when the value is missing, which is the case this branch
                // handles.
                if (obj == null)
                {
                    key.SetValue(KeyName, DefaultValue);
                    obj = DefaultValue;
                }
            }

            Registry.CurrentUser.Close();
        }
        catch (Exception e)
        {
            System.Windows.MessageBox.Show(e.ToString());
            return DefaultValue;

        }
        return obj;
    }

    /// <summary>
    /// Creates the subkey when it is absent. Returns false on any exception instead of throwing.
    /// </summary>
    public static bool WriteRegKey(string KeyString, string KeyName, object KeyValue)
    {
        try
        {

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyString))
                key.SetValue(KeyName, KeyValue);
            Registry.CurrentUser.Close();

            return true;
        }
        catch
        {
            return false;
        }
    }
    public static bool DeleteRegKey(string KeyString, string KeyName)
    {
        try
        {

            // If the subkey is missing, OpenSubKey returns null. If the value is missing,
            // DeleteValue throws. In both cases the catch below returns false.
            Registry.CurrentUser.OpenSubKey(KeyString, true).DeleteValue(KeyName);
            Registry.CurrentUser.Close();

            return true;
        }
        catch
        {
            return false;
        }
    }
}
