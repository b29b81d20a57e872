/// <summary>
/// One maze room; each flag is true where a wall stands.
/// </summary>
public class Room
{
	public bool north;
	public bool south;
	public bool east;
	public bool west;

	public int x;
	public int y;

	// The walls as bits: north 1, east 2, south 4, west 8.
	public int getRoomBit(){
		int bit = 0;
		if(north)
			bit |= 1;
		if(east)
			bit |= 2;
		if(south)
			bit |= 4;
		if(west)
			bit |= 8;
		return bit;
	}
}
