/*
 * Builds the level when the scene loads. It generates a maze with MazeJavaGenerator and
 * instantiates one prefab section per room on a 3-unit grid. It then randomly adds traps and map
 * pieces, and places the start and finish sections, a surrounding fence and the player. Room
 * sections go into containers that each cover 4×4 rooms, and every container is deactivated once
 * built. trapState and trapRotation expose a 3×3 sub-tile grid per room, and Update only hides the
 * loading object after two seconds.
 */
using System.Collections.Generic;

using UnityEngine;

public class LevelCreateScript : MonoBehaviour
{

	/// <summary>
	/// Rooms per side: mazeSizeIndex 0 gives 10, and 1 gives 20.
	/// </summary>
	private int MazeSize;
	/// <summary>
	/// Containers per side, each covering 4×4 rooms; for example, 20 rooms gives 20/4+1 = 6.
	/// </summary>
	private int MazeGroupsSize;
	public GameObject loadingObject;
	public GameObject player;
	public GameObject[,] mazeGroups;

	/// <summary>
	/// Holds 3 entries per room on each axis, with the room centre at (3i+1, 3j+1). A value of 0
	/// means untouched, 2 an open floor sub-tile and 1 the sub-tile holding a trap.
	/// </summary>
	public byte[,] trapState;
	public float[,] trapRotation;

	/// <summary>
	/// Percent chance that a room gets a trap, indexed by mazeDifficultyIndex.
	/// </summary>
	public int[] difficultyProbability = new int[]{10, 20, 30};



	// Use this for initialization
	void Awake ()
	{
		SectionInstanciateHelper sectionHelper = new SectionInstanciateHelper ();
			SectionsData data = new SectionsData();
			MazeSize = GlobalVariable.mazeSizeIndex * 10 + 10;

		MazeGroupsSize = MazeSize / 4 + 1;
		mazeGroups = new GameObject[MazeGroupsSize,MazeGroupsSize];
		for (int i = 0; i < MazeGroupsSize; i++) {
			for(int j =0; j < MazeGroupsSize; j++){
				mazeGroups[i,j] = new GameObject(i.ToString() + "_" + j.ToString())	;
				mazeGroups[i,j].transform.parent = transform;
			}
		}

		// Seeds UnityEngine.Random before the maze is generated, so maze carving and all later
		// placement draw from the same sequence.
		Random.seed = System.DateTime.Now.Millisecond;

		MazeJavaGenerator maze = new MazeJavaGenerator (MazeSize, MazeSize);

		// C# zero-initialises new arrays, so the loop that follows only restates that every entry
		// starts at 0.
		trapState = new byte[MazeSize * 3, MazeSize * 3];
		trapRotation = new float[MazeSize * 3, MazeSize * 3];
		for(int i = 0; i < MazeSize * 3; i++){
			for(int j = 0; j < MazeSize * 3; j++){
				trapState[i,j] = 0;
			}
		}

		List<Room> blindWayRooms = new List<Room>();

		for (int i = 0; i < MazeSize; i++) {
			for (int j = 0; j < MazeSize; j++) {

				Room room = maze.GetRoom(i,j);

				SectionInstanciateData sInstanciateData = sectionHelper.getSectionInstanciateDataFromRoomBit(
					room.getRoomBit());

				if(sInstanciateData.sectionIndex == SectionInstanciateHelper.BLIND_WAY_SECTIONINDEX){
					blindWayRooms.Add(room);
				}

				SectionData sectionData = data.items[sInstanciateData.sectionIndex];
				string suffix = string.Empty;
				// 99 rooms in 100 use a numbered variant "_01" to "_04", because the integer Range
				// excludes its upper bound; the rest use the plain section name.
				if(Random.Range(0, 100) > 0)
					suffix = "_0" + Random.Range(1, 5).ToString() ;
				string sectionName = sectionData.sectionName + suffix;


				GameObject section = (GameObject) Instantiate(Resources.Load(sectionName), 
				                                              new Vector3(3 * i, 0, 3 * j),
				                                              Quaternion.identity);

				// Room (i, j) goes into container (i/4, j/4); for example, room (9, 5) goes into
				// container (2, 1).
				section.transform.parent = mazeGroups[i/4,j/4].transform;
				
				int trapX = i * 3 + 1;
				int trapY = j * 3 + 1;

				// Marks the room centre and each side without a wall as walkable. Room flags are
				// true when a wall is present.
				trapState[trapX, trapY] = 2;
				if(!room.north){
					trapState[trapX , trapY + 1] = 2;
				}
				if(!room.south){
					trapState[trapX , trapY - 1] = 2;
				}
				if(!room.west){
					trapState[trapX - 1 , trapY] = 2;
				}
				 if (!room.east) {
					trapState[trapX + 1, trapY] = 2;
				}

				// For example, on difficulty index 1 about 20% of rooms get one trap, chosen from
				// the section's trap positions.
				if(Random.Range(0, 100) < difficultyProbability[GlobalVariable.mazeDifficultyIndex]){
				
					int trapIndex = Random.Range(0, sectionData.trapPositions.GetLength(0));
					TrapPositionData trapPosition = sectionData.trapPositions[trapIndex];

					GameObject trap = (GameObject) Instantiate(Resources.Load(trapPosition.trapName), 
					                                           new Vector3(trapPosition.x + 3 * i, 0, 3 * j + trapPosition.y),
					                                           Quaternion.identity) ;
					// The trap is parented before the section is rotated, so the section's
					// rotation also turns and moves the trap.
					trap.transform.Rotate(new Vector3(0,1f,0), trapPosition.rotate);

					trap.transform.parent = section.transform;
					
					section.transform.Rotate(new Vector3(0,1f,0), sInstanciateData.rotate);

					if(trap.animation != null){
						foreach(AnimationState f in trap.animation){
							// Each trap's animation speed varies by up to 5% (2% for a child's
							// animation), so copies of the same trap drift out of step.
							f.speed = Random.Range(0.95f, 1.05f); 
						}

					} else if (trap.transform.childCount > 0){
						GameObject child = trap.transform.GetChild(0).gameObject;
						if(child.animation != null){
							foreach(AnimationState f in child.animation){
								f.speed = Random.Range(0.98f, 1.02f);
							}
						}
					}

	

					// The trap's position is read after the section rotation, so the recorded
					// sub-tile reflects the rotated placement.
					Vector3 trapBlock = trap.transform.position;
					// A world coordinate w maps to sub-tile index (int)(w + 1.2). For example,
					// room i = 2 with trap x = 1 gives w = 7 and index 8 = 3·2+2, the east
					// sub-tile. The extra 0.2 keeps float results just below a whole number from
					// truncating one tile low.
					trapState[(int)(1.2 + trapBlock.x), (int)(1.2 + trapBlock.z)] = 1;
					trapRotation[(int)(1.2 + trapBlock.x), (int)(1.2 + trapBlock.z)] = trapPosition.rotate + sInstanciateData.rotate;
				}else{
					section.transform.Rotate(new Vector3(0,1f,0), sInstanciateData.rotate);
				}

			}
		}

		// For example, mazeSizeIndex 1 gives a 5×5 split, which is 25 map pieces.
		GlobalVariable.mapPartNumberOfPiecesForLathe = 4 + GlobalVariable.mazeSizeIndex ;
		GlobalVariable.mapPartNumberOfPieces = GlobalVariable.mapPartNumberOfPiecesForLathe * GlobalVariable.mapPartNumberOfPiecesForLathe;
		int mpp = GlobalVariable.mapPartNumberOfPieces;
		// Map pieces go first to dead-end rooms, in scan order, until the count runs out.
		foreach(Room r in blindWayRooms){
			if(mpp > 0){
				int i = r.x;
				int j = r.y;
				GameObject section = (GameObject) Instantiate(Resources.Load("map"), 
				                                              new Vector3(3 * i, 0, 3 * j),
				                                              Quaternion.identity);
				
				section.transform.parent = mazeGroups[i/4,j/4].transform;
				mpp--;


			}
		}

		// Any remaining pieces go to random rooms. The draw is retried while the room's corner
		// sub-tile is non-zero, which can only be a trap marker, since walkable marks never fall
		// on corners.
		for(;mpp > 0; mpp--){
			int i = Random.Range(0, MazeSize);
			int j = Random.Range(0, MazeSize);
			while(trapState[i * 3, j * 3] != 0){
				i = Random.Range(0, MazeSize);
				j = Random.Range(0, MazeSize);
			}

			GameObject section = (GameObject) Instantiate(Resources.Load("map"), 
			                                              new Vector3(3 * i, 0, 3 * j),
			                                              Quaternion.identity);
			
			section.transform.parent = mazeGroups[i / 4,j / 4].transform;
		}




		for(int i = 0; i < MazeGroupsSize; i++){
			for(int j =0; j < MazeGroupsSize; j++){
				// Leaves every room container inactive. The start and finish sections and the
				// fence are parented directly to this object, so this call does not affect them.
				mazeGroups[i,j].SetActiveRecursively(false);
			}
		}

		// The start position has y = -1, so this section sits at z = -3, just outside the grid in
		// the gap left in the fence.
		GameObject startSection = (GameObject) Instantiate(Resources.Load("StartSection"), 
		                                                   new Vector3(maze.startPosition.x * 3, 0, maze.startPosition.y * 3),
		                                                   Quaternion.identity) ;
		startSection.transform.parent = transform;
		startSection.transform.Rotate(new Vector3(0,1f,0), 270f);

		GameObject endSection = (GameObject) Instantiate(Resources.Load("FinishSection"), 
		                                                   new Vector3(maze.endPosition.x * 3, 0, maze.endPosition.y * 3),
		                                                   Quaternion.identity) ;
		endSection.transform.parent = transform;
		endSection.transform.Rotate(new Vector3(0,1f,0), 90f);

		GameObject fence = new GameObject("Fence");
		fence.transform.parent = transform;

		// The front and back fence rows run from -1 to MazeSize to cover the corners. They skip
		// the column of the start or finish opening.
		for(int i = -1; i <= MazeSize; i++){
			if(maze.startPosition.x != i){
				GameObject blockOne = (GameObject) Instantiate(Resources.Load("Section_6"), 
				                                               new Vector3(i * 3, 0, -3),
				                                               Quaternion.identity) ;
				blockOne.transform.parent = fence.transform;
			}

			if(maze.endPosition.x != i){
				GameObject blockOne = (GameObject) Instantiate(Resources.Load("Section_6"), 
				                                               new Vector3(i * 3, 0, MazeSize * 3),
				                                               Quaternion.identity) ;
				blockOne.transform.parent = fence.transform;
			}
		}
		// The side fence columns only span the grid rows, because the corners are already filled
		// by the rows above.
		for(int i = 0; i < MazeSize; i++){
			GameObject blockTwo = (GameObject) Instantiate(Resources.Load("Section_6"), 
			                                               new Vector3(-3, 0, i * 3),
			                                               Quaternion.identity) ;
			blockTwo.transform.parent = fence.transform;
			
			GameObject blockThree = (GameObject) Instantiate(Resources.Load("Section_6"), 
			                                                 new Vector3(3 * MazeSize, 0, i * 3),
			                                                 Quaternion.identity) ;
			blockThree.transform.parent = fence.transform;
		}

		player.transform.position = new Vector3(maze.startPosition.x * 3, 1, maze.startPosition.y * 3);
		
		Camera.main.transform.position = player.transform.position;



	}

	void Start ()
	{

	}

	void Update(){
		// Hides the loading object once two seconds have passed since the level loaded.
		if(Time.timeSinceLevelLoad > 2)
			loadingObject.active = false;
	}


}
