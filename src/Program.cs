/*
 * Starts the Windows Forms application. The static constructor extracts an embedded native library
 * to the temp folder and loads it before Main runs. Main then installs a handler that loads
 * managed assemblies from embedded resources, and picks the config file from the command line. It
 * reads the options, runs the main form until that form closes, and saves the options. Finally it
 * releases the native handles and deletes the extracted files that LoadUnmanagedDLL recorded in
 * the two shared lists.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace FENVERIA
{
  static class Program
  {
    public static readonly string googleAPIKEY = "YOUR_GOOGLE_MAPS_API_KEY";

    [DllImport("kernel32.dll")]
    internal static extern IntPtr LoadLibrary(string dllname);
    [DllImport("kernel32.dll")]
    private static extern bool FreeLibrary(IntPtr dllPointer);

    /// <summary>
    /// Holds handles that LoadLibrary returned. Entries are added together with loadedDllPath, and
    /// only when the load succeeded, so both lists stay the same length.
    /// </summary>
    private static List<IntPtr> loadedDllHandle = new List<IntPtr>();
    private static List<string> loadedDllPath = new List<string>();

    // Load unmanaged DLL from resources.
    static Program()
    {
      // The static constructor runs before Main, so the native library is loaded before any code
      // can call into it.
      LoadUnmanagedDLL("sqlite3.dll");
    }

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] cmdLineArgs)
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      // Loading managed DLL from resources.
      AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs args)
      {
        try
        {
          string dllName = args.Name.Split(new []{','})[0];
          Assembly curAssembly = Assembly.GetExecutingAssembly();
          string resourceName = curAssembly.GetName().Name;
          using (Stream stream = curAssembly.GetManifestResourceStream(resourceName + ".Resources." + dllName + ".dll"))
          {
            Assembly ass = Assembly.Load(StreamToByteArray(stream));
            // Returns the loaded assembly only on an exact full-name match. Any exception, such as
            // a missing resource giving a null stream, also falls through to null.
            if (args.Name == ass.GetName().FullName)
              return ass;
          }
        }
        catch { }
        return null;
      };

      CmdArgParser parse = new CmdArgParser(cmdLineArgs);

      // The default is fenveria.cfg in the user's Personal folder.
      string baseDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
      string configFile = baseDir + Path.DirectorySeparatorChar + "fenveria.cfg";
      // This is null when no cfg parameter was given. A bare "-cfg" gives Count 0 and two values
      // give Count 2, and both abort before any options are read.
      if (parse["cfg"] != null)
      {
        if (parse["cfg"].Count != 1)
        {
          MessageBox.Show("ERROR: only one config file on command line allowed!",
            "Command line error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        configFile = (string)parse["cfg"][0];
        // "noconfig" in any case sets ConfigFile to null. Any other value is resolved against the
        // current directory.
        if (configFile.Equals("noconfig", StringComparison.InvariantCultureIgnoreCase))
          configFile = null;
        else
          configFile = Path.GetFullPath(configFile);
      }
      // ConfigFile must be set before ReadFrom. SaveTo runs only after Run returns, when the main
      // form has closed.
      OptionManager.ConfigFile = configFile;
      OptionManager.ReadFrom();

      Application.Run(new MainForm());

      OptionManager.SaveTo();
      foreach (var dllPointer in loadedDllHandle)
      {
        FreeLibrary(dllPointer);
        FreeLibrary(dllPointer);
      }
      // The files are deleted only after the handles are freed, and failures to delete are
      // ignored.
      foreach (var dllFile in loadedDllPath)
      {
        try { File.Delete(dllFile); } catch { }
      }
    }

    /// <summary>
    /// Copies the stream in 32 KB chunks until Read returns 0.
    /// </summary>
    private static byte[] StreamToByteArray(Stream stream)
    {
      byte[] buffer = new byte[32768];
      using (MemoryStream ms = new MemoryStream())
      {
        while (true)
        {
          int read = stream.Read(buffer, 0, buffer.Length);
          if (read <= 0)
            return ms.ToArray();
          ms.Write(buffer, 0, read);
        }
      }
    }

    /// <summary>
    /// Returns silently when no matching resource exists. The library is written to the temp folder
    /// under its own name, overwriting any file already there, so LoadLibrary can be given a real
    /// path.
    /// </summary>
    private static void LoadUnmanagedDLL(string dllName)
    {
      Assembly curAssembly = Assembly.GetExecutingAssembly();
      string resourceName = curAssembly.GetName().Name;
      Stream stream = curAssembly.GetManifestResourceStream(resourceName + ".Resources." + dllName);
      if (stream == null)
        return;
      string tmpFile = Path.Combine(Path.GetTempPath(), dllName);
      try
      {
        using (stream)
        {
          using (FileStream fileStream = File.Create(tmpFile))
          {
            byte[] buffer = new byte[32768];
            int readCount;
            while ((readCount = stream.Read(buffer, 0, buffer.Length)) > 0)
                fileStream.Write(buffer, 0, readCount);
          }
        }
        IntPtr ptrDllHandle = LoadLibrary(tmpFile);
        if (ptrDllHandle != IntPtr.Zero)
        {
          loadedDllHandle.Add(ptrDllHandle);
          loadedDllPath.Add(tmpFile);
        }
      }
      catch { }
    }
  }
}
