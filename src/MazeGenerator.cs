/*
 * Builds a random maze level when the scene starts and watches for the player reaching the exit.
 * Start sizes the grid from MazeInfo.level if width and height are left at 0, scales the ground,
 * picks a random wall style and day or night, applies textures, then MakeBlocks carves the grid
 * with a stack-based depth-first backtracker and spawns a cube for every wall cell. While walking
 * the grid it also places the player, the finish and rolling balls on open cells. Each frame the
 * player-to-finish distance is checked and completion is reported to the GameController once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MazeGenerator : MonoBehaviour
{
	/// <summary>
	/// Style ids compared with currentMaze; InitTextures also handles the raw ids 3 and 4.
	/// </summary>
	public static int GREEN_MAZE = 1;
	public static int SAND_MAZE = 2;

	/// <summary>
	/// MusicManager compares against these same ids to choose its clip.
	/// </summary>
	public static int DAY_MAZE = 1;
	public static int NIGHT_MAZE = 2;

	/// <summary>
	/// When false, InitMaze always picks day.
	/// </summary>
	public bool isNightMode = true;

	public int width = 0;
	public int height = 0;

	public Material brick;
	public Transform player;
	public Transform ground;
	public Transform finish;
	public Material daySky;
	public Material nightSky;
	public Light directionalLight;
	public Transform torch;

	public Transform redBall;
	public Transform spikedBall;

	// maze style
	private int currentMaze;
	private int currentTimesMaze = DAY_MAZE;

	//Creates a two dimensional array of  ints
	private int[,] Maze;
	/// <summary>
	/// Unscaled grid coordinates (i, 0, j) of every open cell.
	/// </summary>
	List<Vector3> pathMazes = new List<Vector3>();

	//The current tile which to try to find a path from
	public Vector2 CurrentTile
	{
		get { return _currentTile; }
		private set
		{
			// Valid tiles have x in 1..width-2 and y in 1..height-2, for example 1..4 when width
			// is 6, so the border is never carved; with a width of 2 or less even (1,1) throws.
			if ((value.x < 1) || (value.x >= width - 1) || (value.y < 1) || (value.y >= height - 1)) //Need to make a 2 block buffer zone
				throw new ArgumentException("Width and Height must be greater than 2 to make a maze");
			_currentTile = value;
		}
	}

	private Stack<Vector2> _tiletoTry = new Stack<Vector2>(); //Unvisited tiles
	/// <summary>
	/// Only x and y are read; they are the four orthogonal unit steps.
	/// </summary>
	private List<Vector3> offsets = new List<Vector3>
	{
		new Vector3(0,1,1),
		new Vector3(0,-1,1),
		new Vector3(1,0,1),
		new Vector3(-1,0,1)
	}; //The vectors needed to look in each direction

	/// <summary>
	/// Chooses among neighbours during carving; the other random picks use UnityEngine.Random.
	/// </summary>
	private System.Random rnd = new System.Random();

	private int _width;
	private int _height;

	private Vector2 _currentTile; //The current position to start building from

	private GameController gc;

	/// <summary>
	/// Latch so SetLevelCompleted is sent only once.
	/// </summary>
	private bool isLevelEnd = false;

	private static MazeGenerator instance;

	public static MazeGenerator Instance {
		get { 
			return instance; 
		}
	}
		
	void Awake()
	{
		// Each awakening generator replaces the static instance.
		instance = this;
		gc = GetComponent<GameController> ();
	}

	// Use this for initialization
	void Start()
	{
		// Width and height are taken from MazeInfo.level only when both are 0.
		if (width == 0 && height == 0)
			MazeSizeSelect ();
		
		// The ground grows by 2 units per cell along x and z.
		ground.transform.localScale = new Vector3 (ground.transform.localScale.x + 2 * width, ground.transform.localScale.y, ground.transform.localScale.z + 2 * height);
		ground.gameObject.isStatic = true;

		// InitMaze must run before InitTextures, because it sets currentMaze and currentTimesMaze.
		InitMaze ();

		InitTextures ();

		MakeBlocks ();

		isLevelEnd = false;
		// The clip is switched only when day or night changes, so consecutive levels of the same
		// kind keep the current track.
		if (MusicManager.Instance.GetCurrentMusic () != currentTimesMaze) {
			MusicManager.Instance.SetCurrentMusic (currentTimesMaze);
		}
	}

	void MazeSizeSelect() {
		// Levels map to bands of a square size and a flag count; level 12, for example, falls in
		// 10..13 and gives a 24 by 24 grid with 7 flags. Levels above 93, and any level not
		// listed, including 0 and negatives, get 57 and 18.
		switch (MazeInfo.level) {
		case 1:
			width = height = 6;
			MazeInfo.flagNumber = 2;
			break;
		case 2:
			width = height = 9;
			MazeInfo.flagNumber = 2;
			break;
		case 3:
			width = height = 12;
			MazeInfo.flagNumber = 3;
			break;
		case 4:
			width = height = 15;
			MazeInfo.flagNumber = 4;
			break;
		case 5:
		case 6:
			width = height = 18;
			MazeInfo.flagNumber = 5;
			break;
		case 7:
		case 8:
		case 9:
			width = height = 21;
			MazeInfo.flagNumber = 6;
			break;
		case 10:
		case 11:
		case 12:
		case 13:
			width = height = 24;
			MazeInfo.flagNumber = 7;
			break;
		case 14:
		case 15:
		case 16:
		case 17:
		case 18:
			width = height = 27;
			MazeInfo.flagNumber = 8;
			break;
		case 19:
		case 20:
		case 21:
		case 22:
		case 23:
		case 24:
			width = height = 30;
			MazeInfo.flagNumber = 9;
			break;
		case 25:
		case 26:
		case 27:
		case 28:
		case 29:
		case 30:
			width = height = 33;
			MazeInfo.flagNumber = 10;
			break;
		case 31:
		case 32:
		case 33:
		case 34:
		case 35:
		case 36:
			width = height = 36;
			MazeInfo.flagNumber = 11;
			break;
		case 37:
		case 38:
		case 39:
		case 40:
		case 41:
		case 42:
		case 43:
			width = height = 39;
			MazeInfo.flagNumber = 12;
			break;
		case 44:
		case 45:
		case 46:
		case 47:
		case 48:
		case 49:
		case 50:
		case 51:
		case 52:
		case 53:
			width = height = 42;
			MazeInfo.flagNumber = 13;
			break;
		case 54:
		case 55:
		case 56:
		case 57:
		case 58:
		case 59:
		case 60:
		case 61:
		case 62:
		case 63:
			width = height = 45;
			MazeInfo.flagNumber = 14;
			break;
		case 64:
		case 65:
		case 66:
		case 67:
		case 68:
		case 69:
		case 70:
		case 71:
		case 72:
		case 73:
			width = height = 48;
			MazeInfo.flagNumber = 15;
			break;
		case 74:
		case 75:
		case 76:
		case 77:
		case 78:
		case 79:
		case 80:
		case 81:
		case 82:
		case 83:
			width = height = 51;
			MazeInfo.flagNumber = 16;
			break;
		case 84:
		case 85:
		case 86:
		case 87:
		case 88:
		case 89:
		case 90:
		case 91:
		case 92:
		case 93:
			width = height = 54;
			MazeInfo.flagNumber = 17;
			break;
		default:
			width = height = 57;
			MazeInfo.flagNumber = 18;
			break;
		}
	}

	void InitTextures() {
		Renderer groundRenderer = ground.GetComponent<Renderer> ();
		if (currentMaze == SAND_MAZE) {
			// The textures are set on sharedMaterial and on the brick material itself, so every
			// renderer using those materials changes too.
			groundRenderer.sharedMaterial.mainTexture = Resources.Load<Texture> ("sand_texture");
			brick.mainTexture = Resources.Load<Texture> ("sandstone_wall_texture");
		} else if (currentMaze == GREEN_MAZE) {
			groundRenderer.sharedMaterial.mainTexture = Resources.Load<Texture> ("rush_grass_texture");
			brick.mainTexture = Resources.Load<Texture> ("stone_wall_texture");
		} else if (currentMaze == 3) {
			groundRenderer.sharedMaterial.mainTexture = Resources.Load<Texture> ("rush_grass_texture");
			brick.mainTexture = Resources.Load<Texture> ("graystone_wall_texture");
		} else if (currentMaze == 4) {
			groundRenderer.sharedMaterial.mainTexture = Resources.Load<Texture> ("rush_grass_texture");
			brick.mainTexture = Resources.Load<Texture> ("bluestone_wall_texture");
		}

		if (currentTimesMaze == NIGHT_MAZE) {
			RenderSettings.skybox = nightSky;
			// At night the directional light is turned off and the torch is shown, if one is
			// assigned.
			directionalLight.gameObject.SetActive (false);
			if (torch != null) {
				torch.gameObject.SetActive (true);
			}
		} else {
			RenderSettings.skybox = daySky;
		}
		// Tiling uses width for both axes; for example, width 24 tiles the ground 72 by 72.
		groundRenderer.sharedMaterial.mainTextureScale = new Vector2 (width * 3, width * 3);
	}

	void InitMaze() {
		// The integer Range excludes its maximum, giving a style of 1..4; rndNumber is 0..99, so
		// 70..99 gives night 30% of the time when isNightMode is set.
		currentMaze = UnityEngine.Random.Range(1,5);
		int rndNumber = UnityEngine.Random.Range (0, 100);
		if (rndNumber >= 70 && isNightMode) {
			currentTimesMaze = NIGHT_MAZE;
		} else {
			currentTimesMaze = DAY_MAZE;
		}
	}

	void MakeBlocks()
	{
		//init
		Maze = new int[width,height];
		for (int i = 0; i < width; i++) {
			for (int j = 0; j < height; j++) {
				Maze [i, j] = 1; //Fills the array with 1's (walls);
			}
		}

		// (1,1) is the first cell the CurrentTile setter accepts; the push is needed, or
		// CreateMaze returns an all-wall grid.
		CurrentTile = Vector2.one; // Starting at 1,1 (not 0,0)
		_tiletoTry.Push (CurrentTile); //Add it to the stack
		Maze = CreateMaze (); //Actually create the maze

		//Generates the maze
		float x = UnityEngine.Random.Range (2f, 8f);
		float y = UnityEngine.Random.Range (2f, 8f);

		// go holds the latest wall cube, whose shared scale spaces the open-cell objects; column i
		// = 0 is all wall, so go is set before any open cell is reached.
		GameObject go = null;

		for (int i = 0; i <= Maze.GetUpperBound (0); i++) {
			for (int j = 0; j <= Maze.GetUpperBound (1); j++) {
				if (Maze [i, j] == 1) {
					// MazeString gains one row of X (wall) and 0 (open) per i and is printed at
					// the end.
					MazeString += "X";
					go = GameObject.CreatePrimitive (PrimitiveType.Cube);
					go.transform.localScale = new Vector3 (go.transform.localScale.x + x, go.transform.localScale.y + y, go.transform.localScale.z + x); //Makes the blocks slightly larger to ensure connection
					go.transform.position = new Vector3 (i * go.transform.localScale.x, 0, j * go.transform.localScale.z);

					if (brick != null) {
						Renderer goRenderer = go.GetComponent<Renderer> ();
						goRenderer.material = brick;
					}

					go.transform.parent = this.transform;
					go.gameObject.isStatic = true;
				} else if(Maze [i, j] == 0) {
					MazeString += "0";
					
					pathMazes.Add (new Vector3(i, 0, j));

					// The player starts at cell (1,1), 2 units up.
					if (i == 1 && j == 1 && player != null) {
						player.transform.position = new Vector3 (i * go.transform.localScale.x, 2, j * go.transform.localScale.z);
					}

					// The finish moves to each open cell in column height-2 as i rises, so the one
					// with the largest i wins; with height 24 this is j = 22.
					if (j == Maze.GetUpperBound (1) - 1) { 
						//Makes the top part of the maze, the exit
						finish.transform.position = new Vector3 (i * go.transform.localScale.x, 1, j * go.transform.localScale.z);
					}

					// Balls go on open cells whose j is a multiple of 10, such as 10 or 20, except
					// in the exit column.
					if (j % 10 == 0 && j != Maze.GetUpperBound (1) - 1 && redBall!=null && spikedBall!=null) {
						GenerateBall (new Vector3 (i * go.transform.localScale.x, 1, j * go.transform.localScale.z));
					}
				}
			}
			MazeString += "\n";
		}
		print(MazeString);
	}

	public string MazeString;

	void GenerateBall(Vector3 vec3) {
		int rnd = UnityEngine.Random.Range (0, 100);
		// Values 61..99 give a red ball (39%), and 0..60 give a spiked one.
		if (rnd > 60) {
			Debug.Log ("RED");			
			Transform r = Instantiate (redBall);
			r.position = vec3;
		} else {
			Debug.Log ("SPIKE");
			Transform sp = Instantiate (spikedBall);
			sp.position = vec3;
		}
	}

	//Main algorithm, runs until the stack of tiles to try is empty
	public int[,] CreateMaze()
	{ while (_tiletoTry.Count > 0)
		{
			// Each pass opens the current tile, then either saves it and steps to a random valid
			// neighbour, or backtracks by popping the stack; the loop ends once the stack is
			// empty.
			Maze[(int)CurrentTile.x, (int)CurrentTile.y] = 0; //Sets the current tile in Maze[,] to 0 (0 basically equals free space)
			List<Vector2> neighbors = GetValidNeighbors(CurrentTile); //Gets all the unvisted neighbors
			if (neighbors.Count > 0) //If any neighbors are unvisited
			{
				_tiletoTry.Push(CurrentTile); //push it to the stack
				CurrentTile = neighbors[rnd.Next(neighbors.Count)]; //moves to a rnd neighbor
			}
			else
			{
				CurrentTile = _tiletoTry.Pop(); //sets current tile as the last element
			}
		}
		print("Maze Generated ...");
		return Maze;
	}

	//Gets a List of neighboring tile which haven't been visited
	List<Vector2> GetValidNeighbors(Vector2 centerTile)
	{
		List<Vector2> validNeighbors = new List<Vector2>();

		foreach (Vector3 offset in offsets)
		{
			Vector2 Vector2ToCheck = new Vector2(centerTile.x + offset.x, centerTile.y + offset.y);

			// Cells with both coordinates even, such as (2,2), are never carved and stay as
			// pillars; (2,1) still qualifies.
			if (Vector2ToCheck.x % 2 ==1 || Vector2ToCheck.y %2 ==1)
			{//Only considers tiles with an odd coordinate
				// The candidate must still be a wall with exactly three intact walls, so its only
				// open neighbour is the current tile and carving it never joins two corridors.
				if (
					Maze[(int)Vector2ToCheck.x, (int)Vector2ToCheck.y] == 1
					&& HasThreeWallsIntact(Vector2ToCheck)

				)
					validNeighbors.Add(Vector2ToCheck);
			}
		}
		return validNeighbors;
	}

	//Checks whether exactly three neighbors inside the grid are intact walls
	bool HasThreeWallsIntact(Vector2 Vector2ToCheck)
	{
		int intactWalls = 0;

		foreach (Vector3 offset in offsets)
		{
			Vector2 neighborToCheck = new Vector2(Vector2ToCheck.x + offset.x, Vector2ToCheck.y + offset.y);
			if (IsInside(neighborToCheck) && Maze[(int)neighborToCheck.x, (int)neighborToCheck.y] == 1)
			{
				intactWalls++;
			}
		}
		// Neighbours outside the grid are not counted, so border cells reach at most 2 and are
		// never carved.
		return intactWalls == 3;
	}

	//Checks if the position is inside the grid
	bool IsInside(Vector2 p)
	{
		return p.x >= 0 && p.y >= 0 && p.x < width && p.y < height;
	}

	void Update()
	{
		DistanceLimit ();
	}

	void DistanceLimit() {
		if (player != null) {
			// The level ends once the player is within 2 world units of the finish.
			float distance = Vector3.Distance (player.transform.position, finish.transform.position);

			if (distance <= 2 && !isLevelEnd) {
				gc.SetLevelCompleted (true);
				isLevelEnd = true;
			}
		}
	}
}

public static class MazeInfo {
	// default 6
	public static int size = 6;
	// default 1
	public static int level = 1;
	public static int flagNumber;
}
