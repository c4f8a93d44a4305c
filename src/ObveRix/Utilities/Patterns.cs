/*
 * Groups small WinForms helpers. Some drive the native list-view and header controls through Win32
 * messages for sort arrows, theming and hiding the focus cue. Others read localised message-box
 * button captions from the system user32.dll, show exception dialogs, and walk control trees
 * recursively to apply one font or wire change events. ApplicationInfo lazily caches assembly
 * metadata and derived paths. Title is shared: ExceptionHelper uses it as the dialog caption when
 * no form is active, and ApplicationId and both data directories are built from Title and
 * CompanyName.
 */
namespace ObveRix.Utilities {
  using System;
  using System.Linq;
  using System.Net.NetworkInformation;
  using System.Reflection;
  using System.Text;
  using System.Windows.Forms;

  using Tachosys.System;

  /// <summary>
  /// Reading ListView.Handle in these methods forces creation of the native window if it does not
  /// exist yet, so each call works against a real Win32 control.
  /// </summary>
  internal static class ListViewExtensions {

    #region Win32 Constants

    const int LVM_FIRST = 0x1000;
    /// <summary>
    /// The header is a separate child window; SetSortIcon sends the HDM_* messages to the handle
    /// this returns, not to the list view itself.
    /// </summary>
    const int LVM_GETHEADER = LVM_FIRST + 31;

    const int HDM_FIRST = 0x1200;
    const int HDM_GETITEM = HDM_FIRST + 11;     // HDM_GETITEMW
    const int HDM_SETITEM = HDM_FIRST + 12;     // HDM_SETITEMW

    const int WM_CHANGEUISTATE = 0x127;

    /// <summary>
    /// Packs UIS_SET in the low word and UISF_HIDEFOCUS in the high word, the wParam layout
    /// WM_CHANGEUISTATE expects.
    /// </summary>
    const int UIS_SET_UISF_HIDEFOCUS = 0x10001;

    #endregion

    #region DllImport

    [System.Runtime.InteropServices.DllImport("uxtheme.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    private static extern int SetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);

    /// <summary>
    /// Overload for plain messages whose lParam is a value or zero.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
    static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Overload that passes HDITEM by reference, so the header can fill it on HDM_GETITEM and read
    /// it on HDM_SETITEM.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
    static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref HDITEM lParam);

    #endregion

    /// <summary>
    /// Reads each column's header format with HDM_GETITEM and writes it back with HDM_SETITEM,
    /// changing only the SortUp and SortDown bits so the other format bits survive. The column at
    /// columnIndex gets the arrow for order. Every other column, and all columns when order is
    /// None, has both bits cleared, so an out-of-range columnIndex just clears every arrow. A zero
    /// result from either message raises Win32Exception, which reads the last error recorded
    /// through SetLastError.
    /// </summary>
    public static void SetSortIcon(this ListView listViewControl, int columnIndex, SortOrder order) {

      // Get the required IntPtr values to send to the system message handler
      var columnHeader = SendMessage(listViewControl.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

      for (var columnNumber = 0; columnNumber <= listViewControl.Columns.Count - 1; columnNumber++) {

        // The header item index travels in wParam.
        var columnPtr = new IntPtr(columnNumber);

        // With only the Format mask set, the header reads and writes fmt alone and ignores the
        // other fields.
        var item = new HDITEM {
          mask = HDITEM.Mask.Format
        };

        if (SendMessage(columnHeader, HDM_GETITEM, columnPtr, ref item) == IntPtr.Zero)
          throw new System.ComponentModel.Win32Exception();

        if (order != SortOrder.None && columnNumber == columnIndex) {

          switch (order) {

            case SortOrder.Ascending:
              // Clearing the opposite bit first keeps exactly one arrow: a column switching from
              // Descending to Ascending loses 0x0200 before gaining 0x0400.
              item.fmt &= ~HDITEM.Format.SortDown;
              item.fmt |= HDITEM.Format.SortUp;
              break;

            case SortOrder.Descending:
              item.fmt &= ~HDITEM.Format.SortUp;
              item.fmt |= HDITEM.Format.SortDown;
              break;
          }

        } else {

          item.fmt &= ~(HDITEM.Format.SortDown | HDITEM.Format.SortUp);
        }

        if (SendMessage(columnHeader, HDM_SETITEM, columnPtr, ref item) == IntPtr.Zero)
          throw new System.ComponentModel.Win32Exception();
      }
    }

    public static void SetWindowTheme(this ListView listView) {

      // The OS version carries build numbers, so 5.1.2600 compares greater than new Version(5, 1),
      // whose undefined build counts lower; 5.1 builds therefore pass and only earlier versions
      // skip the call.
      if (Environment.OSVersion.Version > new Version(5, 1)) // XP & Server 2003, & onwards
        SetWindowTheme(listView.Handle, "Explorer", null);
    }

    public static void HideFocusRectangle(this ListView listView) {

      // The message goes to the list view itself; its return value is ignored.
      SendMessage(listView.Handle, WM_CHANGEUISTATE, new IntPtr(UIS_SET_UISF_HIDEFOCUS), new IntPtr(0));
    }

    /// <summary>
    /// Managed mirror of the native header item layout, marshalled by reference. Fields keep this
    /// order and type even when unused here, because the native side reads them by offset.
    /// </summary>
    private struct HDITEM {

      [Flags]
      public enum Mask {
        Format = 0x4
      };

      [Flags]
      public enum Format {
        SortDown = 0x0200,
        SortUp = 0x0400,
      }

      public Mask mask;
      public int cxy;

      [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPTStr)]
      public string pszText;

      public IntPtr hbm;
      public int cchTextMax;
      public Format fmt;
      public IntPtr lParam;
      public int iImage;
      public int iOrder;
      public uint type;
      public IntPtr pvFilter;
      public uint state;
    }
  }

  /// <summary>
  /// Exposes the captions the system uses for standard message-box buttons. They are read once, on
  /// first access to any property, from string resources inside the system user32.dll.
  /// </summary>
  internal static class MessageBoxButtonText {

    [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    static extern int LoadString(IntPtr hInstance, uint uID, System.Text.StringBuilder lpBuffer, int nBufferMax);

    [System.Runtime.InteropServices.DllImport("kernel32")]
    static extern IntPtr LoadLibrary(string lpFileName);

    const uint OK_CAPTION = 800;
    const uint CANCEL_CAPTION = 801;
    const uint ABORT_CAPTION = 802;
    const uint RETRY_CAPTION = 803;
    const uint IGNORE_CAPTION = 804;
    const uint YES_CAPTION = 805;
    const uint NO_CAPTION = 806;
    const uint CLOSE_CAPTION = 807;
    const uint HELP_CAPTION = 808;
    const uint TRYAGAIN_CAPTION = 809;
    const uint CONTINUE_CAPTION = 810;

    /// <summary>
    /// Loads user32.dll by full system path and reads each caption ID into one reused 256-character
    /// buffer. Each ToString must run before the next LoadString overwrites the buffer. Any
    /// exception here surfaces as TypeInitializationException on the first property access.
    /// </summary>
    static MessageBoxButtonText() {

      var buffer = new System.Text.StringBuilder(256);
      var hInst = LoadLibrary(System.IO.Path.Combine(Environment.SystemDirectory, "user32.dll"));

      LoadString(hInst, OK_CAPTION, buffer, buffer.Capacity);
      OK = buffer.ToString();

      LoadString(hInst, CANCEL_CAPTION, buffer, buffer.Capacity);
      Cancel = buffer.ToString();

      LoadString(hInst, ABORT_CAPTION, buffer, buffer.Capacity);
      Abort = buffer.ToString();

      LoadString(hInst, RETRY_CAPTION, buffer, buffer.Capacity);
      Retry = buffer.ToString();

      LoadString(hInst, IGNORE_CAPTION, buffer, buffer.Capacity);
      Ignore = buffer.ToString();

      LoadString(hInst, YES_CAPTION, buffer, buffer.Capacity);
      Yes = buffer.ToString();

      LoadString(hInst, NO_CAPTION, buffer, buffer.Capacity);
      No = buffer.ToString();

      LoadString(hInst, CLOSE_CAPTION, buffer, buffer.Capacity);
      Close = buffer.ToString();

      LoadString(hInst, HELP_CAPTION, buffer, buffer.Capacity);
      Help = buffer.ToString();

      LoadString(hInst, TRYAGAIN_CAPTION, buffer, buffer.Capacity);
      TryAgain = buffer.ToString();

      LoadString(hInst, CONTINUE_CAPTION, buffer, buffer.Capacity);
      Continue = buffer.ToString();
    }

    public static string OK { get; private set; }
    public static string Cancel { get; private set; }
    public static string Abort { get; private set; }
    public static string Retry { get; private set; }
    public static string Ignore { get; private set; }
    public static string Yes { get; private set; }
    public static string No { get; private set; }
    public static string Close { get; private set; }
    public static string Help { get; private set; }
    public static string TryAgain { get; private set; }
    public static string Continue { get; private set; }
  }

  internal sealed class ExceptionHelper {

    /// <summary>
    /// Loads and displays an exception dialog
    /// </summary>
    public static Tachosys.MessageBox.ExceptionMessageBoxDialogResult ShowException(Exception ex) {

      // Reflection-invoked code wraps the real exception in TargetInvocationException, so one
      // level is unwrapped to show the inner cause; deeper nesting stays as is.
      if (ex is System.Reflection.TargetInvocationException)
        ex = ex.InnerException;

      // Clears the application-wide wait cursor on all open forms before the modal dialog appears.
      Application.UseWaitCursor = false;

      var dialog = new Tachosys.MessageBox.ExceptionMessageBox(ex);

      // ActiveForm is null when the application is not in the foreground; the dialog then gets
      // ApplicationInfo.Title as caption and no owner.
      var activeForm = Form.ActiveForm;

      if (activeForm == null) {
        dialog.Caption = ApplicationInfo.Title;
        return dialog.Show(null);
      } else
        return dialog.Show(activeForm);
    }

    /// <summary>
    /// Presents an exception to the user with an information icon
    /// </summary>
    public static void ShowExceptionInfo(Exception ex) {

      // Unlike ShowException, this does not unwrap TargetInvocationException or reset the wait
      // cursor, and it discards the dialog result.
      var dialog = new Tachosys.MessageBox.ExceptionMessageBox(ex);
      dialog.Symbol = Tachosys.MessageBox.ExceptionMessageBoxSymbol.Information;

      var activeForm = Form.ActiveForm;

      if (activeForm == null) {
        dialog.Caption = ApplicationInfo.Title;
        dialog.Show(null);
      } else
        dialog.Show(activeForm);
    }
  }

  internal sealed class FontHelper {

    /// <summary>
    /// Changes all the fonts throughout an application to uniformed font settings
    /// </summary>
    public static void UseStandardFont(Control.ControlCollection cc) {

      // Takes the first installed family in the listed order, or the generic sans-serif family
      // when none is found. This check repeats at every nesting level because the method recurses
      // per collection.
      System.Drawing.FontFamily fontFamily;

      if (FontFamilyExists("Segoe UI"))
        fontFamily = new System.Drawing.FontFamily("Segoe UI");
      else if (FontFamilyExists("Tahoma"))
        fontFamily = new System.Drawing.FontFamily("Tahoma");
      else if (FontFamilyExists("Microsoft Sans Serif"))
        fontFamily = new System.Drawing.FontFamily("Microsoft Sans Serif");
      else
        fontFamily = System.Drawing.FontFamily.GenericSansSerif;

      // Each control gets a new 8.25-point font built from the template but with its own style, so
      // a bold control stays bold; the recursive call then treats its children the same way.
      using (System.Drawing.Font standardFont = new System.Drawing.Font(fontFamily, 8.25f, System.Drawing.GraphicsUnit.Point))
        foreach (Control c in cc) {
          c.Font = new System.Drawing.Font(standardFont, c.Font.Style);
          UseStandardFont(c.Controls);
        }
    }

    /// <summary>
    /// Relies on the FontFamily constructor throwing for a name that is not installed; the
    /// constructed object is discarded.
    /// </summary>
    private static bool FontFamilyExists(string name) {

      try {
        new System.Drawing.FontFamily(name);
        return true;
      } catch {
        return false;
      }
    }
  }

  internal sealed class SettingsDialogHelper {

    /// <summary>
    /// Recursively attaches action to the change event of each leaf control of a listed type; other
    /// types are ignored. A control with children is treated only as a container and its own events
    /// are not hooked. Each call adds new handlers, so running it twice on one tree fires action
    /// twice per change. ComboBox uses SelectionChangeCommitted, which fires on user selection but
    /// not when code sets the index. ListView reacts only to item checks.
    /// </summary>
    public static void HandleControlChanged(Control.ControlCollection cc, Action<object, EventArgs> action) {

      foreach (Control c in cc) {

        var eventHandler = new EventHandler((o, e) => action(o, e));
        var itemCheckedEventHandler = new ItemCheckedEventHandler((o, e) => action(o, e));

        if (c.Controls.Count > 0) {
          HandleControlChanged(c.Controls, action);

        } else if (c is TextBox)
          ((TextBox)c).TextChanged += eventHandler;

        else if (c is CheckBox)
          ((CheckBox)c).CheckedChanged += eventHandler;

        else if (c is ComboBox)
          ((ComboBox)c).SelectionChangeCommitted += eventHandler;

        else if (c is NumericUpDown)
          ((NumericUpDown)c).ValueChanged += eventHandler;

        else if (c is RadioButton)
          ((RadioButton)c).CheckedChanged += eventHandler;

        else if (c is DateTimePicker)
          ((DateTimePicker)c).ValueChanged += eventHandler;

        else if (c is IPAddressControlLib.IPAddressControl)
          ((IPAddressControlLib.IPAddressControl)c).TextChanged += eventHandler;

        else if (c is ListView)
          ((ListView)c).ItemChecked += itemCheckedEventHandler;
      }
    }
  }

  internal sealed class ApplicationInfo {

    /// <summary>
    /// For example, company "C" and title "T" give "C.T".
    /// </summary>
    public static string ApplicationId { get { return CompanyName + "." + Title; } }

    private static string title;

    /// <summary>
    /// Gets the product's title from the assembly title attribute
    /// </summary>
    public static string Title {
      get {

        if (title == null)
          title = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title;

        return title;
      }
    }

    private static System.Version version;

    /// <summary>
    /// Gets the verion
    /// </summary>
    public static System.Version Version {
      get {

        if (version == null)
          version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;

        return version;
      }
    }

    private static string assemblyName;

    /// <summary>
    /// Gets the name of the assembly
    /// </summary>
    public static string AssemblyName {
      get {

        if (assemblyName == null)
          assemblyName = System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().Location);

        return assemblyName;
      }
    }

    private static string assemblyPath;

    /// <summary>
    /// Gets assembly path
    /// </summary>
    public static string AssemblyPath {
      get {

        if (assemblyPath == null)
          assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

        return assemblyPath;
      }
    }

    /// <summary>
    /// Gets the company name from the assembly company attribute
    /// </summary>
    public static string CompanyName {
      get {

        if (companyName == null)
          companyName = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute))).Company;

        return companyName;
      }
    }

    private static string companyName;

    /// <summary>
    /// Gets the copyright from the assembly copyright attribute
    /// </summary>
    public static string Copyright {
      get {

        if (copyright == null)
          copyright = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute))).Copyright;

        return copyright;
      }
    }

    private static string copyright;

    private static string assemblyDirectory;

    /// <summary>
    /// Gets the directory the assembly is located
    /// </summary>
    public static string AssemblyDirectory {
      get {
        if (assemblyDirectory == null)
          assemblyDirectory = System.IO.Path.GetDirectoryName(AssemblyPath);

        return assemblyDirectory;
      }
    }

    private static string applicationDataDirectory;

    /// <summary>
    /// All user application data (all have read-write access)
    /// </summary>
    public static string ApplicationDataDirectory {
      get {
        // Gives CommonApplicationData\C\T for company "C" and title "T". This only builds the
        // path; nothing creates the directory here.
        if (applicationDataDirectory == null)
          applicationDataDirectory = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName), Title);

        return applicationDataDirectory;
      }
    }

    private static string userDataDirectory;

    /// <summary>
    /// Gets the directory to the users settings files
    /// </summary>
    public static string UserDataDirectory {
      get {
        // Same pattern under the per-user ApplicationData folder; the directory is not created
        // here.
        if (userDataDirectory == null)
          userDataDirectory = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CompanyName), Title);

        return userDataDirectory;
      }
    }
  }
}
