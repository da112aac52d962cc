/*
 * Declares managed views of the OLE property-page and persistence COM interfaces, along with the
 * structs they pass, so managed code can call or implement them. The ComImport interfaces use
 * InterfaceIsIUnknown, so their methods map to vtable slots in declaration order; reordering or
 * inserting members shifts every later slot. The structs mirror native layouts field by field, so
 * their field order matters too.
 */
#region Using directives

using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace TrackingPlugin
{
  #region External Com interfaces

  #region Import ole  GuidAttribute("B196B28B-BAB4-101A-B69C-00AA00341D07")
  
  /// <summary>
  /// GetPages fills the CAUUID with a count and a pointer to an unmanaged block of GUIDs, one for
  /// each property page the object offers.
  /// </summary>
  [Guid("B196B28B-BAB4-101A-B69C-00AA00341D07")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport]
  public interface ISpecifyPropertyPages
  {

    // Methodes
    //------------------------------------------------------------
    void GetPages(ref CAUUID pages);

  }
 
  #endregion

  #region Import ole    GuidAttribute("B196B28C-BAB4-101A-B69C-00AA00341D07")
  [Guid("B196B28C-BAB4-101A-B69C-00AA00341D07")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport]
  public interface IPropertyPageSite
  {
    
    // Methodes
    //------------------------------------------------------------

    void OnStatusChange(uint dwFlags);

    void GetLocaleID([Out] out uint LocaleID);
    
    void GetPageContainer([Out, MarshalAs(UnmanagedType.IUnknown)] out object objs);
    
    /// <summary>
    /// PreserveSig hands the raw HRESULT back as a uint instead of throwing, so a result such as
    /// S_FALSE (1) reaches the caller as a value.
    /// </summary>
    [PreserveSig]
    uint TranslateAccelerator(ref Message msg);
    
  }


  #endregion

  #region Import ole    GuidAttribute("B196B28D-BAB4-101A-B69C-00AA00341D07")

  [Guid("B196B28D-BAB4-101A-B69C-00AA00341D07")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport]
  public interface IPropertyPage
  {

    // Methodes
    //------------------------------------------------------------

    void SetPageSite(IPropertyPageSite site);

    void Activate(IntPtr wndParent, ref RECT rect, bool modal);

    void Deactivate();

    void GetPageInfo(ref TrackingPlugin.PROPPAGEINFO info);

    /// <summary>
    /// SizeParamIndex=0 tells the marshaler that the array length comes from count, so a count of 3
    /// marshals three IUnknown pointers from objs.
    /// </summary>
    void SetObjects(uint count, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0, ArraySubType=UnmanagedType.IUnknown)] object[] objs);
    void Show(uint cmdShow);

    void Move(ref RECT rect);
  
    /// <summary>
    /// The raw HRESULT is returned, so 0 (S_OK) means dirty and 1 (S_FALSE) means clean, with no
    /// exception for either.
    /// </summary>
    [PreserveSig]
    uint IsPageDirty();

    void Apply();

    void Help([MarshalAs(UnmanagedType.LPWStr)] string helpDir);
  
    [PreserveSig]
    uint TranslateAccelerator(ref Message msg);
  }
  
  
  #endregion

  #region Import ole

  /// <summary>
  /// The strings are held as IntPtr, so the marshaler neither converts nor frees the unmanaged text
  /// they point to.
  /// </summary>
  [ComVisible(false)]
  public struct PROPPAGEINFO
  {
    // Members
    //------------------------------------------------------------

    public uint cb;
    public IntPtr szTitle;
    public Size size;
    public IntPtr szDocString;
    public IntPtr szHelpFile;
    public uint dwHelpContext;
  }

  [ComVisible(false)]
  public struct RECT
  {
    // Members
    //------------------------------------------------------------

    public int left;
    public int top;
    public int right;
    public int bottom;
  }

  /// <summary>
  /// cElems counts the GUIDs stored at pElems, and pElems is read as raw memory.
  /// </summary>
  [ComVisible(false)]
  public struct CAUUID
  {
    // Members
    //------------------------------------------------------------

    public uint cElems;
    public IntPtr pElems;
  }
    
  #endregion
  #endregion

  #region Custom COM interfaces

  #region Extend ole IUnknown
  
  [GuidAttribute("00000000-0000-0000-C000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport]
  public interface IUnknown
  {
    void QueryInterface([Out, MarshalAs(UnmanagedType.IUnknown)] out Object obj);
    [PreserveSig]
    uint AddRef();
    [PreserveSig]
    uint Release();
  }
  
  #endregion

  #region Ole IPersistStreamInit interface
  
  [Guid("7FD52380-4E07-101B-AE2D-08002B2EC713")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport]
  public interface IPersistStreamInit
  {
    void GetClassID(out Guid classId);

    /// <summary>
    /// The HRESULT comes back raw, 0 for changed and 1 for unchanged, so a clean object raises no
    /// exception.
    /// </summary>
    [PreserveSig]
    uint IsDirty();

    void Load(System.Runtime.InteropServices.UCOMIStream stm);

    void Save(System.Runtime.InteropServices.UCOMIStream stm, bool clearDirty);

    ulong GetSizeMax();

    void InitNew();    
  }

  #endregion

  #region Ole IPropertyNotifySink
  [Guid("9BFBBC02-EFF1-101A-84ED-00AA00341D07")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport]
  public interface IPropertyNotifySink
  {
    /// <summary>
    /// Both methods return the sink's HRESULT as an int and do not throw on failure codes.
    /// </summary>
    [PreserveSig]
    int OnChanged(int dispId);

    [PreserveSig]
    int OnRequestEdit(int dispId);
  }
  #endregion

  #endregion


}
