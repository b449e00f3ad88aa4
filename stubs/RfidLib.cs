// Stand-in (skeleton): see README.
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Code;
using Code.DataInfo;
using Code.Sqlite;
using NetCommunicate;

namespace RFIDLIB
{
    public static class rfidlib_reader
    {
        public static int RDR_LoadReaderDrivers(string path) { throw new NotImplementedException(); }
        public static UInt32 RDR_GetLoadedReaderDriverCount() { throw new NotImplementedException(); }
        public static int RDR_GetLoadedReaderDriverOpt(UInt32 idx, string option, StringBuilder valueBuffer, ref UInt32 nSize) { throw new NotImplementedException(); }
        public static int RDR_Open(string connStr, ref UIntPtr hrOut) { throw new NotImplementedException(); }
        public static int RDR_GetSupportedAirInterfaceProtocol(UIntPtr hr, UInt32 index, ref UInt32 AIPType) { throw new NotImplementedException(); }
        public static int RDR_GetAirInterfaceProtName(UIntPtr hr, UInt32 AIPType, StringBuilder namebuf, UInt32 nSize) { throw new NotImplementedException(); }
        public static int RDR_Close(UIntPtr hr) { throw new NotImplementedException(); }
        public static UIntPtr RDR_CreateSetOutputOperations() { throw new NotImplementedException(); }
        public static int RDR_AddOneOutputOperation(UIntPtr hOperas, byte outNo, byte outMode, UInt32 outFrequency, UInt32 outActiveDuration, UInt32 outInactiveDuration) { throw new NotImplementedException(); }
        public static int RDR_SetOutput(UIntPtr hr, UIntPtr outputOpers) { throw new NotImplementedException(); }
        public static int DNODE_Destroy(UIntPtr dn) { throw new NotImplementedException(); }
        public static int RDR_GetReaderInfor(UIntPtr hr, Byte Type, StringBuilder buffer, ref UInt32 nSize) { throw new NotImplementedException(); }
        public static int RDR_ResetCommuImmeTimeout(UIntPtr hr) { throw new NotImplementedException(); }
        public static int RDR_GetAIPTypeName(UIntPtr hr, UInt32 AIPType, StringBuilder nameBuf, ref UInt32 nSize) { throw new NotImplementedException(); }
        public static int RDR_GetTagTypeName(UIntPtr hr, UInt32 AIPType, UInt32 TagType, StringBuilder nameBuf, ref UInt32 nSize) { throw new NotImplementedException(); }
        public static UIntPtr RDR_CreateInvenParamSpecList() { throw new NotImplementedException(); }
        public static int RDR_TagInventory(UIntPtr hr, Byte AIType, Byte AntennaCoun, Byte[] AntennaIDs, UIntPtr InvenParamSpecList) { throw new NotImplementedException(); }
        public static UInt32 RDR_GetTagDataReportCount(UIntPtr hr) { throw new NotImplementedException(); }
        public static UIntPtr RDR_GetTagDataReport(UIntPtr hr, Byte seek) { throw new NotImplementedException(); }
    }

    public static class rfidlib_aip_iso15693
    {
        public static UIntPtr ISO15693_CreateInvenParam(UIntPtr hInvenParamSpecList, Byte AntennaID, Byte en_afi, Byte afi, Byte slot_type) { throw new NotImplementedException(); }
        public static int ISO15693_ParseTagDataReport(UIntPtr hTagReport, ref UInt32 aip_id, ref UInt32 tag_id, ref UInt32 ant_id, ref Byte dsfid, Byte[] uid) { throw new NotImplementedException(); }
    }

    public static class rfidlib_aip_iso14443A
    {
        public static UIntPtr ISO14443A_CreateInvenParam(UIntPtr hInvenParamSpecList, Byte AntennaID) { throw new NotImplementedException(); }
        public static int ISO14443A_ParseTagDataReport(UIntPtr hTagReport, ref UInt32 aip_id, ref UInt32 tag_id, ref UInt32 ant_id, Byte[] uid, ref Byte uidlen) { throw new NotImplementedException(); }
    }

    public static class rfidlib_aip_iso18000p3m3
    {
        public static UIntPtr ISO18000p3m3_CreateInvenParam(UIntPtr hInvenParamSpecList, Byte AntennaID, Byte Sel, Byte Session, Byte Target) { throw new NotImplementedException(); }
        public static int ISO18000p3m3_ParseTagDataReport(UIntPtr hTagReport, ref UInt32 aip_id, ref UInt32 tag_id, ref UInt32 ant_id, ref UInt32 metaFlags, Byte[] tagdata, ref UInt32 tdLen) { throw new NotImplementedException(); }
    }
}
