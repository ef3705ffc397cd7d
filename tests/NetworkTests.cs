/*
 * Checks the wire format and the shared game rules through their static entry points. myIO writes
 * every field type into one Message and reads it back in the same order. ShareNetWork's level,
 * VIP, medal and achievement functions are pinned at their tier edges. protcpmes and proudpmes are
 * fed raw chunks to show how they cut 10-byte-headed frames out of a byte stream. The frame test
 * shares ShareNetWork's static queues and partial-frame buffers, so it calls resetpck before and
 * after. NetworkServerTests runs in the "server" collection and shows that the server half-closing
 * TCP raises ShareNetWork.disconnect.
 */
using System;
using UnityPluginForWindowsPhone;
using Xunit;

// The protocol's byte order, the shared rules and the frame cutting.
public class NetworkTests
{
	[Fact]
	public void MyIORoundTripsEveryType()
	{
		// Fields carry no tags, so the reader below must take them in exactly the order they were
		// written.
		Message m = new Message(7);
		// 200 is above the signed byte range; readByte returning 200 shows bytes come back
		// unsigned.
		myIO.writeByte(200, m);
		myIO.writeBoolean(true, m);
		myIO.writeShort(-2, m);
		myIO.writeInt(-123456789, m);
		myIO.writeLong(long.MinValue + 5, m);
		myIO.writeDouble(-1.25e300, m);
		// A non-ASCII char and string check that characters wider than one byte survive both
		// encodings.
		myIO.writeChar('ệ', m);
		myIO.writeString("Bi-a số 8", m);
		myIO.writeArrayString(new[] { "a", "" }, m);
		myIO.writeArrayInt(new[] { 1, -1 }, m);
		myIO.writeArrayByte(new[] { 3, 250 }, m);
		// Writes only bytes 8 and 7, offset 1 and count 2; readBytes later returns exactly those
		// two, so the length travels with them.
		myIO.write(new byte[] { 9, 8, 7 }, 1, 2, m);
		// int2Bytes is big-endian: int.MaxValue - 1 is 0x7FFFFFFE, most significant byte first.
		Assert.Equal(new byte[] { 0x7F, 0xFF, 0xFF, 0xFE }, myIO.int2Bytes(int.MaxValue - 1));

		Message r = new Message(7, m.getBuffer().getData(), -1, 0);
		Assert.Equal(200, myIO.readByte(r));
		Assert.True(myIO.readBoolean(r));
		Assert.Equal(-2, myIO.readShort(r));
		Assert.Equal(-123456789, myIO.readInt(r));
		Assert.Equal(long.MinValue + 5, myIO.readLong(r));
		Assert.Equal(-1.25e300, myIO.readDouble(r));
		Assert.Equal('ệ', myIO.readChar(r));
		Assert.Equal("Bi-a số 8", myIO.readString(r));
		Assert.Equal(new[] { "a", "" }, myIO.readArrayString(r));
		Assert.Equal(new[] { 1, -1 }, myIO.readArrayInt(r));
		Assert.Equal(new[] { 3, 250 }, myIO.readArrayByte(r));
		Assert.Equal(new byte[] { 8, 7 }, myIO.readBytes(r));
		// Once every field is consumed, the reader throws instead of wrapping or returning zero.
		Assert.Throws<System.IO.EndOfStreamException>(() => myIO.readByte(r));
		// Three bytes are too few for what readBytes needs here, so it throws rather than
		// returning a partial array.
		Assert.Throws<System.IO.EndOfStreamException>(() => myIO.readBytes(new Message(1, new byte[] { 0, 9, 1 }, -1, 0)));
	}

	[Fact]
	public void LevelVipMedalAndAchievementRules()
	{
		// Tier bounds are inclusive at the top: 1000 is still level 1 and 1001 is level 2, and
		// 2400 and 2401 split levels 2 and 3 the same way.
		Assert.Equal(1, ShareNetWork.getLevel(1000));
		Assert.Equal(2, ShareNetWork.getLevel(1001));
		Assert.Equal(2, ShareNetWork.getLevel(2400));
		Assert.Equal(3, ShareNetWork.getLevel(2401));
		Assert.Equal(4, ShareNetWork.getLevel(4001));

		// VIP bounds are inclusive at the bottom: 249999 is tier 0 and 250000 is tier 1.
		Assert.Equal(0, ShareNetWork.getVip(249999));
		Assert.Equal(1, ShareNetWork.getVip(250000));
		Assert.Equal(2, ShareNetWork.getVip(2000000));
		Assert.Equal(3, ShareNetWork.getVip(10000000));
		Assert.Equal(4, ShareNetWork.getVip(20000000));
		Assert.Equal(5, ShareNetWork.getVip(50000000));
		Assert.Equal(VN.vipbinhthuong, ShareNetWork.getNameVip(0));
		Assert.Equal(VN.vipkimcuong, ShareNetWork.getNameVip(4));
		// A negative tier still yields a name rather than throwing.
		Assert.Equal(VN.vipbachkim, ShareNetWork.getNameVip(-1));

		Player p = new Player(1, "n", "Name", 0, 1, 1, 0);
		p.numwin[1] = 20;
		// getsohuyhieu fills the slot of the given mode from numwin of that mode. 20 wins in mode
		// 1 give 3 medals, with the two counters at 8 and 2.
		ShareNetWork.getsohuyhieu(p, 1);
		Assert.Equal(3, p.sohuyhieutour[1]);
		Assert.Equal(8, p.sotrancanthangdedatdanhhieu[1]);
		Assert.Equal(2, p.sotrandanthangdatdanhhieu[1]);
		p.numwin[3] = 40;
		ShareNetWork.getsohuyhieu(p, 3);
		Assert.Equal(7, p.sohuyhieutour[3]);
		Assert.Equal(8, p.sotrancanthangdedatdanhhieu[3]);
		// The per-mode helper agrees with getsohuyhieu for 20 wins in mode 1, and 2 wins in mode 2
		// give no medal.
		Assert.Equal(3, ShareNetWork.getsohuyhieumodeplayer(1, 20));
		Assert.Equal(0, ShareNetWork.getsohuyhieumodeplayer(2, 2));

		// A negative score falls into the lowest title rather than failing.
		Assert.Equal(VN.achiNewbie, ShareNetWork.getAchievement(-5));
		Assert.Equal(VN.achiTraining, ShareNetWork.getAchievement(300));
		Assert.Equal(VN.achiBeginner, ShareNetWork.getAchievement(1500));
		Assert.Equal(VN.achiKing, ShareNetWork.getAchievement(74999));
		Assert.Equal(VN.achiPoolGod, ShareNetWork.getAchievement(105000));
	}

	[Fact]
	public void ThugontenShortensFirstNamesButKeepsGuests()
	{
		// Only the first word is kept. A first word of 15 letters is cut to 10 plus "...", while a
		// lone 12-letter word is kept whole. Names starting "Guest" keep their number, empty stays
		// empty, and null throws.
		Assert.Equal("Nguyen", ShareNetWork.thugonten("Nguyen Van A"));
		Assert.Equal("Abcdefghij...", ShareNetWork.thugonten("Abcdefghijklmno Tran"));
		Assert.Equal("Abcdefghijkl", ShareNetWork.thugonten("Abcdefghijkl"));
		Assert.Equal("Guest 12", ShareNetWork.thugonten("Guest 12"));
		Assert.Equal(string.Empty, ShareNetWork.thugonten(string.Empty));
		Assert.Throws<NullReferenceException>(() => ShareNetWork.thugonten(null));
	}

	/// <summary>
	/// Builds one frame in the layout protcpmes parses. Byte 0 holds the command and byte 1 the
	/// compressed flag. Bytes 2–5 hold -2, bytes 6–9 hold the big-endian length of the bytes
	/// actually sent (the compressed size when nen is set), and the payload follows.
	/// </summary>
	static byte[] Frame(int cmd, byte[] payload, bool nen)
	{
		byte[] data = nen ? QuickLZ.compress(payload, 3) : payload;
		byte[] f = new byte[10 + data.Length];
		f[0] = (byte) cmd;
		f[1] = (byte) (nen ? 1 : 0);
		Buffer.BlockCopy(myIO.int2Bytes(-2), 0, f, 2, 4);
		Buffer.BlockCopy(myIO.int2Bytes(data.Length), 0, f, 6, 4);
		Buffer.BlockCopy(data, 0, f, 10, data.Length);
		return f;
	}

	/// <summary>
	/// Queues the bytes as one received chunk and runs the TCP parser once, as a single socket read
	/// would.
	/// </summary>
	static void Chunk(byte[] b)
	{
		ShareNetWork.dulieuthotcpqueue.Add(new Dulieutho(b));
		ShareNetWork.protcpmes();
	}

	[Fact]
	public void ProtcpmesCutsSplitJoinedAndCompressedFrames()
	{
		// Clears the static queues and leftover partial frames that earlier runs may have left.
		ShareNetWork.resetpck();
		byte[] a = Frame(57, new byte[] { 1, 2, 3 }, false);
		// A repeating i % 7 pattern compresses well, which the next assert confirms.
		byte[] big = new byte[3000];
		for (int i = 0; i < big.Length; i++) big[i] = (byte) (i % 7);
		byte[] b = Frame(99, big, true);
		Assert.True(b.Length < big.Length);

		// Four bytes do not complete the 10-byte header, so nothing is emitted and the bytes are
		// held for the next chunk.
		Chunk(a[..4]);
		Assert.Empty(ShareNetWork.messagequeue);
		// The rest of the first frame and all of the second arrive in one chunk: both are cut from
		// it, and vByteMessage being null shows no remainder is kept.
		Chunk(ShareNetWork.addAll(a[4..], b));
		Assert.Equal(2, ShareNetWork.messagequeue.Count);
		Assert.Null(ShareNetWork.vByteMessage);
		Message m1 = ShareNetWork.messagequeue[0].message, m2 = ShareNetWork.messagequeue[1].message;
		Assert.Equal(57, m1.getCmd());
		Assert.Equal(new byte[] { 1, 2, 3 }, m1.getBuffer().getData());
		Assert.Equal(-1, ShareNetWork.messagequeue[0].id);
		Assert.Equal(99, m2.getCmd());
		// The message holds the decompressed payload, while dodaidata keeps the length as sent on
		// the wire.
		Assert.Equal(big, m2.getBuffer().getData());
		Assert.Equal(b.Length - 10, m2.dodaidata);

		// a size out of range and a payload that does not decompress are dropped, the next frame comes
		byte[] bad = Frame(5, new byte[0], false);
		// The length field is overwritten with 70000, a size the parser drops.
		Buffer.BlockCopy(myIO.int2Bytes(70000), 0, bad, 6, 4);
		byte[] bad2 = Frame(6, new byte[] { 1, 2, 3, 4 }, false);
		// Flagged compressed, but four raw bytes do not decompress, so this frame is dropped too.
		bad2[1] = 1;
		ShareNetWork.resetpck();
		// TCP gets bad, bad2 and then a good frame, and UDP gets bad2 and then a good frame. Each
		// path skips its bad frames, yielding one message apiece and leaving no remainder.
		Chunk(ShareNetWork.addAll(ShareNetWork.addAll(bad, bad2), a));
		ShareNetWork.dulieuthoqueue.Add(new Dulieutho(ShareNetWork.addAll(bad2, a)));
		ShareNetWork.proudpmes();
		Assert.Equal(2, ShareNetWork.messagequeue.Count);
		Assert.All(ShareNetWork.messagequeue, o => Assert.Equal(57, o.message.getCmd()));
		Assert.Null(ShareNetWork.vByteMessage);
		Assert.Null(ShareNetWork.vByteMessageUDP);
		// Resets again so later tests do not inherit queued messages.
		ShareNetWork.resetpck();
	}
}

// The session against the server stand-in.
[Collection("server")]
public class NetworkServerTests
{
	readonly GameServer server;

	/// <summary>
	/// The server is shared through the fixture, while Fresh resets the client's static state for
	/// each test.
	/// </summary>
	public NetworkServerTests(ServerFixture f)
	{
		server = f.server;
		TestHost.Fresh();
	}

	[Fact]
	public void ServerClosingTheTcpConnectionIsADisconnect()
	{
		TestHost.StartLogin();
		TestHost.Do("click CallLoginQuest");
		Assert.True(TestHost.Until(() => ShareNetWork.player != null));
		// Half-closes the server's socket for this player, so the client's TCP read sees end of
		// stream.
		server.taikhoan.Find(t => t.userid == ShareNetWork.player.userid).ketnoi.tcp.Shutdown(System.Net.Sockets.SocketShutdown.Send);
		Assert.True(TestHost.Until(() => ShareNetWork.disconnect, 5));
	}
}
