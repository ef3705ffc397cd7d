// The shop's part of the server stand-in: store receipts (cmd 119), gift codes (cmd 117) and free
// gold (cmd 118). A receipt is credited only if the store stand-in issued it as paid, once.
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

public partial class GameServer
{
	/// <summary>
	/// The gift codes received (all refused: codes are not made here).
	/// </summary>
	public readonly List<string> magiftcode = new List<string>();

	readonly HashSet<string> bienlaidacong = new HashSet<string>();

	// the packs as the panels show them: store id -> gold or diamonds before the VIP bonus
	static readonly Dictionary<string, long> goi = new Dictionary<string, long>
	{
		{ "gold099", 25000 }, { "gold299", 80000 }, { "gold699", 200000 }, { "gold999", 300000 },
		{ "jewel099", 20 }, { "jewel299", 70 }, { "jewel699", 160 }, { "jewel999", 250 },
	};

	// the VIP multiplier times 10 by tier, as MuaGoldControl and MuaKimCuong show it
	static readonly int[] vipgold = { 10, 15, 18, 22, 30, 40 };
	static readonly int[] vipjewel = { 10, 12, 14, 16, 18, 20 };

	partial void DangKyShop()
	{
		xuly[119] = NapThe;
		xuly[117] = GiftCode;
		xuly[118] = (k, m) => Gui(k, Tin(118, 0, "There is no free gold to collect now."));
	}

	/// <summary>
	/// int userid, byte style (0 gold panel, 1 jewel panel), string nick, string receipt, int sale.
	/// </summary>
	void NapThe(KetNoi k, Message m)
	{
		myIO.readInt(m);
		byte style = myIO.readByte(m);
		myIO.readString(m);
		string bienlai = myIO.readString(m);
		int sale = myIO.readInt(m);
		string sp = bienlai.Split(':')[0];
		TaiKhoan t = k.taikhoan;
		if (t == null || !goi.ContainsKey(sp) || !Unibiller.issuedReceipts.Contains(bienlai))
		{
			Gui(k, Tin(119, (byte) 0, "The purchase could not be verified."));
			return;
		}
		if (!bienlaidacong.Add(bienlai))
		{
			// credited before: the reply was lost, so the panel may clear it
			Gui(k, Tin(119, (byte) 1, style, 0L, t.vip, "This purchase has already been credited."));
			return;
		}
		bool gold = sp.StartsWith("gold");
		int tier = ShareNetWork.getVip(t.vip);
		long them = goi[sp] * (gold ? vipgold[tier] : vipjewel[tier]) / 10;
		them += them * sale / 100;
		if (gold) t.moneys += them;
		else t.jewel += them;
		// one VIP point per cent paid
		t.vip += long.Parse(sp.Substring(sp.Length - 3)) * 10000;
		Gui(k, Tin(119, (byte) 1, style, them, t.vip, "You received " + them + (gold ? " gold." : " diamonds.")));
	}

	/// <summary>
	/// The gold panel sends int userid, byte 0, string nick, string code; the jewel panel the same
	/// without the userid.
	/// </summary>
	void GiftCode(KetNoi k, Message m)
	{
		byte[] data = m.getBuffer().getData();
		string ma = DocGiftCode(data, true) ?? DocGiftCode(data, false);
		if (ma == null) return;
		magiftcode.Add(ma);
		Gui(k, Tin(119, (byte) 0, "The gift code " + ma + " is not valid."));
	}

	// the code, or null when the fields do not fill the message exactly
	static string DocGiftCode(byte[] data, bool couserid)
	{
		Message m = new Message(117, data, -1, data.Length);
		string ma;
		try
		{
			if (couserid) myIO.readInt(m);
			myIO.readByte(m);
			myIO.readString(m);
			ma = myIO.readString(m);
		}
		catch (Exception)
		{
			return null;
		}
		try
		{
			myIO.readByte(m);
			return null;
		}
		catch (Exception)
		{
			return ma;
		}
	}
}
