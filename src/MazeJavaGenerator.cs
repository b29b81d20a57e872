/*
 * Generates a maze on a flat boolean grid, where cells at odd coordinates are rooms and the cells
 * between them are walls. It carves random walks into unvisited rooms and, when stuck, scans
 * across the grid for an open room with an unvisited neighbour. The constructor clamps the size,
 * runs mazestart to carve and open the entrance and exit, then runs mazedraw to turn the grid into
 * the Room array that GetRoom reads.
 */
using UnityEngine;

public class MazeJavaGenerator
{
	private const int mazeWidthmax = 79;
	private const int mazeHeightmax = 79;
	/// <summary>
	/// 2·79+2, the data size needed for the largest allowed maze.
	/// </summary>
	private const int mazeDataWidthmax = 160;
	private const int mazeDataHeightmax = 160;

	private int mazeWidth;
	private int mazeHeight;

	private int mazeDataWidth;
	private int mazeDataHeight;

	/// <summary>
	/// Direction offsets indexed 0–3: down, left, up, right, in data coordinates.
	/// </summary>
	private int[] xinc = new int[]{0,-1,0,1};
	private int[] yinc = new int[]{-1,0,1,0};

	/// <summary>
	/// True means wall. The array is sized for the maximum and indexed with the current
	/// mazeDataWidth as its stride.
	/// </summary>
	private bool[] rgfCell = new bool[mazeDataHeightmax * mazeDataWidthmax];

	private int xlocorg;
	private int xloc;
	private int yloc;


	public Vector2 startPosition;
	public Vector2 endPosition;

	public Room[,] maze;

	public MazeJavaGenerator (int x, int y)
	{
		if(x < 1)
			x = 1;
		// Widths above 79 become 78, and values below 1 become 1.
		if(x > mazeWidthmax)
			x = mazeWidthmax-1;
		if(y < 1)
			y = 1;
		if(y > mazeHeightmax)
			y = mazeHeightmax-1;

		mazeWidth = x;
		mazeHeight = y;

		mazeDataWidth = mazeWidth * 2+2;
		mazeDataHeight = mazeHeight * 2+2;

		mazestart();
		mazedraw();
	}

	private int rnd(int n){
		return Random.Range(0,n);
	}
	private bool fmap(int x,int y){
		return rgfCell[y*mazeDataWidth+x];
	}
	private bool fget(int x,int y){
		if(x < 0 || y < 0 || x >= mazeDataWidth || y >= mazeDataHeight)
			return false;

		return rgfCell[y*mazeDataWidth + x];
	}

	/// <summary>
	/// Clears a cell, opening it as a room or passage.
	/// </summary>
	private void set(int x,int y){
		rgfCell[x + mazeDataWidth * y] = false;
	}

	private void mazestart(){
		int x,y,i;
		int dir;
		int xd = 0, yd = 0;
		int xmod = 2, ymod = 2;

		// Each successful move opens exactly one new room, so the loop ends once all rooms beyond
		// the first are reached.
		int nIteration = (mazeWidth * mazeHeight) - 1;

		int start;

		bool fNoMove = false;

		
		for(i=0;i<mazeDataWidth*mazeDataHeight;i++)
			rgfCell[i] = true;

		for(y=0; y<mazeDataHeight; y++){
			set(mazeDataWidth - 1,y);
		}
		for(x=0;x<mazeDataWidth;x++){
			set(x,mazeDataHeight - 1);
		}
		start = rnd(mazeWidth);
		xlocorg = start * 2 + 1;
		xloc = xlocorg;
		yloc = 1;

		x = xloc;
		y = yloc;
		set(x,0);
		set(x,y);

		startPosition = new Vector2(start, -1);
		

		do {
			dir = rnd(4);
			// Tries the four directions, starting from a random one, looking for an in-bounds room
			// two cells away that is still walled.
			if(!fmap(x,y)){
				for(i=0;i<4;i++){
					xd = x+(xinc[dir]<<1);
					yd = y+(yinc[dir]<<1);

					if(xd>0 && yd > 0 && xd < mazeDataWidth-1 && yd < mazeDataHeight-1 &&fmap(xd,yd))
					{
						break;
					}


					dir++;
					dir&=3;
				}

				fNoMove = (i>=4);
			}

			if(!fNoMove){
				set(x+xd>>1,y+yd>>1);
				set(xd,yd);

				x = xd;
				y = yd;

				nIteration--;
			}else{
				// Stepping 2 cells at a time moves the scan along the row, reversing direction and
				// moving to another row at the edges.
				if(x+xmod >= 0 && x+xmod < mazeDataWidth-1){
					x+=xmod;
				}else{
					xmod = -xmod;
					if(y+ymod >= 0 && y+ymod < mazeDataHeight-1){
						y+=ymod;
					}else{
						ymod = -ymod;
					}
				}
			}
		} while(nIteration>0);

		
		// Opens the bottom wall row, 2·mazeHeight, under a random column as the exit.
		x = rnd(mazeWidth);
		set(x*2+1,mazeDataHeight-2);

		endPosition = new Vector2(x, mazeHeight);

	}

	public Room GetRoom(int x, int y){
		Room r = maze[x,y];
		r.x = x;
		r.y = y;
		return r;
	}

	private void mazedraw()
	{
		maze = new Room[mazeWidth, mazeHeight];


		int x,y;
		for(y=0; y<mazeHeight; y++)
		{
			for(x=0; x<mazeWidth; x++)
			{
				maze[x,y] = new Room();
				// Each side flag reads the wall cell beside room (2x+1, 2y+1); true means a wall
				// is present.
				maze[x,y].south= fmap((x<<1)+1,y<<1);	//down
				maze[x,y].west = fmap((x<<1),(y<<1)+1);	//left
				maze[x,y].north= fmap((x<<1)+1,(y+1)<<1);	//top
				maze[x,y].east = fmap((x+1)<<1,(y<<1)+1);	//right
			}
		}
		

	}
}
