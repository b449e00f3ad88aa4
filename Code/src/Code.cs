/*
 * Wraps a native RFID reader library for a Windows Forms form. It loads reader drivers, opens a
 * USB reader and lists its air interface protocols, sounds the buzzer, and runs tag inventory on a
 * background thread. The inventory loop depends on the reader handle and the protocol list that
 * connect fills. The worker thread repeats tag_inventory until _shouldStop is set and hands each
 * parsed tag report to the form's thread through Invoke. There, dele_tag_report_handler turns the
 * UID bytes into a hex string and raises CallBackId_Event. A small helper class checks whether a
 * string parses as an integer or an IP address.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.Threading;


namespace Code
{
	public class ICInstanceClazz 
	{
		private const byte AI_TYPE_NEW = 1;
		private const byte AI_TYPE_MORE = 2;
		/// <summary>
		/// RDR_TagInventory return code that tag_inventory does not treat as a failure: it collects
		/// the reports, then runs another round with AI_TYPE_MORE instead of stopping.
		/// </summary>
		private const int INVENTORY_STATE_END = -21;
		/// <summary>
		/// Cursor modes for RDR_GetTagDataReport: SEEK_FIRST restarts the report list and SEEK_NEXT
		/// walks it until a zero handle comes back.
		/// </summary>
		private const byte SEEK_FIRST = 1;
		private const byte SEEK_NEXT = 2;
		private const byte OUTPUT_TYPE_BUZZER = 1;
		private const byte BUZZER_FUNC_SINGLE = 3;

		/// <summary>
		/// Zero means no reader is open; close resets it to zero only when RDR_Close succeeds.
		/// </summary>
		public UIntPtr hreader = (UIntPtr) 0ul;
		/// <summary>
		/// While this is nonzero, close returns false without closing the reader.
		/// </summary>
		public UIntPtr hTag= (UIntPtr) 0ul;
		byte readerType = 6;
		/// <summary>
		/// Written into the AddrMode part of the connection string built in connect.
		/// </summary>
		private byte usbOpenType;
		private byte enableAFI = 0;
		/// <summary>
		/// AntennaSelCount and AntennaSel are passed unchanged to every RDR_TagInventory call.
		/// </summary>
		public byte AntennaSelCount = 0;
		public byte[] AntennaSel = new byte[16];
		/// <summary>
		/// When 1, every inventory round starts with AI_TYPE_MORE instead of AI_TYPE_NEW.
		/// </summary>
		public byte onlyNewTag = 0;
		private int iret = 0;
		private UInt32 antennaCount = 0;
		public byte AFI = 0;
		private Thread InvenThread;
		/// <summary>
		/// True until start runs; the worker reads it only between inventory rounds, so stop takes
		/// effect after the current round returns.
		/// </summary>
		public  bool  _shouldStop = true;
		/// <summary>
		/// Set to 1 by start and back to 0 by InventoryFinishCallback, which runs on the form's
		/// thread.
		/// </summary>
		private int inventoryState = 0;
        private BMainFrm frm;
		public bool isConn = false;
        //search result
       public  ArrayList airInterfaceProtList = new ArrayList();
       public  ArrayList readerDriverInfoList = new ArrayList();
		string connstr = "";
        private delegate void delegateInventoryFinishCallback();
		/// <summary>
		/// The sender is the tag UID as a hex string, or null when a finished inventory found no
		/// ISO 14443A tag.
		/// </summary>
		public event EventHandler CallBackId_Event;


		public ICInstanceClazz(BMainFrm frm)
	    {
            this.frm = frm;
	    }
        
        public void load()
        {
            // Each loaded driver is queried by index; only drivers whose CATALOG is exactly
            // "Reader" are kept.
            RFIDLIB.rfidlib_reader.RDR_LoadReaderDrivers("\\Drivers");
            UInt32 nLoadedDriverCount = RFIDLIB.rfidlib_reader.RDR_GetLoadedReaderDriverCount();
            for (UInt32 i = 0; i < nLoadedDriverCount; i++)
            {//Get information
                UInt32 nLen;

                //获取读写器驱动目录
                CReaderDriverInf driverInfo = new CReaderDriverInf();
                StringBuilder sbCatalog = new StringBuilder();
                // Padding with 64 NUL characters gives the native call a buffer of at least that
                // size, and nLen passes its capacity.
                sbCatalog.Append('\0', 64);
                nLen = (UInt32)sbCatalog.Capacity;

                RFIDLIB.rfidlib_reader.RDR_GetLoadedReaderDriverOpt(i, "CATALOG", sbCatalog, ref nLen);
                driverInfo.m_catalog = sbCatalog.ToString();

                //只添加读头类型,读写器
                if (driverInfo.m_catalog == "Reader")
                {

                    //获取读写器驱动名称
                    StringBuilder sbReaderDriver = new StringBuilder();
                    sbReaderDriver.Append('\0', 64);
                    nLen = (UInt32)sbReaderDriver.Capacity;
                    RFIDLIB.rfidlib_reader.RDR_GetLoadedReaderDriverOpt(i, "NAME", sbReaderDriver, ref nLen);
                    driverInfo.m_name = sbReaderDriver.ToString();

                    //获取读写器产品型号
                    StringBuilder sbProductType = new StringBuilder();
                    sbProductType.Append('\0', 64);
                    nLen = (UInt32)sbProductType.Capacity;
                    RFIDLIB.rfidlib_reader.RDR_GetLoadedReaderDriverOpt(i, "ID", sbProductType, ref nLen);
                    driverInfo.m_productType = sbProductType.ToString();

                    //获取读写器支持的通讯方式
                    StringBuilder sbCommType = new StringBuilder();
                    sbCommType.Append('\0', 64);
                    nLen = (UInt32)sbCommType.Capacity;
                    RFIDLIB.rfidlib_reader.RDR_GetLoadedReaderDriverOpt(i, "COMM_TYPE_SUPPORTED", sbCommType, ref nLen);
                    // int.Parse throws if the reply is not a number, and a negative value wraps
                    // when cast to UInt32.
                    driverInfo.m_commTypeSupported = (UInt32)int.Parse(sbCommType.ToString());

                    readerDriverInfoList.Add(driverInfo);
                }

            }

        }
         public bool connect()
         {
             string rddriver= "RL8000";
             // Opens an RL8000 over USB with an empty serial number.
             connstr = "RDType=" + rddriver +";CommType=USB;AddrMode=" + usbOpenType.ToString() + ";SerNum=";
             iret = RFIDLIB.rfidlib_reader.RDR_Open(connstr, ref hreader);
             if (iret != 0)
             {
                 isConn = false;
                 return false ;
             }
             UInt32 nAipID = 0;
             // Asks for protocol indexes 0, 1, 2 and so on until the call returns nonzero. Each
             // protocol found is added with m_en set to true.
             for (; ; )
             {
                 UInt32 AIPId = 0;
                 iret = RFIDLIB.rfidlib_reader.RDR_GetSupportedAirInterfaceProtocol(hreader, nAipID, ref AIPId);
                 if (iret != 0)
                 {
                     break;
                 }
                 StringBuilder AIPName = new StringBuilder();
                 AIPName.Append('\0', 128);
                 RFIDLIB.rfidlib_reader.RDR_GetAirInterfaceProtName(hreader, AIPId, AIPName, (UInt32)AIPName.Capacity);
                 CSupportedAirProtocol   supportedAIP = new CSupportedAirProtocol();
                 supportedAIP.m_ID = AIPId;
                 supportedAIP.m_name = AIPName.ToString();
                 supportedAIP.m_en = true;
                Console.WriteLine(supportedAIP.ToString());
                 this.airInterfaceProtList.Add(supportedAIP);
                 
                 nAipID++;
             }
            
           isConn = true;

           
            
             return true;
         }
        public bool close() {
            // isConn is cleared before the checks, so it stays false even when the close fails.
            isConn = false;
            if (hTag != (UIntPtr)0)
            {
                return false;
            }
            if (RFIDLIB.rfidlib_reader.RDR_Close(hreader) == 0)
            {
                hreader = (UIntPtr)0;
                return true;
            }
            return false;
            
        }
		
		public void buzzer()
		{
			byte buzzerTimes = 1;
			byte antennaNo = 1;
			byte outputTime = 1;
			UIntPtr hOpList = RFIDLIB.rfidlib_reader.RDR_CreateSetOutputOperations();
			// Builds a one-entry output list; both timing values come out as 1 × 100 = 100. The
			// list is destroyed before the result is checked.
			RFIDLIB.rfidlib_reader.RDR_AddOneOutputOperation(hOpList, OUTPUT_TYPE_BUZZER, BUZZER_FUNC_SINGLE, antennaNo, (UInt32)(buzzerTimes * 100), (UInt32)(outputTime * 100));
			iret = RFIDLIB.rfidlib_reader.RDR_SetOutput(hreader, hOpList);
			RFIDLIB.rfidlib_reader.DNODE_Destroy(hOpList);

			if(iret==0)
			{
				Console.WriteLine( "Buzzer Success" );
			}
			else
			{
                Console.WriteLine("Buzzer Failed");
			}
		}

        public string getConnectInfo()
        {
            string temp;
            StringBuilder readerInfoType = new StringBuilder();
            readerInfoType.Append('\0', 128);
            UInt32 ReaderInfoLen = (UInt32)readerInfoType.Capacity;
            // Reads reader information of type 0 into a 128-character buffer and returns "failure"
            // if the call returns nonzero.
            if (RFIDLIB.rfidlib_reader.RDR_GetReaderInfor(this.hreader, 0, readerInfoType, ref ReaderInfoLen)==0)
            {
                temp = readerInfoType.ToString();
            }
            else
            {
                temp = "failure";
            }
            return temp;
        }
		/// <summary>
		/// Reflects only the stop flag, not whether the worker thread is still running.
		/// </summary>
		public bool isStaring() {
			return !this._shouldStop;
		}
	    public void start ()
		{
			_shouldStop = false;
			//Refresh "Supported AIP" state
			for ( int i = 0; i < this.airInterfaceProtList.Count; i++ )
			{
				((CSupportedAirProtocol)this.airInterfaceProtList[i]).m_en = true;
			}
			Thread prevThread = InvenThread;
			// The new thread first joins the previous one, so its inventory starts only after the
			// earlier loop has exited.
			InvenThread = new Thread(() => { if (prevThread != null) prevThread.Join(); this.DoInventory(); });
			InvenThread.Start();
			inventoryState = 1;
		}
		public void stop(){
			_shouldStop = true;
		}
		public void DoInventory()
		{
            bool enable15693, enable14443A, enable18000p3m3;
            enable15693 = enable14443A = enable18000p3m3 = false;
            delegate_tag_report_handle tag_report_handle = new delegate_tag_report_handle(dele_tag_report_handler);

			for( int i = 0; i < airInterfaceProtList.Count; i++ )
			{
				CSupportedAirProtocol sp = (CSupportedAirProtocol)airInterfaceProtList[i]; 
				if (sp.m_en)
				{
					// Only protocol IDs 1, 2 and 5 switch a parser on; other enabled IDs are
					// ignored.
					if(sp.m_ID == 1) //15693
						enable15693 = true;
					else if(sp.m_ID == 2) // 14443a
						enable14443A = true;						
					else if(sp.m_ID == 5) //18000 p3m3
						enable18000p3m3 = true;
				}
			}

			byte AIType = AI_TYPE_NEW;
			if(onlyNewTag == 1)
				AIType = AI_TYPE_MORE;
			
			while(!_shouldStop)
			{
                UInt32 nTagCount = 0;
				this.tag_inventory( AIType, AntennaSelCount, AntennaSel, enable15693, enable14443A, enable18000p3m3, enableAFI, AFI, tag_report_handle, ref nTagCount);
                
				AIType = AI_TYPE_NEW;
				if(onlyNewTag == 1)
					AIType = AI_TYPE_MORE;
			}

			object[] pList = new object[]{};
			// Control.Invoke blocks the worker until InventoryFinishCallback has run on the form's
			// thread. The communication timeout is reset only after that.
			frm.Invoke(new delegateInventoryFinishCallback(InventoryFinishCallback), pList);

			RFIDLIB.rfidlib_reader.RDR_ResetCommuImmeTimeout(hreader);
		}
	
		public void InventoryFinishCallback()
		{
			inventoryState = 0;
		}

		/// <summary>
		/// Forwards to the form's Invoke. The 18000p3m3 branch calls this, while the other branches
		/// call frm.Invoke directly, with the same effect.
		/// </summary>
		private void Invoke(System.Delegate delege, object[] pList)
	    {
			this.frm.Invoke(delege, pList);
	    }
		/// <summary>
		/// Called through Control.Invoke with a five-element object array, so it runs on the form's
		/// thread.
		/// </summary>
		public delegate void delegate_tag_report_handle(UInt32  AIPType, UInt32 tagType, UInt32 antID, byte[] uid, int uidlen);
		public void dele_tag_report_handler(UInt32 AIPType, UInt32 tagType, UInt32 antID, byte[] uid, int uidlen)
		{
            StringBuilder AIPName = new StringBuilder();
            AIPName.Append('\0', 128);
            UInt32 dwBuffLen = (UInt32)AIPName.Capacity;
            if (RFIDLIB.rfidlib_reader.RDR_GetAIPTypeName(hreader, AIPType, AIPName, ref dwBuffLen) == 0)
            {
                AIPName.ToString();
            }

            StringBuilder tagTypeName = new StringBuilder();
            tagTypeName.Append('\0', 128);
            dwBuffLen = (UInt32)tagTypeName.Capacity;
            if (RFIDLIB.rfidlib_reader.RDR_GetTagTypeName(hreader, AIPType, tagType, tagTypeName, ref dwBuffLen) == 0)
            {
                tagTypeName.ToString();
            }
			// Only the first uidlen bytes are used. For example, bytes E0 04 01 with uidlen 3 give
			// "E00401" once the dashes are removed.
			string tag_uid = BitConverter.ToString(uid, 0, uidlen).Replace("-",string.Empty);
            CallBackId_Event?.Invoke(tag_uid, EventArgs.Empty);
		}

        /// <summary>
        /// Adds inventory parameters for each enabled protocol to one list and calls
        /// RDR_TagInventory until a round ends with 0. After each round it walks the tag reports
        /// and passes each parsed report to tagReportHandler. The return value is 0 on success, or
        /// the failing code.
        /// </summary>
        public int tag_inventory(
		  byte AIType,
		  byte AntennaSelCount,            
		  byte[] AntennaSel,
		  bool enable15693,
		  bool enable14443A,
		  bool enable18000p3m3,
		  byte enableAFI,
		  byte afiVal,
		  delegate_tag_report_handle tagReportHandler,
		  ref uint nTagCount
          )
	    {
            int iret;
            UIntPtr hInvenParamSpecList = UIntPtr.Zero;
            hInvenParamSpecList = RFIDLIB.rfidlib_reader.RDR_CreateInvenParamSpecList();
            // If the list cannot be created, no parameters are added and RDR_TagInventory receives
            // a zero handle.
            if (hInvenParamSpecList.ToUInt64() != 0)
            {
                if (enable15693)
                {
                    // Uses enableAFI and the AFI field as the ISO 15693 filter values.
                    RFIDLIB.rfidlib_aip_iso15693.ISO15693_CreateInvenParam(hInvenParamSpecList, 0, enableAFI, AFI, 0);
                }
                if (enable14443A)
                {
                    RFIDLIB.rfidlib_aip_iso14443A.ISO14443A_CreateInvenParam(hInvenParamSpecList, 0);
                }
                if (enable18000p3m3)
                {
                    RFIDLIB.rfidlib_aip_iso18000p3m3.ISO18000p3m3_CreateInvenParam(hInvenParamSpecList, 0, 0, 0, 255);
                }
            }
            nTagCount = 0;
            bool bCorrectParam = false;
            bool inventoryFailed = false;
            for (;;)
            {
                // Example: the first call returns INVENTORY_STATE_END, its reports are handled,
                // and AIType becomes AI_TYPE_MORE. The next call returns 0, its reports are
                // handled, and the loop ends.
                iret = RFIDLIB.rfidlib_reader.RDR_TagInventory(hreader, AIType, AntennaSelCount, AntennaSel, hInvenParamSpecList);
                if ((iret != 0) && (iret != INVENTORY_STATE_END))
                {
                    inventoryFailed = true;
                    break;
                }

                // Saved because the parsers below overwrite iret.
                int invenRet = iret;
                nTagCount += RFIDLIB.rfidlib_reader.RDR_GetTagDataReportCount(hreader);
                UIntPtr nTagReport = RFIDLIB.rfidlib_reader.RDR_GetTagDataReport(hreader, SEEK_FIRST);

                // Reset every round, so after the loop it reflects only the last round.
                bCorrectParam = false;

                while ((UInt64)nTagReport > 0)
                {
                    UInt32 ant, type;
                    ant = 0;
                    type = 0;
                    // A fresh buffer for each report, because the handler receives the array
                    // itself.
                    byte[] aryTagUID = new byte[16];
                    UInt32 tagTimes = 0;
                    byte dsfid = 0;
                    byte uidLength = 0;
                    // Every enabled parser is tried on the same report, so the handler fires once
                    // for each parser that accepts it.
                    if (enable15693)
                    {
                        iret = RFIDLIB.rfidlib_aip_iso15693.ISO15693_ParseTagDataReport(nTagReport, ref ant, ref type, ref tagTimes, ref dsfid, aryTagUID);
                        if (iret == 0)
                        {
                            // ISO 15693 UIDs are reported as 8 bytes of the 16-byte buffer.
                            uidLength = 8;
                            object[] pList = new object[] { ant, type, tagTimes, aryTagUID, (int)uidLength };
                            frm.Invoke(tagReportHandler, pList);
                        }
                    }
                    //14443a 

                    if (enable14443A)
                    {
                        iret = RFIDLIB.rfidlib_aip_iso14443A.ISO14443A_ParseTagDataReport(nTagReport, ref ant, ref type, ref tagTimes, aryTagUID, ref uidLength);
                        if (iret == 0)
                        {
                            object[] pList = new object[] { ant, type, tagTimes, aryTagUID, (int)uidLength };
                            if (!bCorrectParam)
                            {
                                bCorrectParam = true;
                            }
                            frm.Invoke(tagReportHandler, pList);
                        }
                    }
                    if (enable18000p3m3)//iso18000p3m3
                    {
                        //18000p3m3
                        UInt32 pc = 0;
                        byte[] aryUID = new byte[32];
                        // Passed in as the buffer size; on return, the value is used as the UID
                        // length.
                        UInt32 dwBuffLen = (UInt32)aryUID.Length;
                        iret = RFIDLIB.rfidlib_aip_iso18000p3m3.ISO18000p3m3_ParseTagDataReport(nTagReport, ref ant, ref type, ref tagTimes, ref pc, aryUID, ref dwBuffLen);

                        if (iret == 0)
                        {
                            object[] pList = new object[] { ant, type, tagTimes, aryUID, (int)dwBuffLen };

                            Invoke(tagReportHandler, pList);
                        }
                    }


                    nTagReport = RFIDLIB.rfidlib_reader.RDR_GetTagDataReport(hreader, SEEK_NEXT);
                }

                if (invenRet != INVENTORY_STATE_END)
                    break;

                AIType = AI_TYPE_MORE;
            }
            // A failed inventory skips this block and returns the error code instead of 0.
            if (!inventoryFailed)
            {
                iret = 0;
                if (!bCorrectParam)
                {
                    // Handlers must accept a null sender; it is raised when no ISO 14443A report
                    // parsed in the final round.
                    CallBackId_Event?.Invoke(null, EventArgs.Empty);
                }
            }

            // The parameter list is destroyed on both the success and the failure path.
            if (hInvenParamSpecList.ToUInt64() != 0)
            {
                RFIDLIB.rfidlib_reader.DNODE_Destroy(hInvenParamSpecList);
            }

            return iret;
	       
	    }
    }
    /// <summary>
    /// Holds the catalog, name, ID and supported communication types that load reads for one reader
    /// driver.
    /// </summary>
    public class CReaderDriverInf
    {
        public string m_catalog;
        public string m_name;
        public string m_productType;
        public UInt32 m_commTypeSupported;
        public CReaderDriverInf() { }
    }
    /// <summary>
    /// One protocol found by connect. DoInventory uses m_en to decide which protocol parsers to
    /// enable.
    /// </summary>
    public class CSupportedAirProtocol
    {
        public  UInt32 m_ID;
        public string m_name;
		public bool m_en = false;

        public override string ToString()
        {
            // For example, m_ID 1, m_name "N" and m_en true give "id= 1,name=N,enTrue".
            return "id= " + m_ID.ToString() + ",name="+ m_name +",en" +m_en.ToString();
        }
    }

   public class ObjectType {
    
        public static bool IsInt(string objectstr)
        {
            
            // Returns false for null, empty or out-of-range text such as "2147483648".
            return int.TryParse(objectstr,out int _);
        }

        public static bool IsIpadress(string objectstr)
        {
            // Accepts both IPv4 and IPv6 text forms.
            return System.Net.IPAddress.TryParse(objectstr, out System.Net.IPAddress _);
        }
    }
}
