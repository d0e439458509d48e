using GameCloudNetwork;
using Xunit;

public class NetworkCodecTests
{
	[Fact]
	public void MappingRoundTripsThroughBuffer()
	{
		MudDataMixedArray inner = new MudDataMixedArray();
		inner.AddValueInt(7);
		inner.AddValueString("seven");
		MudDataMixedMapping nested = new MudDataMixedMapping();
		nested.AddKeyValuePair("k", "v");
		MudDataMixedMapping map = new MudDataMixedMapping();
		map.AddKeyValuePair("count", 42);
		map.AddKeyValuePair("name", "runner");
		map.AddKeyValuePair("list", inner);
		map.AddKeyValuePair("sub", nested);

		byte[] buffer = new byte[1024];
		int pos = 0;
		// The caller writes the mapping's tag itself. ExtractFromBuffer reads from offset 0
		// including that tag, so its count must equal pos.
		Utilities.PutByte((byte)eMixedType.TAG_MAPPING, buffer, ref pos);
		map.PutIntoBuffer(buffer, ref pos);
		MudDataMixedMapping back = new MudDataMixedMapping();
		int read = back.ExtractFromBuffer(buffer, 0);

		Assert.Equal(pos, read);
		Assert.Equal(42, back.GetValueByKey("count").Data);
		Assert.Equal("runner", back.GetValueByKey("name").Data);
		MudDataMixedArray list = (MudDataMixedArray)back.GetValueByKey("list").Data;
		Assert.Equal(7, list.GetValueAsInt(0));
		Assert.Equal("seven", list.GetValueAsString(1));
		Assert.Equal("v", ((MudDataMixedMapping)back.GetValueByKey("sub").Data).GetValueByKey("k").Data);
	}

	[Fact]
	public void CipherRoundTripsPacketsInSequence()
	{
		byte[] first = Utilities.StringToUTF8Bytes("first packet");
		byte[] second = Utilities.StringToUTF8Bytes("second packet");
		// Each side's key starts at 0 and carries into the next packet. Packets must therefore be
		// decrypted in the order they were encrypted, with firstTime set on the first only.
		byte encKey = 0, decKey = 0;
		foreach (byte[] plain in new[] { first, second })
		{
			bool firstTime = plain == first;
			byte[] enc = new byte[plain.Length];
			int olen = 0;
			Utilities.DoEncrypt(plain, plain.Length, enc, ref olen, ref encKey, firstTime);
			Assert.NotEqual(plain, enc);
			// Sized by olen, the length DoEncrypt reports.
			byte[] dec = new byte[olen];
			Utilities.DoDecrypt(enc, olen, dec, ref decKey, firstTime);
			Assert.Equal(plain, dec);
		}
	}
}
