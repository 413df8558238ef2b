using UnityEngine;

public class initLevel : MonoBehaviour {

	#region Variables

	/// <summary>
	/// Grid step in world units; grid cell (i, j) sits at (i * width, 0, j * width).
	/// </summary>
	public float fMainCubeWidth = 3f;								///< Width of main cube
	public int iLevelSize = 10;										///< iLevelSize x iLevelSize - size ok level

	/// <summary>
	/// Static so ReplaceLastBlock can find the block by this name without a reference to this
	/// component.
	/// </summary>
	public static string finalBlockName = "FinalBlock";				///< Name of final block

	private int blickNumber = 0;

	/// <summary>
	/// Set in Start from mainCube; instantiane picks a prefab index in the range 0 to this count
	/// minus one.
	/// </summary>
	private int numberOfMainCubs;

	///< mainCube - array of kubes for binding to it
	public GameObject[] mainCube;
	///< blockCube - Object that is usen to block way to the maze
	public GameObject blockCube;
	
	///< mainCubesInstantiated - mane cubes instantiated
	private GameObject[] mainCubesInstantiated = new GameObject[200];
	///< blockCubeInstantiated - block cubes instantiated
	private GameObject[] blockCubeInstantiated = new GameObject[100];
	///< CubeInstantiated - main cubes instantiated by grid position
	private GameObject[,] CubeInstantiated = new GameObject[100,100];

	///< firstCubePaste - if the firts block was pasted
	private bool firstCubePaste = false;
	///< iHowManuMainCubesCreated - how many maun cubes have been created
	private int iHowManuMainCubesCreated = 0;
	
	/// <summary>
	/// < fPositionMainCubeX - Vector 3 x position (Coordinats of the center of the cube)
	/// </summary>
	private float fPositionMainCubeX = 0f;

	/// <summary>
	///  fPositionMainCubeZ - Vector 3 z position (Coordinats of the center of the cube)
	/// </summary>
	private float fPositionMainCubeZ = 0f;

	/// <summary>
	///  iPositionMainCubeX - Int x position (We can have a 10x10 array)
	/// </summary>
	private int iPositionMainCubeX = 0;

	/// <summary>
	///  iPositionMainCubeZ - Int z position (We can have a 10x10 array)
	/// </summary>
	private int iPositionMainCubeZ = 0;

	/// <summary>
	/// Marks grid cells holding a path room, indexed [x, z]; blockMainCubes and OpenDoors read it
	/// after the path is done.
	/// </summary>
	private bool[,] mainCubesPastebAR;

	private bool	levelWasBuild = false;

	#endregion

	#region Functions

	void Start ()
	{
		/// < Create array size iLevelSize x iLevelSize
		mainCubesPastebAR = new bool[iLevelSize,iLevelSize];
		numberOfMainCubs = mainCube.Length;
		/// Instantiate main Cubes

		instantiayeMainCubes();

		for(int i = 0; i < iLevelSize; i++)
		{
			for(int j = 0; j < iLevelSize; j++)
			{
				mainCubesPastebAR[i,j] = false;
			}
		}
		
	}

	void Update ()
	{	
		// Rebuilding needs a finished level, because destroyMainCubes resets the state that
		// instantiayeMainCubes starts from.
		if (Input.GetKeyDown(KeyCode.O) && levelWasBuild) 
		{
			destroyMainCubes();
			instantiayeMainCubes();
		}
	}

	/// <summary>
	/// Instantiayes the main cubes.
	/// </summary>
	void instantiayeMainCubes()
	{
		// Each pass adds one room; the path never moves back up, so it ends on the first room
		// placed in the last row.
		while(iPositionMainCubeZ < iLevelSize - 1)
		{
			calculateNextPosition();
			instantiane(iHowManuMainCubesCreated, calculateNextRotation());
			iHowManuMainCubesCreated++;
		}
		// Walls are placed only after the whole path exists, so a wall never lands on a later
		// room's cell.
		blockMainCubes();
		OpenDoors();
		levelWasBuild = true;
	}

	void destroyMainCubes()
	{
		// Only the first iHowManuMainCubesCreated slots hold rooms from this level.
		for(int i = 0; i < iHowManuMainCubesCreated; i++)
		{
			Destroy(mainCubesInstantiated[i]);
		}
		for(int i = 0; i < iLevelSize; i++)
		{
			for(int j = 0; j < iLevelSize; j++)
			{
				mainCubesPastebAR[i,j] = false;
			}
		}
		destroyBlockMainCubes();
		fPositionMainCubeX = 0f;
		fPositionMainCubeZ = 0f;
		iPositionMainCubeX = 0;
		// Zeroing these and firstCubePaste makes the next build start again at the centre of row
		// 0.
		iPositionMainCubeZ = 0;
		levelWasBuild = false;
		iHowManuMainCubesCreated = 0;
		firstCubePaste = false;
	}

	#region pasting mainCubes

	/// <summary>
	/// Moves the position of the main cube one step down, if it is not on the last row.
	/// </summary>
	void calculateDownPosition()
	{
		// The bound check keeps the row index inside mainCubesPastebAR.
		if(iPositionMainCubeZ < iLevelSize - 1)
		{
			fPositionMainCubeZ += fMainCubeWidth;
			iPositionMainCubeZ++;
		}
		
	}

	/// <summary>
	/// Calculates the next position of the main cube.
	/// </summary>
	/// <returns><c>true</c> if the cube was moved right/ left <c>false</c> otherwise.</returns>
	bool calculateRightLeftPosition()
	{
		/// Try left or right
		if(randomInt1or2() == 1)
		{
			// try to past on left
			if(iPositionMainCubeX > 0)
			{
				// Moves sideways only into an unvisited cell inside the grid; otherwise the caller
				// steps down.
				if(!calculateLeftPosition())
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		else
		{
			if(iPositionMainCubeX < iLevelSize - 1)
			{
				// try to past on right
				if(!calculateRightPosition())
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		return true;
	}

	bool calculateLeftPosition()
	{
		if(canIPasteMainKube(iPositionMainCubeX -1, iPositionMainCubeZ))
		{
			fPositionMainCubeX -= fMainCubeWidth;
			iPositionMainCubeX--;
			return true;
		}
		
		return false;
	}

	bool calculateRightPosition()
	{
		
		if(canIPasteMainKube(iPositionMainCubeX + 1, iPositionMainCubeZ))
		{
			fPositionMainCubeX += fMainCubeWidth;
			iPositionMainCubeX++;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Calculates the next position.
	/// </summary>
	void calculateNextPosition()
	{
		/// Try left or right
		if(randomInt1or2() == 1)
		{
			// Half the time a sideways move is tried and the path falls back to a step down if it
			// fails; otherwise it steps down directly.
			if(!calculateRightLeftPosition())
			{
				calculateDownPosition();
			}
		}
		else
		{
			calculateDownPosition();
		}
		
		
		// The first call discards the random move and puts the first room at the centre column of
		// row 0, e.g. column 5 and x = 15 for size 10 and width 3.
		if(!firstCubePaste)
		{
			fPositionMainCubeX = (iLevelSize/2) * fMainCubeWidth;
			fPositionMainCubeZ = 0;
			iPositionMainCubeX = iLevelSize/2;
			iPositionMainCubeZ = 0;
			firstCubePaste = true;
		}
		mainCubesPastebAR[iPositionMainCubeX, iPositionMainCubeZ] = true;
	}

	/// <summary>
	/// Calculates the next rotation.
	/// </summary>
	/// <returns>The next rotation.</returns>
	float calculateNextRotation()
	{
		float randonRotation = 0f;
		// The int overload excludes the upper bound, so randomIndex is 1 to 4; 360 gives the same
		// facing as 0.
		int randomIndex = Random.Range(1, 5);
		if(randomIndex == 1)
		{
			randonRotation = 90f;
		}
		else if(randomIndex == 2)
		{
			randonRotation = 180f;
		}
		else if(randomIndex == 3)
		{
			randonRotation = 270f;
		}
		else if(randomIndex == 4)
		{
			randonRotation = 360f;
		}
		return randonRotation;
	}

	/// <summary>
	/// Pastes main cube
	/// </summary>
	/// <param name="i">index in mainCubesInstantiated</param>
	void instantiane(int i, float randonRotation)
	{
		int indexOfGameObject = Random.Range(0, numberOfMainCubs);
		mainCubesInstantiated[i] = Instantiate(mainCube[indexOfGameObject], new Vector3(fPositionMainCubeX, 0, fPositionMainCubeZ), Quaternion.identity) as GameObject;
		
		// Keeps the prefab's own x tilt and only replaces the y turn.
		mainCubesInstantiated[i].transform.rotation = Quaternion.Euler(mainCube[indexOfGameObject].transform.eulerAngles.x, randonRotation, 0);

		// Grid lookup used by OpenDoors to reach the room at a cell.
		CubeInstantiated[iPositionMainCubeX, iPositionMainCubeZ] = mainCubesInstantiated[i];
		
	}

	#endregion

	#region Block main cubes

	/// <summary>
	/// Every free or out-of-grid neighbour of a room gets a block cube, so the grid edge is walled
	/// as well.
	/// </summary>
	void blockMainCubes()
	{
		for(int i = 0; i < iLevelSize; i++)
		{
			for(int j = 0; j < iLevelSize; j++)
			{
				/// If cube was instantiated 
				if(mainCubesPastebAR[i,j])
				{
					/// [i+1][j]
					if(canIPasteBlockKube(i + 1, j))
					{
						instantiateBlickKubes(i + 1, j);
					}
					/// [i-1][j]
					if(canIPasteBlockKube(i - 1, j))
					{
						instantiateBlickKubes(i - 1, j);
					}
					/// [i][j-1]
					if(canIPasteBlockKube(i, j - 1))
					{
						instantiateBlickKubes(i, j - 1);
					}
					/// [i][j+1]
					if(canIPasteBlockKube(i, j + 1))
					{
						instantiateBlickKubes(i, j + 1);
					}
				}
			}
		}	
	}

	#region open doors

	void OpenDoors()
	{
		for(int i = 0; i < iLevelSize; i++)
		{
			for(int j = 0; j < iLevelSize; j++)
			{
				/// If cube was instantiated 
				if(mainCubesPastebAR[i,j])
				{
					// Rooms where i + j is even, in rows up to 11, get CloseDoors; this gives a
					// checkerboard, e.g. (0,0), (1,1), (2,0).
					if(i == 0)
					{
						if(j == 0 || j == 2 || j == 4 || j == 6 || j == 8 || j == 10 || j == 12)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}
					if(i == 1)
					{
						
						if(j == 1 || j == 3 || j == 5 || j == 7 || j == 9 || j == 11 || j == 13)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}

					if(i == 2)
					{
						if(j == 0 || j == 2 || j == 4 || j == 6 || j == 8 || j == 10 || j == 12)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}

					if(i == 3)
					{
						
						if(j == 1 || j == 3 || j == 5 || j == 7 || j == 9 || j == 11 || j == 13)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}

					if(i == 4)
					{
						if(j == 0 || j == 2 || j == 4 || j == 6 || j == 8 || j == 10 || j == 12)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}

					if(i == 5)
					{
						
						if(j == 1 || j == 3 || j == 5 || j == 7 || j == 9 || j == 11 || j == 13)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}

					if(i == 6)
					{
						if(j == 0 || j == 2 || j == 4 || j == 6 || j == 8 || j == 10 || j == 12)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}
					
					if(i == 7)
					{
						
						if(j == 1 || j == 3 || j == 5 || j == 7 || j == 9 || j == 11 || j == 13)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}

					if(i == 8)
					{
						if(j == 0 || j == 2 || j == 4 || j == 6 || j == 8 || j == 10 || j == 12)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}
					if(i == 9)
					{
						
						if(j == 1 || j == 3 || j == 5 || j == 7 || j == 9 || j == 11 || j == 13)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}

					if(i == 10)
					{
						if(j == 0 || j == 2 || j == 4 || j == 6 || j == 8 || j == 10 || j == 12)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}

					if(i == 11)
					{
						
						if(j == 1 || j == 3 || j == 5 || j == 7 || j == 9 || j == 11 || j == 13)
						{
							CubeInstantiated[i,j].GetComponent<openDors>().CloseDoors();
						}
					}
				}
			}
		}	
	}

	#endregion

	void destroyBlockMainCubes()
	{
		for(int i = 0; i < blickNumber; i++)
		{
			Destroy(blockCubeInstantiated[i]);
		}
		blickNumber = 0;
	}



	/// <summary>
	/// Determines whether this instance can instantiate kube the specified _i _j.
	/// </summary>
	/// <returns><c>true</c> if this instance can instantiate kube the specified _i _j; otherwise, <c>false</c>.</returns>
	/// <param name="_i">The i coordinat.</param>
	/// <param name="_j">The j coordinat.</param>
	bool canIPasteBlockKube(int _i, int _j)
	{
		// Cells outside the grid always take a block cube, so the path is walled off from the
		// outside.
		if(_i > (iLevelSize - 1) || _i < 0)
		{
			return true;
		}
		if(_j > (iLevelSize - 1) || _j < 0)
		{
			return true;
		}
		if(_i >= 0 && _j >= 0 && _i < iLevelSize && _j < iLevelSize && mainCubesPastebAR[_i, _j] == false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Determines whether this instance can instantiate kube the specified _i _j.
	/// </summary>
	/// <returns><c>true</c> if this instance can instantiate kube the specified _i _j; otherwise, <c>false</c>.</returns>
	/// <param name="_i">The i coordinat.</param>
	/// <param name="_j">The j coordinat.</param>
	bool canIPasteMainKube(int _i, int _j)
	{
		if(_i >= 0 && _j >= 0 && _i <= iLevelSize - 1 && _j <= iLevelSize - 1 && mainCubesPastebAR[_i, _j] == false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Instantiateies block kubes.
	/// </summary>
	/// <param name="_i">The i coordinat.</param>
	/// <param name="_j">The j coordinat.</param>
	void instantiateBlickKubes(int _i, int _j)
	{
		blockCubeInstantiated[blickNumber] = Instantiate(blockCube, new Vector3(_i * fMainCubeWidth, 0, _j * fMainCubeWidth), Quaternion.identity) as GameObject;
		blockCubeInstantiated[blickNumber].transform.rotation = Quaternion.identity;
		// Only the neighbour past the last row has j equal to iLevelSize, and the path has just
		// one room in the last row, so this name goes to a single block.
		if(_j == iLevelSize)
		{
			/// Last cube instantiated. We will replace this cube on final cube
			blockCubeInstantiated[blickNumber].name = finalBlockName;
		}
		blickNumber++;
	}


	/// <summary>
	/// Returns 1 or 2 at random.
	/// </summary>
	/// <returns>1 or 2.</returns>
	int randomInt1or2()
	{
		// Random.Range(1,3) yields 1 or 2, each with equal chance.
		if(Random.Range(1,3) == 1)
		{
			return 1;
		}
		return 2;
	}

	#endregion

	#endregion


}
