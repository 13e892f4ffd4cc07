/*
 * MinAttribute clamps values to a lower bound fixed at construction. The two dialog classes call
 * the Comdlg32 open and save dialogs through P/Invoke, each passing an OpenFileWindows structure
 * in and out.
 */
using System.Runtime.InteropServices;
public class MinAttribute : UnityEngine.PropertyAttribute
{
    float min;

    public MinAttribute(float _min = 0)
    {
        min = _min;
    }

    public float GetValue(float _value)
    {
        return UnityEngine.Mathf.Max(min, _value);
    }

    /// <summary>
    /// Clamps in float and then truncates: with min 0.5 and value 0 the result is 0.
    /// </summary>
    public int GetValue(int _value) { return (int)UnityEngine.Mathf.Max(min, _value); }
}
public class MinAttributeDrawer
{

}
public class OpenFileDialog
{
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetOpenFileName([In, Out] OpenFileWindows ofd);
}
public class SaveFileDialog
{
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetSaveFileName([In, Out] OpenFileWindows ofd);
}
