/*
 * Static helpers for the wire format: readers and writers that advance a ref position through a
 * byte buffer, so calls chain over one buffer, with NTH and HTN variants using big-endian order
 * and the rest host order. A byte cipher returns its running key through a ref argument, which
 * must be passed back for the next packet. ComposePacketVersionTag writes a random header carrying
 * version numbers that CheckPacketVersionTag verifies and strips. BinaryFormatter helpers turn
 * objects into bytes and back.
 */
using System;
using System.Text;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

class Utilities
{
	/// <summary>
	/// The version numbers are written into the header and must match on reading; the random head
	/// is the count of random bytes placed before the tag.
	/// </summary>
	static int LT_VERSION = 0x1200;
	static int VERSION_PACK_RANDOM_HEAD = 32;
	static int LPC_VERSION = 0x30000;

	public static byte[] StringToUTF8Bytes(string str)
	{
		UTF8Encoding _UTF8Encoding = new UTF8Encoding();
		return _UTF8Encoding.GetBytes(str);
	}
	public static string UTF8BytesToString(byte[] bytes)
	{
		UTF8Encoding _UTF8Encoding = new UTF8Encoding();
		string strOutput = _UTF8Encoding.GetString(bytes);
		// Drops a single trailing NUL, as written by PutString; any earlier NULs stay in the
		// string.
		if (strOutput.Length > 0 && strOutput[strOutput.Length - 1] == 0)
			strOutput = strOutput.Remove(strOutput.Length - 1, 1);
		return strOutput;
	}
	public static byte GetByte(byte[] buffer, ref int pos)
	{
		byte value = buffer[pos];
		pos++;
		return value;
	}
	public static short GetShort(byte[] buffer, ref int pos)
	{
		short value = System.BitConverter.ToInt16(buffer, pos);
		pos += 2;

		return value;
		
	}
	
	/// <summary>
	/// Reads a big-endian 16-bit value: BitConverter reads in host order, then NetworkToHostOrder
	/// swaps the bytes on little-endian machines.
	/// </summary>
	public static short GetShortNTH(byte[] buffer, ref int pos)
	{
		short value = System.BitConverter.ToInt16(buffer, pos);
		value = IPAddress.NetworkToHostOrder(value);
		pos += 2;
		
		return value;
		
	}

	public static int GetLong(byte[] buffer, ref int pos)
	{
		int value = System.BitConverter.ToInt32(buffer, pos);
		pos += 4;

		return value;

	}

	public static int GetLongNTH(byte[] buffer, ref int pos)
	{
		int value = System.BitConverter.ToInt32(buffer, pos);
		value = IPAddress.NetworkToHostOrder(value);
		pos += 4;

		return value;

	}
	/// <summary>
	/// Counts the bytes up to the first zero byte, not including it; with no zero byte before the
	/// end, indexing throws IndexOutOfRangeException.
	/// </summary>
	public static int GetStringLenght(byte[] buffer, int pos)
	{
		int length = 0;
		while (buffer[pos + length] != 0x00)
			length++;
		return length;
	}

	public static void GetBuffer(byte[] dst, int size, byte[] buffer, ref int pos)
	{
		Buffer.BlockCopy(buffer, pos, dst, 0, size);
		pos += size;
	}
	/// <summary>
	/// Size 4 or 2 reads a signed host-order value, and any other size reads one unsigned byte:
	/// bytes FF FF at size 2 give -1, and FF at size 1 gives 255.
	/// </summary>
	public static int GetValue(int size, byte[] buffer, ref int pos)
	{
		int data = 0;
		if (size == 4)
		{
			data = System.BitConverter.ToInt32(buffer, pos);
			pos += 4;
		}
		else if (size == 2)
		{
			data = System.BitConverter.ToInt16(buffer, pos);
			pos += 2;
		}
		else
		{
			data = (int)buffer[pos];
			pos++;
		}
		return data;
	}

//////////

	public static void PutShortHTN(int iValue, byte[] buffer, ref int pos)
	{
		// HostToNetworkOrder makes 0x1234 sit in memory as 00 00 12 34, so copying from index 2
		// writes 12 34; bits above the low 16 are dropped.
		int net = IPAddress.HostToNetworkOrder(iValue);
		byte[] intBytes = BitConverter.GetBytes(net);
		Buffer.BlockCopy(intBytes, 2, buffer, pos, 2);
		pos += 2;
	}

	public static void PutShort(int iValue, byte[] buffer, ref int pos)
	{
		byte[] intBytes = BitConverter.GetBytes(iValue);
		// Takes the low two bytes from where they sit in memory, offset 0 on little-endian and 2
		// on big-endian, and writes them in host order.
		Buffer.BlockCopy(intBytes, BitConverter.IsLittleEndian ? 0 : 2, buffer, pos, 2);
		pos += 2;
	}

	public static void PutLongHTN(int iValue, byte[] buffer, ref int pos)
	{
		int net = IPAddress.HostToNetworkOrder(iValue);
		byte[] intBytes = BitConverter.GetBytes(net);
		Buffer.BlockCopy(intBytes, 0, buffer, pos, 4);
		pos += 4;
	}

	public static void PutLong(int iValue, byte[] buffer, ref int pos)
	{
		byte[] intBytes = BitConverter.GetBytes(iValue);
		Buffer.BlockCopy(intBytes, 0, buffer, pos, 4);
		pos += 4;
	}

	public static void PutByte(byte Value, byte[] buffer, ref int pos)
	{
		buffer[pos] = Value;
		pos++;
	}

	public static void PutString(string strInput, byte[] buffer, ref int pos)
	{
		byte[] _literal = StringToUTF8Bytes(strInput);
		PutBuffer(_literal, _literal.Length, buffer, ref pos);
		// Terminating zero byte, so the string takes its UTF-8 length plus one.
		buffer[pos] = 0x00;
		pos++;
	}

	public static void PutBuffer(byte[] src, int size, byte[] buffer, ref int pos)
	{
		Buffer.BlockCopy(src, 0, buffer, pos, size);
		pos += size;
	}

	public enum errorVersionTag
	{
		NO_ERROR = 0,
		NOT_ENOUTH_SIZE = -1,
		NOT_ENOUTH_SIZE_TAG_LENGTH = -2,
		CMD_VERSION_NOT_MATCH = -3,
		LPC_VERSION_NOT_MATCH = -4
	}

    /// <summary>
    /// For each byte the key picks the operation: if bit number key mod 8 is set, XOR; otherwise if
    /// bit key mod 4 is set, add; otherwise subtract. Each output byte becomes the next key. Key
    /// 0x05 has neither bit 5 nor bit 1 set, so raw 0x10 becomes 0x0B, which is then the next key.
    /// </summary>
    static private byte Encrypt(byte key, byte[] RawData, byte[] EncryptedData, int Length, int shift)
    {
        // Encryption involves bitwise shifts and modN different operations.

        // encrypt the RawData
        for (int i = 0; i < Length; i++)
        {
            // mod8: Check the n-th bit of the key to determine what to do.
            if ((key & (1 << (key % 8))) != 0)
            {
                // XOR encryption
                EncryptedData[shift + i] = (byte)(RawData[shift + i] ^ key);
                key = EncryptedData[shift + i];
            }
            else
                if ((key & (1 << (key % 4))) != 0)
                {
                    // Add encryption
                    EncryptedData[shift + i] = (byte)((RawData[shift + i] + key) & 0xFF);
                    key = EncryptedData[shift + i];
                }
                else
                {
                    // Subtract encryption
                    EncryptedData[shift + i] = (byte)((RawData[shift + i] - key) & 0xFF);
                    key = EncryptedData[shift + i];
                }
        }

        // return the new encryption key
        return key;
    }

    /// <summary>
    /// Mirrors Encrypt using the same branch test; each ciphertext byte is saved before writing, so
    /// the key chain holds even when both arrays are one. Key 0x05 turns 0x0B back into 0x10.
    /// </summary>
    static private byte Decrypt(byte key, byte[] EncryptedData, byte[] RawData, int Length, int shift)
    {
        byte newKey = 0;

        // decrypt the EncryptedData
        for (int i = 0; i < Length; i++)
        {
            // mod8: Check the n-th bit of the key to determine what to do.
            if ((key & (1 << (key % 8))) != 0)
            {
                // XOR decryption
                newKey = EncryptedData[shift + i];
                RawData[shift + i] = (byte)(EncryptedData[shift + i] ^ key);
                key = newKey;
            }
            else
                if ((key & (1 << (key % 4))) != 0)
                {
                    // subtract decryption
                    newKey = EncryptedData[shift + i];
                    RawData[shift + i] = (byte)((EncryptedData[shift + i] - key) & 0xFF);
                    key = newKey;
                }
                else
                {
                    // add decryption
                    newKey = EncryptedData[shift + i];
                    RawData[shift + i] = (byte)((EncryptedData[shift + i] + key) & 0xFF);
                    key = newKey;
                }
        }

        // return the new decryption key
        return key;
    }

    /// <summary>
    /// On the first call, the leading byte is copied unchanged and serves as the starting key, and
    /// the remaining ilen - 1 bytes are encrypted. Later calls encrypt all ilen bytes from the key
    /// saved in encrptKey.
    /// </summary>
    public static void DoEncrypt(byte[] input, int ilen, byte[] output, ref int olen, ref byte encrptKey, bool bFirstTime)
    {
        byte localKey;
        if (bFirstTime)
        {
            output[0] = localKey = input[0];
            localKey = Encrypt(localKey, input, output, ilen - 1, 1);
            
        }
        else
        {
            localKey = Encrypt(encrptKey, input, output, ilen, 0);
        }
        olen = ilen;
        encrptKey = localKey;

    }

    /// <summary>
    /// bFirstTime must match the encrypting side, so the leading plain key byte is handled the same
    /// way; the final key is stored in decryptKey for the next packet.
    /// </summary>
    public static void DoDecrypt(byte[] encryptData, int encryptDataLen, byte[] decryptData, ref byte decryptKey, bool bFirstTime)
    {
        byte localKey = 0;
        if (bFirstTime)
        {
            
            decryptData[0] = localKey = encryptData[0];
            localKey = Decrypt(localKey, encryptData, decryptData, encryptDataLen - 1, 1);

        }
        else
        {
            localKey = decryptKey;
            localKey = Decrypt(localKey, encryptData, decryptData, encryptDataLen, 0);
        }
        decryptKey = localKey;
    }

	/// <summary>
	/// Expects 32 random bytes, then a big-endian tag length, the two version numbers and padding;
	/// the tag length counts from its own field, so the body starts at 32 plus the tag length. With
	/// a tag length of 20 and len 100, the 48 body bytes move from 52 to index 0 and len becomes
	/// 48.
	/// </summary>
	public static errorVersionTag CheckPacketVersionTag(byte[] packet, ref int len)
	{
		// 34 bytes are needed just to read the tag length field.
		if (len < VERSION_PACK_RANDOM_HEAD + 2)
			return errorVersionTag.NOT_ENOUTH_SIZE;

		int offset = VERSION_PACK_RANDOM_HEAD;
		short tagLength = GetShortNTH(packet, ref offset);
		if(len < tagLength + VERSION_PACK_RANDOM_HEAD)
			return errorVersionTag.NOT_ENOUTH_SIZE_TAG_LENGTH;

		short lt_version = GetShortNTH(packet, ref offset);
		if (lt_version != LT_VERSION)
			return errorVersionTag.CMD_VERSION_NOT_MATCH;

		int lpc_version = GetLongNTH(packet, ref offset);
		if (lpc_version != LPC_VERSION)
			return errorVersionTag.LPC_VERSION_NOT_MATCH;

		len -= (tagLength + VERSION_PACK_RANDOM_HEAD);

		offset = tagLength + VERSION_PACK_RANDOM_HEAD;
		
		// copy to behind
		Buffer.BlockCopy(packet, offset, packet, 0, len);
		return errorVersionTag.NO_ERROR;
	}

	/// <summary>
	/// Returns the header size, which is where the body starts: 32 random bytes, an 8-byte tag part
	/// and 10 to 22 padding bytes, so 50 to 62 in total. Next(0, 0xFF) excludes its upper bound, so
	/// no random byte is ever 0xFF.
	/// </summary>
	public static int ComposePacketVersionTag(byte[] packet_buffer)
	{
		System.Random rnd = new System.Random();
		int i;
		for (i = 0; i < VERSION_PACK_RANDOM_HEAD; i++)
			packet_buffer[i] = (byte)(rnd.Next(0, 0xFF));

		// fill packet tag
		int offset = VERSION_PACK_RANDOM_HEAD;
		int randLength = rnd.Next(0, 13) + 10;						// 10~22 随机长度
		int nTagLength = 8 + randLength;								// short + short + long + randlength
		PutShortHTN(nTagLength, packet_buffer, ref offset);
		PutShortHTN(LT_VERSION, packet_buffer, ref offset);
		PutLongHTN(LPC_VERSION, packet_buffer, ref offset);

		// fill rand data
		for (i = 0; i < randLength; i++)
			packet_buffer[offset + i] = (byte)(rnd.Next(0, 0xFF));

		return (nTagLength + VERSION_PACK_RANDOM_HEAD);
	}

	// 当目的地址在源地址前面时, 使用此 Function
	public static void MemMoveToFront(byte[] dst, int pos, int size)
	{
		Buffer.BlockCopy(dst, pos, dst, 0, size);
	}

    /// <summary>
    /// Any serialization failure is caught and reported only as a null return.
    /// </summary>
    public static byte[] ObjectToByteArray(Object _Object)
    {
        try
        {
            // create new memory stream
            System.IO.MemoryStream _MemoryStream = new System.IO.MemoryStream();

            // create new BinaryFormatter
            BinaryFormatter _BinaryFormatter
                        = new BinaryFormatter();

            // Serializes an object, or graph of connected objects, to the given stream.
            _BinaryFormatter.Serialize(_MemoryStream, _Object);

            // convert stream to byte array and return
            return _MemoryStream.ToArray();
        }
        catch (Exception)
        {
        }
        
        // Error occured, return null
        return null;
    }

    /// <summary>
    /// Returns null both for null input and for any deserialization failure.
    /// </summary>
    public static Object ByteArrayToObject(byte[] _ByteArray)
    {
        if (_ByteArray == null)
            return null;
        try
        {
            // create new MemoryStream using the byte array
            System.IO.MemoryStream _MemoryStream = new System.IO.MemoryStream(_ByteArray);                        

            // create new BinaryFormatter
            BinaryFormatter _BinaryFormatter
                        = new BinaryFormatter();

            // set memory stream position to starting point
            _MemoryStream.Position = 0;

            // Deserializes a stream into an object graph and return as a object.
            return _BinaryFormatter.Deserialize(_MemoryStream);
        }
        catch (Exception)
        {
        }
        
        // Error occured, return null
        return null;
    }
}
