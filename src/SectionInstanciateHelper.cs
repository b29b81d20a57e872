public class SectionInstanciateData
{
	public int sectionIndex;
	public float rotate;
}

/// <summary>
/// Picks the section shape that fits a room and the turn about +Y that puts its walls where the
/// room's walls are.
/// </summary>
public class SectionInstanciateHelper
{
	public const int BLIND_WAY_SECTIONINDEX = 4;

	// The walls of each shape before turning, indexed as SectionsData.items: crossing, one wall,
	// corridor, corner and dead end.
	private int[] sectionRoomBits = new int[]{0, 1, 10, 3, 14};

	public SectionInstanciateData getSectionInstanciateDataFromRoomBit(int roomBit){
		SectionInstanciateData data = new SectionInstanciateData();
		for(int i = 0; i < sectionRoomBits.Length; i++){
			int bit = sectionRoomBits[i];
			for(int turn = 0; turn < 4; turn++){
				if(bit == roomBit){
					data.sectionIndex = i;
					data.rotate = turn * 90;
					return data;
				}
				// A turn of 90 moves each wall north to east to south to west.
				bit = ((bit << 1) | (bit >> 3)) & 15;
			}
		}
		return data;
	}
}
