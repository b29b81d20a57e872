public class TrapPositionData
{
	public string trapName;
	public float x;
	public float y;
	public float rotate;

	public TrapPositionData(string trapName, float x, float y, float rotate){
		this.trapName = trapName;
		this.x = x;
		this.y = y;
		this.rotate = rotate;
	}
}

public class SectionData
{
	public string sectionName;
	public TrapPositionData[] trapPositions;

	public SectionData(string sectionName, TrapPositionData[] trapPositions){
		this.sectionName = sectionName;
		this.trapPositions = trapPositions;
	}
}

/// <summary>
/// The section prefabs, indexed by SectionInstanciateData.sectionIndex. Trap positions are tile
/// offsets from the room's origin in the unturned section, on walkable tiles; rotate 90 lies across
/// a north-south passage, 0 across an east-west one.
/// </summary>
public class SectionsData
{
	public SectionData[] items = new SectionData[]{
		new SectionData("Section_1", new TrapPositionData[]{
			new TrapPositionData("FlameTrap", 0, 1, 90),
			new TrapPositionData("BladeTrap", 1, 0, 0),
			new TrapPositionData("CatapultTrap", 0, 0, 0)}),
		new SectionData("Section_2", new TrapPositionData[]{
			new TrapPositionData("DoorTrap", 0, -1, 90),
			new TrapPositionData("WallTrap", -1, 0, 0),
			new TrapPositionData("FlameTrap", 1, 0, 0)}),
		new SectionData("Section_3", new TrapPositionData[]{
			new TrapPositionData("WallTrap", 0, 0, 90),
			new TrapPositionData("BladeTrap", 0, 1, 90),
			new TrapPositionData("DoorTrap", 0, -1, 90)}),
		new SectionData("Section_4", new TrapPositionData[]{
			new TrapPositionData("CatapultTrap", 0, -1, 90),
			new TrapPositionData("FlameTrap", -1, 0, 0)}),
		new SectionData("Section_5", new TrapPositionData[]{
			new TrapPositionData("DoorTrap", 0, 1, 90),
			new TrapPositionData("BladeTrap", 0, 0, 90)})
	};
}
