/*
 * Managed layouts of native HID and device-enumeration structures, for passing to unmanaged calls
 * through P/Invoke marshalling. C# structs default to sequential layout, so the field order here
 * is the native field order. Each ByValArray field is laid inline at its SizeConst element count
 * rather than passed as a pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Code
{
    /// <summary>
    /// Data1 to Data4 hold 4 + 2 + 2 + 8 bytes, giving the 16-byte GUID layout.
    /// </summary>
    public struct GUID
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Byte[]   Data1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public Byte[]   Data2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public Byte[]   Data3;       
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public Byte[]   Data4;
    };

    public struct HIDD_ATTRIBUTES
    {
        public Int32 Size;
        public UInt16 VendorID;
        public UInt16 ProductID;
        public UInt16 VersionNumber;
    };

    /// <summary>
    /// Reserved must stay inline at 17 shorts so the count fields after it keep their native
    /// offsets.
    /// </summary>
    public struct HIDP_CAPS
    {
        public Int16 Usage;
        public Int16 UsagePage;
        public Int16 InputReportByteLength;
        public Int16 OutputReportByteLength;
        public Int16 FeatureReportByteLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public Int16[] Reserved;
        public Int16 NumberLinkCollectionNodes;
        public Int16 NumberInputButtonCaps;
        public Int16 NumberInputValueCaps;
        public Int16 NumberInputDataIndices;
        public Int16 NumberOutputButtonCaps;
        public Int16 NumberOutputValueCaps;
        public Int16 NumberOutputDataIndices;
        public Int16 NumberFeatureButtonCaps;
        public Int16 NumberFeatureValueCaps;
        public Int16 NumberFeatureDataIndices;
    };
    public struct SP_DEVINFO_DATA
    {
        public Int32    cbSize;
        public GUID     ClassGuid;
        public Int32    DevInst;
        public Int32    Reserved;
    };
    public struct SP_DEVICE_INTERFACE_DETAIL_DATA
    {
        public Int32    cbSize;
       /// <summary>
       /// A fixed 255-byte inline buffer makes the marshalled struct 4 + 255 = 259 bytes, padded to
       /// 260 by the Int32 alignment.
       /// </summary>
       [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
        public Byte [] DevicePath;
    };
    public struct SP_INTERFACE_DEVICE_DATA
    {
        public Int32    cbSize;
        public GUID     InterfaceClassGuid;
        public Int32    Flags;
        public Int32    Reserved;
    };
    /// <summary>
    /// cbSize is Int64 here, so the GUID starts at offset 8 instead of 4, and every later field
    /// moves four bytes further.
    /// </summary>
    public struct SP_INTERFACE_DEVICE_DATA_64
    {
        public Int64 cbSize;
        public GUID InterfaceClassGuid;
        public Int32 Flags;
        public Int32 Reserved;
    };    
}
