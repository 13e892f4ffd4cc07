/*
 * Declares a managed mirror of the Win32 open-file dialog structure and a P/Invoke binding to
 * comdlg32's GetOpenFileName, so a native file picker can be shown. The caller fills an
 * OpenFileWindows, passes it in and reads the chosen path back from the file field.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Windows.Forms;


/// <summary>
/// Sequential layout keeps the field order matching the native structure. Changing or reordering
/// fields breaks marshaling.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class OpenFileWindows
{
    /// <summary>
    /// Under Win32 rules this must hold the marshaled size of the structure before the call.
    /// </summary>
    public int structSize;
    public IntPtr dlgOwner = IntPtr.Zero;
    public IntPtr instance = IntPtr.Zero;
    public string filter;
    public string customFilter;
    public int maxCustFilter;
    public int filterIndex;
    public string file;
    public int maxFile;
    public string fileTitle;
    public int maxFileTitle;
    public string initialDir;
    public string title;
    public int flags;
    public short fileOffset;
    public short fileExtension;
    public string defExt;
    public IntPtr custData = IntPtr.Zero;
    public IntPtr hook = IntPtr.Zero;
    public string templateName;
    public IntPtr reservedPtr = IntPtr.Zero;
    public int reservedInt;
    public int flagsEx;
}

public class DialogShow
{
    /// <summary>
    /// Returns true when a file is chosen. The In/Out attributes copy the dialog's results back
    /// into the object.
    /// </summary>
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetOpenFileName([In, Out] OpenFileWindows dialog);
}
