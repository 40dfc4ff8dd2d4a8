/*
 * Packs thirteen integer counters into a byte array and reads them back. Each value is a four-byte
 * little-endian Int32, so a full record is 52 bytes. Fields are read in exactly the order they are
 * written.
 */
using System.IO;

[System.Serializable]
public class Serializator
{

	#region Public Functions

	public int GameTotal = 0;

	public int Coins = 0;
	public int LastRecordTotal = 0;
	public int LastRecord = 0;
	public int BestPerfectGame = 0;
	public int VehiclesSweepedTotal = 0;
	public int VehiclesCrashTotal = 0;
	public int NoFuelTotal = 0;
	public int CrashTotal = 0;
	public int Fuel = 0;
	public int Nitro = 0;
	public int Magnet = 0;
	public int Shield = 0;


	/// <summary>
	/// Disposing the writer flushes it before ToArray copies the bytes. ToArray still works on the
	/// MemoryStream after the writer has closed it.
	/// </summary>
	public byte[] toByteArray()
	{
		using (var ms = new MemoryStream())
		{
			using (var bw = new BinaryWriter(ms))
			{
				bw.Write(GameTotal);
				bw.Write(Coins);
				bw.Write(LastRecordTotal);
				bw.Write(LastRecord);
				bw.Write(BestPerfectGame);
				bw.Write(VehiclesSweepedTotal);
				bw.Write(VehiclesCrashTotal);
				bw.Write(NoFuelTotal);
				bw.Write(CrashTotal);
				bw.Write(Fuel);
				bw.Write(Nitro);
				bw.Write(Magnet);
				bw.Write(Shield);
			}
			return ms.ToArray();		
		}
	}

	/// <summary>
	/// Reads fields in the same order toByteArray writes them, so adding or reordering a field
	/// needs the same change in both methods. Data shorter than 52 bytes throws
	/// EndOfStreamException.
	/// </summary>
	public static Serializator fromByteArray(byte[] data)
	{
		Serializator historyData = null;
		using (var ms = new MemoryStream(data))
		using (var br = new BinaryReader(ms))
		{
			historyData = new Serializator();
			historyData.GameTotal = br.ReadInt32();
			historyData.Coins = br.ReadInt32();
			historyData.LastRecordTotal = br.ReadInt32();
			historyData.LastRecord = br.ReadInt32();
			historyData.BestPerfectGame = br.ReadInt32();
			historyData.VehiclesSweepedTotal = br.ReadInt32();
			historyData.VehiclesCrashTotal = br.ReadInt32();
			historyData.NoFuelTotal = br.ReadInt32();
			historyData.CrashTotal = br.ReadInt32();
			historyData.Fuel = br.ReadInt32();
			historyData.Nitro = br.ReadInt32();
			historyData.Magnet = br.ReadInt32();
			historyData.Shield = br.ReadInt32();
			return historyData;
		}
	}
	#endregion
}
