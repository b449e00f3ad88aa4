// Stand-in for the RFID reader SDK's P/Invoke wrappers (the RL8000 USB IC-card reader and its
// vendor DLLs, which this machine does not have). It behaves as that SDK does when no driver and
// no reader are present: no driver is loaded, opening a reader fails, and every call on a reader
// handle returns an error code (nonzero) or a null handle.
using System;
using System.Text;

namespace RFIDLIB
{
    public static class rfidlib_reader
    {
        /// <summary>Error returned for every call that needs a reader.</summary>
        private const int NoReader = -1;

        public static int RDR_LoadReaderDrivers(string path) { return 0; }
        public static UInt32 RDR_GetLoadedReaderDriverCount() { return 0; }
        public static int RDR_GetLoadedReaderDriverOpt(UInt32 idx, string option, StringBuilder valueBuffer, ref UInt32 nSize) { return NoReader; }
        public static int RDR_Open(string connStr, ref UIntPtr hrOut) { return NoReader; }
        public static int RDR_GetSupportedAirInterfaceProtocol(UIntPtr hr, UInt32 index, ref UInt32 AIPType) { return NoReader; }
        public static int RDR_GetAirInterfaceProtName(UIntPtr hr, UInt32 AIPType, StringBuilder namebuf, UInt32 nSize) { return NoReader; }
        public static int RDR_Close(UIntPtr hr) { return NoReader; }
        public static UIntPtr RDR_CreateSetOutputOperations() { return UIntPtr.Zero; }
        public static int RDR_AddOneOutputOperation(UIntPtr hOperas, byte outNo, byte outMode, UInt32 outFrequency, UInt32 outActiveDuration, UInt32 outInactiveDuration) { return NoReader; }
        public static int RDR_SetOutput(UIntPtr hr, UIntPtr outputOpers) { return NoReader; }
        public static int DNODE_Destroy(UIntPtr dn) { return 0; }
        public static int RDR_GetReaderInfor(UIntPtr hr, Byte Type, StringBuilder buffer, ref UInt32 nSize) { return NoReader; }
        public static int RDR_ResetCommuImmeTimeout(UIntPtr hr) { return NoReader; }
        public static int RDR_GetAIPTypeName(UIntPtr hr, UInt32 AIPType, StringBuilder nameBuf, ref UInt32 nSize) { return NoReader; }
        public static int RDR_GetTagTypeName(UIntPtr hr, UInt32 AIPType, UInt32 TagType, StringBuilder nameBuf, ref UInt32 nSize) { return NoReader; }
        public static UIntPtr RDR_CreateInvenParamSpecList() { return UIntPtr.Zero; }
        public static int RDR_TagInventory(UIntPtr hr, Byte AIType, Byte AntennaCoun, Byte[] AntennaIDs, UIntPtr InvenParamSpecList) { return NoReader; }
        public static UInt32 RDR_GetTagDataReportCount(UIntPtr hr) { return 0; }
        public static UIntPtr RDR_GetTagDataReport(UIntPtr hr, Byte seek) { return UIntPtr.Zero; }
    }

    public static class rfidlib_aip_iso15693
    {
        public static UIntPtr ISO15693_CreateInvenParam(UIntPtr hInvenParamSpecList, Byte AntennaID, Byte en_afi, Byte afi, Byte slot_type) { return UIntPtr.Zero; }
        public static int ISO15693_ParseTagDataReport(UIntPtr hTagReport, ref UInt32 aip_id, ref UInt32 tag_id, ref UInt32 ant_id, ref Byte dsfid, Byte[] uid) { return -1; }
    }

    public static class rfidlib_aip_iso14443A
    {
        public static UIntPtr ISO14443A_CreateInvenParam(UIntPtr hInvenParamSpecList, Byte AntennaID) { return UIntPtr.Zero; }
        public static int ISO14443A_ParseTagDataReport(UIntPtr hTagReport, ref UInt32 aip_id, ref UInt32 tag_id, ref UInt32 ant_id, Byte[] uid, ref Byte uidlen) { return -1; }
    }

    public static class rfidlib_aip_iso18000p3m3
    {
        public static UIntPtr ISO18000p3m3_CreateInvenParam(UIntPtr hInvenParamSpecList, Byte AntennaID, Byte Sel, Byte Session, Byte Target) { return UIntPtr.Zero; }
        public static int ISO18000p3m3_ParseTagDataReport(UIntPtr hTagReport, ref UInt32 aip_id, ref UInt32 tag_id, ref UInt32 ant_id, ref UInt32 metaFlags, Byte[] tagdata, ref UInt32 tdLen) { return -1; }
    }
}
