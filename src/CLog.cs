/*
 * Writes text lines to daily log files in a folder that depends on the platform. The static
 * m_Setting chooses the mode: 0 appends every call to one shared file, 1 appends only calls whose
 * Name equals m_UserName to a file named after that user, and any other value writes nothing.
 * Write puts the time before each line, and WriteMove writes the text as given.
 */
using System;
using System.IO;
using UnityEngine;

public class CLog
{
    public static int m_Setting;

    public static string m_UserName = "������";

    public static void LogA(string str)
    {
    }

    public static void LogB(string str)
    {
    }

    public static void LogErr(string str)
    {
    }

    public static void Write(string _str, string Name)
    {
        string dir = GetLogDirectory();
        // The date is formatted with three leading spaces, which gives one file per user per day.
        // Case 0 replaces this path with the shared file's name.
        string path = dir + "/" + m_UserName + DateTime.Now.ToString("   yyyy-MM-dd") + ".txt";

        switch (m_Setting)
        {
            case 0:
                path = dir + "/��ü�α�" + DateTime.Now.ToString("   yyyy-MM-dd") + ".txt";
                // In shared mode the caller's Name follows the time, so lines from different
                // callers can be told apart.
                WriteToFile(path, DateTime.Now.ToString("HH:mm:ss") + Name + "     " + _str);
                break;
            case 1:
                if (m_UserName == Name)
                {
                    WriteToFile(path, DateTime.Now.ToString("HH:mm:ss") + "   " + _str);
                }
                break;
            case 2:
                break;
        }
    }

    public static void WriteMove(string _str, string Name)
    {
        string dir = GetLogDirectory();
        string path = dir + "/" + m_UserName + DateTime.Now.ToString("   yyyy-MM-dd") + ".txt";

        switch (m_Setting)
        {
            case 0:
                path = dir + "/��ü�α�" + DateTime.Now.ToString("   yyyy-MM-dd") + ".txt";
                WriteToFile(path, _str);
                break;
            case 1:
                if (m_UserName == Name)
                {
                    WriteToFile(path, _str);
                }
                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// iPhone and Android players use persistentDataPath. Windows player, Windows editor and every
    /// other platform use a folder name relative to the working directory, which is created on
    /// first use.
    /// </summary>
    private static string GetLogDirectory()
    {
        string dir = "LogDirectory";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            dir = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            dir = Application.persistentDataPath;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            dir = "WindowsPlayer";
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            dir = "WindowsEditor";
        }

        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        return dir;
    }

    /// <summary>
    /// Creates the file on the first write and appends after that. Each call adds the text and one
    /// line break, opening and closing the file every time.
    /// </summary>
    private static void WriteToFile(string path, string text)
    {
        if (!File.Exists(path))
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.Write(text);
                writer.WriteLine();
                writer.Close();
            }
        }
        else
        {
            using (StreamWriter writer = File.AppendText(path))
            {
                writer.Write(text);
                writer.WriteLine();
                writer.Close();
            }
        }
    }
}
