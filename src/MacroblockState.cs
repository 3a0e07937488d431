/*
 * Packs the state of one macroblock into a fixed-size record and reads it back. All of that state
 * lives in one `MacroblockData` value, and the paired getters and setters read and write it.
 * `Serialize` writes one of two layouts, chosen by `BiffVersion`. `ReadFrom` decodes the shorter
 * `Biff5` layout and `ReadLegacy` decodes the longer one. In both directions, the six boolean
 * flags are stored inverted whenever Qp is negative, so a reader must set Qp before it decodes the
 * flags.
 */
using System;

internal sealed class MacroblockState : ICloneable
{
	/// <summary>
	/// Every accessor, as well as `Clone`, `Equals` and `GetHashCode`, works on this single value.
	/// </summary>
	private MacroblockData data;

	public MacroblockState()
	{
	}

	/// <summary>
	/// Gives the new instance this instance's `data` by plain assignment; `Duplicate` returns the
	/// same result typed as `MacroblockState`.
	/// </summary>
	public object Clone()
	{
		MacroblockState copy = new MacroblockState();
		copy.data = data;
		return copy;
	}

	/// <summary>
	/// Only an object of exactly this runtime type can be equal; `data` is then compared with `==`.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null || GetType() != obj.GetType())
		{
			return false;
		}
		MacroblockState other = (MacroblockState)obj;
		return data == other.data;
	}

	public override int GetHashCode()
	{
		return data.GetHashCode();
	}

	public bool GetSkipped()
	{
		return data.pnp;
	}

	public void SetSkipped(bool value)
	{
		data.pnp = value;
	}

	public int GetPartition()
	{
		return data.pnq;
	}

	public void SetPartition(int value)
	{
		data.pnq = value;
	}

	public bool GetTransform()
	{
		return data.pns;
	}

	public void SetTransform(bool value)
	{
		data.pns = value;
	}

	public int GetQuantizer()
	{
		return data.pnt;
	}

	public void SetQuantizer(int value)
	{
		data.pnt = value;
	}

	public bool GetLossless()
	{
		return data.pnu;
	}

	public void SetLossless(bool value)
	{
		data.pnu = value;
	}

	public EdgeFlags GetEdgeFlags()
	{
		return data.pnv;
	}

	public void SetEdgeFlags(EdgeFlags value)
	{
		data.pnv = value;
	}

	public int GetQp()
	{
		return data.pnr;
	}

	public void SetQp(int value)
	{
		data.pnr = value;
	}

	public bool GetDeblock()
	{
		return data.pnw;
	}

	public void SetDeblock(bool value)
	{
		data.pnw = value;
	}

	public LumaModes GetLumaModes()
	{
		return data.pnx;
	}

	public void SetLumaModes(LumaModes value)
	{
		data.pnx = value;
	}

	public bool GetDirect()
	{
		return data.poa;
	}

	public void SetDirect(bool value)
	{
		data.poa = value;
	}

	public ChromaModes GetChromaModes()
	{
		return data.pob;
	}

	public void SetChromaModes(ChromaModes value)
	{
		data.pob = value;
	}

	public bool GetSegmented()
	{
		return data.pny;
	}

	public void SetSegmented(bool value)
	{
		data.pny = value;
	}

	public ResidualSet GetResiduals()
	{
		return data.pnz;
	}

	public void SetResiduals(ResidualSet value)
	{
		data.pnz = value;
	}

	public MacroblockState Duplicate()
	{
		return (MacroblockState)Clone();
	}

	/// <summary>
	/// Packs the flags into bits 0–5 (transform, skipped, deblock, segmented, direct, lossless). A
	/// negative Qp flips all six: transform and deblock alone give 5, or 5 ^ 63 = 58 when Qp &lt;
	/// 0.
	/// </summary>
	private byte GetFlagBits()
	{
		byte bits = (byte)((GetTransform() ? 1 : 0) | (GetSkipped() ? 2 : 0) | (GetDeblock() ? 4 : 0) | (GetSegmented() ? 8 : 0) | (GetDirect() ? 16 : 0) | (GetLossless() ? 32 : 0));
		if (GetQp() < 0)
		{
			bits ^= 63;
		}
		return bits;
	}

	/// <summary>
	/// `size` counts the whole record: 20 bytes for `Biff5` and 24 otherwise. The second value
	/// written is `size` minus four, which is 16 or 20, matching the offsets `ReadFrom` and
	/// `ReadLegacy` read.
	/// </summary>
	internal RecordBuilder Serialize(BiffVersion version, ContextMap contextMap)
	{
		int size;
		if (version == BiffVersion.Biff5)
		{
			size = 20;
		}
		else
		{
			size = 24;
		}
		ResidualSet residuals = GetResiduals();
		EdgeFlags edges = GetEdgeFlags();
		LumaModes luma = GetLumaModes();
		ChromaModes chroma = GetChromaModes();
		RecordBuilder builder = new RecordBuilder(size);
		builder.aehq(224);
		builder.aehq(size - 4);
		// The partition goes through `contextMap.ahuq` before it is written; on reading, values of
		// 5 and above are shifted down by one.
		builder.aehq(contextMap.ahuq(GetPartition()));
		builder.aehq(GetQuantizer());
		// Bit 0 holds `fgh`, bit 1 holds `fgi` and bits 4–15 hold Qp. For example, Qp 300 with
		// both edges set gives 3 | 300 << 4 = 4803. A negative Qp sets bit 2 and fills the 12-bit
		// field with 4095; the readers test only the 12-bit field.
		ushort word = (ushort)((edges.fgh ? 1 : 0) | (edges.fgi ? 2 : 0) | (GetQp() < 0 ? 4 : 0) | (GetQp() < 0 ? 4095 : GetQp() & 4095) << 4);
		builder.aehp(word);
		byte octet = (byte)(GetLumaModes().zwg & 7 | (GetLumaModes().zwi ? 8 : 0) | (GetLumaModes().zwh & 7) << 4);
		builder.aehp(octet);
		// `Biff5` keeps only a two-bit class of `zwj`: 255 gives 1, above 135 gives 3, above 45
		// gives 2, anything else gives 0. So 100 reads back as 90 and 40 reads back as 0.
		if (version == BiffVersion.Biff5)
		{
			if (GetLumaModes().zwj == 255)
			{
				octet = 1;
			}
			else if (GetLumaModes().zwj > 135)
			{
				octet = 3;
			}
			else if (GetLumaModes().zwj > 45)
			{
				octet = 2;
			}
			else
			{
				octet = 0;
			}
			// The flag bits sit above the two-bit class; even 63 << 2 = 252 still fits in the
			// byte.
			octet = (byte)(octet | GetFlagBits() << 2);
			builder.aehp(octet);
			word = (ushort)(chroma.uyb & 127 | (chroma.uyc & 127) << 7);
			builder.aehp(word);
			// `Biff5` keeps only three bits of each `wrm`, so a value above 7 loses its high bits.
			word = (ushort)(chroma.uya & 63 | (residuals.tol.wrm & 7) << 6 | (residuals.tol.akkf() & 127) << 9);
			builder.aehp(word);
			word = (ushort)(residuals.tok.wrm & 7 | (residuals.toi.wrm & 7) << 3 | (residuals.toj.wrm & 7) << 6 | (residuals.tok.akkf() & 127) << 9);
			builder.aehp(word);
			word = (ushort)(residuals.toi.akkf() & 127 | (residuals.toj.akkf() & 127) << 7);
			builder.aehp(word);
		}
		else
		{
			// This layout stores `zwj` whole, plus `zwk`, `zwl` and `zwm`, which `Biff5` drops.
			builder.aehp(luma.zwj);
			octet = (byte)(luma.zwk & 15 | (luma.zwl ? 16 : 0) | (luma.zwm & 3) << 6);
			builder.aehp(octet);
			builder.aehp((byte)(GetFlagBits() << 2));
			// Each `wrm` takes four bits here: `toi`, `toj`, `tok`, `tol`, from the low nibble up.
			word = (ushort)(residuals.toi.wrm & 15 | (residuals.toj.wrm & 15) << 4 | (residuals.tok.wrm & 15) << 8 | (residuals.tol.wrm & 15) << 12);
			builder.aehp(word);
			word = (ushort)(residuals.toi.akkf() & 127 | (residuals.toj.akkf() & 127) << 7);
			builder.aehp(word);
			// Bits 14–25 stay zero; `uya` takes the top six bits.
			uint packed = residuals.tok.akkf() & 127u | (residuals.tol.akkf() & 127u) << 7 | (chroma.uya & 63u) << 26;
			builder.aehq(packed);
			word = (ushort)(chroma.uyb & 127 | (chroma.uyc & 127) << 7);
			builder.aehp(word);
		}
		return builder;
	}

	/// <summary>
	/// Reads the `Biff5` layout: words at 0, 2 and 4, bytes at 6 and 7, and words at 8, 10, 12 and
	/// 14. It always returns true.
	/// </summary>
	internal bool ReadFrom(RecordBuilder record)
	{
		int partition = record.alwn(0);
		// For example, a stored 6 becomes partition 5, while a stored 4 or 5 both become 4.
		if (partition >= 5)
		{
			partition--;
		}
		SetPartition(partition);
		SetQuantizer(record.alwn(2));
		EdgeFlags edges = default(EdgeFlags);
		int bits = record.alwn(4);
		edges.fgh = (bits & 1) > 0;
		edges.fgi = (bits & 2) > 0;
		// Only the all-ones 12-bit field written for a negative Qp decodes as -1.
		if ((bits & 65520) == 65520)
		{
			SetQp(-1);
		}
		else
		{
			SetQp(bits >> 4 & 4095);
		}
		SetEdgeFlags(edges);
		bits = record.alwo(6);
		LumaModes luma = default(LumaModes);
		luma.zwg = (byte)(bits & 7);
		luma.zwi = (bits & 8) > 0;
		luma.zwh = (byte)(bits >> 4 & 7);
		bits = record.alwo(7);
		int flags = (bits & 252) >> 2;
		// Turns the two-bit class back into a representative `zwj` value. Class 0 leaves the
		// default of 0.
		switch (bits & 3)
		{
		case 1:
			luma.zwj = 255;
			break;
		case 2:
			luma.zwj = 90;
			break;
		case 3:
			luma.zwj = 180;
			break;
		}
		SetLumaModes(luma);
		// Undoes the inversion from `GetFlagBits`; this works only because `SetQp` has already
		// run.
		if (GetQp() < 0)
		{
			flags ^= 63;
		}
		ChromaModes chroma = default(ChromaModes);
		bits = record.alwn(8);
		chroma.uyb = (byte)(bits & 127);
		chroma.uyc = (byte)(bits >> 7 & 127);
		bits = record.alwn(10);
		chroma.uya = (byte)(bits & 63);
		SetChromaModes(chroma);
		ResidualSet residuals = default(ResidualSet);
		residuals.tol.wrm = (byte)(bits >> 6 & 7);
		// A residual's `akkf` value is applied through `wrr` only when its `wrm` is nonzero;
		// otherwise it keeps its default.
		if (residuals.tol.wrm > 0)
		{
			residuals.tol.wrr((byte)(bits >> 9 & 127));
		}
		bits = record.alwn(12);
		residuals.tok.wrm = (byte)(bits & 7);
		residuals.toi.wrm = (byte)(bits >> 3 & 7);
		residuals.toj.wrm = (byte)(bits >> 6 & 7);
		if (residuals.tok.wrm > 0)
		{
			residuals.tok.wrr((byte)(bits >> 9 & 127));
		}
		bits = record.alwn(14);
		if (residuals.toi.wrm > 0)
		{
			residuals.toi.wrr((byte)(bits & 127));
		}
		if (residuals.toj.wrm > 0)
		{
			residuals.toj.wrr((byte)(bits >> 7 & 127));
		}
		SetResiduals(residuals);
		SetTransform((flags & 1) > 0);
		SetSkipped((flags & 2) > 0);
		SetDeblock((flags & 4) > 0);
		SetSegmented((flags & 8) > 0);
		SetDirect((flags & 16) > 0);
		SetLossless((flags & 32) > 0);
		return true;
	}

	/// <summary>
	/// Reads the longer layout: words at 0, 2 and 4, bytes at 6 through 9, words at 10 and 12, four
	/// bytes at 14 and a word at 18. It always returns true.
	/// </summary>
	internal bool ReadLegacy(RecordBuilder record)
	{
		int partition = record.alwn(0);
		if (partition >= 5)
		{
			partition--;
		}
		SetPartition(partition);
		SetQuantizer(record.alwn(2));
		EdgeFlags edges = default(EdgeFlags);
		int bits = record.alwn(4);
		edges.fgh = (bits & 1) > 0;
		edges.fgi = (bits & 2) > 0;
		if ((bits & 65520) == 65520)
		{
			SetQp(-1);
		}
		else
		{
			SetQp(bits >> 4 & 4095);
		}
		SetEdgeFlags(edges);
		bits = record.alwo(6);
		LumaModes luma = default(LumaModes);
		luma.zwg = (byte)(bits & 7);
		luma.zwi = (bits & 8) > 0;
		luma.zwh = (byte)(bits >> 4 & 7);
		// This layout stores `zwj` whole, so it needs no class mapping.
		luma.zwj = record.alwo(7);
		bits = record.alwo(8);
		luma.zwk = (byte)(bits & 15);
		luma.zwl = (bits & 16) > 0;
		luma.zwm = (byte)((bits & 192) >> 6);
		SetLumaModes(luma);
		bits = record.alwo(9);
		int flags = (bits & 252) >> 2;
		if (GetQp() < 0)
		{
			flags ^= 63;
		}
		bits = record.alwn(10);
		ResidualSet residuals = default(ResidualSet);
		residuals.toi.wrm = (byte)(bits & 15);
		residuals.toj.wrm = (byte)(bits >> 4 & 15);
		residuals.tok.wrm = (byte)(bits >> 8 & 15);
		residuals.tol.wrm = (byte)(bits >> 12 & 15);
		bits = record.alwn(12);
		if (residuals.toi.wrm > 0)
		{
			residuals.toi.wrr((byte)(bits & 127));
		}
		if (residuals.toj.wrm > 0)
		{
			residuals.toj.wrr((byte)(bits >> 7 & 127));
		}
		// This single value carries `tok` in bits 0–6, `tol` in bits 7–13 and chroma `uya` in bits
		// 26–31.
		uint packed = record.alwf(14u);
		if (residuals.tok.wrm > 0)
		{
			residuals.tok.wrr((byte)(packed & 127u));
		}
		if (residuals.tol.wrm > 0)
		{
			residuals.tol.wrr((byte)(packed >> 7 & 127u));
		}
		ChromaModes chroma = default(ChromaModes);
		chroma.uya = (byte)(packed >> 26 & 63u);
		bits = record.alwn(18);
		chroma.uyb = (byte)(bits & 127);
		chroma.uyc = (byte)(bits >> 7 & 127);
		SetChromaModes(chroma);
		SetResiduals(residuals);
		SetTransform((flags & 1) > 0);
		SetSkipped((flags & 2) > 0);
		SetDeblock((flags & 4) > 0);
		SetSegmented((flags & 8) > 0);
		SetDirect((flags & 16) > 0);
		SetLossless((flags & 32) > 0);
		return true;
	}
}
