namespace GameCloudNetwork
{
	internal enum eProtocol
	{
		PROTOCOL_1	= 0x01,
		PROTOCOL_2	= 0x02,
		PROTOCOL_3	= 0x03,
		PROTOCOL_4	= 0x04,
	};

	public enum eFieldType						
	{
		TYPE_NONE   =	0,			// reserver for new type's indication
	
		LONG        =   1,          // 4 bytes
		SHORT       =   2,          // 2 byte
		BYTE        =   3,          // 1 byte
		STRING      =   4,          // the first byte is string length
		BINARY      =   5,          // the first 4 bytes is the length if binary field is not fixed length
		STRUCT      =   6,          // Struction

		LONG_ARRAY  =   7,          // Struction
		SHORT_ARRAY =   8,			// Struction
		BYTE_ARRAY  =   9,          // Struction

		MIXED_ARRAY   =  21,        // Struction
		MIXED_MAPPING =  22,           // Struction
		BUFFER = 23
	};

	public enum eMixedType
	{
		TAG_UNKNOWN = 0xff,  //-1        Max Size: 1 byte
		TAG_INT = 1,         //\x01      Size: 4 bytes
		TAG_STRING = 2,      //\x02      4 bytes for size, then the data
		TAG_ARRAY = 3,       //\x03      2 bytes for size, then the datas
		TAG_MAPPING = 4,     //\x04      2 bytes for size, then the datas
		TAG_BUFFER = 7,      //\x07      4 bytes for size, then the data
		TAG_FLOAT =  8,
		TAG_ERROR = 0xfe,	// marks an item that could not be read
	};

	public enum enumConnectStatus
	{
		disconnected = 0,
		connecting,
		connected
	}
	public delegate void funcConnectionCallBack(enumConnectStatus status);
    public delegate void funcResponseHandler(MudDataMixedArray result, MudDataMixedArray args);
	public delegate void funcStoreSendBuffer(byte[] buf, int size);

}
