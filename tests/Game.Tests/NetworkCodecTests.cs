/*
 * Checks the cloud network code on its own, in three parts: the tagged mixed-value codec, what a
 * failed connect leaves behind, and the packet cipher. The codec test writes the type tag byte
 * itself, then calls PutIntoBuffer. It reads everything back from offset 0 and compares the end
 * position returned with the one the writer reached. The connect test waits on IsConnecting by
 * polling or by a task timeout. The cipher test keeps one key byte for each direction across
 * packets, so packets are decrypted in the order they were encrypted.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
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
		Utilities.PutByte((byte)eMixedType.TAG_MAPPING, buffer, ref pos);
		map.PutIntoBuffer(buffer, ref pos);
		MudDataMixedMapping back = new MudDataMixedMapping();
		int read = back.ExtractFromBuffer(buffer, 0);

		// A match with pos shows the reader consumed exactly the bytes the writer produced.
		Assert.Equal(pos, read);
		Assert.Equal(42, back.GetValueByKey("count").Data);
		Assert.Equal("runner", back.GetValueByKey("name").Data);
		MudDataMixedArray list = (MudDataMixedArray)back.GetValueByKey("list").Data;
		Assert.Equal(7, list.GetValueAsInt(0));
		Assert.Equal("seven", list.GetValueAsString(1));
		Assert.Equal("v", ((MudDataMixedMapping)back.GetValueByKey("sub").Data).GetValueByKey("k").Data);

		// An empty buffer comes back as an empty array; a negative length is refused.
		MudDataMixedArray withEmpty = new MudDataMixedArray();
		withEmpty.AddValueBuffer(new byte[0]);
		pos = 0;
		Utilities.PutByte((byte)eMixedType.TAG_ARRAY, buffer, ref pos);
		withEmpty.PutIntoBuffer(buffer, ref pos);
		MudDataMixedArray emptyBack = new MudDataMixedArray();
		Assert.Equal(pos, emptyBack.ExtractFromBuffer(buffer, 0));
		Assert.Empty(emptyBack.GetValueAsBuffer(0));
		Assert.Equal("[System.Byte[]]", emptyBack.ToString());
		buffer[6] = buffer[7] = buffer[8] = buffer[9] = 0xff;   // the buffer's length field: -1
		Assert.Equal(-1, new MudDataMixedArray().ExtractFromBuffer(buffer, 0));

		// SetValue on a key that is not there, or on a mapping with no keys, answers false.
		Assert.False(back.SetValue("missing", 1));
		Assert.True(back.SetValue("count", 43));
		Assert.False(new MudDataMixedMapping().SetValue("count", 1));
	}

	// A connect that fails, on every address of a host or on a name that does not resolve, ends
	// disconnected instead of throwing on a callback thread or waiting for ever.
	[Fact]
	public void FailedConnectEndsDisconnected()
	{
		// Port 0 lets the OS choose a free port; stopping the listener at once leaves a port where
		// connects are refused.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		NetworkConnection byAddresses = new NetworkConnection();
		// Giving the same address twice makes the connection fail on more than one address.
		byAddresses.SetHostAndPort(new[] { IPAddress.Loopback, IPAddress.Loopback }, port);
		byAddresses.DoConnect();
		// Polls up to 100 times at 50 ms, about five seconds, for the attempt to finish.
		for (int i = 0; i < 100 && byAddresses.IsConnecting; i++) Thread.Sleep(50);
		Assert.False(byAddresses.IsConnecting);
		Assert.False(byAddresses.IsConnected());

		NetworkConnection byName = new NetworkConnection();
		// The .invalid top-level domain is reserved and never resolves.
		byName.SetHostAndPort("no-such-host.invalid", port);
		// Running DoConnect on a task with a 30 s wait makes a hang fail the assertion instead of
		// stalling the test run.
		Assert.True(Task.Run(() => byName.DoConnect()).Wait(30000));
		Assert.False(byName.IsConnecting);
		Assert.False(byName.IsConnected());
	}

	[Fact]
	public void CipherRoundTripsPacketsInSequence()
	{
		byte[] first = Utilities.StringToUTF8Bytes("first packet");
		byte[] second = Utilities.StringToUTF8Bytes("second packet");
		// Both keys start at zero and are passed by ref, so what the first packet leaves in them
		// seeds the second; firstTime is true only on the first pass.
		byte encKey = 0, decKey = 0;
		foreach (byte[] plain in new[] { first, second })
		{
			bool firstTime = plain == first;
			byte[] enc = new byte[plain.Length];
			int olen = 0;
			Utilities.DoEncrypt(plain, plain.Length, enc, ref olen, ref encKey, firstTime);
			Assert.NotEqual(plain, enc);
			// Sized by olen, the encrypted length that DoEncrypt reports.
			byte[] dec = new byte[olen];
			Utilities.DoDecrypt(enc, olen, dec, ref decKey, firstTime);
			Assert.Equal(plain, dec);
		}
	}
}
