/*
 * Drives the player's life cycle in the maze from trigger hits and per-frame updates, using status
 * as a state machine shared by Update and OnGUI. OnTriggerEnter sorts each hit by tag: map pickups
 * reveal a minimap zone, Finish starts the walk-out and WinScene fade, and trap tags cut the time,
 * lock the controller and enter ManagingDeadAnimation. After StopDeadEffectAfter seconds Update
 * moves to GridScrollDown, where a scroll or fade overlay hides the respawn at the last valid
 * cell, and then returns to Playing; a time-out instead ends on LoseScene. While playing, Update
 * also keeps maze groups near the camera active and paints the minimap around the player.
 */
using UnityEngine;

public class ColliderChecker : MonoBehaviour
{				  
		public Texture2D GridTexture;
		public Texture2D FadeTexture;
		public Texture2D OriginalPlayerTexture;
		public Texture2D FlamePlayerTexture;
		public GameObject HeadPlayerMesh;
		public GameObject BodyPlayerMesh;
		public GameObject ShadowPlayerMesh;
		/// <summary>
		/// Seconds for the whole Scroll sweep; in Fade mode it is split into 20% grid down, 60%
		/// fade to black and 20% grid out.
		/// </summary>
		public float ReloadGameTime=1;
		/// <summary>
		/// Recorded in Awake so trap animations that move the player or camera vertically can be
		/// undone from these heights.
		/// </summary>
		private float playerOriginalYPosition;
		private float cameraOriginalYPosition;
		public AudioClip AudioDoorTrap;
		public AudioClip AudioWallTrap;
		public AudioClip AudioFlameTrap;
		public AudioClip AudioBladeTrap;
		public AudioClip AudioFinish;
		public AudioClip AudioTimeOut;
		public AudioClip AudioCatapultTrap;
		public AudioClip AudioStep1;
		public AudioClip AudioStep2;
		public FadeMode fadeMode;
		/// <summary>
		/// Indexed by GlobalVariable.mazeDifficultyIndex, so it needs an entry for each difficulty
		/// index; the value is passed to gameGUI.timeLose on each trap death.
		/// </summary>
		public int[] timeLoseForDeath=new int[]{
				5,7,10
		};
		public enum FadeMode
		{
				Scroll,Fade
		}

	
			 
				/// <summary>
				/// Which trigger ended play; Update, OnGUI and resetPlaying branch on it, and it
				/// reads DoorTrap, the default value, until the first death.
				/// </summary>
				private enum DeadType
				{
						DoorTrap,
						WallTrap,
						FlameTrap,
						BladeTrap,
						Finish,TimeOut,CatapultTrap
				}
				public enum GameStatus
				{
						Playing,
						ManagingDeadAnimation,
						GridScrollDown,Winning
				}
				/// <summary>
				/// Sub-phases of GridScrollDown: Fade mode steps GridDown, FadeToBlack, GridOut,
				/// while Scroll mode only uses waitingLevelLoad to freeze after a time-out.
				/// </summary>
				private enum FadeStatus
				{
						GridDown,FadeToBlack,GridOut,waitingLevelLoad
				}
				DotardPersonController controller;
				LevelCreateScript levelCreateScript;
				public GameStatus status;
				/// <summary>
				/// Vertical pixel offset of the GUI overlay, written by the scroll and fade
				/// routines and read by OnGUI.
				/// </summary>
				float ScrollDownPosition;
				/// <summary>
				/// Start time of the current phase; each Lerp measures its progress from here.
				/// </summary>
				float TimeAtStateChange;
				float StopDeadEffectAfter;
				GameObject cameraControl;
				DeadType deadType;
				public bool debugStopOnCollision;
				public Texture2D miniMapTexture;
				GameGUI gameGUI;
				public int MapRevealSize=10;
				/// <summary>
				/// Starts far from any block so the first Update in Playing paints the player's
				/// starting block.
				/// </summary>
				int lastMapDrawedX=-500;
				int lastMapDrawedY=-500;
				public int miniMapsize;
				public Texture2D miniMapBaseTexture;
				public Texture2D overMiniMap;
				/// <summary>
				/// Shuffled permutation of zone indices; each map pickup reveals the zone at
				/// position mapFounds, so zones appear in random order without repeats.
				/// </summary>
				int[] miniMapIndexPartMix;
				Collider lastTrapColliding;
				/// <summary>
				/// KeyPlane shown during a catapult death; resetPlaying hides it again.
				/// </summary>
				GameObject lastCatapultTrapKeyPlan;
				public Texture2D TimeOutTexture;
				public GameObject follower;
				private Vector3 winningTarget;

	
	
	
				void Awake ()
				{
						gameGUI = (GameGUI)Camera.mainCamera.GetComponent ("GameGUI");
						controller = (DotardPersonController)transform.gameObject.GetComponent ("DotardPersonController");
						GameObject lev = GameObject.FindGameObjectWithTag ("LevelGenerator");
						levelCreateScript = (LevelCreateScript)lev.GetComponent ("LevelCreateScript");
						playerOriginalYPosition = this.transform.position.y;
						cameraControl = GameObject.FindGameObjectWithTag ("CameraControl");
						cameraOriginalYPosition = cameraControl.transform.position.y;
						lastCheckedPositionX=-99;
						lastCheckedPositionY=-99;
						// 99999 marks that no maze groups are enabled yet, so checkCustomOcclusion
						// skips deactivation on its first change.
						currentEnableGroup0X=99999;
						currentEnableGroup0Y=99999;
						currentEnableGroup1X=99999;
						currentEnableGroup1Y=99999;
						status = GameStatus.Playing;
						setupMinimap ();
				}
	
				void Start()
				{
						// Fills the identity order, then makes 4 times the piece count of random
						// swaps, which only reorders the indices.
						miniMapIndexPartMix = new int[GlobalVariable.mapPartNumberOfPieces];
						for (int i=0; i<GlobalVariable.mapPartNumberOfPieces; i++) {
								miniMapIndexPartMix [i] = i;
						}
						for (int je=0; je<GlobalVariable.mapPartNumberOfPieces*4; je++) {
								// Random.Range with ints excludes the upper bound, so every
								// index can be picked by a swap.
								int pos1 = Random.Range (0, GlobalVariable.mapPartNumberOfPieces);
								int pos2 = Random.Range (0, GlobalVariable.mapPartNumberOfPieces);
								int t = miniMapIndexPartMix [pos1];
								miniMapIndexPartMix [pos1] = miniMapIndexPartMix [pos2];
								miniMapIndexPartMix [pos2] = t;
						}
				}
		
				private void setupMinimap ()
				{
						// Example: mazeSizeIndex 2 gives d = 32 and a 96 by 96 texture.
						int d = GlobalVariable.mazeSizeIndex * 10 + 10 + 2;
						miniMapsize = d * 3;
						miniMapTexture = new Texture2D (miniMapsize, miniMapsize, TextureFormat.RGBA32, false);
						for (int i=0; i<miniMapsize; i++) {
								for (int j=0; j<miniMapsize; j++) {
										// Clears every pixel to transparent so only painted cells
										// show.
										miniMapTexture.SetPixel (i, j, new Color (0, 0, 0, 0));
								}
						}
						miniMapTexture.Apply ();
				}
				/// <summary>
				/// Paints every cell whose trapState is nonzero with the colour at that state's
				/// index, offset by one pixel; states must stay below 7 to index the table.
				/// </summary>
				private void __Start()
				{
						Color[] color = new Color[]{Color.white,Color.blue,Color.black,Color.red,Color.yellow,Color.green,Color.white};
						for (int i=0; i<miniMapsize-6; i++) {
								for (int j=0; j<miniMapsize-6; j++) {
										if (levelCreateScript.trapState [i, j] != 0) {
												miniMapTexture.SetPixel (i + 1, j + 1, color [(int)levelCreateScript.trapState [i, j]]);
										}
								}
						}
						miniMapTexture.Apply ();
				}
				/// <summary>
				/// Splits the zone index into a row and a column of a grid that is
				/// mapPartNumberOfPiecesForLathe pieces wide, finds that piece's pixel centre and
				/// tints the empty cells in a square of half-width 0.7 piece around it.
				/// </summary>
				void revealMapZone (int mapZoneIndex)
				{
						int zoneSize = miniMapsize - 7;
						float miniMapPartsize = (float)zoneSize / GlobalVariable.mapPartNumberOfPiecesForLathe;
						int posy = mapZoneIndex / GlobalVariable.mapPartNumberOfPiecesForLathe;
						int posx = mapZoneIndex % GlobalVariable.mapPartNumberOfPiecesForLathe;
						int mapx = (int)(posx * miniMapPartsize + miniMapPartsize * 0.5f);
						int mapy = (int)(posy * miniMapPartsize + miniMapPartsize * 0.5f);
						float revealSpan=0.7f;
						// Example: zoneSize 59 and 3 pieces per row give a part size of about
						// 19.67; zone 4 is row 1, column 1, mapx 29, and the x range is 16 to 43.
						int i1x = (int)(mapx - miniMapPartsize * revealSpan + 1);
						int i2x = (int)(mapx + miniMapPartsize * revealSpan + 1);
						int i1y = (int)(mapy - miniMapPartsize * revealSpan + 1);
						int i2y = (int)(mapy + miniMapPartsize * revealSpan + 1);
						// Bounds are clamped to 1 through zoneSize - 1 so the i - 1 lookups below
						// stay inside trapState.
						if (i1x < 1) {
								i1x = 1;
						}
						if (i1y < 1) {
								i1y = 1;
						}
						if (i2x > zoneSize - 1) {
								i2x = zoneSize - 1;
						}
						if (i2y > zoneSize - 1) {
								i2y = zoneSize - 1;
						}
						for (int i = i1x; i<=i2x; i++) {
								for (int j = i1y; j<=i2y; j++) {
										// Pixel i shows cell i - 1, matching the +1 offset used by
										// updateMiniMap.
										if (levelCreateScript.trapState [i - 1, j - 1] == 0) {
												
												// Integer Random.Range(-10, 10) yields -10 to 9, so
												// each channel shifts by between -0.067 and +0.06.
												float r = 0.59f + (Random.Range (-10, 10)) / 150f;
												float g = 0.39f + (Random.Range (-10, 10)) / 150f;
												float b = 0.2f + (Random.Range (-10, 10)) / 150f;
												// Alpha falls with Manhattan distance, from 0.5 at
												// the centre to 0.3 at the square's corners.
												float alpha = 0.5f - (Mathf.Abs (i - mapx) + Mathf.Abs (j - mapy)) / (miniMapPartsize * revealSpan * 2) * 0.2f;
												float alpharef = miniMapTexture.GetPixel (i, j).a;
												// Only raises alpha, so overlapping reveals and the
												// 0.6 pixels from updateMiniMap are never dimmed.
												if (alpha > alpharef) {
														miniMapTexture.SetPixel (i, j, new Color (r, g, b, alpha));
												}
										}
								}
						}
						miniMapTexture.Apply ();
				}
				void reduceTime ()
				{
						gameGUI.timeLose (timeLoseForDeath [GlobalVariable.mazeDifficultyIndex]);
				}
				/// <summary>
				/// Sorts the hit by tag. A tag matching none of the branches still locks the
				/// controller and enters ManagingDeadAnimation with deadType unchanged and the 0.5
				/// s default duration.
				/// </summary>
				void OnTriggerEnter (Collider other)
				{
						bool enableAnimationMove=true;
						// Recorded before the status check, so it also tracks hits that arrive
						// during a death or win.
						lastTrapColliding = other;
						if (status != GameStatus.Playing) {
								return;
						}
						if (debugStopOnCollision) {
								Time.timeScale=0;
								print("Time scale setted to zero");
						}
						StopDeadEffectAfter=0.5f;
						if (other.tag.Equals ("map")) {
								// mapFounds must stay below mapPartNumberOfPieces to index the
								// shuffled order.
								revealMapZone(miniMapIndexPartMix[gameGUI.mapFounds]);
								gameGUI.mapFounds++;
								gameGUI.effectMapFoundStart=Time.time;
								gameGUI.effectMapActive=true;
								other.animation.Play("MapCapture");
								// Returns before blockMoviments, so picking up a map does not
								// interrupt play.
								return;
						}else if (other.tag.Equals ("CatapultTrap")) {
								this.audio.clip=AudioCatapultTrap;
								this.audio.Play();
								StopDeadEffectAfter=3f;
								reduceTime ();
								HeadPlayerMesh.active = false;
								BodyPlayerMesh.active = false;
								ShadowPlayerMesh.active = false;
								// The KeyPlane is searched for two levels above the trigger's
								// object.
								lastCatapultTrapKeyPlan=other.gameObject.transform.parent.parent.Find("KeyPlane").gameObject;
								Vector2 offset=Vector2.zero;
								// Random.Range(0, 100) > 50 holds for 51 to 99, 49 of 100 values,
								// so each axis offset is 0 or 0.5, giving four possible texture
								// offsets.
								if (Random.Range (0, 100) > 50) {
										offset.x = 0.5f;
								}
								if (Random.Range (0, 100) > 50) {
										offset.y = 0.5f;
								}
								lastCatapultTrapKeyPlan.renderer.material.mainTextureOffset = offset;
								lastCatapultTrapKeyPlan.renderer.enabled = true;
								deadType=DeadType.CatapultTrap;
						}else if (other.tag.Equals ("WallTrap")) {
								this.audio.clip=AudioWallTrap;
								this.audio.Play();
								StopDeadEffectAfter=1;
								reduceTime ();
								// Squashes the player on x; resetPlaying restores the scale to 1.
								this.transform.localScale=new Vector3 (0.3f, 1, 1);
								// World to cell conversion used throughout: x = 2.3 gives cell 3,
								// and resetPlaying maps cell 3 back to x = 2.
								int x = (int)(transform.position.x + 1.5f);
								int y = (int)(transform.position.z + 1.5f);
								float rot = levelCreateScript.trapRotation [x, y] + 90;
								// When the yaw is within one degree of 90 from rot, it is turned
								// to exactly rot; other headings are kept. The difference does not
								// wrap at 360.
								float grot = Mathf.Abs(transform.eulerAngles.y - rot);
								if(grot>89 && grot<91)
								{
									transform.eulerAngles = new Vector3 (0, rot, 0);
								}
								// Parity of (rot + 20) / 90 picks the axis to snap: rot 90 gives 1
								// and snaps z, and rot 180 gives 0 and snaps x; rot values from 70
								// to under 160 give 1.
								int xg = (int)((rot + 20) / 90) & 1;
								// Adding 0.5 before truncation rounds positive coordinates to the
								// nearest integer.
								int xvalue = (int)(transform.position.x + 0.5f);
								int zvalue = (int)(transform.position.z + 0.5f);
								if (xg == 0) {
										transform.position = new Vector3 (xvalue, transform.position.y, transform.position.z);
								} else {
										transform.position = new Vector3 (transform.position.x, transform.position.y, zvalue);
								}
								deadType=DeadType.WallTrap;
						}else if (other.tag.Equals ("FlameTrap")) {
								this.audio.clip=AudioFlameTrap;
								this.audio.Play();
								StopDeadEffectAfter=2;
								reduceTime ();
								HeadPlayerMesh.renderer.material.mainTexture = FlamePlayerTexture;
								BodyPlayerMesh.renderer.material.mainTexture = FlamePlayerTexture;
								HeadPlayerMesh.transform.GetChild (0).animation.Play ("FlameEffect");
								deadType=DeadType.FlameTrap;
						}else if (other.tag.Equals ("Finish")) {
							// Target point 2 units along +z from the finish, at the player's
							// height; Update walks the player toward it while Winning.
							winningTarget=new Vector3(other.transform.position.x,this.transform.position.y,other.transform.position.z)+Vector3.forward*2;
							this.audio.clip=AudioFinish;
							this.audio.Play();
							// Writes into the shared CameraFade texture, the same one OnGUI draws
							// for the Fade-mode black overlay.
							CameraFade.blackTexure.SetPixel(1,1,Color.white);
							CameraFade.blackTexure.Apply();
							this.animation.Play("fuga",AnimationPlayMode.Mix);
							status=GameStatus.Winning;
							this.controller.enabled=false;
							CameraFade.GetInstance().fadeDuration=4;
							GlobalVariable.justCompletedLevelTime=Time.time;
							CameraFade.GetInstance().FadeOut("WinScene");
								// Returns before blockMoviments; the controller was already
								// disabled above and no respawn follows.
								deadType=DeadType.Finish;
								return;
						}else if (other.tag.Equals ("DoorTrap")) {
								this.audio.clip=AudioDoorTrap;
								this.audio.Play();
								StopDeadEffectAfter=1.5f;
								reduceTime ();
								deadType=DeadType.DoorTrap;
								// Runs the door animation at triple speed while Update drops the
								// player from rest under gravity with no floor clamp.
								this.animation.Play("run");
								foreach (AnimationState s in this.animation) {
										s.speed=3;
								}
								enableAnimationMove=false;
								fallingPos=0;
								fallingVel=0;
						} else if (other.tag.Equals ("BladeTrap")) {
								this.audio.clip=AudioBladeTrap;
								this.audio.Play();
								StopDeadEffectAfter=bladeDeathDuration;
								reduceTime ();
								deadType=DeadType.BladeTrap;
								// The blade jump starts at bladeJumpVelocity; Update stops the
								// animation when he lands.
								fallingPos=0;
								// With the default values of 5 up and 9.8 gravity, the jump peaks
								// about 1.28 high at 0.51 s and lands at about 1.02 s, inside the
								// 2 s death.
								fallingVel=bladeJumpVelocity;
								this.animation.Play(bladeAnimation);
								foreach (AnimationState s in this.animation) {
										s.speed=bladeAnimationVelocity;
								}
								enableAnimationMove=false;
						}
						// Door and blade deaths keep their sped-up animation; all other deaths
						// stop the animation.
						blockMoviments (enableAnimationMove);	
						status = GameStatus.ManagingDeadAnimation;
						TimeAtStateChange = Time.time;
				}
				public float bladeAnimationVelocity=3;
				public string bladeAnimation="run";
				public float bladeJumpVelocity=5;
				public float bladeDeathDuration=2;
		
				/// <summary>
				/// Ends play on time-out unless a death or win is already running: stops the music
				/// and starts the 8 s drop of TimeOutTexture from fallingPos 0.
				/// </summary>
				void TimeOut()
				{
						if (status != GameStatus.Playing) {
								return;
						}
						BackgroundMusicManager.StopNow ();
						this.audio.clip=AudioTimeOut;
						this.audio.Play();	
						StopDeadEffectAfter=8;
						deadType=DeadType.TimeOut;
						blockMoviments (true);
						status = GameStatus.ManagingDeadAnimation;
						TimeAtStateChange = Time.time;
						fallingPos=0;
						fallingVel=0;
				}
				/// <summary>
				/// Pixels per second squared for the falling time-out texture; each bounce reverses
				/// its velocity and scales it by TimeOutBounceFactor.
				/// </summary>
				public float TimeOutGravity=637;
				public float TimeOutBounceFactor=0.67f;
				/// <summary>
				/// The time-out texture's top edge is at fallingPos - Screen.height, so 0 hides it
				/// above the screen and Screen.height covers the screen; the grid overlays are
				/// drawn only during GridScrollDown.
				/// </summary>
				void OnGUI ()
				{
				
						if (status == GameStatus.Winning) {
								return;
						}
						if (deadType == DeadType.TimeOut) {
								GUI.DrawTexture (new Rect (0, fallingPos - Screen.height, Screen.width, Screen.height), TimeOutTexture, ScaleMode.StretchToFill,true);
						}
						
						if (status == GameStatus.Playing)
								return;
						if (status == GameStatus.ManagingDeadAnimation) {
								return;
						}
			if (fadeMode ==  FadeMode.Scroll ) {
						// The fade strip is twice the screen width tall and overlaps the square
						// grid by 5 px, so both move together with ScrollDownPosition.
						GUI.DrawTexture (new Rect (0, ScrollDownPosition-Screen.width*2+5, Screen.width, Screen.width*2), FadeTexture, ScaleMode.StretchToFill,true);
						GUI.DrawTexture (new Rect (0, ScrollDownPosition, Screen.width, Screen.width), GridTexture, ScaleMode.StretchToFill,true);		
				} else {
						if (blackFade > 0) {
								// GUI.color is saved and restored so the black alpha does not tint
								// the grid drawn next.
								Color bak=GUI.color;
								GUI.color=new Color(1,1,1,blackFade);
								GUI.DrawTexture (new Rect (0, ScrollDownPosition, Screen.width, Screen.height), CameraFade.blackTexure, ScaleMode.StretchToFill,true);
								GUI.color=bak;
						}
						GUI.DrawTexture (new Rect (0, ScrollDownPosition, Screen.width, Screen.height), GridTexture, ScaleMode.StretchToFill,true);
				}
		
						
						return;
						
				}
				/// <summary>
				/// Paints the 3 by 3 block of cells for block (bx, by), with empty cells only, at
				/// alpha 0.6 whatever the pixel held before, and remembers the block so Update
				/// repaints only when it changes.
				/// </summary>
				void updateMiniMap (int bx, int by)
				{
						for (int i=bx*3; i<bx*3+3; i++) {
								for (int j=by*3; j<by*3+3; j++) {
										float r = 0.79f + (Random.Range (-10, 10)) / 150f;
										float g = 0.39f + (Random.Range (-10, 10)) / 150f;
										float b = 0.2f + (Random.Range (-10, 10)) / 150f;
										if(levelCreateScript.trapState[i,j]==0)
										{
											miniMapTexture.SetPixel (i + 1, j + 1, new Color (r, g, b, 0.6f));
										}
								}
						}
						miniMapTexture.Apply ();
			lastMapDrawedX=bx;
			lastMapDrawedY=by;
				}
	
		
				int lastCheckedPositionX = -99;
				int lastCheckedPositionY = -99;
		/// <summary>
		/// Distinct start values make the first call always recompute the groups.
		/// </summary>
		int lastOcclusionPositionX = -400;
		int lastOcclusionPositionY = -500;
		
		

		int currentEnableGroup0X = 99999;
		int currentEnableGroup0Y = 99999;
		int currentEnableGroup1X = 99999;
		int currentEnableGroup1Y = 99999;
			
		/// <summary>
		/// Maps the camera's cell to a group 12 cells wide and keeps a 2 by 2 set of groups active:
		/// its own group plus the neighbour on the nearer side in each axis.
		/// </summary>
		void checkCustomOcclusion ()
		{
				int mazex = (int)(cameraControl.transform.position.x + 1.5f);
				int mazey = (int)(cameraControl.transform.position.z + 1.5f);
				if (mazex != lastOcclusionPositionX || mazey != lastOcclusionPositionY) {
						lastOcclusionPositionX=mazex;
						lastOcclusionPositionY=mazey;
						int groupx = mazex / 3 / 4;	
						int groupy = mazey / 3 / 4;	
						int groupx1 = groupx + 1;
						// If the cell 6 further still lies in the same group, the camera is in the
						// group's first half, so the neighbour is the previous group. Example:
						// mazex 14 gives group 1 and neighbour 0, and mazex 20 gives group 1 and
						// neighbour 2.
						if (((mazex + 6) / 3 / 4) == groupx) {	
								groupx1 = groupx - 1;
						}
						int groupy1 = groupy + 1;
						if (((mazey + 6) / 3 / 4) == groupy) {	
								groupy1 = groupy - 1;	
						}
						// Indices are clamped only from above, to the last index of dimension 0; a
						// neighbour of -1 is skipped by the >= 0 checks below.
						if (groupx1 >= levelCreateScript.mazeGroups.GetLength (0)) {
								groupx1 = levelCreateScript.mazeGroups.GetLength (0) - 1;
						}
						if (groupy1 >= levelCreateScript.mazeGroups.GetLength (0)) {
								groupy1 = levelCreateScript.mazeGroups.GetLength (0) - 1;
						}
						if (groupx >= levelCreateScript.mazeGroups.GetLength (0)) {
								groupx = levelCreateScript.mazeGroups.GetLength (0) - 1;
						}
						if (groupy >= levelCreateScript.mazeGroups.GetLength (0)) {
								groupy = levelCreateScript.mazeGroups.GetLength (0) - 1;
						}
						// Groups are switched only when the chosen set differs from the one
						// enabled last time.
						if (groupx != currentEnableGroup0X || groupy != currentEnableGroup0Y || groupx1 != currentEnableGroup1X || groupy1 != currentEnableGroup1Y) {
								if (groupx >= 0 && groupy >= 0) {
										if (!levelCreateScript.mazeGroups [groupx, groupy].active) {
												levelCreateScript.mazeGroups [groupx, groupy].SetActiveRecursively (true);
										}
								}
								if (groupx >= 0 && groupy1 >= 0) {
										if (!levelCreateScript.mazeGroups [groupx, groupy1].active) {
												levelCreateScript.mazeGroups [groupx, groupy1].SetActiveRecursively (true);
										}
								}
								if (groupx1 >= 0 && groupy >= 0) {
										if (!levelCreateScript.mazeGroups [groupx1, groupy].active) {
												levelCreateScript.mazeGroups [groupx1, groupy].SetActiveRecursively (true);
										}
								}
								if (groupx1 >= 0 && groupy1 >= 0) {
										if (!levelCreateScript.mazeGroups [groupx1, groupy1].active) {
												levelCreateScript.mazeGroups [groupx1, groupy1].SetActiveRecursively (true);
										}
								}
								// Lists the new four groups as (XxY) tokens; a previously enabled
								// group is deactivated only when its token is missing, so groups
								// kept in the set stay active.
								string cache="";
								cache+="("+groupx+"x"+groupy+")";
								cache+="("+groupx+"x"+groupy1+")";
								cache+="("+groupx1+"x"+groupy+")";
								cache+="("+groupx1+"x"+groupy1+")";
								if (currentEnableGroup0X != 99999) {
										if (currentEnableGroup0X >= 0 && currentEnableGroup0Y >= 0) {
												if (!cache.Contains ("(" + currentEnableGroup0X + "x" + currentEnableGroup0Y + ")")) {
														levelCreateScript.mazeGroups [currentEnableGroup0X, currentEnableGroup0Y].SetActiveRecursively (false);
										
												}
										}
										if (currentEnableGroup0X >= 0 && currentEnableGroup1Y >= 0) {
												if (!cache.Contains ("(" + currentEnableGroup0X + "x" + currentEnableGroup1Y + ")")) {
														levelCreateScript.mazeGroups [currentEnableGroup0X, currentEnableGroup1Y].SetActiveRecursively (false);
										
												}
										}
										if (currentEnableGroup1X >= 0 && currentEnableGroup0Y >= 0) {
												if (!cache.Contains ("(" + currentEnableGroup1X + "x" + currentEnableGroup0Y + ")")) {
														levelCreateScript.mazeGroups [currentEnableGroup1X, currentEnableGroup0Y].SetActiveRecursively (false);
										
												}
										}
										if (currentEnableGroup1X >= 0 && currentEnableGroup1Y >= 0) {
												if (!cache.Contains ("(" + currentEnableGroup1X + "x" + currentEnableGroup1Y + ")")) {
														levelCreateScript.mazeGroups [currentEnableGroup1X, currentEnableGroup1Y].SetActiveRecursively (false);
										
												}
										}
								}
								currentEnableGroup0X = groupx;
								currentEnableGroup0Y = groupy;
								currentEnableGroup1X = groupx1;
								currentEnableGroup1Y = groupy1;
						}
				}
		}
	
		/// <summary>
		/// Dispatches on status: walking out when Winning, tracking cells while Playing, animating
		/// a death, then running the chosen cover and respawn routine.
		/// </summary>
		void Update ()
		{
				if(status == GameStatus.Winning)
				{
					// Faces and walks toward winningTarget at 3.5 units per second.
					Vector3 d=winningTarget-this.transform.position;
					d.Normalize();
					this.transform.rotation=Quaternion.LookRotation(d);
					this.transform.Translate(d*3.5f*Time.deltaTime,Space.World);					
					return;
				}
				if (status == GameStatus.Playing) {
						// Called every frame; it does its own caching by camera cell.
						checkCustomOcclusion ();
						int currentMazePosXend, currentMazePosYend;
						currentMazePosXend = (int)(transform.position.x + 1.5f);
						currentMazePosYend = (int)(transform.position.z + 1.5f);
						if (currentMazePosXend != lastCheckedPositionX || currentMazePosYend != lastCheckedPositionY) {
								lastCheckedPositionX = currentMazePosXend;
								lastCheckedPositionY = currentMazePosYend;
								// Cells group into minimap blocks of 3, so cell (7, 4) falls in
								// block (2, 1).
								int lx = currentMazePosXend / 3, ly = currentMazePosYend / 3;
								if (lx != lastMapDrawedX || ly != lastMapDrawedY) {
										updateMiniMap (lx, ly);
								}
								if (currentMazePosXend != lastValidPositionX || currentMazePosYend != lastValidPositionY) {
										bool validCell = true;
										int lengthY = levelCreateScript.trapState.GetLength (1);
										// Negative coordinates, or y past the array, leave
										// validCell true, and the cell is recorded.
										if (currentMazePosXend >= 0 && currentMazePosYend >= 0 && currentMazePosYend < lengthY) {
												// Unused cells are not recorded, so a respawn never
												// lands on one.
												validCell = levelCreateScript.trapState [currentMazePosXend, currentMazePosYend] != (int)MazeTrapState.Unused;
										}
										if (validCell) {
												lastValidPositionX = currentMazePosXend;
												lastValidPositionY = currentMazePosYend;
										}
								}
						}
						return;
				}
				if (status == GameStatus.ManagingDeadAnimation) {
						// After StopDeadEffectAfter seconds this switches to GridScrollDown; the
						// rest of this frame still runs.
						if (Time.time - TimeAtStateChange > StopDeadEffectAfter) {
								startScrollDown ();
						}	
						if(deadType==DeadType.TimeOut)
						{

							fallingVel+=TimeOutGravity*Time.deltaTime;
							fallingPos+=fallingVel*Time.deltaTime;
							if(fallingPos>Screen.height)
							{
								
								fallingVel*=-TimeOutBounceFactor;
								// Once a bounce leaves less than 2 px/s the texture settles at the
								// bottom.
								if((Mathf.Abs(fallingVel))<2)
								{
									fallingVel=0;
								}
								fallingPos=Screen.height;
							}					
						}
						if (deadType == DeadType.DoorTrap) {
								// No floor clamp here: the player sinks while the camera is pinned
								// at its original height.
								fallingVel-=9.8f*Time.deltaTime;
								fallingPos+=fallingVel*Time.deltaTime;
								transform.position = new Vector3 (transform.position.x, playerOriginalYPosition +fallingPos, transform.position.z);
								cameraControl.transform.position = new Vector3 (cameraControl.transform.position.x, cameraOriginalYPosition, cameraControl.transform.position.z);
						}
						if (deadType == DeadType.BladeTrap) {
								fallingVel-=9.8f*Time.deltaTime;
								fallingPos+=fallingVel*Time.deltaTime;
								// Landing below the floor clamps the height and stops the sped-up
								// animation.
								if(fallingPos<0)
								{
									fallingPos=0;
									this.animation.Stop();
								}
								transform.position = new Vector3 (transform.position.x, playerOriginalYPosition +fallingPos, transform.position.z);
								cameraControl.transform.position = new Vector3 (cameraControl.transform.position.x, cameraOriginalYPosition, cameraControl.transform.position.z);
						}
						return;
				}
				if (status == GameStatus.GridScrollDown) {
						// The time-out texture keeps bouncing during the cover phase, without the
						// settling threshold.
						if( deadType == DeadType.TimeOut)
						{
							fallingVel+=TimeOutGravity*Time.deltaTime;
							fallingPos+=fallingVel*Time.deltaTime;
							if(fallingPos>Screen.height)
							{
								
								fallingVel*=-TimeOutBounceFactor;
								fallingPos=Screen.height;
							}
						}
						if(fadeMode ==  FadeMode.Scroll)
						{
							processScrollMode();
						}
						else
						{
							processFadeMode();
						}
			
				}
		
		}
		/// <summary>
		/// Sweeps the overlay from -width to height + 2 * width over ReloadGameTime, since Lerp
		/// clamps its factor to 1. Example: width 800 and height 600 reach 600 at 1400 / 3000,
		/// about 47% of the time. From then until the end of the sweep resetPlaying runs every
		/// frame.
		/// </summary>
		private void processScrollMode()
		{
			if(fadeSubStatus==FadeStatus.waitingLevelLoad)
				return;
			ScrollDownPosition = Mathf.Lerp (-Screen.width, Screen.height +Screen.width*2, (Time.time - TimeAtStateChange) / ReloadGameTime);
			if (ScrollDownPosition >= Screen.height) {
					// A time-out stops the sweep with the grid covering the screen and loads
					// LoseScene instead of respawning.
					if(deadType==DeadType.TimeOut)
					{
						ScrollDownPosition=Screen.height;
						CameraFade.GetInstance().FadeOut("LoseScene");
						fadeSubStatus=FadeStatus.waitingLevelLoad;
						return;
					}
					resetPlaying ();
			}
			if (ScrollDownPosition >= Screen.height + Screen.width * 2) {
					activeMoviments ();
					status = GameStatus.Playing;
		
			}
		}
		public float MinimumSpeedFotStepSound=1;
		/// <summary>
		/// Animation events play the footstep clips only above MinimumSpeedFotStepSound.
		/// </summary>
		void step1_Event()
		{
				if(controller.GetSpeed()>MinimumSpeedFotStepSound)
				{
						this.audio.clip=AudioStep1;
						this.audio.Play();
				}
		}
	
	
		void step2_Event()
		{
				if(controller.GetSpeed()>MinimumSpeedFotStepSound)
				{
						this.audio.clip=AudioStep2;
						this.audio.Play();
				}
		}
		/// <summary>
		/// Three timed phases: the grid slides down, black fades in, and the grid slides off; the
		/// respawn happens under full black. With ReloadGameTime 1 they take 0.2 s, 0.6 s and 0.2
		/// s.
		/// </summary>
		private void processFadeMode()
		{
			if (fadeSubStatus == FadeStatus.GridDown) {
					ScrollDownPosition = Mathf.Lerp (-Screen.height, 0, (Time.time - TimeAtStateChange) / (ReloadGameTime*0.2f));
					if (ScrollDownPosition >= 0) {
							ScrollDownPosition=0;
							// Each phase restarts its timer here, so its Lerp begins at 0.
							TimeAtStateChange=Time.time;
							SoundEffectsManager.PlaySoundEffect(1);						
							fadeSubStatus=FadeStatus.FadeToBlack;
					}
			} else if (fadeSubStatus == FadeStatus.FadeToBlack) {
					blackFade=Mathf.Lerp(0, 1, (Time.time - TimeAtStateChange) / (ReloadGameTime*0.6f));
					if(blackFade>=1)
					{
						blackFade=1;					
						if(deadType==DeadType.TimeOut)
						{
							CameraFade.GetInstance().FadeOut("LoseScene");
							fadeSubStatus=FadeStatus.waitingLevelLoad;
							return;
						}
						TimeAtStateChange=Time.time;
						fadeSubStatus=FadeStatus.GridOut;
						resetPlaying ();
					}

			}else if (fadeSubStatus == FadeStatus.GridOut) {
					ScrollDownPosition = Mathf.Lerp (0, Screen.height, (Time.time - TimeAtStateChange)/(ReloadGameTime*0.2f));
					if (ScrollDownPosition >= Screen.height) {
							ScrollDownPosition=Screen.height;
							TimeAtStateChange=Time.time;
							activeMoviments ();
							status = GameStatus.Playing;
					}
			}
		}
		private FadeStatus fadeSubStatus;
		private float blackFade=0;
		private float fallingVel=0;
		private float fallingPos=0;  
		/// <summary>
		/// Starts the cover phase; Fade mode overwrites ScrollDownPosition on its first frame.
		/// </summary>
		void startScrollDown ()
		{
				
				status = GameStatus.GridScrollDown;
				fadeSubStatus=FadeStatus.GridDown;
				TimeAtStateChange = Time.time;
				ScrollDownPosition = -Screen.width;
				blackFade=0;
				
		}
	
		/// <summary>
		/// Passing false keeps a running animation going, as the door and blade deaths need.
		/// </summary>
		void blockMoviments (bool lockAnimation)
		{
				controller.enabled = false;
				if(lockAnimation)
				{
					this.animation.Stop ();
				}
		}
		
		/// <summary>
		/// Re-enables the controller and then calls its stop.
		/// </summary>
		void activeMoviments ()
		{
				controller.enabled = true;
				controller.stop();
		}
	
		/// <summary>
		/// Undoes every death effect and places the player at the last valid cell: cell 3 gives x =
		/// 2, which int(2 + 1.5) maps back to cell 3.
		/// </summary>
		void resetPlaying ()
		{
				HeadPlayerMesh.renderer.material.mainTexture = OriginalPlayerTexture;
				BodyPlayerMesh.renderer.material.mainTexture = OriginalPlayerTexture;
				HeadPlayerMesh.active=true;
				BodyPlayerMesh.active=true;
				ShadowPlayerMesh.active=true;
				transform.localScale=new Vector3(1,1,1);
				transform.position = new Vector3 (lastValidPositionX - 1, playerOriginalYPosition, lastValidPositionY - 1);
				cameraControl.transform.position = new Vector3 (cameraControl.transform.position.x, cameraOriginalYPosition, cameraControl.transform.position.z);
				if(deadType == DeadType.CatapultTrap)
				{
					lastCatapultTrapKeyPlan.renderer.enabled = false;
				}
		}
		/// <summary>
		/// Zero until Update first records a valid cell.
		/// </summary>
		int lastValidPositionX;
		int lastValidPositionY;
		
}
